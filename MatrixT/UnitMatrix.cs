/*
 * Fixed axis-permutation matrices in row-vector form: row i is the image of axis i and row 4 is
 * the identity origin. Each getter builds a new matrix, so callers may Invert or Prepend the
 * result freely.
 */
using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 坐标轴置换（旋转）矩阵：名称为 X, Y, Z 轴的像，如 XYZToZnYX 为 X→-Z, Y→Y, Z→X（行向量，矩阵各行即像）
    /// </summary>
    public static class UnitMatrix
    {
        public static Matrix3D XYZToZnYX
        {
            get { return new Matrix3D(0, 0, -1, 0, 0, 1, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1); }
        }

        public static Matrix3D XYZToXnZY
        {
            // X→X, Y→−Z, Z→Y.
            get { return new Matrix3D(1, 0, 0, 0, 0, 0, -1, 0, 0, 1, 0, 0, 0, 0, 0, 1); }
        }

        public static Matrix3D XYZToXZYn
        {
            // X→X, Y→Z, Z→−Y.
            get { return new Matrix3D(1, 0, 0, 0, 0, 0, 1, 0, 0, -1, 0, 0, 0, 0, 0, 1); }
        }

        public static Matrix3D XYZToYZX
        {
            // X→Y, Y→Z, Z→X, a cyclic permutation.
            get { return new Matrix3D(0, 1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 1); }
        }
    }
}
