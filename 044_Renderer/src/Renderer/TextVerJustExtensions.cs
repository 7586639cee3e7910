/*
 * Maps the vertical placement of dimension text between the UI enum and the library's
 * VdConstDimTextVerJust. ABOVE pairs with DIM_ABOVE_LINE_WITH_LEADER and CENTER with DIM_CENTERED,
 * in both directions.
 */
namespace Renderer
{
    internal static class TextVerJustExtensions
    {
        public static MiviTro.Professional.Constants.VdConstDimTextVerJust ToVdTextVerJust(this UIData.VerticalAlignmentDimension VerAliDimension)
        {
            if (VerAliDimension == UIData.VerticalAlignmentDimension.ABOVE)
            {
                return MiviTro.Professional.Constants.VdConstDimTextVerJust.DIM_ABOVE_LINE_WITH_LEADER;
            }
            else if (VerAliDimension == UIData.VerticalAlignmentDimension.CENTER)
            {
                return MiviTro.Professional.Constants.VdConstDimTextVerJust.DIM_CENTERED;
            }
            else
            {
                // Any other value is cast by its integer, so it keeps its number but may name a
                // different placement on the other side.
                return (MiviTro.Professional.Constants.VdConstDimTextVerJust)VerAliDimension;
            }
        }
        public static UIData.VerticalAlignmentDimension ToTextVerJust(this MiviTro.Professional.Constants.VdConstDimTextVerJust ConstDimTextVerJust)
        {
            if (ConstDimTextVerJust == MiviTro.Professional.Constants.VdConstDimTextVerJust.DIM_ABOVE_LINE_WITH_LEADER)
            {
                return UIData.VerticalAlignmentDimension.ABOVE;
            }
            else if (ConstDimTextVerJust == MiviTro.Professional.Constants.VdConstDimTextVerJust.DIM_CENTERED)
            {
                return UIData.VerticalAlignmentDimension.CENTER;
            }
            else
            {
                // Reverse passthrough. Keep the two named pairs in step with ToVdTextVerJust so
                // round trips return the starting value.
                return (UIData.VerticalAlignmentDimension)ConstDimTextVerJust;
            }
        }
    }
}
