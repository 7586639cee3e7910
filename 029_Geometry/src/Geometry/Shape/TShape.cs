/*
 * Builds a tee section as a closed 9-point loop centered on x = 0, with the top face at y = cx and
 * the stem ending at y = cx - h. It caps the section with two rectangles.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class TShape : Shape
	{
		public double H { get; set; }
		public double B { get; set; }
		public double Tw { get; set; }
		public double Tf { get; set; }
		public double Cx { get; set; }
		public TShape(
			double b, double h, double tw, double tf, double cx)
		{
			B = b;
			H = h;
			Tw = tw;
			Tf = tf;
			Cx = cx;
			var b2 = b*0.5;
			var tw2 = tw*0.5;

			// For b = 100, h = 50, tf = 8 and cx = 20, the top face is at y = 20, the flange
			// underside at 12 and the stem foot at -30. Points 0 and 8 coincide.
			Vertexes = new[]
						{
							new[]
								{
									new Point3D(tw2, cx - tf, 0),
									new Point3D(b2, cx - tf, 0),
									new Point3D(b2, cx, 0),
									new Point3D(-b2, cx, 0),
									new Point3D(-b2, cx - tf, 0),
									new Point3D(-tw2, cx - tf, 0),
									new Point3D(-tw2, -h + cx, 0),
									new Point3D(tw2, -h + cx, 0),
									new Point3D(tw2, cx - tf, 0),
								}
						};
		}

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];

			// The first face is the whole flange (3, 2 over 4, 1), and the second is the stem
			// below it (5, 0 over 6, 7).
			return new PrimitiveCollection
						{
							new Face
								{
									StartSides = new[]
													{
														vertexes[3],
														vertexes[2]
													},
									EndSides = new[]
													{
														vertexes[4],
														vertexes[1]

													}
								},
							new Face
								{
									StartSides = new[]
													{
														vertexes[5],
														vertexes[0]
													},
									EndSides = new[]
													{
														vertexes[6],
														vertexes[7]
													}
								}
						};
		}
	}
}
