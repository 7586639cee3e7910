// Stands in for the MiviTro CAD engine: render-side style records and render enums (no rendering here).
using MiviTro.Geometry;

namespace MiviTro.Render
{
    public partial class grTextStyleExtra
    {
        [System.Flags]
        public enum TextLineFlags
        {
            None = 0,
            UnderLine = 1,
            underlined = 1,
            OverLine = 2,
            overlined = 2,
            StrikeOut = 4
        }

        public bool Bold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsOverLine { get; set; }
        public bool IsStrikeOut { get; set; }
        public bool DrawOutline { get; set; }
        public double ObliquingAngle { get; set; }
        public TextLineFlags TextLine { get; set; }
    }

    public partial class grTextStyle
    {
        public grTextStyleExtra Extra { get; set; } = new grTextStyleExtra();
        public string FontFile { get; set; }
        public string SHXBigFontFile { get; set; }
        public double Thickness { get; set; }
    }

    public partial class LineTypeSegment
    {
        public enum LineTypeElementType
        {
            DASHED = 0,
            SHAPE = 1,
            TEXT = 2,
            lt_Empty = 0,
            lt_Shape = 1,
            ShapeElement = 1,
            lt_Text = 2,
            TextElement = 2
        }

        public double DashLen { get; set; }
        public LineTypeElementType Flag { get; set; }
        public double ShapeScale { get; set; }
        public string ShapeText { get; set; }
        public ushort Shapenumber { get; set; }
        public double ShapeOffsetX { get; set; }
        public double ShapeOffsetY { get; set; }
        public double ShapeRotation { get; set; }
        public grTextStyle ShapeStyle { get; set; }
    }

    public static partial class LineType
    {
        public enum LineTypeDrawMethod
        {
            Rebase = 0,
            Retain = 1
        }
    }

    public partial class vdRender
    {
        public enum HatchingMethod
        {
            GDIPath = 0,
            GDIPath2 = 1,
            GDIPolygon = 2,
            GDIPolygon2 = 3,
            Triangulated = 4,
            DirectGpc = 5
        }
    }

    public partial class vdGdiPenStyle
    {
        public enum GradientType
        {
            GRADIENT_NONE = 0,
            GRADIENT_PLANAR = 1,
            GRADIENT_CURVED = 2,
            GRADIENT_SPHERICAL = 3,
            GRADIENT_CYLINDER_HIGH = 4,
            GRADIENT_HEMISPHERICAL_HIGH = 5,
            GRADIENT_HEMISPHERICAL_LOW = 6,
            None = 0,
            GradientNone = 0,
            GradientLinear = 1,
            GradientSpherical = 3,
            GradientInvSpherical = 7,
            GradientHemishperical = 5,
            GradientInvHemishperical = 6,
            GradientInvCylinder = 8
        }
    }
}

namespace MiviTro.DrawElements
{
    public partial class grPatternLine
    {
        public double Angle { get; set; }
        public gPoint Origin { get; set; } = new gPoint();
        public gPoint Offset { get; set; } = new gPoint();
        public DoubleArray Dashes { get; set; } = new DoubleArray();
    }
}
