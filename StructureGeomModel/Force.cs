/*
 * Builds arrow primitives for loads. A force shaft runs from Tail up to Position with one head
 * there, so it points at the loaded point; a moment shaft runs from Position to Tip with two
 * heads. Distributed forms merge each point's primitives and join the tails or tips with a
 * polyline.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace StructureGeomModel
{
    /// <summary>
    /// 集中力：指向作用点 Position 的箭头，Vector 为已按比例缩放的力
    /// </summary>
    public class Force : IGenericPrimitiveProvider
    {
        public Point3D Position { get; set; }

        public Vector3D Vector { get; set; }

        /// <summary> 箭尾 </summary>
        public Point3D Tail
        {
            get { return Position - Vector; }
        }

        public IPrimitive GetPrimitives()
        {
            var result = new PrimitiveCollection();
            // A zero vector yields an empty collection, so no zero-length shaft or head is drawn.
            if (Vector.IsZero())
                return result;
            result.Add(new Line(Tail, Vector));
            result.AddRange(Arrow.GetHead(Position, Vector));
            return result;
        }
    }

    /// <summary>
    /// 力矩：自作用点 Position 沿 Vector（已按比例缩放，右手法则）的双箭头
    /// </summary>
    public class Moment : IGenericPrimitiveProvider
    {
        public Point3D Position { get; set; }

        public Vector3D Vector { get; set; }

        /// <summary> 箭头 </summary>
        public Point3D Tip
        {
            get { return Position + Vector; }
        }

        public IPrimitive GetPrimitives()
        {
            var result = new PrimitiveCollection();
            if (Vector.IsZero())
                return result;
            result.Add(new Line(Position, Vector));
            result.AddRange(Arrow.GetHead(Tip, Vector));
            // The second head sits RatioHead of the vector behind the first: for a moment vector
            // of length 10, the heads start at Tip and 2 back, and each is 2 long.
            result.AddRange(Arrow.GetHead(Tip - Arrow.RatioHead * Vector, Vector));
            return result;
        }
    }

    /// <summary>
    /// 分布力：各点的箭头及箭尾连线（全为零时无图形）
    /// </summary>
    public class ForceDistr : IGenericPrimitiveProvider
    {
        public IEnumerable<Force> Forces { get; set; }

        public IPrimitive GetPrimitives()
        {
            // Only an all-zero set is dropped; in a mixed set a zero point adds an empty
            // collection, but its Tail, equal to Position, still joins the polyline.
            if (Forces.All(force => force.Vector.IsZero()))
                return new PrimitiveCollection();
            var result = new PrimitiveCollection(Forces.Select(force => force.GetPrimitives()));
            result.Add(new Polyline { Vertexes = Forces.Select(force => force.Tail).ToArray() });
            return result;
        }
    }

    /// <summary>
    /// 分布力矩：各点的双箭头及箭头连线（全为零时无图形）
    /// </summary>
    public class MomentDistr : IGenericPrimitiveProvider
    {
        public IEnumerable<Moment> Moments { get; set; }

        public IPrimitive GetPrimitives()
        {
            if (Moments.All(moment => moment.Vector.IsZero()))
                return new PrimitiveCollection();
            var result = new PrimitiveCollection(Moments.Select(moment => moment.GetPrimitives()));
            result.Add(new Polyline { Vertexes = Moments.Select(moment => moment.Tip).ToArray() });
            return result;
        }
    }

    internal static class Arrow
    {
        /// <summary> 箭头长度与箭杆长度之比 </summary>
        public const double RatioHead = 0.2;

        /// <summary> 尖端 tip 处、沿 vector 的箭头两翼 </summary>
        public static IEnumerable<IPrimitive> GetHead(Point3D tip, Vector3D vector)
        {
            // Perpendicular to the vector; a vector parallel to the first axis gives a zero cross
            // product, so the second axis is used.
            var normal = Vector3D.CrossProduct(vector, UnitVector.ZAxis);
            if (normal.IsZero())
                normal = Vector3D.CrossProduct(vector, UnitVector.XAxis);
            normal.Normalize();
            var back = -RatioHead * vector;
            // Wings reach RatioHead of the vector back and half that to each side: for length 10,
            // that is 2 back and 1 sideways.
            var side = 0.5 * RatioHead * vector.Length * normal;
            return new IPrimitive[] { new Line(tip, back + side), new Line(tip, back - side) };
        }
    }
}
