/*
 * Copies text-style settings between UIData.grTextStyle and MiviTro.Render.grTextStyle in both
 * directions: the Extra block goes through its own converter, and the font file, SHX big-font file
 * and thickness are copied as they are. Each To method builds a fresh target and fills it through
 * the matching Adapt, so no instance is shared between the two sides.
 */
using UIData.Resources.Extensions;
using UIData;
using MiviTro.Render;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
namespace Renderer
{
    internal static class ExtraExtensions
    {
        public static void Adapt(this UIData.grTextStyle TextStyle , MiviTro.Render.grTextStyle vdTextStyle)
        {
            // Extra is converted rather than assigned, so the target gets an object of its own
            // library's type.
            vdTextStyle.Extra = TextStyle.Extra.ToVdTextStyleExtra();
            vdTextStyle.FontFile = TextStyle.FontFile;
            vdTextStyle.SHXBigFontFile = TextStyle.SHXBigFontFile;
            vdTextStyle.Thickness = TextStyle.Thickness;
        }

        public static MiviTro.Render.grTextStyle ToVdgrTextStyle(this UIData.grTextStyle TextStyle)
        {
            var vdTextStyle = new MiviTro.Render.grTextStyle();
            TextStyle.Adapt(vdTextStyle);
            return vdTextStyle;
        }

        public static void Adapt(this MiviTro.Render.grTextStyle vdTextStyle,UIData.grTextStyle TextStyle)
        {
            TextStyle.Extra = vdTextStyle.Extra.ToTextStyleExtra();
            TextStyle.FontFile = vdTextStyle.FontFile;
            TextStyle.SHXBigFontFile = vdTextStyle.SHXBigFontFile;
            TextStyle.Thickness = vdTextStyle.Thickness;
        }

        public static UIData.grTextStyle TogrTextStyle(this MiviTro.Render.grTextStyle vdTextStyle)
        {
            var TextStyle = new UIData.grTextStyle();
            vdTextStyle.Adapt(TextStyle);
            return TextStyle;
        }
    }
}
