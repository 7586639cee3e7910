// Stands in for the VDrawI5 ActiveX type library: the interfaces the IxreNia wrappers and VdProControl
// implement. Members are declared only where the tree calls them through the interface.
namespace VDrawI5
{
    public interface vd3DFace
    {
    }

    public interface vdActions
    {
        bool EnableAutoFocus { get; set; }
    }

    public interface vdArc
    {
    }

    public interface vdAttrib
    {
    }

    public interface vdBlock
    {
    }

    public interface vdBlocks
    {
    }

    public interface vdCircle
    {
    }

    public interface vdColor
    {
        short ColorIndex { get; set; }
    }

    public interface vdCommand
    {
    }

    public interface vdDataObject
    {
    }

    public interface vdDimension
    {
    }

    public interface vdDimstyle
    {
    }

    public interface vdDimstyles
    {
    }

    public interface vdDocument
    {
        vdHatchPatterns HatchPatterns { get; }
    }

    public interface vdEllipse
    {
    }

    public interface vdEntities
    {
    }

    public interface vdFigure : vdPrimary
    {
    }

    public interface vdFilterObject
    {
    }

    public interface vdHatchPattern
    {
    }

    public interface vdHatchPatterns
    {
        vdHatchPattern FindName(string Name);
    }

    public interface vdImage
    {
    }

    public interface vdImageDef
    {
    }

    public interface vdImages
    {
    }

    public interface vdInsert
    {
        vdAttrib get_Attribute(int i);
    }

    public interface vdLayer
    {
    }

    public interface vdLayers
    {
    }

    public interface vdLayout
    {
        object GetBoundingBox();
        object TargetPoint { get; set; }
        object Axis3DRotations { get; set; }
        VdConstDrawMode View3DMode { get; set; }
        VdConstShowEdge showEdge { get; set; }
    }

    public interface vdLayouts
    {
    }

    public interface vdLight
    {
    }

    public interface vdLights
    {
    }

    public interface vdLine
    {
    }

    public interface vdLineType
    {
    }

    public interface vdLineTypes
    {
    }

    public interface vdObject
    {
        object WrapperObject { get; }
        int objectptr { get; }
    }

    public interface vdPalette
    {
    }

    public interface vdPoint
    {
    }

    public interface vdPolyface
    {
    }

    public interface vdPolyhatch
    {
    }

    public interface vdPolyline
    {
    }

    public interface vdPrimary : vdObject
    {
        void Update();
    }

    public interface vdPrint
    {
    }

    public interface vdRect
    {
    }

    public interface vdRender
    {
    }

    public interface vdSectionClip
    {
    }

    public interface vdSectionClips
    {
    }

    public interface vdSelection
    {
    }

    public interface vdSelections
    {
    }

    public interface vdText
    {
    }

    public interface vdTextstyle
    {
    }

    public interface vdTextstyles
    {
    }

    public interface vdUtility
    {
    }

    public interface vdViewport
    {
    }

    public interface vdXProperties
    {
    }

    public interface vdXProperty
    {
    }

    public interface vdmatrix
    {
    }

    public interface vdxyz
    {
        double x { get; set; }
        double y { get; set; }
        double z { get; set; }
    }

    public interface vdxyzlist
    {
        int Count { get; }
        vdxyz this[int Index] { get; }
    }
}
