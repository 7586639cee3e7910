/*
 * Declares an empty marker interface and the simple point-holding types that implement it.
 * PrimitiveCollection is itself an IPrimitive, so a list of primitives can be nested inside
 * another.
 */
namespace Geometry.Primitive
{
	public interface IPrimitive
	{
	}

	/// <summary>
	/// Shape code fills Face either with two edges of a cap quad or with two matching loops to be
	/// joined.
	/// </summary>
	public class Face : IPrimitive
	{
		public System.Windows.Media.Media3D.Point3D[] StartSides { get; set; }
		public System.Windows.Media.Media3D.Point3D[] EndSides { get; set; }
	}

	public class Triangle : IPrimitive
	{
		public System.Windows.Media.Media3D.Point3D[] Vertexes { get; set; }
	}

	public class PrimitiveCollection : System.Collections.Generic.List<IPrimitive>, IPrimitive
	{
		public PrimitiveCollection()
		{
		}

		public PrimitiveCollection(
			System.Collections.Generic.IEnumerable<IPrimitive> collection)
			: base(collection)
		{
		}

		public PrimitiveCollection(int capacity)
			: base(capacity)
	{
    }
  }
}
