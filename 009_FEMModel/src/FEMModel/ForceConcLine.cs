using MatrixT;
using CommonT;
using System.Windows.Media.Media3D;

namespace FEMModel {
    /// <summary>
    /// 单元内力的外插结果
    /// </summary>
    public class ForceConcLine {
        /// <summary>
        /// 位置，是相对位置。值>=0 且 =<1
        /// </summary>
        public double Position;
        /// <summary>
        /// 单元内力的外插值。方向：沿构件长度方向。
        /// </summary>
        public SixDouble Force;
    }
}
