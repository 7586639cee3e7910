/*
 * Copies extra text-style settings between the application's TextStyleExtra and the library's
 * grTextStyleExtra. Both Adapt methods move the same six values field for field: bold, outline,
 * italic, overline, strike-out and obliquing angle. The text-line setting is converted with
 * ToTextLineFlag or ToTextLine. The To methods create a new target and fill it through the
 * matching Adapt, so either direction can also update an existing object in place.
 */
using MiviTro.Render;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.Constants;
using UIData;

namespace Renderer
{
    static class TextStyleExtraExtensions
    {
        public static void Adapt(this TextStyleExtra TextStyleExtra, grTextStyleExtra vdTextStyleExtra)
        {
            vdTextStyleExtra.Bold = TextStyleExtra.Bold;
            vdTextStyleExtra.DrawOutline = TextStyleExtra.DrawOutline;
            vdTextStyleExtra.IsItalic = TextStyleExtra.IsItalic;
            vdTextStyleExtra.IsOverLine = TextStyleExtra.IsOverLine;
            vdTextStyleExtra.IsStrikeOut = TextStyleExtra.IsStrikeOut;
            vdTextStyleExtra.ObliquingAngle = TextStyleExtra.ObliquingAngle;

            // TextLine is the only member passed through a conversion method instead of being
            // assigned directly.
            vdTextStyleExtra.TextLine = TextStyleExtra.TextLine.ToTextLineFlag();
        }
        public static grTextStyleExtra ToVdTextStyleExtra(this TextStyleExtra TextStyleExtra)
        {
            grTextStyleExtra vdTextStyleExtra = new grTextStyleExtra();
            TextStyleExtra.Adapt(vdTextStyleExtra);
            return vdTextStyleExtra;
        }
        /// <summary>
        /// Reverse of the first Adapt; properties not listed here keep whatever value the
        /// TextStyleExtra already had.
        /// </summary>
        public static void Adapt(this grTextStyleExtra vdTextStyleExtra, TextStyleExtra TextStyleExtra)
        {
            TextStyleExtra.Bold = vdTextStyleExtra.Bold;
            TextStyleExtra.DrawOutline = vdTextStyleExtra.DrawOutline;
            TextStyleExtra.IsItalic = vdTextStyleExtra.IsItalic;
            TextStyleExtra.IsOverLine = vdTextStyleExtra.IsOverLine;
            TextStyleExtra.IsStrikeOut = vdTextStyleExtra.IsStrikeOut;
            TextStyleExtra.ObliquingAngle = vdTextStyleExtra.ObliquingAngle;

            TextStyleExtra.TextLine = vdTextStyleExtra.TextLine.ToTextLine();
        }
        public static TextStyleExtra ToTextStyleExtra(this grTextStyleExtra vdTextStyleExtra)
        {
            TextStyleExtra TextStyleExtra = new TextStyleExtra();
            vdTextStyleExtra.Adapt(TextStyleExtra);
            return TextStyleExtra;
        }
    }
}
