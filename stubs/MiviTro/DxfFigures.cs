// Stands in for the MiviTro CAD engine: the entity members the DXF reader and writer (019) call. Each entity
// holds the properties it is given. Explode gives nothing (the engine's own breaking-up into simple entities is
// display work); sample points are the entity's own defining points.
using System;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdFigure
    {
        /// <summary>
        /// Segments and precision are ignored, so a circle, arc or ellipse gives only its defining
        /// points, where the engine samples points along the curve.
        /// </summary>
        public virtual gPoints GetSamplePoints(int segments, double precision)
        {
            return new gPoints(DefiningPoints());
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdCircle : IvdHatchFigure
    {
    }

    public partial class vdEllipse : IvdHatchFigure
    {
        /// <summary>Keeps the major axis the longer one.</summary>
        public void fixMajorMinorLength()
        {
            if (MinorLength > MajorLength)
            {
                double t = MajorLength;
                MajorLength = MinorLength;
                MinorLength = t;
                MajorAngle = Globals.FixAngle(MajorAngle + Math.PI / 2);
                StartAngle = Globals.FixAngle(StartAngle - Math.PI / 2);
                EndAngle = Globals.FixAngle(EndAngle - Math.PI / 2);
            }
        }
    }

    public partial class vdPolyline : IvdHatchFigure
    {
        public DoubleArray Weights { get; set; } = new DoubleArray();

        public bool HasBulges()
        {
            return VertexList.Exists(v => v.Bulge != 0);
        }

        public override gPoint getStartPoint()
        {
            return VertexList.Count == 0 ? null : new gPoint(VertexList[0]);
        }

        /// <summary>A uniform clamped knot vector for the control points (degree 3, or 2 for quadratic splines).</summary>
        public DoubleArray CalculateKnots()
        {
            int degree = SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC ? 2 : 3;
            var knots = new DoubleArray();
            int n = VertexList.Count;
            for (int i = 0; i < n + degree + 1; i++)
            {
                knots.Add(Math.Max(0, Math.Min(i - degree, n - degree)));
            }
            return knots;
        }

        public void getSplineData(out gPoints points, out DoubleArray knots, out DoubleArray fitTolerances, out Vector startTangent, out Vector endTangent)
        {
            points = VertexList.GetPoints();
            knots = Knots.Count != 0 ? Knots : CalculateKnots();
            fitTolerances = new DoubleArray();
            startTangent = null;
            endTangent = null;
        }
    }

    public partial class vdRect : vdCurve, IvdHatchFigure
    {
        public override gPoints GetSamplePoints(int segments, double precision)
        {
            var origin = InsertionPoint;
            var p1 = origin.Polar(Rotation, Width);
            var p2 = p1.Polar(Rotation + Math.PI / 2, Height);
            var p3 = origin.Polar(Rotation + Math.PI / 2, Height);
            return new gPoints(new[] { new gPoint(origin), p1, p2, p3, new gPoint(origin) });
        }
    }

    public partial class vdText
    {
        public double ObliqueAngle { get; set; }

        public bool IsUnderline()
        {
            return Style != null && Style.IsUnderLine;
        }

        /// <summary>The engine measures the text's box for display; the stand-in gives its insertion point.</summary>
        public gPoints TextBox
        {
            get { return new gPoints(new[] { new gPoint(InsertionPoint) }); }
        }
    }

    public partial class vdAttrib
    {
        public bool IsConstant { get; set; }
    }

    public partial class vdAttribDef
    {
        public bool IsConstant { get; set; }
    }

    public partial class vdMText
    {
        public enum LineSpaceFlag
        {
            AtLeast = 1,
            Exact = 2
        }

        public string TextString { get; set; } = "";
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public double BoxWidth { get; set; }
        public double LineSpacingFactor { get; set; } = 1;
        public LineSpaceFlag LineSpaceStyle { get; set; } = LineSpaceFlag.AtLeast;
        public vdTextstyle Style { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint };
        }
    }

    public partial class vdPoint
    {
        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint };
        }
    }

    public partial class vd3DFace
    {
        public int visibility { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class vdPolyface
    {
        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class vdInfinityLine
    {
        public enum InfinityTypes
        {
            XLine = 0,
            Ray = 1,
            vdRay = 1
        }

        public gPoint BasePoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(1, 0, 0);
        public InfinityTypes InfinityType { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { BasePoint };
        }
    }

    public partial class vdInsert
    {
        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint };
        }
    }

    public partial class vdPolyhatch : IvdHatchFigure
    {
    }

    public partial class vdImage
    {
        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint };
        }
    }

    public partial class vdLeader
    {
        public enum DimLeaderType
        {
            LineVert = 0,
            WithArrowHead = 0,
            SplineVert = 1,
            LineNoVert = 2,
            WithNoArrowHead = 2,
            SplineNoVert = 3,
            WithHookLine = 4,
            Hookline = 4
        }

        public vdDimstyle Style { get; set; }
        public vdBlock ArrowBlock { get; set; }
        public double ArrowSize { get; set; } = 0.2;
        public double ScaleOverall { get; set; } = 1;
        public double TextOffset { get; set; } = 0.09;
        public VdConstDimTextVerJust TextIsAbove { get; set; }
        public DimLeaderType LeaderType { get; set; }
        public Vector HorizontalDirection { get; set; } = new Vector(1, 0, 0);
        public vdMText LeaderMText { get; set; }
        public vdColor LineColor { get; set; } = new vdColor();
        public Vertexes VertexList { get; set; } = new Vertexes();

        /// <summary>The engine recomputes the leader's drawing; the stand-in keeps what it holds.</summary>
        public void Update()
        {
        }

        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class vdMultiline
    {
        public vdMultilineStyle MultilineStyle { get; set; }
        public VdConstMultilineFlags Flags { get; set; }
        public VdConstMultilineJustification Justification { get; set; }
        public double ScaleFactor { get; set; } = 1;
        public Vertexes VertexList { get; set; } = new Vertexes();
        public MultiLineJoints Joints { get; private set; } = new MultiLineJoints();

        public void FixJoints(MultiLineJoints joints)
        {
            Joints = joints ?? new MultiLineJoints();
        }

        /// <summary>The vertex and the corner point of segment <paramref name="index"/>.</summary>
        public gPoints GetSegmentPoints(int index)
        {
            var points = new gPoints();
            if (index < VertexList.Count) points.Add(new gPoint(VertexList[index]));
            if (index + 1 < VertexList.Count) points.Add(new gPoint(VertexList[index + 1]));
            return points;
        }

        /// <summary>The element parameters of a segment: its length along the element, no breaks.</summary>
        public DoubleArray GetJoints(double offset, gPoint start, gPoint end)
        {
            return new DoubleArray(new[] { 0.0, start.Distance3D(end) });
        }

        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class MultiLineJoint
    {
        public MultiLineJoint(gPoint vertex, double stubLength, DoubleArray elementParameters, gPoint direction)
        {
            Vertex = vertex;
            StubLength = stubLength;
            ElementParameters = elementParameters;
            Direction = direction;
        }

        public gPoint Vertex { get; set; }
        public double StubLength { get; set; }
        public DoubleArray ElementParameters { get; set; }
        public gPoint Direction { get; set; }
    }

    public partial class MultiLineJoints
    {
        public bool AddItem(MultiLineJoint joint)
        {
            Add(joint);
            return true;
        }
    }

    public partial class vdViewport
    {
        public double FocalLength { get; set; }
        public double LensAngle { get; set; }
        public bool IsOn { get; set; } = true;
        public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
        protected override gPoint[] DefiningPoints()
        {
            return new[] { Center };
        }
    }

    public partial class vdDimension
    {
        private readonly HashSet<DimOverWrite> _overwritten = new HashSet<DimOverWrite>();

        public vdBlock UserBlock { get; set; }
        public vdFigure ReferenceObj { get; set; }
        public double HorizontalRotation { get; set; }
        /// <summary>The measurement the dimension holds (the engine measures it from the definition points).</summary>
        public double DimLength
        {
            get { return Measurement; }
        }

        /// <summary>Whether the dimension overrides its style's value <paramref name="item"/>.</summary>
        public bool HasOverwritevalue(DimOverWrite item)
        {
            return _overwritten.Contains(item);
        }

        public void SetOverwritevalue(DimOverWrite item)
        {
            _overwritten.Add(item);
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdCurve
    {
        public virtual gPoint getStartPoint()
        {
            var points = DefiningPoints();
            return points.Length == 0 ? null : new gPoint(points[0]);
        }
    }

    public partial class vdMultiline
    {
        public vdMultiline() { }

        public vdMultiline(vdDocument document)
        {
            SetUnRegisterDocument(document);
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdGroup : System.Collections.Generic.IEnumerable<vdFigure>
    {
        public System.Collections.Generic.IEnumerator<vdFigure> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
