namespace Renderer
{
    internal static class DimaZinExtensions
    {
        public static MiviTro.Geometry.AUnits.AZeroSuppression ToVdDimaZin(this UIData.ZeroSuppressionAngular ZeroSuppressionAngular)
        {
            if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.Feet)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Feet;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.None)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.None;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.Suppress)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Suppress;
            }
            else if (ZeroSuppressionAngular == UIData.ZeroSuppressionAngular.Inches)
            {
                return MiviTro.Geometry.AUnits.AZeroSuppression.Inches;
            }
            else
            {
                return (MiviTro.Geometry.AUnits.AZeroSuppression)ZeroSuppressionAngular;
            }
        }
        public static UIData.ZeroSuppressionAngular ToDimaZin(this MiviTro.Geometry.AUnits.AZeroSuppression AZeroSuppression)
        {
            if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Feet)
            {
                return UIData.ZeroSuppressionAngular.Feet;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.None)
            {
                return UIData.ZeroSuppressionAngular.None;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Suppress)
            {
                return UIData.ZeroSuppressionAngular.Suppress;
            }
            else if (AZeroSuppression == MiviTro.Geometry.AUnits.AZeroSuppression.Inches)
            {
                return UIData.ZeroSuppressionAngular.Inches;
            }
            else
            {
                return (UIData.ZeroSuppressionAngular)AZeroSuppression;
            }
        }
    }
}
