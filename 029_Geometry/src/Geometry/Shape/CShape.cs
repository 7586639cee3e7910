/*
 * Builds a channel section as one closed 9-point loop with the height centered on y = 0. The web's
 * back face is at x = -x0 and the flanges reach right to b - x0, so x0 sets how far the origin
 * lies from the back face. The cap is three quads taken from points of that loop.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class CShape : Shape
	{
		public double H { get; set; }
		public double B { get; set; }
		public double Tw { get; set; }
		public double Tf { get; set; }
		public double X0 { get; set; }

		public CShape(
			double b, double h, double tw, double tf, double x0)
		{
			B = b;
			H = h;
			Tw = tw;
			Tf = tf;
			X0 = x0;
			var midH = h * 0.5;

			// Points 0 and 8 coincide to close the loop. Points 2 and 3 are the outer web corners,
			// and 7 and 6 are the inner ones.
			Vertexes = new[]
						{
							new[]
								{
									new Point3D(b - x0, midH - tf, 0),
									new Point3D(b - x0, midH, 0),
									new Point3D(-x0, midH, 0),
									new Point3D(-x0, -midH, 0),
									new Point3D(b-x0, -midH, 0),
									new Point3D(b-x0, -midH+tf, 0),
									new Point3D(tw-x0, -midH + tf, 0),
									new Point3D(tw-x0, midH - tf, 0),
									new Point3D(b - x0, midH - tf, 0),

								}
						};
		}

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];

			// The three faces tile the section as top flange, web and bottom flange. Their seams
			// run diagonally from outer corners 2 and 3 to inner corners 7 and 6.
			return new PrimitiveCollection
						{
							new Face
								{
									StartSides = new[]
													{
														vertexes[2],
														vertexes[1]
													},
									EndSides = new[]
													{
														vertexes[7],
														vertexes[0]
													}
								},
							new Face
								{
									StartSides = new[]
													{
														vertexes[2],
														vertexes[7]
													},
									EndSides = new[]
													{
														vertexes[3],
														vertexes[6]
													}
								},
							new Face
								{
									StartSides = new[]
													{
														vertexes[6],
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
