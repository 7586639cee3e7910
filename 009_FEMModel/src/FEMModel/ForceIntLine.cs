/*
 * A list of six-component internal forces at stations along an element. It is sized to
 * ElementLine.CountStop by default and accumulates other cases scaled by a combination
 * coefficient.
 */
using System.Collections.Generic;
using MatrixT;
using CommonT;

namespace FEMModel {
    public class ForceIntLine : List<SixDouble>, IEffect {
        #region ctor
        public ForceIntLine() {
            this.SetSize(ElementLine.CountStop, () => new SixDouble());
        }
        public ForceIntLine(IEnumerable<SixDouble> items) : base(items) { }
        #endregion
        #region 继承于接口 IEffect
        public void Combine(IEffect effectCase, CaseCombItem comb) {
            // The other effect must be a ForceIntLine with at least Count entries, or the cast or
            // indexer throws.
            var forceCase = (ForceIntLine)effectCase;
            for (int i = 0; i < Count; ++i) {
                this[i] += comb.Coef * forceCase[i];
            }
        }
        #endregion
        #region 物理量
        public void Extreme(SixDouble min, SixDouble max) {
            SixDouble.Extreme(this, min, max);
        }
        #endregion
    }
}
