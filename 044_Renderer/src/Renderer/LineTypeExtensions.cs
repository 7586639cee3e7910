/*
 * Copies line type definitions between UIData.LineType and vdLineType, including each dash
 * segment, which is converted through ToVdSegment and ToSegment. Adapt writes into a supplied
 * target, and each To method creates the target first. The draw method is converted through
 * LineTypeDrawMethodExtensions.
 */
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;
                
namespace Renderer
{
    public static class LineTypeExtensions
    {
        public static void Adapt(this UIData.LineType LineType, vdLineType vdLineType)
        {
            vdLineType.Name = LineType.Name;
            vdLineType.DrawMethod = LineType.DrawMethod.ToVdDrawMethod();
            vdLineType.Deleted = LineType.Deleted;
            vdLineType.IsDPIScale = LineType.IsDPIScale;
            vdLineType.Comment = LineType.Comment;
            // Segments may be null on the UIData side, in which case this step is skipped. Items
            // are appended with AddItem, so adapting into a line type that already holds segments
            // adds to them.
            if (LineType.Segments != null)
            {
                foreach (var item in LineType.Segments)
                {
                    vdLineType.Segments.AddItem(item.ToVdSegment());
                }
            }
        }
        public static vdLineType ToVdLineType(this UIData.LineType LineType)
        {
            vdLineType vdLineType = new vdLineType();
            LineType.Adapt(vdLineType);
            return vdLineType;
        }
        public static void Adapt(this vdLineType vdLineType, UIData.LineType LineType)
        {
            LineType.Name = vdLineType.Name;
            LineType.DrawMethod = vdLineType.DrawMethod.ToDrawMethod();
            LineType.Deleted = vdLineType.Deleted;
            LineType.IsDPIScale = vdLineType.IsDPIScale;
            LineType.Comment = vdLineType.Comment;
            // The target's Segments list must already exist here, and new segments are appended
            // after any it already holds.
            foreach (LineTypeSegment item in vdLineType.Segments)
            {
                LineType.Segments.Add(item.ToSegment());
            }
        }
        public static UIData.LineType ToLineType(this vdLineType vdLineType)
        {
            UIData.LineType LineType = new UIData.LineType();
            vdLineType.Adapt(LineType);
            return LineType;
        }
    }
}
