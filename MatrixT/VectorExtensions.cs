/*
 * Vector helpers: the signed angle about a normal, an exact zero test, and removal of the
 * component along a direction.
 */
using System;
using System.Windows.Media.Media3D;

namespace MatrixT
{
    public static class VectorExtensions
    {
        /// <summary>
        /// 绕 normal 由 from 转到 vector 的角度（弧度，右手为正）
        /// </summary>
        public static double Angle(this Vector3D vector, Vector3D from, Vector3D normal)
        {
            var cross = Vector3D.CrossProduct(from, vector);
            // The sine term is scaled by |from|·|vector|, the same factor as the dot product used
            // for the cosine. Atan2 cancels it, so only normal needs dividing by its length.
            var sin = Vector3D.DotProduct(cross, normal) / normal.Length;
            // The result lies in (−π, π]. For example, from X to Y about Z gives π/2, and about −Z
            // gives −π/2.
            return Math.Atan2(sin, Vector3D.DotProduct(from, vector));
        }

        public static bool IsZero(this Vector3D vector)
        {
            return vector.X == 0 && vector.Y == 0 && vector.Z == 0;
        }

        /// <summary>
        /// 垂直于 direction 的分量
        /// </summary>
        public static Vector3D GetNormComponent(this Vector3D vector, Vector3D direction)
        {
            // For example, vector (1,1,0) with direction (2,0,0) gives (0,1,0), because the
            // direction's length cancels through LengthSquared.
            return vector - Vector3D.DotProduct(vector, direction) / direction.LengthSquared * direction;
        }
    }
}
