/*
 * Supplies the display names of the six distinct load combination values to the EnumConverterBase
 * logic, through both GetNames and the static Names, which return one shared array.
 */
namespace GBLoadCBS {
    using GUIT;

    /// <summary>
    /// 荷载组合类型(限枚举)类型转换器
    /// </summary>
    public class LoadCombinationTypeConverter : EnumConverterBase<LoadCombinationType> {
        /// <summary>
        /// 荷载组合类型(限枚举)名称列表
        /// </summary>
        private static readonly string[] _names = new string[] {
            "基本组合",
            "偶然组合",
            "地震组合",
            "标准组合",
            "频遇组合",
            "准永久组合",
        };

        /// <summary>
        /// 荷载组合类型(限枚举)名称列表
        /// </summary>
        public static string[] Names {
            get { return _names; }
        }
        
        /// <summary>
        /// 获取名称列表
        /// </summary>
        public override string[] GetNames() {
            // Entries follow the order of the enum's underlying values 0 to 5, so aliases such as
            // ULS share the name of Fundamental.
            return _names;
        }
    }
}
