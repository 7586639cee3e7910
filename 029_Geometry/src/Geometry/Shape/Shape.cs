/*
 * Base for cross-sections: subclasses fill Vertexes with loops in the local XY plane and define
 * the cap. This class places those loops in world space and joins matching loops into side faces.
 * It can cap one placed section, extrude to a translated copy, sweep along a chain of frames with
 * mitered joints, or thicken the section about its own plane.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CommonT;
using Geometry.Primitive;
using MatrixT;

namespace Geometry.Shape
{
	public abstract class Shape
	{
		#region Fields

		#endregion

		#region Properties
		/// <summary>
		/// Extrude joins loop i of one placed copy to loop i of the next.
		/// </summary>
		public Point3D[][] Vertexes { get; set; }
		#endregion

		#region Ctor

		#endregion

		#region Methods
		protected abstract IPrimitive GetPrimitives(Point3D[][] vertexes);

		/// <summary>
		/// Stops at the first vertex whose incoming and outgoing edges are not parallel. It builds
		/// the frame from the incoming direction, the edges' cross product as normal, their cross
		/// product as y, and that vertex. For Quad(2, 2) it stops at (-1, 1, 0) with x (-1, 0, 0),
		/// y (0, -1, 0) and normal (0, 0, 1).
		/// </summary>
		public Matrix3D GetOToWCS()
		{
			var tmp = new Point3D();
			var delta0 = new Vector3D();
			var delta = new Vector3D();
			var normal = new Vector3D();

			var count = Vertexes[0].Length;
			for (var i = 1; i < count - 1; i++)
			{
				tmp = Vertexes[0][i];
				delta0 = tmp - Vertexes[0][i - 1];
				delta = Vertexes[0][i + 1] - tmp;

				normal = Vector3D.CrossProduct(delta0, delta);
				if (!normal.IsZero())
					break;
			}
			delta0.Normalize();
			normal.Normalize();

			return MatrixExtensions.NewMatrix(delta0,
				Vector3D.CrossProduct(normal, delta0), normal, tmp);
		}

		public IPrimitive GetPrimitives(Matrix3D oToWCS)
		{
			return GetPrimitives(Vertexes.ToWCS(oToWCS));
		}

		public PrimitiveCollection GetPrimitives(Matrix3D oToWCS, Vector3D extrusion)
		{
			// Matrix3D is a struct, so translating this copy leaves oToWCS unchanged.
			var oToWCS2 = oToWCS;
			oToWCS2.Translate(extrusion);

			var from = Vertexes.ToWCS(oToWCS);
			var to = Vertexes.ToWCS(oToWCS2);

			return new PrimitiveCollection
				       {
					       Extrude(from, to),
					       GetPrimitives(from),
					       GetPrimitives(to)
				       };
		}

		public PrimitiveCollection GetPrimitives(IEnumerable<Matrix3D> oToWCSs)
		{
			// count is the index of the last frame. The capacity count + 2 fits a cap at each end
			// plus one side collection per step.
			var count = oToWCSs.Count() - 1; 
			var primitives = new PrimitiveCollection(count + 2);
			var corner = 0;
			Point3D[][] startVertexes = null;
			var normalStart = new Vector3D();

			// corner, startVertexes and normalStart carry state between calls, so frames must
			// arrive in path order. With a single frame, only the start cap is made.
			oToWCSs.ForAll(
				oToWCS =>
					{
						var xAxis = oToWCS.GetXAxis();

						Point3D[][] endVertexes;

						if (corner == 0)
						{
							endVertexes = Vertexes.ToWCS(oToWCS);
							primitives.Add(GetPrimitives(endVertexes));
						}
						else
						{
							if (corner == count)
							{
								endVertexes = Vertexes.ToWCS(oToWCS);
								primitives.Add(GetPrimitives(endVertexes));
							}
							else
							{
								// An inner section is sheared onto the plane whose normal is the
								// sum of the incoming and outgoing x axes. Both adjoining segments
								// therefore meet it at the same angle.
								var normal = normalStart + xAxis;
								normal.Normalize();
								endVertexes = Vertexes.ToWCS(oToWCS, normal);
							}

							primitives.Add(Extrude(startVertexes, endVertexes));
						}
						
						corner++;
						startVertexes = endVertexes;
						normalStart = xAxis;
					});

			return primitives;
		}

		public PrimitiveCollection GetPrimitives(double thickness)
		{
			Vector3D normal = GetOToWCS().GetZAxis();
			var translate = new Matrix3D();
			// Each loop is cloned because Transform works in place and would otherwise move the
			// shape's own Vertexes.
			var vertexes1 = Vertexes.Select(item => (Point3D[])item.Clone()).ToArray();
			var vertexes2 = Vertexes.Select(item => (Point3D[])item.Clone()).ToArray();

			// Translate appends to the matrix, so the shifts accumulate. With thickness 10,
			// vertexes1 moves by -5 and vertexes2 by -5 + 10 = +5 along the normal.
			translate.Translate(-0.5 * thickness * normal);
			translate.Transform(vertexes1);
			translate.Translate(thickness * normal);
			translate.Transform(vertexes2);

			return new PrimitiveCollection
				       {
					       Extrude(vertexes1, vertexes2),
					       GetPrimitives(vertexes1),
					       GetPrimitives(vertexes2)
				       };
		}

		private static Face Extrude(Point3D[] startVertexes, Point3D[] endVertexes)
			=> new Face
				   {
					   StartSides = startVertexes,
					   EndSides = endVertexes
				   };

		private static PrimitiveCollection Extrude(Point3D[][] startVertexes, Point3D[][] endVertexes)
		{
			// Zip pairs loop i with loop i and stops at the shorter array.
			var faces = startVertexes.Zip(endVertexes, Extrude);
			return new PrimitiveCollection(faces);
		}

		#region Object Members

		#endregion
		#region Events

		#endregion
		#region Event Handlers

		#endregion

		#endregion
	}
}
