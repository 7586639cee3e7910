/*
 * Returns a new unit vector along each positive or negative coordinate axis on every access.
 */
using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 坐标轴单位向量
    /// </summary>
    public static class UnitVector
    {
        public static Vector3D XAxis { get { return new Vector3D(1, 0, 0); } }
        public static Vector3D YAxis { get { return new Vector3D(0, 1, 0); } }
        public static Vector3D ZAxis { get { return new Vector3D(0, 0, 1); } }
        public static Vector3D XNegAxis { get { return new Vector3D(-1, 0, 0); } }
        public static Vector3D YNegAxis { get { return new Vector3D(0, -1, 0); } }
        public static Vector3D ZNegAxis { get { return new Vector3D(0, 0, -1); } }
    }
}
