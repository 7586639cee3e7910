/*
 * Describes a pipe by its centre-line vertices, radius and label, and builds its geometry. The
 * simple view is a polyline through the vertices. The 3D view carries one frame along the path,
 * turning it at each bend, and sweeps a circle of the pipe's radius through the per-vertex
 * matrices. GetLabel places text along the first segment.
 */
using Geometry.Shape;
using Geometry.Primitive;
using MatrixT;
using StructureGeomModel;
using CommonT;
using System.Windows.Media.Media3D;
using Geometry;

namespace GeomModel
{
    public class Pipeline : ISimplePrimitiveProvider, I3DPrimitiveProvider
    {
        public double Radius { get; set; }

        public Point3D[] Vertexes { get; set; }

        public string Label { get; set; }

        IPrimitive ISimplePrimitiveProvider.GetPrimitives()
        {
            var result = new Polyline();
            result.Vertexes = Vertexes;
            return result;
        }

        IPrimitive I3DPrimitiveProvider.GetPrimitives()
        {
            // A zero radius falls back to the plain polyline; otherwise at least two vertices are
            // needed.
            if (Radius == 0)
                return ((ISimplePrimitiveProvider)this).GetPrimitives();

            var dV = Vertexes[1] - Vertexes[0];
            Point3D p0 = Vertexes[0];
            Vector3D x0 = dV;
            x0.Normalize();
            Vector3D z0 = UnitVector.ZAxis;
            Vector3D y0 = Vector3D.CrossProduct(x0, z0);
            // A first segment parallel to Z gives a zero cross product, so X becomes the reference
            // axis instead.
            if (y0.IsZero())
            {
                z0 = UnitVector.XAxis;
                y0 = Vector3D.CrossProduct(x0, z0);
            }
            Vector3D z01 = z0.GetNormComponent(x0);
            z01.Normalize();

            var from_0_ToU = MatrixExtensions.NewMatrix(x0, z01, Vector3D.CrossProduct(x0, z01), p0);

            var vertexCount = Vertexes.Length;
            var vertexLastIndex = vertexCount - 1;

            var result = new Matrix3D[vertexCount];
            result[0] = from_0_ToU;
            // Only inner vertices are visited here; the first matrix is already set and the last
            // is added after the loop.
            for (int i = 1; i < vertexLastIndex; i++)
            {
                Vector3D dNext = Vertexes[i + 1] - Vertexes[i];
                Vector3D xNext = dNext;
                xNext.Normalize();
                // The bend axis is normal to the old and new directions; a zero result means
                // collinear segments, so no rotation is applied.
                var n = Vector3D.CrossProduct(x0, xNext);
                if (n.LengthSquared != 0)
                {
                    n.Normalize();
                    // Converted to degrees because the WPF Quaternion constructor takes its angle
                    // in degrees.
                    var angle = UnitConverter.RadToDeg(VectorExtensions.Angle(xNext, x0, n));
                    // Rotation pivots at the frame's current origin, which still lies at the
                    // previous vertex, and only then is the frame moved along the previous segment
                    // dV.
                    from_0_ToU.RotateAt(new Quaternion(n, angle), from_0_ToU.GetOffset());
                }
                from_0_ToU.Translate(dV);
                result[i] = from_0_ToU;
                dV = dNext;
                x0 = xNext;
            }
            // The last vertex keeps the orientation from the final bend and is only shifted along
            // the last segment.
            from_0_ToU.Translate(Vertexes[vertexLastIndex] - Vertexes[vertexLastIndex - 1]);
            result[vertexLastIndex] = from_0_ToU;

            var circle = new Geometry.Shape.Circle(Radius);
            return circle.GetPrimitives(result);
        }

        /// <summary> Метка для трубопровода </summary>
        public Text GetLabel(bool is3D)
        {
            var points = Vertexes;
            Point3D p0 = points[0];
            Vector3D x0 = points[1] - p0;
            x0.Normalize();
            Vector3D z0 = UnitVector.ZAxis;
            // If the first segment is vertical, Y becomes the reference axis so that y0 is not
            // zero.
            Vector3D y0 = Vector3D.CrossProduct(z0, x0);
            if (y0.IsZero())
            {
                z0 = UnitVector.YAxis;
                y0 = Vector3D.CrossProduct(x0, z0);
            }
            y0.Normalize();
            Vector3D z = Vector3D.CrossProduct(x0, y0);
            Matrix3D oToWCS = MatrixExtensions.NewMatrix(x0, y0, z, p0);
            // In 3D the text is shifted by Radius along its local y so it sits at the pipe surface
            // rather than on the axis.
            if (is3D)
                oToWCS.TranslatePrepend(new Vector3D(0, Radius, 0));
            return new Text()
            {
                OToWCS = oToWCS,
                String = Label,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Height = 0.25
            };
        }
    }
}
