using GUIT;

namespace FEMModelUI
{
    public enum LoadPositionType
    {
        Scale,
        Actual,

        /// <summary>
        /// 比例参数(别名：构件局部的相对长度)
        /// </summary>
        LocalLength = Scale,
    }

    public class LoadPositionTypeConverter : EnumConverterBase<LoadPositionType>
    {
        static readonly string[] _names = new string[] { "比例参数", "实际长度" };
        public static string[] Names { get { return _names; } }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
