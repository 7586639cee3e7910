/*
 * Converts line-type segments between UIData and MiviTro.Render in both directions. Dash length is
 * multiplied by the global RenderObject.usePaper.paper factor on the way to render and divided by
 * it on the way back, and the shape fields are copied unchanged. The shape style is converted
 * through the text-style extensions only when it is present.
 */
using UIData.Resources.Extensions;
using UIData;
using MiviTro.Render;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
namespace Renderer
{
    internal static class SegmentExtensions
    {
        public static void Adapt(this UIData.LineTypeSegment LineTypeSegment , MiviTro.Render.LineTypeSegment vdLineTypeSegment)
        {
            // Dash length is scaled by the shared paper factor, for example 2 × 50 = 100; the
            // reverse Adapt divides by the same factor, which gives 2 again as long as the factor
            // has not changed in between.
            vdLineTypeSegment.DashLen = LineTypeSegment.DashLen * RenderObject.usePaper.paper;
            vdLineTypeSegment.Flag = LineTypeSegment.Flag.ToVdFlag();
            vdLineTypeSegment.ShapeScale = LineTypeSegment.ShapeScale;
            vdLineTypeSegment.ShapeText = LineTypeSegment.ShapeText;
            
            
            vdLineTypeSegment.Shapenumber = LineTypeSegment.Shapenumber;
            vdLineTypeSegment.ShapeOffsetX = LineTypeSegment.ShapeOffsetX;
            vdLineTypeSegment.ShapeOffsetY = LineTypeSegment.ShapeOffsetY;
            vdLineTypeSegment.ShapeRotation = LineTypeSegment.ShapeRotation;
            // When the source has no shape style, the target keeps the one it already had instead
            // of having it set to null.
            if (LineTypeSegment.ShapeStyle!=null)
            {
                vdLineTypeSegment.ShapeStyle = LineTypeSegment.ShapeStyle.ToVdgrTextStyle(); 
            }
        }

        public static MiviTro.Render.LineTypeSegment ToVdSegment(this UIData.LineTypeSegment LineTypeSegment)
        {
            var vdLineTypeSegment = new MiviTro.Render.LineTypeSegment();
            LineTypeSegment.Adapt(vdLineTypeSegment);
            return vdLineTypeSegment;
        }

        public static void Adapt(this MiviTro.Render.LineTypeSegment vdLineTypeSegment, UIData.LineTypeSegment LineTypeSegment)
        {
            // Inverse of the paper scaling used in the forward Adapt.
            LineTypeSegment.DashLen = vdLineTypeSegment.DashLen / RenderObject.usePaper.paper;
            LineTypeSegment.Flag = vdLineTypeSegment.Flag.ToFlag();
            LineTypeSegment.ShapeScale = vdLineTypeSegment.ShapeScale;
            LineTypeSegment.ShapeText = vdLineTypeSegment.ShapeText;
            
            LineTypeSegment.Shapenumber = vdLineTypeSegment.Shapenumber;
            LineTypeSegment.ShapeOffsetX = vdLineTypeSegment.ShapeOffsetX;
            LineTypeSegment.ShapeOffsetY = vdLineTypeSegment.ShapeOffsetY;
            LineTypeSegment.ShapeRotation = vdLineTypeSegment.ShapeRotation;
            if (vdLineTypeSegment.ShapeStyle!=null)
            {
                LineTypeSegment.ShapeStyle = vdLineTypeSegment.ShapeStyle.TogrTextStyle(); 
            }
        }

        public static UIData.LineTypeSegment ToSegment(this MiviTro.Render.LineTypeSegment vdLineTypeSegment)
        {
            var LineTypeSegment = new UIData.LineTypeSegment();
            vdLineTypeSegment.Adapt(LineTypeSegment);
            return LineTypeSegment;
        }
    }
}
