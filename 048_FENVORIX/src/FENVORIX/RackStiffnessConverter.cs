/*
 * Supplies display names for RackStiffness in the order of its values: Sliding, FlexibleSliding,
 * Fixed.
 */
using GUIT;

namespace FENVORIX
{
    public class RackStiffnessConverter : EnumConverterBase<RackStiffness>
    {
        /// <summary>
        /// The aliases Rigid and FixedFootings share values 0 and 2, so they get no entries of
        /// their own.
        /// </summary>
        private static readonly string[] _names = { "活动", "半铰接", "固定" };

        public static string[] Names
        {
            get { return RackStiffnessConverter._names; }
        }

        public override string[] GetNames()
        {
            return RackStiffnessConverter._names;
        }
    }
}
