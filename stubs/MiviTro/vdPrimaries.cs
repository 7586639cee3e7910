// Stands in for the MiviTro CAD engine: table records (layers, text/dimension styles, line types, blocks,
// hatch patterns) and the layout holding the model entities. Each holds the properties it is given.
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    public partial class vdPrimary : vdObject
    {
        /// <summary>A figure with no layer or line type takes the document's active ones, a text or a dimension with no
        /// style the active text or dimension style, and a dimension style with no text style the active text style;
        /// the rest it keeps.</summary>
        public void setDocumentDefaults()
        {
            if (Document == null)
                return;
            MiviTro.Professional.vdFigures.vdText text = this as MiviTro.Professional.vdFigures.vdText;
            if (text != null)
                text.Style = text.Style ?? Document.ActiveTextStyle;
            MiviTro.Professional.vdFigures.vdDimension dimension = this as MiviTro.Professional.vdFigures.vdDimension;
            if (dimension != null)
                dimension.Style = dimension.Style ?? Document.ActiveDimStyle;
            MiviTro.Professional.vdPrimaries.vdDimstyle dimstyle = this as MiviTro.Professional.vdPrimaries.vdDimstyle;
            if (dimstyle != null)
                dimstyle.TextStyle = dimstyle.TextStyle ?? Document.ActiveTextStyle;
            MiviTro.Professional.vdPrimaries.vdFigure figure = this as MiviTro.Professional.vdPrimaries.vdFigure;
            if (figure == null)
                return;
            figure.Layer = figure.Layer ?? Document.ActiveLayer;
            figure.LineType = figure.LineType ?? Document.ActiveLineType;
        }

    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout : vdPrimary
    {
        public vdEntities Entities { get; } = new vdEntities();
    }

    public partial class vdLayer : vdPrimary
    {
        public string Name { get; set; }
        public vdColor PenColor { get; set; } = new vdColor();
        public vdLineType LineType { get; set; } = new vdLineType();
        public VdConstLineWeight LineWeight { get; set; }
        public bool Frozen { get; set; }
        public bool Lock { get; set; }
    }

    public partial class vdTextstyle : vdPrimary
    {
        public string Name { get; set; }
        public string FontFile { get; set; } = "";
        public string BigFontFile { get; set; } = "";
        public double Height { get; set; }
        public double WidthFactor { get; set; } = 1;
        public double ObliqueAngle { get; set; }
        public bool Bold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderLine { get; set; }
        public bool IsOverLine { get; set; }
        public bool IsStrikeOut { get; set; }
        public bool DrawOutline { get; set; }
        public VdConstTextstyleFlag Flag { get; set; }
    }

    public partial class vdDimstyle : vdPrimary
    {
        public string Name { get; set; }
        public double ArrowSize { get; set; }
        public vdBlock ArrowBlock { get; set; }
        public short DecimalPrecision { get; set; }
        public string DiameterSymbol { get; set; }
        public string RadialSymbol { get; set; }
        public string PostString { get; set; }
        public short DimAdec { get; set; }
        public AUnits.AUnitType DimAunit { get; set; }
        public AUnits.AZeroSuppression DimaZin { get; set; }
        public LUnits.LUnitType DimLunit { get; set; }
        public LUnits.LZeroSuppression DimZin { get; set; }
        public double DimTm { get; set; }
        public double DimTp { get; set; }
        public bool DimTol { get; set; }
        public double ExtLineDist1 { get; set; }
        public double ExtLineDist2 { get; set; }
        public bool ExtLineVisible { get; set; }
        public bool LineIsInvisible { get; set; }
        public double LinearScaleFactor { get; set; } = 1;
        public double ScaleFactor { get; set; } = 1;
        public double TextDist { get; set; }
        public double TextHeight { get; set; }
        public VdConstDimTextHorRot TextHorRotation { get; set; }
        public VdConstDimTextMovement TextMovement { get; set; }
        public VdConstDimTextVerJust TextVerJust { get; set; }
        public vdTextstyle TextStyle { get; set; }
        public vdColor TextColor { get; set; } = new vdColor();
        public vdColor DimLineColor { get; set; } = new vdColor();
        public vdColor ExtLineColor { get; set; } = new vdColor();
    }

    public partial class vdLineType : vdPrimary
    {
        public string Name { get; set; }
        public string Comment { get; set; } = "";
        public vdLinetypeSegments Segments { get; set; } = new vdLinetypeSegments();
        public LineType.LineTypeDrawMethod DrawMethod { get; set; }
        public bool IsDPIScale { get; set; }
    }

    public partial class vdBlock : vdPrimary
    {
        public string Name { get; set; }
        public gPoint Origin { get; set; } = new gPoint();
        public vdEntities Entities { get; } = new vdEntities();
        public string ExternalReferencePath { get; set; }
        public bool IsXrefUnloaded { get; set; }
        public bool VisibleOnForms { get; set; }
    }

    public partial class vdHatchPattern : vdPrimary
    {
        public string Name { get; set; }
        public grPatternLines PatternLines { get; } = new grPatternLines();
    }
}
