/*
 * Builds and reads coordinate system matrices in WPF's row-vector layout: rows 1 to 3 hold the X,
 * Y and Z axes and row 4 holds the origin. It also applies a matrix to six-component values and to
 * arrays of point arrays.
 */
using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 坐标系矩阵：前三行为 X, Y, Z 轴，第四行为原点（行向量）
    /// </summary>
    public static class MatrixExtensions
    {
        public static Matrix3D NewMatrix(this Vector3D xAxis, Vector3D yAxis, Vector3D zAxis, Point3D origin)
        {
            return new Matrix3D(
                xAxis.X, xAxis.Y, xAxis.Z, 0,
                yAxis.X, yAxis.Y, yAxis.Z, 0,
                zAxis.X, zAxis.Y, zAxis.Z, 0,
                origin.X, origin.Y, origin.Z, 1);
        }

        /// <summary>
        /// The ref this is needed because Matrix3D is a struct; without it the offset would be set
        /// on a copy.
        /// </summary>
        public static void SetOffset(this ref Matrix3D matrix, Point3D offset)
        {
            matrix.OffsetX = offset.X;
            matrix.OffsetY = offset.Y;
            matrix.OffsetZ = offset.Z;
        }

        public static Point3D GetOffset(this Matrix3D matrix)
        {
            return new Point3D(matrix.OffsetX, matrix.OffsetY, matrix.OffsetZ);
        }

        public static Vector3D GetXAxis(this Matrix3D matrix)
        {
            // Reads row 1, the same row NewMatrix fills from xAxis.
            return new Vector3D(matrix.M11, matrix.M12, matrix.M13);
        }

        public static Vector3D GetYAxis(this Matrix3D matrix)
        {
            return new Vector3D(matrix.M21, matrix.M22, matrix.M23);
        }

        public static Vector3D GetZAxis(this Matrix3D matrix)
        {
            return new Vector3D(matrix.M31, matrix.M32, matrix.M33);
        }

        /// <summary>
        /// 平动、转动分量均按向量变换
        /// </summary>
        public static void Transform(this Matrix3D matrix, SixDouble six)
        {
            // Vector transforms ignore the offset row, so forces, moments and displacements are
            // rotated but never shifted.
            six.Axial = matrix.Transform(six.Axial);
            six.Rotary = matrix.Transform(six.Rotary);
        }

        public static void Transform(this Matrix3D matrix, Point3D[][] vertexes)
        {
            // Each inner array is transformed in place by Matrix3D.Transform(Point3D[]).
            foreach (var item in vertexes)
                matrix.Transform(item);
        }
    }
}
