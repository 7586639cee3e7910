/*
 * Point helpers: the midpoint and scaled interpolation between two 3D points, lifting 2D points
 * onto the Z = 0 plane, and the axis-aligned bounding rectangle of 2D points.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

namespace MatrixT
{
    public static class PointExtensions
    {
        public static Point3D Center(this Point3D point1, Point3D point2)
        {
            return point1.ExtrapolateByScale(point2, 0.5);
        }

        /// <summary>
        /// point1 + scale·(point2 − point1)
        /// </summary>
        public static Point3D ExtrapolateByScale(this Point3D point1, Point3D point2, double scale)
        {
            // Scale 0.5 gives the midpoint, 2 goes one more segment length beyond point2, and −1
            // lands behind point1.
            return point1 + scale * (point2 - point1);
        }

        public static Point3D[] ToPoint3DArray(this Point[] points)
        {
            return points.Select(point => new Point3D(point.X, point.Y, 0)).ToArray();
        }

        /// <summary>
        /// 包围矩形
        /// </summary>
        public static Rect GetAABB(this Point[] points)
        {
            // Needs at least one point. For example, (1,4) and (3,2) give a Rect at (1,2) with
            // width 2 and height 2.
            var xMin = points.Min(point => point.X);
            var yMin = points.Min(point => point.Y);
            return new Rect(xMin, yMin, points.Max(point => point.X) - xMin, points.Max(point => point.Y) - yMin);
        }
    }
}
