/*
 * Builds a circular section as a closed 16-sided loop and caps it with a triangle fan around a
 * center point.
 */
using System;
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace Geometry.Shape
{
	public class Circle : Shape
	{
		#region Fields
		private const int CountSide = 16;	
		private const double AngleUnit = 2*Math.PI / CountSide;
		#endregion

		#region Properties
		public double Radius { get; set; }
		#endregion

		#region Ctor
		public Circle(double radius)
		{
			Radius = radius;

			Vertexes = new[]
				           {
					           new Point3D[CountSide + 1]
				           };

			for (var i = 0; i < CountSide; i++)
			{
				var angle = i*AngleUnit;

				Vertexes[0][i] = new Point3D(
					radius * Math.Cos(angle), 
					radius * Math.Sin(angle), 0);
			}

			// The extra slot repeats the first point exactly, closing the loop.
			Vertexes[0][CountSide] = Vertexes[0][0];
		}
		#endregion

		#region Methods
		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];
			var mesh = new TriangleMesh();
			mesh.Vertexes = new Point3D[CountSide + 1];
			var meshVertexes = mesh.Vertexes;

			// The fan center is computed from vertex 0 and vertex 8, half a turn away. The 16 ring
			// points follow at mesh indexes 1 to 16, and the closing duplicate is dropped.
			meshVertexes[0] = vertexes[0].Center(vertexes[CountSide/2]); 
			Array.Copy(vertexes, 0, meshVertexes, 1, CountSide);
			mesh.Triangles= new int[CountSide][];

			var meshTriangles = mesh.Triangles;
			var count = CountSide - 1;
			for (var i = 0; i < count; i++)
			{
				meshTriangles[i] = new[] {0, i + 1, i + 2};
			}
			// This triangle wraps from ring point 16 back to ring point 1, completing 16 triangles
			// after the 15 made in the loop.
			meshTriangles[count] = new[] {0, CountSide, 1};

			return mesh;
		}
		#endregion
	}
}
