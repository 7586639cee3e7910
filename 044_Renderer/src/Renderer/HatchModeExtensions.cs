using MiviTro.Render;
using UIData;


namespace Renderer
{
    static class HatchModeExtensions
    {
        public static vdRender.HatchingMethod ToVdHatchMethod(this HatchingMethod HatchMethod)
        {
            vdRender.HatchingMethod vdHatchMethod = new vdRender.HatchingMethod();
            switch (HatchMethod)
            {
                case HatchingMethod.GDIPath:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath;
                case HatchingMethod.GDIPath2:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath2;
                case HatchingMethod.GDIPolygon:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPolygon;
                case HatchingMethod.GDIPolygon2:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPolygon2;
                case HatchingMethod.Triangulated:
                    return vdHatchMethod = vdRender.HatchingMethod.Triangulated;
                default:
                    return vdHatchMethod = vdRender.HatchingMethod.GDIPath;
            }
        }

        public static HatchingMethod ToHatchMethod(this vdRender.HatchingMethod HatchMethod)
        {
            HatchingMethod HatMethodflag = new HatchingMethod();
            switch (HatchMethod)
            {
                case vdRender.HatchingMethod.GDIPath:
                    return HatMethodflag = HatchingMethod.GDIPath;
                case vdRender.HatchingMethod.GDIPath2:
                    return HatMethodflag = HatchingMethod.GDIPath2;
                case vdRender.HatchingMethod.GDIPolygon:
                    return HatMethodflag = HatchingMethod.GDIPolygon;
                case vdRender.HatchingMethod.GDIPolygon2:
                    return HatMethodflag = HatchingMethod.GDIPolygon2;
                case vdRender.HatchingMethod.Triangulated:
                    return HatMethodflag = HatchingMethod.Triangulated;
                default:
                    return HatMethodflag = HatchingMethod.GDIPath;
            }
        }
    }
}
