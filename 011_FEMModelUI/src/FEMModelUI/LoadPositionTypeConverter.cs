/*
 * Defines how a load position along a bar is measured, Scale or Actual, together with a converter
 * that supplies display names for them.
 */
using GUIT;

namespace FEMModelUI
{
    public enum LoadPositionType
    {
        /// <summary>
        /// Every alias below equals Scale (0) or Actual (1), so only these two values are distinct.
        /// </summary>
        Scale,
        Actual,

        /// <summary>
        /// 比例参数(别名：位置为构件长度的比例 0~1)
        /// </summary>
        LocalLength = Scale,
        Absolute = Scale,
        Both = Scale,
        None = Scale,
        RelativeForceCount = Scale,

        /// <summary>
        /// 实际长度(别名：位置为距构件起点的长度)
        /// </summary>
        Relative = Actual,
    }

    public class LoadPositionTypeConverter : EnumConverterBase<LoadPositionType>
    {
        /// <summary>
        /// One display name for each distinct value, in declaration order.
        /// </summary>
        static readonly string[] _names = new string[] { "比例参数", "实际长度" };
        public static string[] Names { get { return _names; } }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
