using GUIT;

namespace FEMModelUI
{
    public enum LoadDistrMode
    {
        Concentrated,
        Distributed,

        /// <summary>
        /// 集中荷载(别名)
        /// </summary>
        PointLoad = Concentrated,
        Conc = Concentrated,
    }

    public class LoadDistrModeConverter : EnumConverterBase<LoadDistrMode>
    {
        static readonly string[] _names = new string[] { "集中荷载", "分布荷载" };
        public static string[] Names { get { return _names; } }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
