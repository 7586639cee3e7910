/*
 * Maps line-type element kinds between the UIData enum and the LineTypeSegment enum. Three kinds
 * are translated by name in each direction. Every other value is cast through its underlying
 * number, so those members must share numbers in both enums.
 */
using UIData;
using MiviTro.Render;
using LineTypeSegment = MiviTro.Render.LineTypeSegment;
namespace Renderer
{
    static class LineTypeElementTypeExtensions
    {
        public static LineTypeSegment.LineTypeElementType ToVdFlag(this LineTypeElementType ElementType)
        {
            // Zero is compared numerically rather than through a named member, and it maps to
            // DASHED.
            if (ElementType == 0)
            {
                return LineTypeSegment.LineTypeElementType.DASHED;
            }
            if (ElementType == LineTypeElementType.SHX_TEXT)
            {
                return LineTypeSegment.LineTypeElementType.SHAPE;
            }
            if (ElementType == LineTypeElementType.TTF_TEXT)
            {
                return LineTypeSegment.LineTypeElementType.TEXT;
            }
            // This cast yields the vd member that has the same integer value.
            return (LineTypeSegment.LineTypeElementType)ElementType;
        }
        public static LineTypeElementType  ToFlag(this MiviTro.Render.LineTypeSegment.LineTypeElementType vdElementType)
        {
            // DASHED comes back as Dot.
            if (vdElementType == LineTypeSegment.LineTypeElementType.DASHED)
            {
                return LineTypeElementType.Dot;
            }
            if (vdElementType == LineTypeSegment.LineTypeElementType.SHAPE)
            {
                return LineTypeElementType.SHX_TEXT;
            }
            if (vdElementType == LineTypeSegment.LineTypeElementType.TEXT)
            {
                return LineTypeElementType.TTF_TEXT;
            }
            return (LineTypeElementType)vdElementType;
        }
    }
}
