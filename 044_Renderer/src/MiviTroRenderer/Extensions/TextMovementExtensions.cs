using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class TextMovementExtensions
    {
        public static VdConstDimTextMovement ToVdTextMovement(this UIData.DimTextMovement DimTextMovement)
        {
            switch (DimTextMovement)
            {
                case UIData.DimTextMovement.MoveWithLineNoText: return VdConstDimTextMovement.MoveWithLineNoText;
                case UIData.DimTextMovement.MoveWithLineOneLeader: return VdConstDimTextMovement.MoveWithLineOneLeader;
                case UIData.DimTextMovement.MoveWithLineWithText: return VdConstDimTextMovement.MoveWithLineWithText;
                default: return (VdConstDimTextMovement)DimTextMovement;
            }
        }

        public static UIData.DimTextMovement ToTextMovement(this VdConstDimTextMovement ConstDimTextMovement)
        {
            switch (ConstDimTextMovement)
            {
                case VdConstDimTextMovement.MoveWithLineNoText: return UIData.DimTextMovement.MoveWithLineNoText;
                case VdConstDimTextMovement.MoveWithLineOneLeader: return UIData.DimTextMovement.MoveWithLineOneLeader;
                case VdConstDimTextMovement.MoveWithLineWithText: return UIData.DimTextMovement.MoveWithLineWithText;
                default: return (UIData.DimTextMovement)ConstDimTextMovement;
            }
        }
    }
}
