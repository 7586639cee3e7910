using MiviTro.Professional.Constants;
using UIData;

namespace Renderer
{
    static class FlagExtensions
    {
        public static VdConstTextstyleFlag ToVdFlag(this TextStyleFlag textStyleFlag)
        {
            VdConstTextstyleFlag vdTextStyleFlag = new VdConstTextstyleFlag();
            switch (textStyleFlag)
            {
                case TextStyleFlag.BACKWARD:
                    return vdTextStyleFlag = VdConstTextstyleFlag.Annotative;
                case TextStyleFlag.BACKWARD_UPSIDEDOWN:
                    return vdTextStyleFlag = VdConstTextstyleFlag.AnnotativeAndTextStyle;
                case TextStyleFlag.LEFTTORIGHT:
                    return vdTextStyleFlag = VdConstTextstyleFlag.Normal;
                case TextStyleFlag.UPSIDEDOWN:
                    return vdTextStyleFlag = VdConstTextstyleFlag.TextStyle;
                default:
                    return vdTextStyleFlag = VdConstTextstyleFlag.Normal;
            }
        }
        public static TextStyleFlag ToFlag(this VdConstTextstyleFlag ConTextStyleFlag)
        {
            TextStyleFlag textStyleFlag = new TextStyleFlag();
            switch (ConTextStyleFlag)
            {
                case VdConstTextstyleFlag.Annotative:
                    return textStyleFlag = TextStyleFlag.BACKWARD;
                case VdConstTextstyleFlag.AnnotativeAndTextStyle:
                    return textStyleFlag = TextStyleFlag.BACKWARD_UPSIDEDOWN;
                case VdConstTextstyleFlag.Normal:
                    return textStyleFlag = TextStyleFlag.LEFTTORIGHT;
                case VdConstTextstyleFlag.TextStyle:
                    return textStyleFlag = TextStyleFlag.UPSIDEDOWN;
                default:
                    return textStyleFlag = TextStyleFlag.LEFTTORIGHT;
            }
        }
    }
}
