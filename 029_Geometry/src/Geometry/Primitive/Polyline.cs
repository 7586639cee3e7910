/*
 * Holds an ordered run of points with no behavior of its own.
 */
using System.Windows.Media.Media3D;

namespace Geometry.Primitive
{
	public class Polyline : IPrimitive
	{
		public Point3D[] Vertexes { get; set; }
	}
}
