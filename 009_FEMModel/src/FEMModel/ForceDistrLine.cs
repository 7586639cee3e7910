/*
 * A trapezoidal line load given by two end values. Its relative span from 0.2 to 0.7 is 0.5.
 */
using System.Windows.Media.Media3D;

namespace FEMModel {
    /// <summary>
    /// 梁单元的分布荷载
    /// </summary>
    public class ForceDistrLine {
        public ForceConcLine Start;
        public ForceConcLine End;

        public double LengthRel {
            get {
                return End.Position - Start.Position;
            }
        }
    }
}
