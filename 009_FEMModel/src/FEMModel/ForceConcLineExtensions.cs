/*
 * Interpolates a point load linearly by position; positions outside the start–end span
 * extrapolate.
 */
namespace FEMModel {
    public static class ForceConcLineExtensions {
        /// <summary>
        /// 两个位置的荷载之间（或之外）按位置线性插值
        /// </summary>
        public static ForceConcLine ExtrapolateByPosition(this ForceConcLine start, ForceConcLine end, double position) {
            // Example: start at 0 with force 10, end at 2 with force 20, position 3 gives scale
            // 1.5 and force −5 + 30 = 25. The two positions must differ.
            double scale = (position - start.Position) / (end.Position - start.Position);
            return new ForceConcLine {
                Position = position,
                Force = start.Force * (1 - scale) + end.Force * scale,
            };
        }
    }
}
