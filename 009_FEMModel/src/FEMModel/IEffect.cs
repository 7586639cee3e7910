namespace FEMModel {
    /// <summary>
    /// 可组合的效应
    /// </summary>
    public interface IEffect {
        /// <summary>
        /// 叠加 组合系数 × 工况效应
        /// </summary>
        void Combine(IEffect effectCase, CaseCombItem comb);
    }
}
