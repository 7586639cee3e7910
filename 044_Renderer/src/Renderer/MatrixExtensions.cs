/*
 * Converts a WPF 2D affine Matrix into the drawing library's matrix, and applies such a matrix to
 * a point in place.
 */
using System.Windows.Media;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using UIDataPoint = UIData.Point;

namespace Renderer
{
    internal static class MatrixExtensions
    {
        public static void AdaptTo(this System.Windows.Media.Matrix matrix, MiviTro.Geometry.Matrix vdMatrix)
        {
            // Starting from identity leaves the z row and column untouched. WPF's row-vector M12
            // and M21 are then stored transposed, and the offsets fill the translation column, A03
            // and A13.
            vdMatrix.IdentityMatrix();
            vdMatrix.A00 = matrix.M11;
            vdMatrix.A10 = matrix.M12;
            vdMatrix.A01 = matrix.M21;
            vdMatrix.A11 = matrix.M22;
            vdMatrix.A03 = matrix.OffsetX;
            vdMatrix.A13 = matrix.OffsetY;
        }
        public static MiviTro.Geometry.Matrix TovdMatrix(this System.Windows.Media.Matrix matrix)
        {
            MiviTro.Geometry.Matrix vdMatrix = new MiviTro.Geometry.Matrix();
            matrix.AdaptTo(vdMatrix);
            return vdMatrix;
        }
        public static void TransForm(this MiviTro.Geometry.Matrix matrix, gPoint point)
        {
            matrix.TransformPt(point, point);
        }
    }
}
