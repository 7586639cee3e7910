/*
 * A route is only a centre line; GetPrimitives hands its vertex array to a new polyline for
 * drawing.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;
using CommonT;
using Geometry.Shape;

namespace GeomModel
{
    ///<summary> Трасса </summary>
    public class Route : StructureGeomModel.IGenericPrimitiveProvider
    {
        public Point3D[] Vertexes { get; set; }

        public IPrimitive GetPrimitives()
        {
            var result = new Polyline();
            result.Vertexes = Vertexes;
            return result;
        }
    }
}
