/*
 * Computes the ultimate load Fuk = 3·E·I·kj·Δ/H³, which is the BeamStiffness stiffness scaled by
 * kj and Δ, and builds the matching formula.
 */
using System;
using AWHelper;

namespace FENVORIX
{
    public class UltimateLoad
    {        
        private const double _E = 2.06e11;

        public static double Solve(double I, double kj, double Delta, double H)
        {
            // For example, I = 1e-4, kj = 0.5, Δ = 0.01 and H = 2 give 6.18e7 × 0.005 / 8 = 38625.
            return 6.18e11 * I * kj * Delta / Math.Pow(H, 3);
        }

        public static Equation ToEquation()
        {
            return new Equation(Equation.JoinOp(Symbol.UltimateLoadSymbol, "=", Equation.Fraction(
                Equation.JoinSym(3, Symbol.ElasticModulusSymbol, Symbol.SecondMomentSymbol, Symbol.SupportFactorSymbol, Symbol.Delta),
                Symbol.HeightSymbol + Form.Sup(3))));
        }
    }
}
