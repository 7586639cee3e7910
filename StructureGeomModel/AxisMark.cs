/*
 * Produces the drawing primitives for an axis-line marker: a leader along local −X from the OToWCS
 * origin, a circle whose edge meets the leader's end, and the name centred in the circle.
 */
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using MatrixT;

namespace StructureGeomModel
{
    /// <summary>
    /// 轴线标志：自原点沿 -X 长 Length 的引线，其端部半径 Radius 的圆，圆内为名称（均在 OToWCS 的 XY 平面内）
    /// </summary>
    public class AxisMark
    {
        public Matrix3D OToWCS { get; set; }

        public double Length { get; set; }

        public double Radius { get; set; }

        public string Name { get; set; }

        /// <summary> [0] 引线, [1] 圆, [2] 名称 </summary>
        public IPrimitive GetPrimitives()
        {
            var xAxis = OToWCS.GetXAxis();
            // Normalized so the leader is exactly Length long even if the matrix's X axis is not
            // unit length.
            xAxis.Normalize();
            var center = OToWCS;
            // The translation is prepended, so it is in local coordinates. For example, Length 10
            // and Radius 2 put the centre at −12, so the circle spans −14..−10 and touches the
            // leader's end.
            center.TranslatePrepend(new Vector3D(-(Length + Radius), 0, 0));
            // Items are in the fixed order leader, circle, text, and the text height equals
            // Radius.
            return new PrimitiveCollection
            {
                new Line(OToWCS.GetOffset(), -Length * xAxis),
                new Circle(center, Radius),
                new Text
                {
                    OToWCS = center,
                    String = Name,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Height = Radius
                }
            };
        }
    }
}
