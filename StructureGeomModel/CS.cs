/*
 * Draws a coordinate-system marker from one matrix: three lines of length LengthAxis from its
 * offset, along its X, Y and Z axes in that order, and a label anchored at the same matrix.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace StructureGeomModel
{
    /// <summary>
    /// 坐标系：原点处长 LengthAxis 的 X、Y、Z 轴及名称
    /// </summary>
    public class CS
    {
        public Matrix3D Matrix { get; set; }

        public double LengthAxis { get; set; }

        public string Label { get; set; }

        private Line GetAxis(Vector3D axis)
        {
            // axis is a copy, so normalizing leaves the matrix alone and makes each drawn axis
            // exactly LengthAxis long, whatever the matrix's scale.
            axis.Normalize();
            return new Line(Matrix.GetOffset(), LengthAxis * axis);
        }

        /// <summary> [0] X 轴, [1] Y 轴, [2] Z 轴 </summary>
        public IPrimitive GetPrimitives()
        {
            return new PrimitiveCollection
            {
                GetAxis(Matrix.GetXAxis()),
                GetAxis(Matrix.GetYAxis()),
                GetAxis(Matrix.GetZAxis())
            };
        }

        public Text GetLabel()
        {
            return new Text
            {
                OToWCS = Matrix,
                String = Label,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Height = 0.25
            };
        }
    }
}
