/*
 * Maps shape-local loops into world coordinates through the matrix that CSTool.SToWCS returns for
 * a frame. The overloads with a normal first shear each point onto a plane with that world normal;
 * Shape uses them for mitered sweep joints.
 */
using System.Linq;
using System.Windows.Media.Media3D;
using MatrixT;

namespace Geometry
{
	public static class VertexExtensions
	{
		public static Point3D[][] ToWCS(this Point3D[][] vertexesSCS, Matrix3D oToWCS)
		{
			return vertexesSCS.Select(item => item.ToWCS(oToWCS)).ToArray();
		}

		public static Point3D[] ToWCS(this Point3D[] vertexesSCS, Matrix3D oToWCS)
		{
			// Matrix3D.Transform on an array works in place, so cloning first keeps the caller's
			// loop unchanged.
			var vertexesWCS = (Point3D[])vertexesSCS.Clone();

			CSTool.SToWCS(oToWCS).Transform(vertexesWCS);

			return vertexesWCS;
		}

		public static Point3D[][] ToWCS(this Point3D[][] vertexesSCS, Matrix3D oToWCS, Vector3D normal)
		{
			return vertexesSCS.Select(item => item.ToWCS(oToWCS, normal)).ToArray();
		}

		public static Point3D[] ToWCS(
			this Point3D[] vertexesSCS, Matrix3D oToWCS, Vector3D normal)
		{
			var oToWCSNew = CSTool.SToWCS(oToWCS);
			oToWCSNew.Invert();

			// The inverse brings the world normal into shape coordinates; transforming a Vector3D
			// ignores the matrix's translation.
			var normalSCS = oToWCSNew.Transform(normal);
			var shearedVertexes = vertexesSCS.Select(vertex => vertex.Shear(normalSCS)).ToArray();

			CSTool.SToWCS(oToWCS).Transform(shearedVertexes);

			return shearedVertexes;
		}

		public static Point3D Shear(this Point3D vertexSCS, Vector3D normalSCS)
		{
			var vertexSCSCopy = vertexSCS;
			if (normalSCS.Z != 0)
			{
				// Moves the point along local z onto the plane through the origin with this
				// normal. Normal (1, 0, 1) sends (2, 3, 0) to (2, 3, -2), while a normal with zero
				// z leaves the point as is.
				vertexSCSCopy.Z = -(vertexSCS.X * normalSCS.X + vertexSCS.Y * normalSCS.Y) / normalSCS.Z;
			}
			return vertexSCSCopy;
		}
	}
}
