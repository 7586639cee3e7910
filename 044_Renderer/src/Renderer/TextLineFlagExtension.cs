/*
 * Converts between UIData.TextLine and grTextStyleExtra.TextLineFlags by a plain enum cast in each
 * direction, so the numeric value carries over unchanged, including combined flags and values that
 * have no named member on the other side.
 */
using UIData;
using UIData.Resources.Extensions;
namespace Renderer
{
    internal static class TextLineExtensions
    {
        public static MiviTro.Render.grTextStyleExtra.TextLineFlags ToTextLineFlag(this UIData.TextLine TextLine)
        {
            return (MiviTro.Render.grTextStyleExtra.TextLineFlags)TextLine;
        }

        public static UIData.TextLine ToTextLine(this MiviTro.Render.grTextStyleExtra.TextLineFlags TextFlag)
        {
            return (UIData.TextLine)TextFlag;
        }
    }
}
