/*
 * Holds a segment by its two endpoints; the second constructor sets End to start offset by delta.
 */
using System.Windows.Media.Media3D;

namespace Geometry.Primitive
{
	public class Line : IPrimitive
	{
		public Point3D Start { get; set; }
		public Point3D End { get; set; }

		public Line()
		{
		}

		public Line(Point3D start, Vector3D delta)
		{
			Start = start;
			End = start + delta;
		}
	}
}
