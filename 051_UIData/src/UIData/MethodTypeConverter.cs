using GUIT;
using CommonT;


namespace UIData
{
    /// <summary>
    /// 环形阵列的方式
    /// </summary>
    public class MethodTypeConverter : EnumConverterBase<MethodType>
    {
        /// <summary>
        /// Display names for the circular array modes, in the order of the MethodType members.
        /// </summary>
        private static readonly string[] _names =
                         {"项目总数和填充角度", "项目总数和项目间角度", "填充角度和项目间角度"};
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
