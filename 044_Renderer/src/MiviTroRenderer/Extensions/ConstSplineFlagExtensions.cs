using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class ConstSplineFlagExtensions
    {
        public static VdConstSplineFlag ToVdSplineFlag(this UIData.ConstSplineFlag ConstSplineFlag)
        {
            switch (ConstSplineFlag)
            {
                case UIData.ConstSplineFlag.CreateSplineFittingPoint: return VdConstSplineFlag.CreateSplineFittingPoint;
                case UIData.ConstSplineFlag.OriginalFitPointSpline: return VdConstSplineFlag.OriginalFitPointSpline;
                case UIData.ConstSplineFlag.SplineFrame: return VdConstSplineFlag.SplineFrame;
                case UIData.ConstSplineFlag.Undefined: return VdConstSplineFlag.Undefined;
                default: return (VdConstSplineFlag)ConstSplineFlag;
            }
        }

        public static UIData.ConstSplineFlag ToSplineFlag(this VdConstSplineFlag vdConstSplineFlag)
        {
            switch (vdConstSplineFlag)
            {
                case VdConstSplineFlag.CreateSplineFittingPoint: return UIData.ConstSplineFlag.CreateSplineFittingPoint;
                case VdConstSplineFlag.OriginalFitPointSpline: return UIData.ConstSplineFlag.OriginalFitPointSpline;
                case VdConstSplineFlag.SplineFrame: return UIData.ConstSplineFlag.SplineFrame;
                case VdConstSplineFlag.Undefined: return UIData.ConstSplineFlag.Undefined;
                default: return (UIData.ConstSplineFlag)vdConstSplineFlag;
            }
        }
    }
}
