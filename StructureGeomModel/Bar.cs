/*
 * Describes a bar for drawing as a frame matrix, whose offset is the start point, plus a vector
 * Delta to the end. The centerline view is a line from that offset along Delta. The solid view
 * hands the same frame and Delta to Shape, and falls back to the centerline when Shape is null.
 * Labels and frame markers both sit on the midpoint frame from GetCenterCS.
 */
using System.Linq;
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace StructureGeomModel
{
    /// <summary>
    /// 杆件：OToWCS 为杆件坐标系（X 沿杆轴，原点在起点），Delta 为起点到终点
    /// </summary>
    public class Bar : ISimplePrimitiveProvider, I3DPrimitiveProvider
    {
        public Matrix3D OToWCS { get; set; }

        public Vector3D Delta { get; set; }

        public Geometry.Shape.Shape Shape { get; set; }

        public string Label { get; set; }

        IPrimitive ISimplePrimitiveProvider.GetPrimitives()
        {
            return new Line(OToWCS.GetOffset(), Delta);
        }

        IPrimitive I3DPrimitiveProvider.GetPrimitives()
        {
            if (Shape == null)
                return ((ISimplePrimitiveProvider)this).GetPrimitives();

            return Shape.GetPrimitives(OToWCS, Delta);
        }

        /// <summary> 杆件中点处的坐标系 </summary>
        private Matrix3D GetCenterCS()
        {
            var oToWCS = OToWCS;
            // Matrix3D is a struct, so this edits a copy and OToWCS keeps its start offset; a
            // start at (0,0,0) with Delta (6,0,0) gives a centre at (3,0,0).
            oToWCS.SetOffset(OToWCS.GetOffset() + 0.5 * Delta);
            return oToWCS;
        }

        /// <summary> 标签：杆件中点，沿杆轴；三维时放在截面之上 </summary>
        public Text GetLabel(bool is3D)
        {
            var oToWCS = GetCenterCS();
            if (is3D && Shape != null)
                oToWCS.TranslatePrepend(new Vector3D(0, Shape.Vertexes.SelectMany(vertexes => vertexes).Max(vertex => vertex.Y), 0));
            return new Text
            {
                OToWCS = oToWCS,
                String = Label,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Height = 0.25
            };
        }

        /// <summary> 杆件坐标系，画在杆件中点 </summary>
        public CS GetCS()
        {
            return new CS { Matrix = GetCenterCS(), LengthAxis = 0.25 * Delta.Length };
        }
    }
}
