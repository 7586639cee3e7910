/*
 * A load case together with the factor applied to it in a combination.
 */
namespace FEMModel {
    public class CaseCombItem {
        public LoadCase Case;
        public double Coef;
    }
}
