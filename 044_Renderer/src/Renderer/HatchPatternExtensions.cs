/*
 * Copies hatch patterns between UIData.HatchPattern and the library's vdHatchPattern: the name,
 * the deleted flag and every pattern line, each converted by its own line extension.
 * ToVdHatchPattern builds a document-bound target before adapting, while ToHatchPattern starts
 * from a new UIData.HatchPattern.
 */
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.DrawElements;

namespace Renderer
{
    static class HatchPatternExtensions
    {
        public static void Adapt(this UIData.HatchPattern hatchPatattern, vdHatchPattern vdHatchPattern, ToVDAssist context)
        {
            vdHatchPattern.Name = hatchPatattern.Name;
            vdHatchPattern.Deleted = hatchPatattern.Deleted;
            foreach (UIData.grPatternLine item in hatchPatattern.grPatternLines)
            {
                // Lines are appended to PatternLines, so adapting into a pattern that already has
                // lines adds to them rather than replacing them.
                vdHatchPattern.PatternLines.AddItem(item.ToVdPatternLine(context));
            }
        }
        public static vdHatchPattern ToVdHatchPattern(this UIData.HatchPattern hatchPattern, ToVDAssist context)
        {
            vdHatchPattern vdHatchPattern = new vdHatchPattern();
            vdHatchPattern.SetUnRegisterDocument(context.Doc);
            vdHatchPattern.setDocumentDefaults();
            hatchPattern.Adapt(vdHatchPattern, context);
            return vdHatchPattern;
        }

        public static void Adapt(this vdHatchPattern vdHatchPattern, UIData.HatchPattern hatchPattern, FromVDAssist context)
        {
            hatchPattern.Name = vdHatchPattern.Name;
            hatchPattern.Deleted = vdHatchPattern.Deleted;
            foreach (var item in vdHatchPattern.PatternLines)
            {
                // The explicit cast throws InvalidCastException if an entry of PatternLines is not
                // a grPatternLine.
                grPatternLine grPatternLince = (grPatternLine)item;
                // As in the other direction, lines are added to grPatternLines after any already
                // present.
                hatchPattern.grPatternLines.Add(grPatternLince.ToPatternLine(context));
            }
        }
        public static UIData.HatchPattern ToHatchPattern(this vdHatchPattern vdHatchPattern, FromVDAssist context)
        {
            UIData.HatchPattern hatchPattern = new UIData.HatchPattern();
            vdHatchPattern.Adapt(hatchPattern, context);
            return hatchPattern;
        }
    }
}
