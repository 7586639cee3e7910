/*
 * A parametric line through Origin with direction Delta, where parameter 0 is the start and 1 is
 * the end of the segment. Closest-point and parallel tests support intersecting members, and a
 * matrix extension moves a ray between coordinate systems.
 */
using System.Windows.Media.Media3D;

namespace MatrixT.Graphics
{
    /// <summary>
    /// 射线 Origin + t·Delta；t ∈ [0, 1] 为线段 Origin..Origin+Delta
    /// </summary>
    public class Ray
    {
        public Point3D Origin { get; set; }
        public Vector3D Delta { get; set; }

        /// <summary>
        /// The midpoint, at parameter 0.5.
        /// </summary>
        public Point3D CenterLineSegment { get { return GetPoint(0.5); } }
        public double LengthLineSegment { get { return Delta.Length; } }

        public static Ray CraeteRay(Point3D start, Point3D end)
        {
            return new Ray { Origin = start, Delta = end - start };
        }

        public bool IsParallelWith(Ray other)
        {
            // The test is exact, with no tolerance: only a cross product that is exactly zero
            // counts as parallel.
            return Vector3D.CrossProduct(Delta, other.Delta).IsZero();
        }

        /// <summary>
        /// 本直线上距 other 直线最近点的参数 t
        /// </summary>
        public double GetPositionClosestWith(Ray other)
        {
            // These are the usual closest-point terms between two infinite lines. The result is a
            // parameter on this ray, not a point.
            var w = Origin - other.Origin;
            var a = Vector3D.DotProduct(Delta, Delta);
            var b = Vector3D.DotProduct(Delta, other.Delta);
            var c = Vector3D.DotProduct(other.Delta, other.Delta);
            var d = Vector3D.DotProduct(Delta, w);
            var e = Vector3D.DotProduct(other.Delta, w);
            // The denominator a·c − b² is zero for parallel rays, so IsParallelWith should be
            // checked first.
            return (b * e - c * d) / (a * c - b * b);
        }

        public static bool IsWithinLineSegment(double position)
        {
            return position >= 0 && position <= 1;
        }

        public Point3D GetPoint(double position)
        {
            return Origin + position * Delta;
        }

        public Ray GetRay(double start, double end)
        {
            // For example, start 0.25 and end 0.75 give the middle half of the segment,
            // re-parameterised to 0..1.
            return new Ray { Origin = GetPoint(start), Delta = (end - start) * Delta };
        }
    }

    public static class RayExtensions
    {
        public static void Transform(this Matrix3D matrix, Ray ray)
        {
            // The point is transformed with the translation, but the vector Delta is not
            // translated, so the direction only rotates and scales.
            ray.Origin = matrix.Transform(ray.Origin);
            ray.Delta = matrix.Transform(ray.Delta);
        }
    }
}
