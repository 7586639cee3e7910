/*
 * Computes the natural period T1 = 2π√(Geq/(g·k)) with g = 9.8 and builds the matching
 * root-and-fraction display formula.
 */
using System;
using AWHelper;

namespace FENVORIX
{
    public class Period
    {
        /// <summary>
        /// 重力加速度
        /// </summary>
        public const double Gravity = 9.8;

        public static double Solve(double Geq, double k)
        {
            // For example, Geq = 9.8 and k = 1 give 2π ≈ 6.283.
            return 2 * Math.PI * Math.Sqrt(Geq / (Period.Gravity * k));
        }

        public static Equation ToEquation()
        {
            return new Equation(
                Equation.JoinOp(Symbol.PeriodSymbol, "=", Equation.JoinSym(2, Symbol.CircleConstantSymbol, Equation.Root(
                Equation.Fraction(Symbol.EquivalentWeightSymbol, Symbol.GravitySymbol + Symbol.StiffnessSymbol)))));
        }
    }
}
