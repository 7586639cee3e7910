/*
 * A named record of material values. SectionLine uses Density to get mass per length.
 */
namespace FEMModel {
    public class Material {
        public string Name;
        public double E;
        public double Nu;
        public double Density;
        public double Alpha;
    }
}
