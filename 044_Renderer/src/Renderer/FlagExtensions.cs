/*
 * Converts text-style flags between TextStyleFlag and the library's VdConstTextstyleFlag. The four
 * listed members pair one to one, with AnnotativeIsText matched to AnnotativeAndTextStyle. Any
 * unmatched value, in either direction, becomes Normal.
 */
using MiviTro.Professional.Constants;
using UIData;

namespace Renderer
{
    static class FlagExtensions
    {
        public static VdConstTextstyleFlag ToVdFlag(this TextStyleFlag textStyleFlag)
        {
            // The local starts at the enum's default value, but each branch overwrites it before
            // returning, so that default never reaches the caller.
            VdConstTextstyleFlag vdTextStyleFlag = new VdConstTextstyleFlag();
            switch (textStyleFlag)
            {
                case TextStyleFlag.Annotative:
                    return vdTextStyleFlag = VdConstTextstyleFlag.Annotative;
                case TextStyleFlag.AnnotativeIsText:
                    return vdTextStyleFlag = VdConstTextstyleFlag.AnnotativeAndTextStyle;
                case TextStyleFlag.Normal:
                    return vdTextStyleFlag = VdConstTextstyleFlag.Normal;
                case TextStyleFlag.TextStyle:
                    return vdTextStyleFlag = VdConstTextstyleFlag.TextStyle;
                // A TextStyleFlag without a case maps to Normal, and converting back also yields
                // Normal, so only the four listed values round-trip.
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
                    return textStyleFlag = TextStyleFlag.Annotative;
                case VdConstTextstyleFlag.AnnotativeAndTextStyle:
                    return textStyleFlag = TextStyleFlag.AnnotativeIsText;
                case VdConstTextstyleFlag.Normal:
                    return textStyleFlag = TextStyleFlag.Normal;
                case VdConstTextstyleFlag.TextStyle:
                    return textStyleFlag = TextStyleFlag.TextStyle;
                default:
                    return textStyleFlag = TextStyleFlag.Normal;
            }
        }
    }
}
