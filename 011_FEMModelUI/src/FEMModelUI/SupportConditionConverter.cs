/*
 * Defines whether a support is Free or Fixed, with one alias for Fixed, and a converter that
 * supplies two display names for these values.
 */
using GUIT;

namespace FEMModelUI
{
    public enum SupportCondition
    {
        Free,
        Fixed,

        /// <summary>
        /// 固接(别名)
        /// </summary>
        固定 = Fixed,
    }

    public class SupportConditionConverter : EnumConverterBase<SupportCondition>
    {
        static readonly string[] _names = new string[] { "自由", "固接" };
        public static string[] Names { get { return _names; } }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
