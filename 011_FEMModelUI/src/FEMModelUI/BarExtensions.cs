/*
 * Extension helpers for bars: a length taken from the end joints, a check that sections come from
 * a given list, and appending a chain of beams along a sequence of joints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonT;
using CommonT.Numerically;
using GeometryUI;
using GUIT;

namespace FEMModelUI
{
    public static class BarExtensions
    {
        public static double Length(this Bar bar)
        {
            return bar.Start.Distance(bar.End);
        }

        public static bool CheckSection(this Bar bar, IEnumerable<Section> sections)
        {
            // Uses the default equality of Section. A bar with a null Section passes only if the
            // list contains null.
            return sections.Contains(bar.Section);
        }

        public static Bar CheckSection(this IEnumerable<Bar> bars, IEnumerable<Section> sections)
        {
            // Returns the first bar whose Section is not in the list, or null when every bar
            // passes or there are no bars.
            foreach (var bar in bars)
            {
                if (!bar.CheckSection(sections)) return bar;
            }
            return null;
        }

        public static void Append(this ICollection<Bar> bars, IEnumerable<Joint> jointsOfNewBar, string nameBase, ThreeTuple<double> normal, Section section)
        {
            var number = 0;
            Joint start = null;
            // Each consecutive pair of joints becomes one Beam. Example: joints A, B, C with
            // nameBase "B" add "B1" (A to B) and "B2" (B to C). Fewer than two joints add nothing.
            foreach (var end in jointsOfNewBar)
            {
                if (start != null)
                {
                    // Each bar gets its own clone of the normal, while the Section is shared by
                    // all of them.
                    bars.Add(new Bar(nameBase + number, BarType.Beam, start, end, normal.Clone(), section));
                }
                number++;
                start = end;
            }
        }
    }
}
