using MiviTro.Professional.vdPrimaries;
using UIData;

namespace Renderer
{
    static class TransparentcyMethodExtensions
    {
        public static vdFigure.TransparencyMethodEnum ToVdTransparencyMethod(this TransparentcyMethod TranMethod)
        {
            return vdFigure.TransparencyMethodEnum.Undefined;
        }

        public static TransparentcyMethod ToTransparencyMethod(this vdFigure.TransparencyMethodEnum vdTranMethodEnum)
        {
            TransparentcyMethod TransMethodEnum = new TransparentcyMethod();
            switch (vdTranMethodEnum)
            {
                case vdFigure.TransparencyMethodEnum.Dither:
                    return TransMethodEnum = TransparentcyMethod.Dither;
                case vdFigure.TransparencyMethodEnum.None:
                    return TransMethodEnum = TransparentcyMethod.None;
                case vdFigure.TransparencyMethodEnum.Real:
                    return TransMethodEnum = TransparentcyMethod.Real;
                case vdFigure.TransparencyMethodEnum.Undefined:
                    return TransMethodEnum = TransparentcyMethod.Undefined;
                default:
                    return TransMethodEnum = TransparentcyMethod.Undefined;
            }

        }
    }

}
