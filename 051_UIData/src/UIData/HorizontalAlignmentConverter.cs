/*
 * Supplies fixed display names for HorizontalAlignment values to the generic enum converter base.
 */
namespace UIData
{
    using GUIT;

    public class HorizontalAlignmentConverter : EnumConverterBase<HorizontalAlignment>
    {
        /// <summary>
        /// Names and GetNames hand out this same array, so changing an element changes it for every
        /// caller.
        /// </summary>
        private static readonly string[] _names = new string[] { "左", "右", "中", "对齐", "满布" };

        public static string[] Names
        {
            get { return _names; }
        }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
