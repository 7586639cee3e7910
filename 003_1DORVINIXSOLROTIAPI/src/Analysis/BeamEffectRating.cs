/*
 * Record that pairs a rack bar with a load combination and the six-component force effect for it.
 */
using F = FEMModel;

namespace Analysis
{
    /// <summary>
    /// 梁效应代号。
    /// </summary>
    public class BeamEffectRating : F.Rating
    {
        public ModelData.Rack Rack;
        public FEMModelUI.Bar Bar;
        public F.CaseComb Comb;
        public MatrixT.SixDouble Effect;
    }
}
