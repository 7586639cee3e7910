/*
 * Converts line type draw methods between UIData.LineTypeDrawMethod and
 * MiviTro.Render.LineType.LineTypeDrawMethod. Both methods pair Center with Retain and Start with
 * Rebase, so either value survives a round trip. Other values are carried over by their integer
 * value. LineTypeExtensions calls both directions.
 */
namespace Renderer
{
    internal static class LineTypeDrawMethodExtensions
    {
        public static MiviTro.Render.LineType.LineTypeDrawMethod ToVdDrawMethod(this UIData.LineTypeDrawMethod LineTypeDrawMethod)
        {
            switch (LineTypeDrawMethod)
            {
                case UIData.LineTypeDrawMethod.Center: return MiviTro.Render.LineType.LineTypeDrawMethod.Retain;
                case UIData.LineTypeDrawMethod.Start: return MiviTro.Render.LineType.LineTypeDrawMethod.Rebase;
                default: return (MiviTro.Render.LineType.LineTypeDrawMethod)LineTypeDrawMethod;
            }
        }
        public static UIData.LineTypeDrawMethod ToDrawMethod(this MiviTro.Render.LineType.LineTypeDrawMethod vdLineTypeDrawMethod)
        {
            switch (vdLineTypeDrawMethod)
            {
                case MiviTro.Render.LineType.LineTypeDrawMethod.Retain: return UIData.LineTypeDrawMethod.Center;
                case MiviTro.Render.LineType.LineTypeDrawMethod.Rebase: return UIData.LineTypeDrawMethod.Start;
                default: return (UIData.LineTypeDrawMethod)vdLineTypeDrawMethod;
            }
        }
    }
}
