/*
 * Computes a seismic influence coefficient from period T, damping ratio zeta, alphamax and
 * characteristic period Tg, using four ranges of T; the three damping helpers feed Solve.
 */
using System;

using CommonT;

namespace GBSeismicDB
{
    public enum DesignGroundMotion
    {
        Frequently, Seldomly, 
    }

    public class alpha
    {
        public static double GetGamma(double zeta)
        {
            return 0.9 + (0.05 - zeta) / (0.3 + 6.0 * zeta);
        }

        public static double GetEta1(double zeta)
        {
            var value = 0.02 + (0.05 - zeta) / (4.0 + 32.0 * zeta);
            if (value < 0.0)
            {
                value = 0.0;
            }
            return value;
        }

        public static double GetEta2(double zeta)
        {
            var value = 1.0 + (0.05 - zeta) / (0.08 + 1.6 * zeta);
            // The result never goes below 0.55; at zeta 0.05 it is exactly 1.0.
            if (value < 0.55)
            {
                value = 0.55;
            }
            return value;
        }

        public static double Solve(double T, double zeta, double alphamax, double Tg)
        {
            if (T > 6.0) T = 6.0;
            var Eta2 = GetEta2(zeta);
            var Eta2alphamax = Eta2 * alphamax;
            var gamma = GetGamma(zeta);

            if (T < 0.1)
            {
                // Below 0.1 the value comes from MathExtensions.Extrapolate through the points (0,
                // 0.45·alphamax) and (0.1, eta2·alphamax).
                return MathExtensions.Extrapolate(0.0, 0.45*alphamax, 0.1, Eta2alphamax, T);
            }
            else if (T <= Tg)
            {
                return Eta2alphamax;
            }
            else if (T <= 5.0 * Tg)
            {
                // With zeta 0.05 (gamma 0.9, eta2 1.0), Tg 0.35, alphamax 0.08 and T 0.7, this is
                // 0.5^0.9 × 0.08 ≈ 0.043.
                return Math.Pow(Tg/T, gamma) * Eta2 * alphamax;
            }
            else
            {
                // At T = 5·Tg this matches the previous branch, since (Tg/T)^gamma is then
                // 0.2^gamma.
                return ((Eta2 * Math.Pow(0.2, gamma)) - GetEta1(zeta) * (T - 5.0 * Tg)) * alphamax;
            }
        }
    }
}
