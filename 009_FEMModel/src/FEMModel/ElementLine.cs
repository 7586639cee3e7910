/*
 * Describes one line element between two nodes, belonging to a beam, with its internal forces kept
 * per case and per combination.
 */
using System.Windows.Media.Media3D;
using CommonT;

namespace FEMModel {
    /// <summary>
    /// 杆单元（构件划分后的一段）
    /// </summary>
    public class ElementLine : INumber {
        /// <summary>
        /// 单元内力的截面数（起点、1/4、1/2、3/4、终点）
        /// </summary>
        public const int CountStop = 5;
        #region 索引
        public int Number { get; set; }
        #endregion
        #region 属性
        public Node Start;
        public Node End;
        /// <summary>
        /// 所属构件
        /// </summary>
        public Beam OwnerBeam;
        #endregion
        #region 边界属性
        /// <summary>
        /// 长度
        /// </summary>
        public double Length {
            // Worked out on every call from the current node positions, so moving a node changes
            // it, and both Start and End must be set. Example: (0,0,0) to (3,4,0) gives 5.
            get { return (End.Position - Start.Position).Length; }
        }
        #endregion
        #region 物理量
        /// <summary>
        /// 单元内力
        /// </summary>
        public Effect<ForceIntLine> ForceInt;
        #endregion
    }
}
