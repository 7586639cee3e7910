/*
 * Plain data holder that groups a coordinate system, an axis mark, nodes and bars into one frame.
 */
using Geometry.Primitive;
using Geometry.Shape;
using MatrixT;
using StructureGeomModel;
using CommonT;
using System.Windows.Media.Media3D;

namespace GeomModel
{
    public class Frame
    {
        public CS OCS { get; set; }

        public AxisMark AxisMark { get; set; }

        public Node[] Nodes { get; set; }

        public Bar[] Bars { get; set; }
    }
}
