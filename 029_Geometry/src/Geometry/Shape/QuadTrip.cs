/*
 * Joins two point rows into one closed loop, and splits the placed loop back into the same two
 * rows to build its cap Face.
 */
using System.Linq;
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace Geometry.Shape
{
	public class QuadTrip : Shape
	{
		public QuadTrip(Point3D[] startSides, Point3D[] endSides)
		{
			var count1 = startSides.Length;
			var count = 2 * count1;
			Vertexes = new[]
				           {
					           new Point3D[count + 1]
				           };
			startSides.CopyTo(Vertexes[0], 0);
			// endSides is appended in reverse, so the loop goes out along one row and back along
			// the other: {A, B} and {C, D} give {A, B, D, C, A}. This layout holds only when both
			// rows have the same length.
			endSides.Reverse().ToArray().CopyTo(Vertexes[0], count1);
			Vertexes[0][count] = Vertexes[0][0];
		}	

		protected override IPrimitive GetPrimitives(Point3D[][] items)
		{
			var vertexes = items[0];
			var count = (vertexes.Length - 1)/2;
			var face = new Face();

			face.StartSides = new Point3D[count];
			System.Array.Copy(vertexes, face.StartSides, count); 

			face.EndSides = new Point3D[count];
			System.Array.Copy(vertexes, count, face.EndSides, 0, count); 
			// Reversing again restores the row's original order, turning {D, C} back into {C, D}.
			System.Array.Reverse(face.EndSides);

			return face;
		}
	}
}
