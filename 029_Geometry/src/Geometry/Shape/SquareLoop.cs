/*
 * Builds a square tube section from two Quad loops with outer side b and inner side b - 2t, giving
 * walls t thick, and caps it with one Face joining them.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class SquareLoop : Shape
	{
		public double B { get; set; }
		public double T { get; set; }

		public SquareLoop(double b, double t)
		{
			B = b;
			T = t;
			
			Vertexes = new[]
						   {
							   new Quad(b).Vertexes[0],
							   new Quad(b - 2*t).Vertexes[0]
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
