/*
 * Translates spline flags between the UIData enum and the drawing library's VdConstSplineFlag, in
 * both directions. Four members are paired explicitly, and each pair maps back to itself, so
 * FITTING becomes CreateSplineFittingPoint and then returns to FITTING. Any other value is cast by
 * its underlying number.
 */
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class ConstSplineFlagExtensions
    {
        public static VdConstSplineFlag ToVdSplineFlag(this UIData.ConstSplineFlag ConstSplineFlag)
        {
            switch (ConstSplineFlag)
            {
                case UIData.ConstSplineFlag.SFlagFITTING: return VdConstSplineFlag.CreateSplineFittingPoint;
                case UIData.ConstSplineFlag.SFlagQUADRATIC: return VdConstSplineFlag.OriginalFitPointSpline;
                case UIData.ConstSplineFlag.SFlagCONTROLPOINTS: return VdConstSplineFlag.SplineFrame;
                case UIData.ConstSplineFlag.SFlagSTANDARD: return VdConstSplineFlag.Undefined;
                // An unlisted member is converted by its integer value alone, with no name check.
                // A number with no counterpart yields an unnamed enum value rather than an error.
                default: return (VdConstSplineFlag)ConstSplineFlag;
            }
        }

        public static UIData.ConstSplineFlag ToSplineFlag(this VdConstSplineFlag vdConstSplineFlag)
        {
            switch (vdConstSplineFlag)
            {
                case VdConstSplineFlag.CreateSplineFittingPoint: return UIData.ConstSplineFlag.SFlagFITTING;
                case VdConstSplineFlag.OriginalFitPointSpline: return UIData.ConstSplineFlag.SFlagQUADRATIC;
                case VdConstSplineFlag.SplineFrame: return UIData.ConstSplineFlag.SFlagCONTROLPOINTS;
                case VdConstSplineFlag.Undefined: return UIData.ConstSplineFlag.SFlagSTANDARD;
                default: return (UIData.ConstSplineFlag)vdConstSplineFlag;
            }
        }
    }
}
