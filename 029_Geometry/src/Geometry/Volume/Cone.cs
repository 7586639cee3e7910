/*
 * Builds primitives for a pointed solid: a Quad of size 2*Radius is placed as the base, and a
 * triangle mesh joins an apex to the base points.
 */
using Geometry.Shape;
using MatrixT;
using System.Linq;
using System.Windows.Media.Media3D;

namespace Geometry.Volume
{
    public class Cone :IVolume
    {
        public Matrix3D OToWCS { get; set; }
        public double Radius { get; set; }
        public double Height { get; set; }                

        public Primitive.IPrimitive GetPrimitives()
        {
            var oToWCS = OToWCS;            
            var basePoint = oToWCS.GetOffset();
            // Matrix3D is a struct, so this copy is reoriented without touching OToWCS, then
            // pinned back to the base point.
            var oToWCSForBase = oToWCS;
            oToWCSForBase.Prepend(UnitMatrix.XYZToZnYX);
            oToWCSForBase.SetOffset(basePoint);

            // The apex lies Height along the transform's Z axis, so Height 3 puts it three units
            // above basePoint.
            var apexPoint = basePoint + Height * oToWCS.GetZAxis();
        
            var result = new Primitive.PrimitiveCollection();
            var quad = new Shape.Quad(2 * Radius);
            var bottom = quad.Vertexes.SelectMany(item=>item)
                .ToArray()
                .ToWCS(oToWCSForBase);
            
            result.Add(quad.GetPrimitives(oToWCSForBase));

            // The apex is index 0 and base points are 1 to 4. Each triangle is (0, i, i+1), and
            // the last wraps from 4 back to 1.
            var vertexes = new[]{ apexPoint}.Concat(bottom).ToArray();
            var indexes = new[]{
                new[]{0, 1, 2},
                new[]{0, 2, 3},
                new[]{0, 3, 4},
                new[]{0, 4, 1},
            };

            result.Add(new Primitive.TriangleMesh
            {
                Vertexes = vertexes,
                Triangles = indexes
            });

            return result;
        }
    }
}
