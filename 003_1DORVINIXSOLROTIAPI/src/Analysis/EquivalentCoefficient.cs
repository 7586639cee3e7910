/*
 * Holds an equivalent load Geq and a stiffness, and the value FENVORIX.Period.Solve derives from
 * them. Trans builds one per rack from the beam stiffness, and Lang builds one from the whole data
 * using kLong.
 */
using UIData;
using FENVORIX;

namespace Analysis
{
    /// <summary>
    /// 自振周期。
    /// </summary>
    public class EquivalentCoefficient
    {
        public double Geq;
        public double Coefficient;

        public double Value;

        public EquivalentCoefficient(double Geq, double k)
        {
            this.Geq = Geq;
            this.Coefficient = k;
            // Computed once here; assigning Geq or Coefficient later does not update Value.
            Value = FENVORIX.Period.Solve(Geq, k);
        }

        public static EquivalentCoefficient Trans(Rack rack, Data data)
        {
            return new EquivalentCoefficient(new EquivalentLoad(rack, data).Value, BeamStiffness.Trans(rack, data).Value);
        }

        public static EquivalentCoefficient Lang(Data data)
        {
            return new EquivalentCoefficient(new EquivalentLoad(data).Value, new kLong(data).Value);
        }
    }
}
