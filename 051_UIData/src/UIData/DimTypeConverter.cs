/*
 * Gives the generic enum converter five Chinese display names for dimension types, returning one
 * shared static array from both Names and GetNames.
 */
using GUIT;
using CommonT;


namespace UIData
{
    /// <summary>
    /// 标注类型
    /// </summary>
    public class DimTypeConverter : EnumConverterBase<DimType>
    {
        private static readonly string[] _names =
                         {"对齐", "转角", "直径", "半径","角度"};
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
