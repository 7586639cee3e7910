/*
 * Builds a combined effect by pairing each case effect, by position, with the combination item at
 * the same index. Each effect is added with that item's coefficient.
 */
using System.Collections.Generic;
using System.Linq;
using CommonT;

namespace FEMModel {
    public static class CaseCombExtensions {
        #region 方法
        /// <summary>
        /// 根据组合工况组合影响效应
        /// </summary>
        /// <typeparam name="TEffect"></typeparam>
        /// <param name="comb"></param>
        /// <param name="effectCases"></param>
        /// <returns></returns>
        public static EffectOfComb<TEffect> Combine<TEffect>(this CaseComb comb, IEnumerable<EffectOfCase<TEffect>> effectCases) where TEffect : IEffect, new() {
            var items = comb.Items.GetEnumerator();
            var effect = new TEffect();
            // Pairing is positional only, so effectCases must come in the same order as
            // comb.Items.
            effectCases.ForAll(effectCase => {
                items.MoveNext();
                effect.Combine(effectCase.Effect, items.Current);
            });
            return new EffectOfComb<TEffect> { Comb = comb, Effect = effect };
        }
        #endregion
    }
}
