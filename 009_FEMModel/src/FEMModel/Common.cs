/*
 * Holds position tolerances. Two relative positions count as equal when they differ by less than
 * 0.01.
 */
using System;
using MatrixT;
using System.Windows.Media.Media3D;
using CommonT;

namespace FEMModel {
    public static class Common {
        /// <summary>
        /// 位置公差
        /// </summary>
        const double TolerancePosition = 1.0e-6;
        /// <summary>
        /// 相对位置公差
        /// </summary>
        const double TolerancePositionRel = 0.01;
        /// <summary>
        /// For example, 0.495 and 0.5 are equal here, but 0.48 and 0.5 are not.
        /// </summary>
        public static bool IsSamePostionRel(this double pos1, double pos2) {
            return Math.Abs(pos1 - pos2) < TolerancePositionRel;
        }
    }
}
