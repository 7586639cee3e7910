/*
 * Maps gradient fill types between the UI enum and the library pen style's GradientType, with the
 * two methods mirroring each other for seven named pairs. Most names match directly. The
 * exceptions are Linear with GRADIENT_PLANAR, HemiSpherical with GRADIENT_HEMISPHERICAL_HIGH, and
 * HemiSphericalInverted with GRADIENT_HEMISPHERICAL_LOW. A round trip returns the starting value
 * for the named pairs; other values cross by numeric cast and keep their integer.
 */
namespace Renderer
{
    internal static class GradientTypeExtensions
    {
        public static MiviTro.Render.vdGdiPenStyle.GradientType ToVdGradientType(this UIData.GradientType GradientType)
        {
            if (GradientType == UIData.GradientType.GRADIENT_CURVED)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_CURVED;
            }
            else if (GradientType == UIData.GradientType.GRADIENT_CYLINDER_HIGH)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_CYLINDER_HIGH;
            }
            else if (GradientType == UIData.GradientType.HemiSpherical)
            {
                // The plain hemisphere maps to the HIGH variant; the inverted one, below, maps to
                // LOW.
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_HEMISPHERICAL_HIGH;
            }
            else if (GradientType == UIData.GradientType.HemiSphericalInverted)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_HEMISPHERICAL_LOW;
            }
            else if (GradientType == UIData.GradientType.None)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_NONE;
            }
            else if (GradientType == UIData.GradientType.Linear)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_PLANAR;
            }
            else if (GradientType == UIData.GradientType.Spherical)
            {
                return MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_SPHERICAL;
            }
            else
            {
                // A value with no branch keeps its underlying integer, so it lands on whichever vd
                // member has that number, if any.
                return (MiviTro.Render.vdGdiPenStyle.GradientType)GradientType;
            }
        }
        public static UIData.GradientType ToGradientType(this MiviTro.Render.vdGdiPenStyle.GradientType StyGradientType)
        {
            if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_CURVED)
            {
                return UIData.GradientType.GRADIENT_CURVED;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_CYLINDER_HIGH)
            {
                return UIData.GradientType.GRADIENT_CYLINDER_HIGH;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_HEMISPHERICAL_HIGH)
            {
                return UIData.GradientType.HemiSpherical;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_HEMISPHERICAL_LOW)
            {
                return UIData.GradientType.HemiSphericalInverted;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_NONE)
            {
                return UIData.GradientType.None;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_PLANAR)
            {
                return UIData.GradientType.Linear;
            }
            else if (StyGradientType == MiviTro.Render.vdGdiPenStyle.GradientType.GRADIENT_SPHERICAL)
            {
                return UIData.GradientType.Spherical;
            }
            else
            {
                // Same numeric passthrough in the reverse direction. A member added to either enum
                // needs a branch both here and in ToVdGradientType to keep its meaning.
                return (UIData.GradientType)StyGradientType;
            }
        }
    }
}
