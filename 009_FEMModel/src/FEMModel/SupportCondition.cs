/*
 * Marks a support degree of freedom as free or fixed, with a helper that fixes all six.
 */
using MatrixT;

namespace FEMModel {
    /// <summary>
    /// 支座一个自由度的约束
    /// </summary>
    public enum SupportCondition {
        Float,
        Fixed,
    }

    public static class SupportConditionExtensions {
        /// <summary>
        /// 六个自由度全部固定
        /// </summary>
        public static void SetFixedFully(this SixTuple<SupportCondition> condition) {
            // Assigns fresh all-Fixed triples for translation and rotation instead of changing the
            // existing ones.
            condition.Axial = new ThreeTuple<SupportCondition>(SupportCondition.Fixed, SupportCondition.Fixed, SupportCondition.Fixed);
            condition.Rotary = new ThreeTuple<SupportCondition>(SupportCondition.Fixed, SupportCondition.Fixed, SupportCondition.Fixed);
        }
    }
}
