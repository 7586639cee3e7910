using FEMModel;

namespace Analysis {
    /// <summary>
    /// Pairs a rack support with one combination step and its effect.
    /// </summary>
    public class SupportEffectRatingOld : Rating {
        public UIData.Rack Rack;
        public Support Member;
        /// <summary> 作用组合步骤序号 </summary>
        public int Step;
        /// <summary> 作用组合，荷载工况及其系数 </summary>
        public CaseComb Comb;
        /// <summary> 效果 </summary>
        public SixDoubleEffect Effect;
    }
}
