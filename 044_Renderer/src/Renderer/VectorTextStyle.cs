/*
 * Converts text styles between UIData.TextStyle and vdTextstyle. Going to vd, the name, fonts,
 * height and width factor come from the LayerDictRead.TextStyles entry with the same name, or from
 * the first entry when none matches. The other flags come from the style itself. Height is
 * multiplied by RenderObject.usePaper.paper, so the paper scale must be set before conversion. The
 * reverse direction copies every field as it is.
 */
using System;
using System.Linq;
using UIData;
using MiviTro.Professional.vdPrimaries;
namespace Renderer
{
    public static class TextStyleExtensions
    {
        public static void Adapt(this TextStyle textstyle, vdTextstyle vdTextstyle)
        {
            bool cw1 = false;
            int cw = -1;
            // A linear search for the first exact, case-sensitive name match.
            for (int i = 0; i < LayerDictRead.TextStyles.Count; i++)
            {
                var textstyle1 = LayerDictRead.TextStyles[i];
                if (textstyle.Name == textstyle1.Name)
                {
                    cw = i;
                    cw1 = true;
                    break;
                }
            }
            if (cw1)
            {
                vdTextstyle.Name = LayerDictRead.TextStyles[cw].Name;
                vdTextstyle.FontFile = LayerDictRead.TextStyles[cw].FontFile;

                // The big font is kept only when the font file name contains ".shx", compared with
                // case. Otherwise it is cleared.
                if (vdTextstyle.FontFile.Contains(".shx"))
                {
                    vdTextstyle.BigFontFile = LayerDictRead.TextStyles[cw].BigFontFile;
                }
                else
                {
                    vdTextstyle.BigFontFile = "";
                }
                // Example: a listed height of 2.5 with paper scale 100 gives 250.
                vdTextstyle.Height = LayerDictRead.TextStyles[cw].Height * RenderObject.usePaper.paper;
                vdTextstyle.WidthFactor = LayerDictRead.TextStyles[cw].WidthFactor;
            }
            else
            {
                // The fallback entry copies its big font even for non-.shx fonts.
                vdTextstyle.Name = LayerDictRead.TextStyles[0].Name;
                vdTextstyle.FontFile = LayerDictRead.TextStyles[0].FontFile;
                vdTextstyle.BigFontFile = LayerDictRead.TextStyles[0].BigFontFile;
                vdTextstyle.Height = LayerDictRead.TextStyles[0].Height * RenderObject.usePaper.paper;
                vdTextstyle.WidthFactor = LayerDictRead.TextStyles[0].WidthFactor;
            }
            // These flags always come from the source style, even when the fallback entry supplied
            // the fonts.
            vdTextstyle.Bold = textstyle.Bold;
            vdTextstyle.DrawOutline = textstyle.DrawOutline;
            vdTextstyle.Flag = textstyle.Flag.ToVdFlag();
            vdTextstyle.IsItalic = textstyle.IsItalic;
            vdTextstyle.IsOverLine = textstyle.IsOverLine;
            vdTextstyle.IsStrikeOut = textstyle.IsStrikeOut;
            vdTextstyle.IsUnderLine = textstyle.IsUnderLine;
            vdTextstyle.ObliqueAngle = textstyle.ObliqueAngle;
        }

        public static vdTextstyle ToVdTextstyle(this TextStyle textstyle)
        {
            var vdTextstyle = new vdTextstyle();
            textstyle.Adapt(vdTextstyle);
            return vdTextstyle;
        }

        public static void Adapt(this vdTextstyle vdTextstyle, TextStyle textstyle)
        {
            textstyle.Name = vdTextstyle.Name;
            textstyle.FontFile = vdTextstyle.FontFile;
            textstyle.BigFontFile = vdTextstyle.BigFontFile;
            // Height is copied without dividing by the paper scale. A listed height of 2.5 that
            // went out as 250 comes back as 250.
            textstyle.Height = vdTextstyle.Height;
            textstyle.WidthFactor = vdTextstyle.WidthFactor;
            textstyle.Bold = vdTextstyle.Bold;
            textstyle.DrawOutline = vdTextstyle.DrawOutline;
            textstyle.Flag = vdTextstyle.Flag.ToFlag();
            textstyle.IsItalic = vdTextstyle.IsItalic;
            textstyle.IsOverLine = vdTextstyle.IsOverLine;
            textstyle.IsStrikeOut = vdTextstyle.IsStrikeOut;
            textstyle.IsUnderLine = vdTextstyle.IsUnderLine;
            textstyle.ObliqueAngle = vdTextstyle.ObliqueAngle;
        }

        public static TextStyle ToTextStyle(this vdTextstyle vdTextstyle)
        {
            var textstyle = new TextStyle();
            vdTextstyle.Adapt(textstyle);
            return textstyle;
        }
    }
}
