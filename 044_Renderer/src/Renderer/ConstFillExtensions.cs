using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;

using UIData;

namespace Renderer
{
    static class ConstFillExtensions
    {
        public static VdConstFill ToVdFillMode(this ConstFill ConstFill)
        {
            VdConstFill FillMode = new VdConstFill();
            switch (ConstFill)
            {
                case ConstFill.ArrowHead:
                    return FillMode = VdConstFill.ArrowHead;
                case ConstFill.Backwardhatch:
                    return FillMode = VdConstFill.BackwardHatch;
                case ConstFill.Checker:
                    return FillMode = VdConstFill.Checker;
                case ConstFill.CircularGradient:
                    return FillMode = VdConstFill.CircularGradient;
                case ConstFill.Forwardhatch:
                    return FillMode = VdConstFill.ForwardHatch;
                case ConstFill.Gradient:
                    return FillMode = VdConstFill.Gradient;
                case ConstFill.HorizontalHatch:
                    return FillMode = VdConstFill.HorizontalHatch;
                case ConstFill.ImageFill:
                    return FillMode = VdConstFill.ImageFill;
                case ConstFill.None:
                    return FillMode = VdConstFill.None;
                case ConstFill.PatternFill:
                    return FillMode = VdConstFill.PatternFill;
                case ConstFill.RectangularGradient:
                    return FillMode = VdConstFill.RectangularGradient;
                case ConstFill.Solid:
                    return FillMode = VdConstFill.Solid;
                case ConstFill.VerticalHatch:
                    return FillMode = VdConstFill.VerticalHatch;
                default:
                    return FillMode = VdConstFill.None;
            }
        }
        public static ConstFill ToFillMode(this VdConstFill vdConstFill)
        {
            ConstFill FillMode =new ConstFill();
            switch (vdConstFill)
            {
                case VdConstFill.ArrowHead:
                    return FillMode = ConstFill.ArrowHead;
                case VdConstFill.BackwardHatch:
                    return FillMode = ConstFill.Backwardhatch;
                case VdConstFill.Checker:
                    return FillMode = ConstFill.Checker;
                case VdConstFill.CircularGradient:
                    return FillMode = ConstFill.CircularGradient;
                case VdConstFill.ForwardHatch:
                    return FillMode = ConstFill.Forwardhatch;
                case VdConstFill.Gradient:
                    return FillMode = ConstFill.Gradient;
                case VdConstFill.HorizontalHatch:
                    return FillMode = ConstFill.HorizontalHatch;
                case VdConstFill.ImageFill:
                    return FillMode = ConstFill.ImageFill;
                case VdConstFill.None:
                    return FillMode = ConstFill.None;
                case VdConstFill.PatternFill:
                    return FillMode = ConstFill.PatternFill;
                case VdConstFill.RectangularGradient:
                    return FillMode = ConstFill.RectangularGradient;
                case VdConstFill.Solid:
                    return FillMode = ConstFill.Solid;
                case VdConstFill.VerticalHatch:
                    return FillMode = ConstFill.VerticalHatch;
                default :
                    return FillMode = ConstFill.None;
            }
        }
    }
}
