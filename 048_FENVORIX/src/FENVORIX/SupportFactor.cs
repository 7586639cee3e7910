/*
 * Computes the support factor kj from a ratio a and a count n, for use as the kj input of
 * FrictionForce and UltimateLoad. Below n = 3 kj is 1. At n = 3 it goes from 0.5 to 1 between a =
 * 0.5 and 0.7. Above 3 it goes from 0.5 to 1 between a = 0.6 and 0.8.
 */
using System;

namespace FENVORIX
{
    public class SupportFactor
    {
        public static double Solve(double a, int n)
        {
            double kj = 0;
            if (n < 3)
                kj = 1;
            else if (n == 3)
            {
                if (a < 0.5)
                    kj = 0.5;
                else if (a > 0.7)
                    kj = 1;
                else
                    kj = CommonT.MathExtensions.Extrapolate(0.5, 0.5, 0.7, 1.0, a);
            }
            else
            {
                if (a >= 0.8)
                    kj = 1;
                else if (a < 0.6)
                    kj = 0.5 - Math.Pow(0.6 - a, 1.8);
                else
                    kj = CommonT.MathExtensions.Extrapolate(0.8, 1.0, 0.6, 0.5, a);

                // Below a = 0.6 the power term can push kj low: a = 0 gives 0.5 − 0.6^1.8 ≈ 0.101,
                // which this floor raises to 0.2.
                if (kj < 0.2)
                    kj = 0.2;
            }
            return kj;
        }
    }
}
