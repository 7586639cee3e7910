/*
 * Looks up alphamax in a two-row table: the ground motion level picks the row (Frequently 0,
 * Seldomly 1), and the position from intensity.Index() picks one of six columns.
 */
using System;
using System.Linq;
using CommonT;

namespace GBSeismicDB
{
    public class alphamax
    {
        private static readonly double[][] _table;
        static alphamax()
        {
            _table = new[]
            {
                new[] {0.04, 0.08, 0.12, 0.16, 0.24, 0.32},
                new[] {0.28, 0.50, 0.72, 0.90, 1.20, 1.40}
            };
        }

        public static double Solve(SeismicIntensity intensity, DesignGroundMotion motion)
        {
            int index;
            switch (motion)
            {
                case DesignGroundMotion.Frequently:
                    index = 0;
                    break;
                case DesignGroundMotion.Seldomly:
                    index = 1;
                    break;
                default:
                    index = -1;
                    break;
            }
            // Each row has one entry per distinct intensity, from I6D05g through I9D40g.
            return _table[index][intensity.Index()];
        }
    }
}
