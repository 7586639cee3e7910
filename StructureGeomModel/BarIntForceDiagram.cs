/*
 * Draws an element's internal-force diagram as an open polyline: start, start ordinate, end
 * ordinate, end. With an Orientation of length 0.1, values 20 and -10 give ordinates of 2 along
 * Orientation and 1 against it.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;

namespace StructureGeomModel
{
    /// <summary>
    /// 单元的内力图：起点、终点处沿 Orientation（已按比例缩放）画出内力值，两者间线性
    /// </summary>
    public class BarIntForceDiagram
    {
        public Point3D Start { get; set; }

        public Point3D End { get; set; }

        public Vector3D Orientation { get; set; }

        public double StartValue { get; set; }

        public double EndValue { get; set; }

        /// <summary> 起点、起点值、终点值、终点 </summary>
        public IPrimitive GetPrimitives()
        {
            return new Polyline
            {
                Vertexes = new[] { Start, Start + StartValue * Orientation, End + EndValue * Orientation, End }
            };
        }
    }
}
