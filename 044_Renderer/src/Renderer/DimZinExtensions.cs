using MiviTro.Geometry.LUnits;
using UIData;

namespace Renderer
{
    static class DimZinExtensions
    {
        public static LZeroSuppression ToVdDimZin(this ZeroSuppressionLinear ZeroSupLinear)
        {
            switch (ZeroSupLinear)
            {
                case ZeroSuppressionLinear.BothNo:
                    return LZeroSuppression.BothNo;
                case ZeroSuppressionLinear.FeetZero:
                   return LZeroSuppression.FeetZero;
                case ZeroSuppressionLinear.InchZero:
                    return LZeroSuppression.InchZero;
                case ZeroSuppressionLinear.LeadingSurpress:
                    return LZeroSuppression.LeadingSuppress;
                case ZeroSuppressionLinear.TrailingSurpress:
                    return LZeroSuppression.TrailingSuppress;
                case ZeroSuppressionLinear.Yes:
                    return LZeroSuppression.Yes;
                default :
                    return LZeroSuppression.Yes;
            }
              
        }

        public static ZeroSuppressionLinear ToDimZin(this LZeroSuppression LZeroSuppression)
        {
            switch (LZeroSuppression)
            {
                case LZeroSuppression.BothNo:
                    return ZeroSuppressionLinear.BothNo;
                case LZeroSuppression.FeetZero:
                    return ZeroSuppressionLinear.FeetZero;
                case LZeroSuppression.InchZero:
                    return ZeroSuppressionLinear.InchZero;
                case LZeroSuppression.LeadingSuppress:
                    return ZeroSuppressionLinear.LeadingSurpress;
                case LZeroSuppression.TrailingSuppress:
                    return ZeroSuppressionLinear.TrailingSurpress;
                case LZeroSuppression.Yes :
                    return ZeroSuppressionLinear.Yes;
                default :
                    return ZeroSuppressionLinear.Yes;
            }

        }
    }
}
