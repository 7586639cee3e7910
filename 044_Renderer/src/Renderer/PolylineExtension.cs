/*
 * Converts polylines between UIData.Polyline and the vdFigures vdPolyline. Going to vd, the vertex
 * list is emptied, common properties are applied, and then vertices, pen width, closed flag, an
 * optional hatch, knots and spline flag are written. Going back, the UIData vertex list is
 * cleared, the same fields are read, and hatch patterns are resolved by name against the model's
 * pattern list. Neither direction clears knots, so knots on a reused target add to the ones
 * already there.
 */
using System.Collections.Generic;
using System.Windows.Media;
using UIData;
using UIData.Drawables.Complexes;
using UIData.Resources.Extensions;
using vdConst = MiviTro.Professional.Constants;
namespace Renderer
{
    /// <summary>
    /// 多段线扩展类
    /// </summary>
    internal static class PolylineExtensions
    {
        public static void Adapt(this UIData.Polyline polyline, MiviTro.Professional.vdFigures.vdPolyline vdPolyLine, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            // Emptying the list first keeps a repeated Adapt on the same vdPolyline from adding
            // duplicate vertices.
            vdPolyLine.VertexList.RemoveAll();
            polyline.AdaptTo(vdPolyLine, context, Infos);

            // Pen width is scaled by the context's pen-width factor.
            vdPolyLine.PenWidth = (polyline.PenWidth.Value * context.scalePenWidth);
            vdPolyLine.PenWidth = vdPolyLine.PenWidth;
            foreach (var v in polyline.Vertexes)
            {
                vdPolyLine.VertexList.Add(v.ToVdVertex(context,Infos));
            }
            // The closed state maps to exactly one of the two flags.
            vdPolyLine.Flag = polyline.IsClosed ? vdConst.VdConstPlineFlag.VdPline_Closed : vdConst.VdConstPlineFlag.VdPline_Open;
            // This also replaces the source polyline's hatch object with a fresh Hatch.
            polyline.HantchPropertise = new Hatch();
            // Hatch is cleared first, so the vd polyline gets one only when all three conditions
            // below hold.
            vdPolyLine.HatchProperties = null;
            // A hatch needs the select flag, a fill mode other than none, and a pattern.
            if (polyline.IsSelect && polyline.Fillmode != ConstFill.FillModeNone && polyline.HatchPattern != null)
            {
                vdPolyLine.HatchProperties = new MiviTro.Professional.vdObjects.vdHatchProperties();
                vdPolyLine.HatchProperties.HatchPattern = polyline.HatchPattern.ToVdHatchPattern(context);
                vdPolyLine.HatchProperties.FillMode = polyline.Fillmode.ToVdFillMode();
                vdPolyLine.HatchProperties.HatchAngle = polyline.HatchAngle.Value;
                // Hatch scale uses scalePoint, the same factor as the geometry, while the angle is
                // copied unscaled.
                vdPolyLine.HatchProperties.HatchScale = polyline.HatchScale.Value * context.scalePoint;
                vdPolyLine.HatchProperties.DrawBoundary = polyline.DrawBoundary;
                // The background fill follows the layer and the fill itself follows the block.
                vdPolyLine.HatchProperties.FillBkColor = new MiviTro.Professional.vdObjects.vdColor() { ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByLayer };
                vdPolyLine.HatchProperties.FillColor = new MiviTro.Professional.vdObjects.vdColor() { ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByBlock };
            }
            // Knots are added to whatever the target already holds, since vdPolyLine.Knots is not
            // cleared.
            foreach (var k in polyline.Knots)
            {
                double knot = k;
                vdPolyLine.Knots.Add(knot);
            }
            vdPolyLine.SPlineFlag = polyline.SplineFlag.ToVdSplineFlag();
            

        }

        public static MiviTro.Professional.vdFigures.vdPolyline TovdPolyline(this Polyline polyline, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            var vdPolyline = new MiviTro.Professional.vdFigures.vdPolyline();
            vdPolyline.SetUnRegisterDocument(context.Doc);
            vdPolyline.setDocumentDefaults();
            polyline.Adapt(vdPolyline, context,Infos, isRoot );
            return vdPolyline;
        }

        public static void Adapt(this MiviTro.Professional.vdFigures.vdPolyline vdPolyLine, UIData.Polyline polyline, FromVDAssist context)
        {
            // Clearing prevents duplicate vertices when an existing UIData polyline is adapted
            // again.
            polyline.Vertexes.Clear();
            polyline.AdaptFrom(vdPolyLine, context);
            polyline.PenWidth = new UIData.Expression<double>()
            {
                Content = (vdPolyLine.PenWidth * context.scalePenWidth).ToString(),
                Value = vdPolyLine.PenWidth * context.scalePenWidth,
                ResultState = ExpressionResultState.Valid
            };
            foreach (object eachv in vdPolyLine.VertexList)
            {

                // Each vertex list entry must be a MiviTro.Geometry.Vertex, or the cast throws.
                var vdVertex = (MiviTro.Geometry.Vertex)eachv;
                polyline.Vertexes.Add(vdVertex.ToVertex(context));

            }
            polyline.IsClosed = vdPolyLine.Flag == vdConst.VdConstPlineFlag.VdPline_Closed;
            polyline.HantchPropertise = new Hatch();
            // IsSelect is set only when a hatch is present; without one, it keeps its earlier
            // value.
            if (vdPolyLine.HatchProperties != null)
            {
                polyline.IsSelect = true;
                // Every model pattern is checked and a later name match overwrites an earlier one.
                // A vd pattern named "Default" always resolves to pattern 0, which requires the
                // list to be non-empty. With no match, HatchPattern keeps its previous value.
                for (int i = 0; i < context.Model.HatchPatterns.Count; i++)
                {

                    if (vdPolyLine.HatchProperties.HatchPattern.Name == context.Model.HatchPatterns[i].Name)
                    {

                        polyline.HatchPattern = context.Model.HatchPatterns[i];
                    }
                    else if (vdPolyLine.HatchProperties.HatchPattern.Name == "Default")
                    {
                        polyline.HatchPattern = context.Model.HatchPatterns[0];
                    }

                }
                polyline.Fillmode = vdPolyLine.HatchProperties.FillMode.ToFillMode();
                polyline.HatchAngle = new Expression<double>
                {
                    Content = vdPolyLine.HatchProperties.HatchAngle.ToString(),
                    Value = vdPolyLine.HatchProperties.HatchAngle,
                    ResultState = ExpressionResultState.Valid
                };
                // On this side hatch scale is multiplied by scaleHeight.
                polyline.HatchScale = new Expression<double>
                {
                    Content = (vdPolyLine.HatchProperties.HatchScale * context.scaleHeight).ToString(),
                    Value = vdPolyLine.HatchProperties.HatchScale * context.scaleHeight,
                    ResultState = ExpressionResultState.Valid
                };
                polyline.DrawBoundary = vdPolyLine.HatchProperties.DrawBoundary;
            }
            foreach (object kv in vdPolyLine.Knots)
            {
                // Each knot is unboxed, so every entry must be a boxed double.
                double v = (double)kv;
                polyline.Knots.Add(v);
            }
            polyline.SplineFlag = vdPolyLine.SPlineFlag.ToSplineFlag();
        }

        public static UIData.Polyline ToPolyline(this MiviTro.Professional.vdFigures.vdPolyline vdPolyline, FromVDAssist context)
        {
            var polyline = new UIData.Polyline();
            vdPolyline.Adapt(polyline, context);
            return polyline;
        }

    }
}
