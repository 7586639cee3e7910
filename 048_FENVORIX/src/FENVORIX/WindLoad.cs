/*
 * Computes a wind load as 1.3·muz·w0·b and builds a formula string from Symbol entries.
 */
using AWHelper;

namespace FENVORIX
{
    public class WindLoad
    {
        public const double LoadFactor = 1.3;

        public static double Solve(double muz, double w0, double b)
        {
            // For example, muz = 1, w0 = 0.5 and b = 2 give 1.3.
            return WindLoad.LoadFactor * muz * w0 * b;
        }

        public static string ToEquation()
        {            
            // The array holds the symbol, the operator and the joined product, in that order.
            object[] arr = { Symbol.WindLoadSymbol, "=", Equation.JoinSym(Symbol.ShapeFactorSymbol, Symbol.ZoneFactorSymbol, Symbol.BaseLoadSymbol, Symbol.WidthSymbol) };
            return Equation.JoinOp(arr);
        }
    }
}
