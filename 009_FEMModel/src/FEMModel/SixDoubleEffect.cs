/*
 * Adds a factored case effect onto this one, to build combination results.
 */
using MatrixT;

namespace FEMModel {
    /// <summary>
    /// 六分量效应（节点位移、支座反力）
    /// </summary>
    public class SixDoubleEffect : SixDouble, IEffect {
        #region 继承于接口 IEffect
        public void Combine(IEffect effectCase, CaseCombItem comb) {
            var effect = (SixDoubleEffect)effectCase;
            // Accumulates: a coefficient of 1.2 on an axial x of 10 adds 12. The argument must be
            // a SixDoubleEffect or the cast throws.
            Axial += comb.Coef * effect.Axial;
            Rotary += comb.Coef * effect.Rotary;
        }
        #endregion
    }
}
