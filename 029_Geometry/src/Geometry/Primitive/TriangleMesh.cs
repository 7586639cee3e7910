/*
 * Holds shared points plus triangles given as index triples into Vertexes.
 */
using System.Windows.Media.Media3D;

namespace Geometry.Primitive
{
	public class TriangleMesh : IPrimitive
	{
		public Point3D[] Vertexes { get; set; }
		public int[][] Triangles { get; set; }
	}
}
