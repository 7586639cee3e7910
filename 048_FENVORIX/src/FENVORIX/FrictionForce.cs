/*
 * Computes the permanent friction force as kj × Gk × 0.3 and builds its formula string from Symbol
 * entries.
 */
using AWHelper;

namespace FENVORIX
{
    public class FrictionForce
    {
        public const double FrictionCoefficient = 0.3;

        public static double Solve(double kj, double Gk)
        {
            // For example, kj = 1 and Gk = 1000 give 300.
            return kj * Gk * FrictionForce.FrictionCoefficient;
        }

        public static string ToEquation()
        {
            return Equation.JoinOp(Symbol.PermanentFrictionSymbol, "=", Equation.JoinSym(Symbol.SupportFactorSymbol, Symbol.PermanentLoadSymbol, Symbol.FrictionCoefficientSymbol));
        }
    }
}
