/*
 * Record that links a beam member, a load combination and its six-component force effect.
 */
using F = FEMModel;

namespace Analysis
{
    /// <summary>
    /// 梁效应代号。
    /// </summary>
    public class BeamEffectRatingOld : F.Rating
    {
        public F.Beam Member;
        public F.CaseComb Comb;
        public MatrixT.SixDouble Effect;
    }
}
