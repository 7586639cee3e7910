using UIData;
using MiviTro.Render;
namespace Renderer
{
    static class LineTypeElementTypeExtensions
    {
        public static LineTypeSegment.LineTypeElementType ToVdFlag(this LineTypeElementType ElementType)
        {
            if (ElementType == 0)
            {
                return LineTypeSegment.LineTypeElementType.DASHED;
            }
            if (ElementType == LineTypeElementType.SHAPE)
            {
                return LineTypeSegment.LineTypeElementType.SHAPE;
            }
            if (ElementType == LineTypeElementType.TEXT)
            {
                return LineTypeSegment.LineTypeElementType.TEXT;
            }
            return (LineTypeSegment.LineTypeElementType)ElementType;
        }
        public static LineTypeElementType  ToFlag(this MiviTro.Render.LineTypeSegment.LineTypeElementType vdElementType)
        {
            if (vdElementType == LineTypeSegment.LineTypeElementType.DASHED)
            {
                return LineTypeElementType.Dash;
            }
            if (vdElementType == LineTypeSegment.LineTypeElementType.SHAPE)
            {
                return LineTypeElementType.SHAPE;
            }
            if (vdElementType == LineTypeSegment.LineTypeElementType.TEXT)
            {
                return LineTypeElementType.TEXT;
            }
            return (LineTypeElementType)vdElementType;
        }
    }
}
