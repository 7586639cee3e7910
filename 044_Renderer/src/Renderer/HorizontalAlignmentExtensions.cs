/*
 * Maps horizontal text justification between UIData.HorizontalAlignment and VdConstHorJust.
 * ToVdConstHorJust and ToHorAlignment hold the same five pairs (Right, Center, Aligned, Left and
 * Mid), so converting to the drawing library and back returns the original member. Values outside
 * those five are cast by their underlying integer. TextExtensions uses both methods when filling
 * and reading a vdText.
 */
using System.Windows.Media.Media3D;
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class HorizontalAlignmentExtensions
    {
        public static VdConstHorJust ToVdConstHorJust(this UIData.HorizontalAlignment hAlignment)
        {
            switch (hAlignment)
            {
                // Center and Mid stay distinct: Center maps to VdTextHorCenter and Mid maps to
                // VdTextHorMid, and the reverse method keeps them apart.
                case UIData.HorizontalAlignment.Right: return VdConstHorJust.VdTextHorRight;
                case UIData.HorizontalAlignment.Center: return VdConstHorJust.VdTextHorCenter;
                case UIData.HorizontalAlignment.Aligned: return VdConstHorJust.VdTextHorAlign;
                case UIData.HorizontalAlignment.Left: return VdConstHorJust.VdTextHorLeft;
                case UIData.HorizontalAlignment.Mid: return VdConstHorJust.VdTextHorMid;
                default: return (VdConstHorJust)hAlignment;
            }
        }
        public static UIData.HorizontalAlignment ToHorAlignment(this VdConstHorJust vdConstHorJust)
        {
            switch (vdConstHorJust)
            {
                case VdConstHorJust.VdTextHorRight: return UIData.HorizontalAlignment.Right;
                case VdConstHorJust.VdTextHorCenter: return UIData.HorizontalAlignment.Center;
                case VdConstHorJust.VdTextHorAlign: return UIData.HorizontalAlignment.Aligned;
                case VdConstHorJust.VdTextHorLeft: return UIData.HorizontalAlignment.Left;
                case VdConstHorJust.VdTextHorMid: return UIData.HorizontalAlignment.Mid;
                default: return (UIData.HorizontalAlignment)vdConstHorJust;
            }
        }
    }
}
