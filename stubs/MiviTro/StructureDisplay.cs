// Stands in for the MiviTro CAD engine: the members VDHelper (053) calls to put a structure display into a
// document -- point lists, 3-D faces, the document's active pen, line type and text justification, its view
// settings, New, Redraw and the command action. Each holds what it is given; nothing is drawn.
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Geometry
{
    public partial class Vector : gPoint
    {
        public Vector() { }

        public Vector(double x, double y, double z) : base(x, y, z) { }
    }

    public partial class gPoints : List<gPoint>
    {
        public gPoints() { }

        public gPoints(int capacity) : base(capacity) { }
    }
}

namespace MiviTro.Render
{
    public static partial class vdRender
    {
        public enum Mode
        {
            Wire2d = 0,
            Wire3d = 1,
            Hide = 2,
            Shade = 3,
            ShadeOn = 4,
            Render = 5
        }
    }
}

namespace MiviTro.Professional.ActionFilters { internal static class NamespaceMarker { } }

namespace MiviTro.Professional.vdCollections
{
    public partial class vdTextstyles
    {
        /// <summary>Adds a text style handed in as a primary.</summary>
        public bool AddItem(vdPrimary item)
        {
            return base.AddItem((MiviTro.Professional.vdPrimaries.vdTextstyle)item);
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vd3DFace : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();

        protected override gPoint[] DefiningPoints()
        {
            return VertexList.ToArray();
        }
    }

    public partial class vdText
    {
        public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;
    }
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdColor
    {
        public System.Drawing.Color SystemColor { get; set; }
    }

    /// <summary>The document's running command; the stand-in runs none, so there is nothing to cancel.</summary>
    public partial class vdCommandAction
    {
        public void Cancel() { }
    }

    public partial class vdDocument
    {
        public vdColor ActivePenColor { get; set; } = new vdColor();
        public vdLineType ActiveLineType { get; set; }
        public VdConstHorJust ActiveTextHorJustify { get; set; }
        public VdConstVerJust ActiveTextVerJustify { get; set; }
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public MiviTro.Render.vdRender.Mode RenderMode { get; set; }
        public vdCommandAction CommandAction { get; } = new vdCommandAction();

        /// <summary>A new, empty drawing in this document.</summary>
        public void New()
        {
            Model = new vdLayout();
            Layers.Clear();
            TextStyles.Clear();
            DimStyles.Clear();
            LineTypes.Clear();
            Blocks.Clear();
        }

        /// <summary>Nothing is displayed by the stand-in.</summary>
        public void Redraw(bool refresh) { }
    }
}
