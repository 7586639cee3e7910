/*
 * Builds an equal-leg angle section turned 45 degrees, with its heel on the positive y axis and
 * legs sloping down to each side. The section is a closed 7-point loop, capped by one quad per
 * leg.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class LEqShape : Shape
	{
		public double b { get; set; }
		public double t { get; set; }
		public double y0 { get; set; }

		public LEqShape(
			double b, double t, double y0)
		{
			this.b = b;
			this.t = t;
			this.y0 = y0;
			// 0.707 approximates 1/√2 for the 45-degree legs. Dividing y0 by it puts the heel at
			// about y0·√2, so each outer leg face passes about y0 from the origin.
			var oneOverSqrt2 = 0.707;
			var deltaX = y0 / oneOverSqrt2;
			var bPrimeX = (y0 - t) / oneOverSqrt2;
			var deltaY = b * oneOverSqrt2 - deltaX;
			var dY = (b - t) * oneOverSqrt2 - bPrimeX;
			var bsX = b * oneOverSqrt2;
			var bPrimeS = (b - t) * oneOverSqrt2;

			// With b = 100, t = 10 and y0 = 28, the heel is at y ≈ 39.6 and the outer tips at
			// (±70.7, -31.1). The inner corner is at y ≈ 25.5 and the inner tips at (±63.6,
			// -38.2).
			Vertexes = new[]
			           	{
			           		new[]
			           			{
			           				//Vertex 1
			           				new Point3D(0, deltaX, 0),
			           				new Point3D(-bsX, -deltaY, 0),
			           				new Point3D(-bPrimeS, -dY, 0),
			           				new Point3D(0, bPrimeX, 0),
			           				new Point3D(bPrimeS, -dY, 0),
			           				new Point3D(bsX, -deltaY, 0),
			           				new Point3D(0, deltaX, 0)
			           			}
			           	};
		}

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];

			// Each face spans one leg from its outer edge to its inner edge. Both faces share the
			// seam from the heel (0) to the inner corner (3).
			return new PrimitiveCollection
						{
							new Face
								{
									StartSides = new[]
													{
														vertexes[1],
														vertexes[0]
													},
									EndSides = new[]
													{
														vertexes[2],
														vertexes[3]
													}
								},
							new Face
								{
									StartSides = new[]
													{
														vertexes[0],
														vertexes[5]
													},
									EndSides = new[]
													{
														vertexes[3],
														vertexes[4]
													}
								}
						};
		}
	}
}
