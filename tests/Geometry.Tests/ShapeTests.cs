// Section shapes (029) placed on a member frame; an arc primitive.
using System.Windows.Media.Media3D;
using Geometry.Primitive;
using Geometry.Shape;
using MatrixT;
using MatrixT.Graphics;
using Xunit;

public class ShapeTests
{
    /// <summary>
    /// Each coordinate must match to 9 decimal places.
    /// </summary>
    static void Near(double x, double y, double z, Point3D p)
    {
        Assert.Equal(x, p.X, 9);
        Assert.Equal(y, p.Y, 9);
        Assert.Equal(z, p.Z, 9);
    }

    [Fact]
    public void HShapeExtrudedAlongBeam()
    {
        var h = new HShape(0.2, 0.4, 0.01, 0.02);
        // beam along world X from (1,2,3): section X -> -Z, section Y -> Y
        var frame = UnitVector.XAxis.NewMatrix(UnitVector.YAxis, UnitVector.ZAxis, new Point3D(1, 2, 3));
        // Extrusion of 5 along world X, so the end face lies at x = 1 + 5 = 6.
        var prism = h.GetPrimitives(frame, new Vector3D(5, 0, 0));
        var side = (Face)((PrimitiveCollection)prism[0])[0];
        // Section (b/2, h/2) = (0.1, 0.2) maps to y = 2 + 0.2 = 2.2 and z = 3 − 0.1 = 2.9.
        Near(1, 2.2, 2.9, side.StartSides[2]); // flange corner (b/2, h/2)
        Near(6, 2.2, 2.9, side.EndSides[2]);
        var endTopFlange = (Face)((PrimitiveCollection)prism[2])[0];
        // Section x = −b/2 = −0.1 maps to z = 3 + 0.1 = 3.1.
        Near(6, 2.2, 3.1, endTopFlange.StartSides[0]); // (-b/2, h/2)
    }

    [Fact]
    public void CircleMeshOnColumn()
    {
        // column: member X along world Z
        var frame = UnitVector.ZAxis.NewMatrix(UnitVector.XAxis, UnitVector.YAxis, new Point3D(0, 0, 2));
        // A fan mesh: vertex 0 is the centre, the rim starts at −Y; four steps later vertex 5 is
        // at +X, a quarter turn.
        var mesh = (TriangleMesh)new Geometry.Shape.Circle(0.5).GetPrimitives(frame);
        Near(0, 0, 2, mesh.Vertexes[0]);
        Near(0, -0.5, 2, mesh.Vertexes[1]);
        Near(0.5, 0, 2, mesh.Vertexes[5]);
        Assert.Equal(16, mesh.Triangles.Length);
        // The last triangle closes the fan from rim vertex 16 back to vertex 1.
        Assert.Equal(new[] { 0, 16, 1 }, mesh.Triangles[15]);
    }

    [Fact]
    public void QuarterArc()
    {
        var frame = Matrix3D.Identity;
        frame.Translate(new Vector3D(1, 1, 0));
        var arc = new Arc(frame, 2, System.Math.PI / 2);
        // Nine vertexes are eight segments spanning the quarter turn, from (3,1) to (1,3).
        Assert.Equal(9, arc.Vertexes.Length);
        Near(3, 1, 0, arc.Vertexes[0]);
        Near(1, 3, 0, arc.Vertexes[8]);
    }
}
