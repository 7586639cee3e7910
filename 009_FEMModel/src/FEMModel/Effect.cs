/*
 * Holds one result of type T per load case and per combination, and finds it by the case object.
 * GetEffect searches the load cases first, by reference, and then the combinations. Combs must
 * already be filled, and First throws InvalidOperationException when neither list holds the case.
 */
using System.Collections.Generic;
using System.Linq;

namespace FEMModel {
    /// <summary>
    /// 各荷载工况和各组合工况的效应
    /// </summary>
    public class Effect<T> {
        public IEnumerable<EffectOfCase<T>> Cases;
        public IEnumerable<EffectOfComb<T>> Combs;

        public T GetEffect(ICase loadCase) {
            var effectCase = Cases.FirstOrDefault(item => item.Case == loadCase);
            if (effectCase != null) {
                return effectCase.Effect;
            }
            return Combs.First(item => item.Comb == loadCase).Effect;
        }
    }

    public class EffectOfCase<T> {
        public LoadCase Case;
        public T Effect;
    }

    public class EffectOfComb<T> {
        public CaseComb Comb;
        public T Effect;
    }
}
