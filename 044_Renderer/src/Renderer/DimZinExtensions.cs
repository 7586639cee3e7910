/*
 * Translates linear zero-suppression settings between ZeroSuppressionLinear and the geometry
 * library's LZeroSuppression. The six listed members pair one to one, so they survive a round
 * trip. Both directions fall back to the pair DecimalAll and Yes.
 */
using static MiviTro.Geometry.LUnits;
using UIData;

namespace Renderer
{
    static class DimZinExtensions
    {
        public static LZeroSuppression ToVdDimZin(this ZeroSuppressionLinear ZeroSupLinear)
        {
            // A value with no case, such as an integer cast outside the enum, is treated the same
            // as DecimalAll and yields Yes.
            switch (ZeroSupLinear)
            {
                case ZeroSuppressionLinear.None:
                    return LZeroSuppression.BothNo;
                case ZeroSuppressionLinear.Feet:
                   return LZeroSuppression.FeetZero;
                case ZeroSuppressionLinear.Inches:
                    return LZeroSuppression.InchZero;
                case ZeroSuppressionLinear.DecimalLeading:
                    return LZeroSuppression.LeadingSuppress;
                case ZeroSuppressionLinear.DecimalTrailing:
                    return LZeroSuppression.TrailingSuppress;
                case ZeroSuppressionLinear.DecimalAll:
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
                    return ZeroSuppressionLinear.None;
                case LZeroSuppression.FeetZero:
                    return ZeroSuppressionLinear.Feet;
                case LZeroSuppression.InchZero:
                    return ZeroSuppressionLinear.Inches;
                case LZeroSuppression.LeadingSuppress:
                    return ZeroSuppressionLinear.DecimalLeading;
                case LZeroSuppression.TrailingSuppress:
                    return ZeroSuppressionLinear.DecimalTrailing;
                case LZeroSuppression.Yes :
                    return ZeroSuppressionLinear.DecimalAll;
                // Unmatched library values come back as DecimalAll, which is what Yes produces.
                default :
                    return ZeroSuppressionLinear.DecimalAll;
            }

        }
    }
}
