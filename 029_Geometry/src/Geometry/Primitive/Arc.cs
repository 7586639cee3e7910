/*
 * Samples a circular arc into points no more than π/16 apart, starting on the local x axis and
 * turning through Angle in the local XY plane. It then maps the points in place into world
 * coordinates with OToWCS.
 */
using System;
using System.Windows.Media.Media3D;
using MatrixT;

namespace Geometry.Primitive
{
	public class Arc : IPrimitive
	{
		#region Constants

		private const double AngleUnit = Math.PI/16;
		#endregion

		#region Properties

		public Matrix3D OToWCS { get; set; }
		public double Radius { get; set; }
		public double Angle { get; set; }
		public Point3D[] Vertexes { get; set; }
		#endregion

		#region Ctor

		public Arc(Matrix3D oToWCS, double radius, double angle)
		{
			OToWCS = oToWCS;
			Radius = radius;
			Angle = angle;
			SetVertexes();
		}
		#endregion

		#region Methods

		private void SetVertexes()
		{
			// Rounding up keeps each step at or under AngleUnit. Angle = π/2 gives 8 steps of π/16
			// and 9 points, and Angle = 0.5 gives 3 steps of about 0.167.
			var count = (int) Math.Ceiling(Angle/AngleUnit);
			var deltaAngle = Angle/count;
			Vertexes = new Point3D[count + 1];

			for (var i = 0; i <= count; i ++)
			{
				var arcAngle = i * deltaAngle;
				Vertexes[i] = new Point3D(
					Radius * Math.Cos(arcAngle),
					Radius * Math.Sin(arcAngle), 0);
			}

			//List Vertexes Base on World CS
			OToWCS.Transform(Vertexes);
		}
		#endregion
	}
}
