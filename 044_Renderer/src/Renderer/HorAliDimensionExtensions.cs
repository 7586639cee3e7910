/*
 * Converts the orientation of dimension text between UIData.HorizontalAlignmentDimension and
 * VdConstDimTextHorRot. Both methods pair ALIGN with AlignWithDimensionLine and HORIZONTAL with
 * AlowaysHorizontal, so either value comes back unchanged after a round trip. Anything else is
 * cast through its integer.
 */
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class HorAliDimensionExtensions
    {
        public static VdConstDimTextHorRot ToVdTextHorRotation(this UIData.HorizontalAlignmentDimension HorAliDimension)
        {
            switch (HorAliDimension)
            {
                case UIData.HorizontalAlignmentDimension.ALIGN: return VdConstDimTextHorRot.AlignWithDimensionLine;
                case UIData.HorizontalAlignmentDimension.HORIZONTAL: return VdConstDimTextHorRot.AlowaysHorizontal;
                // Other members are reinterpreted by number only; a cast to an enum never throws,
                // so an unmatched value yields an unnamed member.
                default: return (VdConstDimTextHorRot)HorAliDimension;
            }
        }

        public static UIData.HorizontalAlignmentDimension ToTextHorRotation(this VdConstDimTextHorRot ConstDimTextHorRot)
        {
            switch (ConstDimTextHorRot)
            {
                case VdConstDimTextHorRot.AlignWithDimensionLine: return UIData.HorizontalAlignmentDimension.ALIGN;
                case VdConstDimTextHorRot.AlowaysHorizontal: return UIData.HorizontalAlignmentDimension.HORIZONTAL;
                default: return (UIData.HorizontalAlignmentDimension)ConstDimTextHorRot;
            }
        }
    }
}
