/*
 * Maps fill modes between the application's ConstFill enum and the drawing library's VdConstFill
 * enum. The two switches are exact inverses over the thirteen listed members, so any of those
 * values survives a round trip unchanged. Values outside the lists fall back to None on the
 * library side and FillModeNone on the application side, which ArcExtensions treats as no hatch.
 */
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;

using UIData;

namespace Renderer
{
    static class ConstFillExtensions
    {
        /// <summary>
        /// Each case assigns the local and returns it in one statement, so the default value the
        /// local is created with is never returned. Pairs are matched by the listed cases, not by
        /// name: FillModeHatchBlock becomes ArrowHead and FillModeHatchCross becomes Checker.
        /// </summary>
        public static VdConstFill ToVdFillMode(this ConstFill ConstFill)
        {
            VdConstFill FillMode = new VdConstFill();
            switch (ConstFill)
            {
                case ConstFill.FillModeHatchBlock:
                    return FillMode = VdConstFill.ArrowHead;
                case ConstFill.FillModeHatchBDiagonal:
                    return FillMode = VdConstFill.BackwardHatch;
                case ConstFill.FillModeHatchCross:
                    return FillMode = VdConstFill.Checker;
                case ConstFill.CircularGradient:
                    return FillMode = VdConstFill.CircularGradient;
                case ConstFill.FillModeHatchFDiagonal:
                    return FillMode = VdConstFill.ForwardHatch;
                case ConstFill.Gradient:
                    return FillMode = VdConstFill.Gradient;
                case ConstFill.FillModeHatchHorizontal:
                    return FillMode = VdConstFill.HorizontalHatch;
                case ConstFill.FillModeImage:
                    return FillMode = VdConstFill.ImageFill;
                case ConstFill.FillModeNone:
                    return FillMode = VdConstFill.None;
                case ConstFill.FillModePattern:
                    return FillMode = VdConstFill.PatternFill;
                case ConstFill.RectangularGradient:
                    return FillMode = VdConstFill.RectangularGradient;
                case ConstFill.FillModeSolid:
                    return FillMode = VdConstFill.Solid;
                case ConstFill.FillModeHatchVertical:
                    return FillMode = VdConstFill.VerticalHatch;
                // An enum value with no case here, such as an integer cast into ConstFill, yields
                // None.
                default:
                    return FillMode = VdConstFill.None;
            }
        }
        /// <summary>
        /// Reverse of ToVdFillMode: ArrowHead yields FillModeHatchBlock and Checker yields
        /// FillModeHatchCross, so the pairing matches the forward switch case by case.
        /// </summary>
        public static ConstFill ToFillMode(this VdConstFill vdConstFill)
        {
            ConstFill FillMode =new ConstFill();
            switch (vdConstFill)
            {
                case VdConstFill.ArrowHead:
                    return FillMode = ConstFill.FillModeHatchBlock;
                case VdConstFill.BackwardHatch:
                    return FillMode = ConstFill.FillModeHatchBDiagonal;
                case VdConstFill.Checker:
                    return FillMode = ConstFill.FillModeHatchCross;
                case VdConstFill.CircularGradient:
                    return FillMode = ConstFill.CircularGradient;
                case VdConstFill.ForwardHatch:
                    return FillMode = ConstFill.FillModeHatchFDiagonal;
                case VdConstFill.Gradient:
                    return FillMode = ConstFill.Gradient;
                case VdConstFill.HorizontalHatch:
                    return FillMode = ConstFill.FillModeHatchHorizontal;
                case VdConstFill.ImageFill:
                    return FillMode = ConstFill.FillModeImage;
                case VdConstFill.None:
                    return FillMode = ConstFill.FillModeNone;
                case VdConstFill.PatternFill:
                    return FillMode = ConstFill.FillModePattern;
                case VdConstFill.RectangularGradient:
                    return FillMode = ConstFill.RectangularGradient;
                case VdConstFill.Solid:
                    return FillMode = ConstFill.FillModeSolid;
                case VdConstFill.VerticalHatch:
                    return FillMode = ConstFill.FillModeHatchVertical;
                // Unmatched library values turn into FillModeNone, which ArcExtensions.Adapt reads
                // as no fill, leaving the hatch settings at their defaults.
                default :
                    return FillMode = ConstFill.FillModeNone;
            }
        }
    }
}
