/*
 * Computes the wind load on a pipe. A shape factor comes from a table keyed by n, scaled by a
 * factor that depends on w0·d². The constructor multiplies that factor by muz, w0, d and ld and
 * stores both results in public fields. ToEquation returns the matching formula string.
 */
using AWHelper;
using CommonT;


namespace FENVORIX
{
    public class DynamicLoad
    {
        /// <summary>
        /// 管道风载系数
        /// </summary>
        public double ShapeFactor;

        /// <summary>
        /// 管道风载w[Wn]
        /// </summary>
        public double Value;

        public DynamicLoad(double muz, double w0, double d, double ld, int n)
        {
            // ShapeFactor must be set first because Value is computed from it on the next line.
            this.ShapeFactor = DynamicLoad.Getmus(w0, d, n);
            this.Value = this.ShapeFactor * muz * w0 * d * ld;
        }

        public static string ToEquation()
        {
            return Equation.JoinOp(
                Symbol.DynamicLoadSymbol, "=", Equation.JoinSym(Symbol.ShapeFactorSymbol, Symbol.ZoneFactorSymbol, Symbol.BaseLoadSymbol, Symbol.DiameterSymbol, Symbol.LengthSymbol));
        }


        /// <summary>
        /// n = 1 gives 0.6, n = 2 gives 0.9, and 3 or 4 give 1.2. Any other n, including zero or
        /// negative values, gives 1.4.
        /// </summary>
        private static double GetmusTable6(int n)
        {
            switch (n)
            {
                case 1: return 0.60;
                case 2: return 0.90;
                case 3:
                case 4: return 1.20;
                default: return 1.40;
            }
        }

        /// <summary>
        /// 管道风载系数
        /// </summary>
        private static double Getmus(double w0, double d, int n)
        {
            double v = w0 * d * d;
            double p;
            // Values of v between 0.002 and 0.015 are passed to Extrapolate with the end points
            // (0.015, 1.0) and (0.002, 1.7).
            if (v >= 0.015)
                p = 1.0;
            else if (v <= 0.002)
                p = 1.7;
            else
                p = MathExtensions.Extrapolate(0.015, 1.0, 0.002, 1.7, v);

            // For example, n = 2 with v ≥ 0.015 gives 0.9 × 1.0 = 0.9.
            return DynamicLoad.GetmusTable6(n) * p;
        }
    }
}
