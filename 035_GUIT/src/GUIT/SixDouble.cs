/*
 * Returns null for an empty sequence; otherwise it splits each SixTuple into its Axial and Rotary
 * parts and runs the ThreeTuple method on each. ExtremeComponent pairs the two Item1 results into
 * one SixTuple and the two Item2 results into another, and MaxAbsComponent2Tuple returns the axial
 * and rotary results as a pair. The sequence is enumerated three times, so it must yield the same
 * items every time.
 */
using System;
using System.Linq;

namespace GUIT
{
    #region Calculation

    public static class SixDoubleExtensions
    {
        public static Tuple<SixTuple<double>, SixTuple<double>> ExtremeComponent(this System.Collections.Generic.IEnumerable<SixTuple<double>> items)
        {
            int count = items.Count();
            if (count == 0) return null;

            Tuple<ThreeTuple<double>, ThreeTuple<double>> axial = items.Select(item => item.Axial).ExtremeComponent();
            Tuple<ThreeTuple<double>, ThreeTuple<double>> rotary = items.Select(item => item.Rotary).ExtremeComponent();

            return Tuple.Create(new SixTuple<double>(axial.Item1, rotary.Item1), new SixTuple<double>(axial.Item2, rotary.Item2));
        }

        public static Tuple<double, double> MaxAbsComponent2Tuple(this System.Collections.Generic.IEnumerable<SixTuple<double>> items)
        {
            int count = items.Count();
            if (count == 0) return null;

            double axial = items.Select(item => item.Axial).MaxAbsComponent();
            double rotary = items.Select(item => item.Rotary).MaxAbsComponent();

            return Tuple.Create(axial, rotary);
        }
    }

    #endregion
}
