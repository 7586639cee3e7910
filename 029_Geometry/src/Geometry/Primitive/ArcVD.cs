/*
 * Holds an arc as center, radius and start and end angles, with no behavior of its own.
 */
using System.Windows.Media.Media3D;

namespace Geometry.Primitive
{
	public class ArcVD : IPrimitive
	{
		public Point3D Center { get; set; }
		public double Radius { get; set; }
		public double StartAngle { get; set; }
		public double EndAngle { get; set; }
	}
}
