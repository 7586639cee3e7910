// Stands in for the MiviTro CAD engine: the document, objects, colours and hatch properties.
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>An object's handle: a number unique among the objects made in this process.</summary>
    public partial class vdHandle
    {
        private static ulong _last;

        public vdHandle()
        {
            Value = ++_last;
        }

        public ulong Value { get; private set; }
    }

    public partial class vdObject : vdBaseObject
    {
        public vdObject()
        {
            Handle = new vdHandle();
        }

        public vdHandle Handle { get; private set; }
    }

    /// <summary>A drawing: its tables, its model-space entities and header values, as given to it.</summary>
    public partial class vdDocument : vdObject
    {
        public vdDocument()
        {
            Model = new vdLayout();
            Layers = new vdLayers();
            TextStyles = new vdTextstyles();
            DimStyles = new vdDimstyles();
            LineTypes = new vdLineTypes();
            Blocks = new vdBlocks();
            OnCreated();
        }

        public vdLayout Model { get; private set; }
        public vdLayers Layers { get; private set; }
        public vdTextstyles TextStyles { get; private set; }
        public vdDimstyles DimStyles { get; private set; }
        public vdLineTypes LineTypes { get; private set; }
        public vdBlocks Blocks { get; private set; }
    }

    public partial class vdColor
    {
        public enum ColorType
        {
            ByLayer = 0,
            vdcByLayer = 0,
            COL_LAYER = 0,
            ByBlock = 1,
            byBlock = 1,
            vdcByBlock = 1,
            vdcByEntity = 2,
            COL_BYENTITY = 2,
            TRUECOLOR = 194,
            ByColor = 2,
        }

        public vdColor() { }

        public vdColor(ColorType colorType)
        {
            ColorFlag = colorType;
        }

        public ColorType ColorFlag { get; set; }
        public bool ByColorIndex { get; set; }
        public short ColorIndex { get; set; }
        public byte AlphaBlending { get; set; } = 255;
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public bool IsForGround { get; set; }
        public bool IsBackGround { get; set; }

        public bool ByBlock
        {
            get { return ColorFlag == ColorType.ByBlock; }
            set { ColorFlag = value ? ColorType.ByBlock : ColorType.vdcByEntity; }
        }
    }

    public partial class vdHatchProperties : vdBaseObject
    {
        public VdConstFill FillMode { get; set; }
        public vdColor FillColor { get; set; } = new vdColor();
        public vdColor FillBkColor { get; set; } = new vdColor();
        public bool DrawBoundary { get; set; }
        public double HatchAngle { get; set; }
        public double HatchScale { get; set; } = 1;
        public vdHatchPattern HatchPattern { get; set; }
        public gPoint HatchOrigin { get; set; } = new gPoint();
        public vdRender.HatchingMethod HatchMode { get; set; }
        public byte Solid2dTransparency { get; set; }
        public double BlockOffsetXdir { get; set; }
        public double BlockOffsetYdir { get; set; }
        public double gradientAngle { get; set; }
        public vdColor gradientColor2 { get; set; } = new vdColor();
        public vdGdiPenStyle.GradientType gradientTypeProp { get; set; }
    }
}
