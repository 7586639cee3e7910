/*
 * Supplies the display names for PipeBearing to EnumConverterBase, ordered as the enum's Sliding
 * then Hinged.
 */
using GUIT;

namespace FENVORIX
{
    public class PipeBearingConverter : EnumConverterBase<PipeBearing>
    {
        /// <summary>
        /// Both Names and GetNames return this same array instance.
        /// </summary>
        private static readonly string[] _names = { "滑动管座", "铰接管座" };

        public static string[] Names
        {
            get { return PipeBearingConverter._names; }
        }

        public override string[] GetNames()
        {
            return PipeBearingConverter._names;
        }
    }
}
