/*
 * Translates angular zero-suppression settings between the UI enum and the library's
 * AZeroSuppression; the two methods mirror each other. Leading pairs with Feet, Trailing with
 * Inches, All with Suppress, and None with None. Any other value crosses over by numeric cast, so
 * it keeps its underlying number rather than its meaning.
 */
namespace Renderer
{
    internal static class DimaZinExtensions
    {
        public static MiviTro.Geometry.AUnits.AZeroSuppression ToVdDimaZin(this UIData.ZeroSuppressionAngular ZeroSuppressionAngular)
        {
            if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.Leading)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Feet;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.None)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.None;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.All)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Suppress;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.Trailing)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Inches;
            }
            else
            {
                // Unlisted values fall through as the same integer, e.g. a UI value numbered 7
                // becomes AZeroSuppression 7 whether or not that member exists.
                return (MiviTro.Geometry.AUnits.AZeroSuppression)ZeroSuppressionAngular;
            }
        }
        public static UIData.ZeroSuppressionAngular ToDimaZin(this MiviTro.Geometry.AUnits.AZeroSuppression AZeroSuppression)
        {
            if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Feet)
            {
                return UIData.ZeroSuppressionAngular.Leading;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.None)
            {
                return UIData.ZeroSuppressionAngular.None;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Suppress)
            {
                return UIData.ZeroSuppressionAngular.All;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Inches)
            {
                return UIData.ZeroSuppressionAngular.Trailing;
            }
            else
            {
                return (UIData.ZeroSuppressionAngular)AZeroSuppression;
            }
        }
    }
}
