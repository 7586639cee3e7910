/*
 * Builds an annulus from two 17-point circle loops, outer radius r and inner radius r - t, and
 * caps it with one Face joining them.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class Ring : Shape
	{
		public double R { get; set; }
		public double T { get; set; }

		public Ring(double r, double t)
		{
			R = r;
			T = t;
			
			Vertexes = new[]
						   {
							   new Circle(r).Vertexes[0],
							   new Circle(r - t).Vertexes[0]
						   };
		}
		protected override IPrimitive GetPrimitives(Point3D[][] vertexes)
		{
			return new Face
			{
				StartSides = vertexes[0], 
				EndSides = vertexes[1]
			};
		}
	}
}
