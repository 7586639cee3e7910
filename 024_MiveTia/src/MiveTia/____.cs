/*
 * Defines a two-member foundation stiffness enum and a converter that supplies one display name
 * per member through GetNames and the static Names property.
 */
using GUIT;

namespace MiveTia
{
    /// <summary>
    /// 基础刚度
    /// </summary>
    public enum FoundationStiffness
    {
        /// <summary>
        /// 刚性基础
        /// </summary>
        Rigid,
        /// <summary>
        /// 柔性基础
        /// </summary>
        Flexible
    }

    public class FoundationStiffnessConverter : EnumConverterBase<FoundationStiffness>
    {

        /// <summary>
        /// Two names for the two enum members; Names and GetNames return this same array.
        /// </summary>
        static readonly string[] _names = new string[] { "无筋扩展基础", "钢筋混凝土基础" };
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
