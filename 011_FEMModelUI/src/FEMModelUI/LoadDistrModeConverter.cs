/*
 * Defines how a bar load is spread, Concentrated or Distributed, together with a converter that
 * supplies display names for these values.
 */
using GUIT;

namespace FEMModelUI
{
    public enum LoadDistrMode
    {
        /// <summary>
        /// Only Concentrated (0) and Distributed (1) are distinct values. Every alias below equals
        /// one of them, so comparing against an alias compares against that value.
        /// </summary>
        Concentrated,
        Distributed,

        /// <summary>
        /// 集中荷载(别名；管道支座反力按点分配到梁上)
        /// </summary>
        PointLoad = Concentrated,
        Conc = Concentrated,
        Distribute = Concentrated,
        /// <summary>
        /// 集中荷载(别名：涵洞模型的杆件集中荷载)
        /// </summary>
        Uniform = Concentrated,

        /// <summary>
        /// 分布荷载(别名：沿构件的折线、梯形分布)
        /// </summary>
        PointDistr = Distributed,
        Trapezium = Distributed,
        Poly = Distributed,
        /// <summary>
        /// 分布荷载(别名：涵洞模型的杆件均布荷载)
        /// </summary>
        Oneway = Distributed,
    }

    public class LoadDistrModeConverter : EnumConverterBase<LoadDistrMode>
    {
        /// <summary>
        /// Two display names, in the declaration order of the two distinct values. The same array
        /// instance is returned on every call.
        /// </summary>
        static readonly string[] _names = new string[] { "集中荷载", "分布荷载" };
        public static string[] Names { get { return _names; } }

        public override string[] GetNames()
        {
            return _names;
        }
    }
}
