/*
 * Builds a rectangle centered on the origin, l along x and b along y, as a closed 5-point loop,
 * and caps it with one Face.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace Geometry.Shape
{
	public class Quad : Shape
	{
		public double L { get; set; }
		public double B { get; set; }

		public Quad(double l, double b)
		{
			L = l;
			B = b;

			var midL = l*0.5;
			var midB = b*0.5;

			// Points run counterclockwise from (+l/2, +b/2); Quad(4, 2) gives (2,1), (-2,1),
			// (-2,-1), (2,-1), (2,1).
			Vertexes = new[]
						   {
							   new[]
								   {
									   new Point3D(midL, midB, 0), 
									   new Point3D(-midL, midB, 0), 
									   new Point3D(-midL, -midB, 0),
									   new Point3D(midL, -midB, 0),
									   new Point3D(midL, midB, 0)
								   }
						   };
		}

		public Quad(double b) : this(b, b)
		{
		}

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];

			// The cap pairs the top edge (0 to 1) with the bottom edge (3 to 2), both running
			// toward -x.
			return new Face
					{
						StartSides = new[]
										{
											vertexes[0],
											vertexes[1]
										},
						EndSides = new[]
										{
											vertexes[3],
											vertexes[2]
										}
					};
		}
	}
}
