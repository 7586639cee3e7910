/*
 * Bounding-box helpers for a Shape: each method flattens all vertex arrays of the shape into one
 * sequence and takes the smallest or largest X or Y coordinate.
 */
using System.Linq;
using System.Windows.Media.Media3D;

namespace Geometry.Shape
{
    public static class ShapeExtensions
    {
        public static double GetXMin(this Shape shape)
        {
            // Z is ignored, so these give only the planar extent. Min and Max on doubles throw
            // InvalidOperationException if the shape has no points at all.
            return shape.Vertexes.
                SelectMany(items => items).
                Min(point => point.X);                
        }

        public static double GetXMax(this Shape shape)
        {
            return shape.Vertexes.
                SelectMany(items => items).
                Max(point => point.X);
        }

        public static double GetYMin(this Shape shape)
        {
            return shape.Vertexes.
                SelectMany(items => items).
                Min(point => point.Y);
        }

        public static double GetYMax(this Shape shape)
        {
            return shape.Vertexes.
                SelectMany(items => items).
                Max(point => point.Y);
        }
    }
}
