/*
 * Computes a lateral stiffness as 3·E·I/H³ and builds the matching display formula from Symbol
 * strings through the AWHelper Equation helpers.
 */
using System;
using AWHelper;

namespace FENVORIX
{
    public class BeamStiffness
    {
        public const double ElasticModulus = 2.06e11;

        public static double Solve(double I, double H)
        {
            // The literal 6.18e11 equals 3 × ElasticModulus; for example, I = 1e-4 and H = 2 give
            // 6.18e7 / 8 = 7.725e6.
            return 6.18e11 * I / Math.Pow(H, 3);
        }
        public static Equation ToEquation()
        {
            return new Equation(Equation.JoinOp(Symbol.StiffnessSymbol, "=", Equation.Fraction(
                Equation.JoinSym(3, Symbol.ElasticModulusSymbol, "Σ", Symbol.SecondMomentSymbol), Symbol.HeightSymbol + Form.Sup(3))));
        }
    }
}
