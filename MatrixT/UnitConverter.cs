/*
 * Converts an angle from radians to degrees; for example, π/2 gives 90.
 */
using System;

namespace MatrixT
{
    public static class UnitConverter
    {
        public static double RadToDeg(double angle)
        {
            return angle * 180 / Math.PI;
        }
    }
}
