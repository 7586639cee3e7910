using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class HShape : Shape
	{
		public double H { get; set; }
		public double BTop { get; set; }
		public double BBottom { get; set; }
		public double Tw { get; set; }
		public double TfTop { get; set; }
		public double TfBottom { get; set; }

		public HShape(
			double bTop, double bBottom, double h, double tw, double tfTop, double tfBottom)
		{
			H = h;
			BTop = bTop;
			BBottom = bBottom;
			Tw = tw;
			TfTop = tfTop;
			TfBottom = tfBottom;
			// b is half the height, not a width: the top face sits at y = h/2 and the bottom face
			// at -h/2. For example, h = 200 and tfTop = 10 put the top flange between y = 90 and
			// 100.
			var b = h*0.5;
			var bTop2 = bTop*0.5;
			var bBot2 = bBottom*0.5;
			var tw2 = tw*0.5;

			Vertexes = new[]
						{
							new[]
								{
									new Point3D(tw2, b - tfTop, 0),
									new Point3D(bTop2, b - tfTop, 0),
									new Point3D(bTop2, b, 0),
									new Point3D(-bTop2, b, 0),
									new Point3D(-bTop2, b - tfTop, 0),
									new Point3D(-tw2, b - tfTop, 0),
									new Point3D(-tw2, -b + tfBottom, 0),
									new Point3D(-bBot2, -b + tfBottom, 0),
									new Point3D(-bBot2, -b, 0),
									new Point3D(bBot2, -b, 0),
									new Point3D(bBot2, -b + tfBottom, 0),
									new Point3D(tw2, -b + tfBottom, 0),
									new Point3D(tw2, b - tfTop, 0),
								}
						};
		}

		/// <summary>
		/// Passes b as both flange widths and tf as both flange thicknesses; its argument order
		/// differs from the six-argument form.
		/// </summary>
		public HShape(
			double b, double h, double tw, double tf)
			: this(b, b, h, tw, tf, tf)
		{
		}

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];

			// The faces are the top flange (3, 2 over 4, 1), the web between the flanges (5, 0
			// over 6, 11) and the bottom flange (7, 10 over 8, 9); together they tile the section.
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
														vertexes[11]
													}
								},
							new Face
								{
									StartSides = new[]
													{
														vertexes[7],
														vertexes[10]
													},
									EndSides = new[]
													{
														vertexes[8],
														vertexes[9]
													}
								}
						};
		}
	}
}
