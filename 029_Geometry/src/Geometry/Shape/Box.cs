/*
 * Describes a hollow rectangular section as an outer and an inner Quad loop, with the bottom wall
 * thickness set separately from the top, and caps it with one Face joining both loops.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class Box : Shape
	{
		public double H { get; set; }
		public double B { get; set; }
		public double T1 { get; set; }
		public double T2 { get; set; }
		public double Tw { get; set; }

		public Box(double h, double b, double t1, double t2, double tw)
		{
			H = h;
			B = b;
			T1 = t1;
			T2 = t2;
			Tw = tw;
			var vertexes2 = new Quad(b - 2*tw, h - 2*t1).Vertexes[0];
			var delta = t1 - t2;

			// Only the inner bottom corners (2 and 3) move, which makes the bottom wall t2 thick.
			// With h = 10, t1 = 2 and t2 = 1 they go from y = -3 to -4. Array elements allow this
			// struct field change in place.
			vertexes2[2].Y -= delta;
			vertexes2[3].Y -= delta;

			Vertexes = new[]
						   {
							   new Quad(b, h).Vertexes[0],
							   vertexes2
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
