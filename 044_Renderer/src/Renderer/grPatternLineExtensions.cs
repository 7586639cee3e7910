/*
 * Converts hatch pattern lines between the UI model and the library's grPatternLine. Angles switch
 * between degrees and radians, origin and offset become points, and dash lengths are appended one
 * by one to the target's existing dash list.
 */
using System;
using MiviTro.DrawElements;
using MiviTro.Render;

namespace Renderer
{
    internal static class grPatternLineExtensions
    {
        public static void Adapt(this UIData.grPatternLine grPatternLine, grPatternLine vdgrPatternLine, ToVDAssist context)
        {
            // Degrees to radians, e.g. 45 becomes about 0.7854.
            vdgrPatternLine.Angle = grPatternLine.Angle * Math.PI / 180;
            vdgrPatternLine.Origin = grPatternLine.Origin.TogPoints();
            vdgrPatternLine.Offset = grPatternLine.Offset.TogPoints();
            // A null dash list is skipped, leaving the vd line's dashes as they were.
            if (grPatternLine.Dashes != null)
            {
                foreach (double dash in grPatternLine.Dashes)
                {
                    vdgrPatternLine.Dashes.Add(dash);
                }
            }
        }
        public static grPatternLine ToVdPatternLine(this UIData.grPatternLine grPatternLine, ToVDAssist context)
        {
            grPatternLine vdgrPatternLine = new grPatternLine();
            grPatternLine.Adapt(vdgrPatternLine, context);
            return vdgrPatternLine;
        }

        public static void Adapt(this grPatternLine vdPatternLine, UIData.grPatternLine grPatternLine, FromVDAssist context)
        {
            // Radians to degrees: π/4 gives 45.
            grPatternLine.Angle = vdPatternLine.Angle / Math.PI * 180;
            // There is no null check here, so the UI line's Dashes collection must already exist.
            foreach (double dash in vdPatternLine.Dashes)
            {
                grPatternLine.Dashes.Add(dash);
            }
            grPatternLine.Origin = vdPatternLine.Origin.ToPoint(context);
            grPatternLine.Offset = vdPatternLine.Offset.ToPoint(context);
        }
        public static UIData.grPatternLine ToPatternLine(this grPatternLine vdgrPatternLine, FromVDAssist context)
        {
            UIData.grPatternLine grPatternLine = new UIData.grPatternLine();
            vdgrPatternLine.Adapt(grPatternLine, context);
            return grPatternLine;
        }
    }
}
