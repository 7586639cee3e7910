/*
 * Converts transparency methods between TransparentcyMethod and the library's
 * vdFigure.TransparencyMethodEnum.
 */
using MiviTro.Professional.vdPrimaries;
using UIData;

namespace Renderer
{
    static class TransparentcyMethodExtensions
    {
        public static vdFigure.TransparencyMethodEnum ToVdTransparencyMethod(this TransparentcyMethod TranMethod)
        {
            // The argument is not read. Every input gives Undefined, which ToTransparencyMethod
            // turns into Default.
            return vdFigure.TransparencyMethodEnum.Undefined;
        }

        public static TransparentcyMethod ToTransparencyMethod(this vdFigure.TransparencyMethodEnum vdTranMethodEnum)
        {
            TransparentcyMethod TransMethodEnum = new TransparentcyMethod();
            // Dither becomes ByBlock, None becomes ByLayer, Real becomes KeepOwn, and Undefined or
            // any unlisted value becomes Default. The initial local value is never returned.
            switch (vdTranMethodEnum)
            {
                case vdFigure.TransparencyMethodEnum.Dither:
                    return TransMethodEnum = TransparentcyMethod.ByBlock;
                case vdFigure.TransparencyMethodEnum.None:
                    return TransMethodEnum = TransparentcyMethod.ByLayer;
                case vdFigure.TransparencyMethodEnum.Real:
                    return TransMethodEnum = TransparentcyMethod.KeepOwn;
                case vdFigure.TransparencyMethodEnum.Undefined:
                    return TransMethodEnum = TransparentcyMethod.Default;
                default:
                    return TransMethodEnum = TransparentcyMethod.Default;
            }

        }
    }

}
