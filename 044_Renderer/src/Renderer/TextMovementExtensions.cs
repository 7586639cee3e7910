/*
 * Converts the handling of dimension text movement between UIData.DimTextMovement and
 * VdConstDimTextMovement. Both methods match three pairs by name: MoveNoLeader with
 * MoveWithLineNoText, MoveAddLeader with MoveWithLineOneLeader, and KeepDimLineWithText with
 * MoveWithLineWithText. Each of these round-trips to itself, and any other value is cast by its
 * integer without a check.
 */
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class TextMovementExtensions
    {
        public static VdConstDimTextMovement ToVdTextMovement(this UIData.DimTextMovement DimTextMovement)
        {
            switch (DimTextMovement)
            {
                case UIData.DimTextMovement.MoveNoLeader: return VdConstDimTextMovement.MoveWithLineNoText;
                case UIData.DimTextMovement.MoveAddLeader: return VdConstDimTextMovement.MoveWithLineOneLeader;
                case UIData.DimTextMovement.KeepDimLineWithText: return VdConstDimTextMovement.MoveWithLineWithText;
                // A cast to an enum never throws, so an unmatched number simply yields an unnamed
                // member.
                default: return (VdConstDimTextMovement)DimTextMovement;
            }
        }

        public static UIData.DimTextMovement ToTextMovement(this VdConstDimTextMovement ConstDimTextMovement)
        {
            switch (ConstDimTextMovement)
            {
                case VdConstDimTextMovement.MoveWithLineNoText: return UIData.DimTextMovement.MoveNoLeader;
                case VdConstDimTextMovement.MoveWithLineOneLeader: return UIData.DimTextMovement.MoveAddLeader;
                case VdConstDimTextMovement.MoveWithLineWithText: return UIData.DimTextMovement.KeepDimLineWithText;
                default: return (UIData.DimTextMovement)ConstDimTextMovement;
            }
        }
    }
}
