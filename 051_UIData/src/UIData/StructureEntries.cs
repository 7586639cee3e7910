// The structural-analysis entries of a parametric drawing (a culvert's 浆砌块石 system): joints, sections, supports,
// bars and their loads, as the culvert adapter (047 SAAdapter) reads them into a FEM model. Coordinates and load
// positions in mm; forces as the drawing gives them.
using GUIT;

namespace UIData
{
    /// <summary>
    /// 节点项
    /// </summary>
    public class JointEntry : BusinessBase
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// 节点: 坐标表达式 (mm)
    /// </summary>
    public class Join : JointEntry
    {
        /// <summary>
        /// Coordinates start as empty expressions rather than null, so a new joint can be read
        /// without null checks.
        /// </summary>
        public Expression<double> X { get; set; } = new Expression<double>();

        public Expression<double> Y { get; set; } = new Expression<double>();

        public Expression<double> Z { get; set; } = new Expression<double>();
    }

    /// <summary>
    /// 截面项: 名称, 内容为截面库参数的名称
    /// </summary>
    public class SectionEntry<T> : ExpressionEntry<T>
    {
    }

    /// <summary>
    /// 支座: 各方向约束 (0 为自由, 非 0 为固定)
    /// </summary>
    public class Support : BusinessBase
    {
        /// <summary>
        /// Refers to a joint entry, not to coordinates, so the support stays with the joint it
        /// names.
        /// </summary>
        public JointEntry JointNumber { get; set; }

        public double UX { get; set; }
        public double UY { get; set; }
        public double UZ { get; set; }
        public double RX { get; set; }
        public double RY { get; set; }
        public double RZ { get; set; }
    }

    /// <summary>
    /// 杆件图元: 始节点, 终节点, 方向节点 (局部 xz 平面内的一点), 截面
    /// </summary>
    public class AddBar : BusinessBase
    {
        public Join Start { get; set; }

        public Join End { get; set; }

        /// <summary>
        /// Together with Start and End this point fixes the local xz plane, so it must not lie on
        /// the line through them.
        /// </summary>
        public Join Direction { get; set; }

        public SectionEntry<string> Section { get; set; }
    }

    /// <summary>
    /// 杆件
    /// </summary>
    public class Bar : BusinessBase
    {
        public string Name { get; set; }

        public AddBar Primitive { get; set; }
    }

    /// <summary>
    /// 荷载类型
    /// </summary>
    public enum LoadType
    {
        /// <summary>
        /// 集中荷载
        /// </summary>
        Concentrated,
        /// <summary>
        /// 均布荷载
        /// </summary>
        Distributed,
    }

    /// <summary>
    /// 节点荷载, 工况为荷载工况的序号
    /// </summary>
    public class JointLoad : BusinessBase
    {
        public JointEntry JointNumber { get; set; }

        public int LoadConditions { get; set; }

        public double Fx { get; set; }
        public double Fy { get; set; }
        public double Fz { get; set; }
        public double Mx { get; set; }
        public double My { get; set; }
        public double Mz { get; set; }
    }

    /// <summary>
    /// 杆件荷载图元: 集中荷载作用于距始端 LoadPosition (mm) 处, 均布荷载满跨; 工况为荷载工况的序号
    /// </summary>
    public class AddBarLoad : BusinessBase
    {
        public Bar BarNumber { get; set; }

        public int LoadConditions { get; set; }

        public LoadType LoadType { get; set; }

        /// <summary>
        /// Distance from Start along the bar. Example: 1500 on a 3000 mm bar puts a concentrated
        /// load at midspan.
        /// </summary>
        public double LoadPosition { get; set; }

        public double Fx { get; set; }
        public double Fy { get; set; }
        public double Fz { get; set; }
        public double Mx { get; set; }
        public double My { get; set; }
        public double Mz { get; set; }
    }

    /// <summary>
    /// 杆件荷载, 图元为 AddBarLoad
    /// </summary>
    public class BarLoad : BusinessBase
    {
        /// <summary>
        /// Typed as object, so the compiler does not enforce the AddBarLoad named above and readers
        /// need a cast.
        /// </summary>
        public object Primitive { get; set; }
    }
}
