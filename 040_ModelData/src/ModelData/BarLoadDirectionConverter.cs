/*
 * Supplies the fixed Chinese display names for BarLoadDirection to the enum converter base,
 * through both a static property and the GetNames override.
 */
using GUIT;

namespace ModelData {
    public class BarLoadDirectionConverter : EnumConverterBase< BarLoadDirection > {
        #region 中文名称
        private static readonly string[] _names = new[] { "整体坐标系", "所在管架坐标系", "指定管架坐标系", "构件坐标系" };
        public static string[] Names {
            get { return _names; }
        }
        #endregion

        public override string[] GetNames() {
            return _names;
        }
    }
}
