/*
 * Converts shapes between the UIData primitive model and the vd figure types, in both directions.
 * Each method tests the runtime type in a fixed order and hands the object to that type's own
 * converter. ToVdFigure passes the rendering context, the insert-info list and the root flag
 * through unchanged. ToPrimitve passes only the reverse context. In both directions an unmatched
 * type yields null, so every caller receives null for shapes these methods do not cover.
 */
using System.Collections.Generic;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;

namespace Renderer
{
    static class PrimitiveExtensions
    {
        /// <summary>
        /// Handles Line, Polyline, Arc, Circle, Ellipse, Text and Dimension. Any other primitive
        /// returns null, including any array or complex primitive.
        /// </summary>
        public static vdFigure ToVdFigure(this UIData.IPrimitive primitive, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {


            if (primitive is UIData.Line)
            {
                return ((UIData.Line)primitive).ToVdLine(context, Infos, isRoot);
            }
            if (primitive is UIData.Polyline)
            {
                return ((UIData.Polyline)primitive).TovdPolyline(context, Infos, isRoot);
            }
            if (primitive is UIData.Arc)
            {
                return ((UIData.Arc)primitive).ToVdArc(context, Infos, isRoot);
            }
            if (primitive is UIData.Circle)
            {
                return ((UIData.Circle)primitive).ToVdCircle(context, Infos, isRoot);
            }
            if (primitive is UIData.Ellipse)
            {
                return ((UIData.Ellipse)primitive).ToVdEllipse(context, Infos, isRoot);

            }
            if (primitive is UIData.Text)
            {
                return ((UIData.Text)primitive).ToVdText(context, Infos, isRoot);

            }
            if (primitive is UIData.Dimension)
            {
                return ((UIData.Dimension)primitive).ToVdDimension(context, Infos, isRoot);
            }

            return null;
        }
        public static void Reset(this UIData.IPrimitive primitive, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
        }

        /// <summary>
        /// Mirrors ToVdFigure for the same seven figure kinds, building primitives through the
        /// FromVDAssist context.
        /// </summary>
        public static UIData.IPrimitive ToPrimitve(this vdFigure figure, FromVDAssist context)
        {
            if (figure is vdLine)
            {
                return ((vdLine)figure).ToLine(context);
            }
            if (figure is vdPolyline)
            {
                return ((vdPolyline)figure).ToPolyline(context);
            }
            if (figure is vdArc)
            {
                return ((vdArc)figure).ToArc(context);
            }
            if (figure is vdCircle)
            {
                return ((vdCircle)figure).ToCircle(context);
            }
            if (figure is vdEllipse)
            {
                return ((vdEllipse)figure).ToEllipse(context);
            }
            if (figure is vdText)
            {
                // Text that is empty or exactly one space produces no primitive and is treated
                // like an unknown figure. For example, " " returns null, while two spaces are
                // still converted.
                if (((vdText)figure).TextString == "" || ((vdText)figure).TextString == " ")
                {
                    return null;
                }
                return ((vdText)figure).ToText(context);
            }
            if (figure is vdDimension)
            {
                return ((vdDimension)figure).ToDimension(context);
            }
            return null;
        }
    }
}
