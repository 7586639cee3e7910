/*
 * Maps vertical text justification between UIData.VerticalAlignment and VdConstVerJust for
 * TextExtensions. In both methods, Top, Center, Font and BaseLine pair with VdTextVerTop,
 * VdTextVerMid, VdTextVerFont and VdTextVerBaseline, so each survives a round trip. Other values
 * are cast by number.
 */
using System.Windows.Media.Media3D;
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class VertialAlignmentExtensions
    {
        public static VdConstVerJust ToVdConstVerJust(this UIData.VerticalAlignment VerAlignment)
        {
            switch (VerAlignment)
            {
                case UIData.VerticalAlignment.Top: return VdConstVerJust.VdTextVerTop;
                // UIData's Center is written as VdTextVerMid, and the reverse method reads
                // VdTextVerMid back as Center.
                case UIData.VerticalAlignment.Center: return VdConstVerJust.VdTextVerMid;
                case UIData.VerticalAlignment.Font: return VdConstVerJust.VdTextVerFont;
                case UIData.VerticalAlignment.BaseLine: return VdConstVerJust.VdTextVerBaseline;//0
                default: return (VdConstVerJust)VerAlignment;
            }
        }
        public static UIData.VerticalAlignment ToVerAlignment(this VdConstVerJust VdConstVerJust)
        {
            switch (VdConstVerJust)
            {
                case VdConstVerJust.VdTextVerTop: return UIData.VerticalAlignment.Top;
                case VdConstVerJust.VdTextVerMid: return UIData.VerticalAlignment.Center;
                case VdConstVerJust.VdTextVerFont: return UIData.VerticalAlignment.Font;
                case VdConstVerJust.VdTextVerBaseline: return UIData.VerticalAlignment.BaseLine;
                default: return (UIData.VerticalAlignment)VdConstVerJust;
            }
        }
    }
}
