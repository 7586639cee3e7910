/*
 * Samples a full circle of the given radius as 32 equal chords in the local XY plane and maps the
 * points in place into world coordinates with OToWCS.
 */
using System;
using System.Windows.Media.Media3D;
using MatrixT;

namespace Geometry.Primitive
{
	public class Circle : IPrimitive
	{
		#region Constants
		private const int countSide = 32;
		private const double AngleUnit = 2 * Math.PI / countSide;
		#endregion

		#region Properties
		public Matrix3D OToWCS { get; set; }
		public double Radius { get; set; }
		public Point3D[] Vertexes { get; set; }
		#endregion

		#region Ctor
		public Circle(Matrix3D oToWCS, double radius)
		{
			OToWCS = oToWCS;
			Radius = radius;

			SetVertexes();
		}
		#endregion

		#region Methods

		private void SetVertexes()
		{
			// The loop runs through i = 32, whose angle 2π repeats the start point and closes the
			// ring, so it needs countSide + 1 slots.
			Vertexes = new Point3D[33];

			for (var i = 0; i <= countSide; i++)
			{
				var angle = i * AngleUnit;
				Vertexes[i]=new Point3D(
					Radius*Math.Cos(angle),
					Radius*Math.Sin(angle), 0);

			}

			OToWCS.Transform(Vertexes);
		}
	
		#endregion
	}
}
