// Stands in for the MiviTro CAD engine: drawing entities (their base vdFigure is in vdPrimaries, as the tree imports it). Each holds the properties it is given; a dimension
// holds the measurement it is given (the engine's own measuring and all display work are not here).
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdFigures
{
    public partial class vdLine : vdCurve
    {
        public vdLine() { }

        public vdLine(gPoint startPoint, gPoint endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        protected override gPoint[] DefiningPoints()
        {
            return new[] { StartPoint, EndPoint };
        }
    }

    public partial class vdCircle : vdCurve
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { Center };
        }
    }

    public partial class vdArc : vdCircle
    {
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public partial class vdEllipse : vdCurve
    {
        public gPoint Center { get; set; } = new gPoint();
        public double MajorLength { get; set; }
        public double MinorLength { get; set; }
        public double MajorAngle { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { Center };
        }
    }

    public partial class vdPolyline : vdCurve
    {
        public Vertexes VertexList { get; set; } = new Vertexes();
        public DoubleArray Knots { get; set; } = new DoubleArray();
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class vdText : vdFigure
    {
        public string TextString { get; set; } = "";
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public gPoint AlignmentPoint { get; set; } = new gPoint();
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public vdTextstyle Style { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { InsertionPoint, AlignmentPoint };
        }
    }

    public partial class vdDimension : vdFigure
    {
        public vdDimstyle Style { get; set; }
        public vdTextstyle TextStyle { get; set; }
        public VdConstDimType dimType { get; set; }
        public gPoint DefPoint1 { get; set; } = new gPoint();
        public gPoint DefPoint2 { get; set; } = new gPoint();
        public gPoint DefPoint3 { get; set; } = new gPoint();
        public gPoint DefPoint4 { get; set; } = new gPoint();
        public gPoint LinePosition { get; set; } = new gPoint();
        public gPoint TextPosition { get; set; } = new gPoint();
        public bool UsingDefaultTextPosition { get; set; } = true;
        public double Rotation { get; set; }
        public vdColor TextColor { get; set; } = new vdColor();
        public vdColor DimLineColor { get; set; } = new vdColor();
        public vdColor ExtLineColor { get; set; } = new vdColor();
        public MiviTro.Geometry.LUnits.LZeroSuppression DimZin { get; set; }
        public double Measurement { get; set; }
        public string dimText { get; set; } = "";
        public double LinearScaleFactor { get; set; } = 1;
        public short DecimalPrecision { get; set; }
        public VdConstDimTextMovement TextMovement { get; set; }
        public double ArrowSize { get; set; }
        public double ExtLineDist1 { get; set; }
        public double ExtLineDist2 { get; set; }
        public double ScaleFactor { get; set; } = 1;
        public double TextDist { get; set; }
        public double TextHeight { get; set; }

        protected override gPoint[] DefiningPoints()
        {
            return new[] { DefPoint1, DefPoint2, DefPoint3, DefPoint4, LinePosition, TextPosition };
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    using MiviTro.Geometry;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.vdObjects;

    public partial class vdFigure : vdPrimary
    {
        public enum TransparencyMethodEnum
        {
            Undefined = 0,
            None = 1,
            Dither = 2,
            Real = 3,
            OpenGL_Opacity = 4,
            Default = 0,
            ByLayer = 5,
            ByBlock = 6,
            Value = 7,
            Custom = 8
        }

        public vdLayer Layer { get; set; }
        public vdColor PenColor { get; set; } = new vdColor();
        public vdLineType LineType { get; set; }
        public double LineTypeScale { get; set; } = 1;
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LineweightByLayer;
        public TransparencyMethodEnum TransparencyMethod { get; set; }

        /// <summary>Moves the figure's defining points by the matrix.</summary>
        public void Transformby(Matrix matrix)
        {
            foreach (var point in DefiningPoints())
            {
                if (point != null)
                {
                    matrix.TransformPt(point, point);
                }
            }
        }

        protected virtual gPoint[] DefiningPoints()
        {
            return new gPoint[0];
        }
    }
}
