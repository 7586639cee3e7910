/*
 * Applies a matrix in place to a node's position or to a bar; the bar's frame is a Matrix3D
 * struct, so it is copied, appended to and written back, and Delta is transformed as a vector.
 */
using System.Windows.Media.Media3D;

namespace StructureGeomModel
{
    /// <summary>
    /// 将节点、杆件变换到另一坐标系（就地）
    /// </summary>
    public static class TransformExtensions
    {
        public static void Transform(this Matrix3D matrix, Node node)
        {
            node.Position = matrix.Transform(node.Position);
        }

        public static void Transform(this Matrix3D matrix, Bar bar)
        {
            var oToWCS = bar.OToWCS;
            oToWCS.Append(matrix);
            bar.OToWCS = oToWCS;
            bar.Delta = matrix.Transform(bar.Delta);
        }
    }
}
