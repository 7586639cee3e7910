/*
 * Converts hatch drawing methods between the application's HatchingMethod and the render library's
 * vdRender.HatchingMethod; ArcExtensions uses it when copying hatch properties. Five members are
 * paired case by case, for example Default with GDIPath and Linear with GDIPolygon2. Unmatched
 * values fall back to Default on one side and GDIPath on the other, which are themselves a pair,
 * so an unknown value converted out and back ends up as Default.
 */
using MiviTro.Render;
using UIData;


namespace Renderer
{
    static class HatchModeExtensions
    {
        public static vdRender.HatchingMethod ToVdHatchMethod(this HatchingMethod HatchMethod)
        {
            // The local starts at the enum default and is overwritten in every return, so that
            // initial value is never the result.
            vdRender.HatchingMethod vdHatchMethod = new vdRender.HatchingMethod();
            switch (HatchMethod)
            {
                case HatchingMethod.Default:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath;
                case HatchingMethod.AutoNormal:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath2;
                case HatchingMethod.SolidFill2d:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPolygon;
                case HatchingMethod.Linear:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPolygon2;
                case HatchingMethod.SolidTriangulation:
                    return vdHatchMethod = vdRender.HatchingMethod.Triangulated;
                default:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath;
            }
        }

        /// <summary>
        /// Inverse of ToVdHatchMethod for the five listed members; an unknown library value becomes
        /// Default.
        /// </summary>
        public static HatchingMethod ToHatchMethod(this vdRender.HatchingMethod HatchMethod)
        {
            HatchingMethod HatMethodflag = new HatchingMethod();
            switch (HatchMethod)
            {
                case vdRender.HatchingMethod.GDIPath:
                    return HatMethodflag = HatchingMethod.Default;
                case vdRender.HatchingMethod.GDIPath2:
                    return HatMethodflag = HatchingMethod.AutoNormal;
                case vdRender.HatchingMethod.GDIPolygon:
                    return HatMethodflag = HatchingMethod.SolidFill2d;
                case vdRender.HatchingMethod.GDIPolygon2:
                    return HatMethodflag = HatchingMethod.Linear;
                case vdRender.HatchingMethod.Triangulated:
                    return HatMethodflag = HatchingMethod.SolidTriangulation;
                default:
                    return HatMethodflag = HatchingMethod.Default;
            }
        }
    }
}
