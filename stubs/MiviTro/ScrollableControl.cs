// Stands in for the MiviTro CAD engine: what vdScrollableControl (scroll bars, layout tabs, the ruler) calls:
// layouts' scrolling and view state, the document's user-input utility, the GDI+ render the ruler draws with,
// matrix view properties. Nothing is drawn or computed for display; the state given is held and handed back.
using System;
using System.Drawing;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Actions
{
    public enum StatusCode
    {
        Success = 0,
        Succeeded = 0,
        Cancel = 1,
        Runing = 2,
        Error = 3
    }

    public enum MouseLogicActionEnum
    {
        Standard = 0,
        Dynamic = 1
    }

    public partial class BaseAction
    {
        /// <summary>How the mouse buttons pick points in all actions.</summary>
        public static MouseLogicActionEnum MouseLogic = MouseLogicActionEnum.Standard;
    }
}

namespace MiviTro.Geometry
{
    public partial class Vector
    {
        /// <summary>True for the world Z axis (0,0,1).</summary>
        public bool Is001()
        {
            return Globals.AreEqual(x, 0, Globals.DefaultLinearEquality) && Globals.AreEqual(y, 0, Globals.DefaultLinearEquality) && Globals.AreEqual(z, 1, Globals.DefaultLinearEquality);
        }
    }

    public static partial class Globals
    {
        public static bool AreEqualAngle(double a, double b)
        {
            return AreEqualAngle(a, b, DefaultAngularEquality);
        }
    }

    public partial class MatrixProperties
    {
        /// <summary>The direction the matrix maps the Z axis to.</summary>
        public Vector Zdir
        {
            get { return _matrix.Zdir; }
        }
    }

    public partial class Matrix
    {
        /// <summary>A world-to-view matrix's view direction (its Z row), its rotation about that direction (degrees, and
        /// radians as twist) and its scale.</summary>
        public void GetWorldToViewProperties(out Vector direction, out double angleDegrees, out double scale, out double twist)
        {
            scale = Math.Sqrt(A00 * A00 + A10 * A10 + A20 * A20);
            double s = scale == 0 ? 1 : scale;
            direction = new Vector(A20 / s, A21 / s, A22 / s);
            twist = Math.Atan2(A10, A00);
            angleDegrees = twist * 180 / Math.PI;
        }

        /// <summary>The rotation that looks along <paramref name="direction"/> (arbitrary-axis X and Y), turned by
        /// <paramref name="twist"/> about it.</summary>
        public void SetToViewDirection(Vector direction, double twist)
        {
            double len = Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            double nx = direction.x / len, ny = direction.y / len, nz = direction.z / len;
            double ax, ay, az;
            if (Math.Abs(nx) < 1.0 / 64 && Math.Abs(ny) < 1.0 / 64) { ax = nz; ay = 0; az = -nx; }
            else { ax = -ny; ay = nx; az = 0; }
            double al = Math.Sqrt(ax * ax + ay * ay + az * az);
            ax /= al; ay /= al; az /= al;
            double bx = ny * az - nz * ay, by = nz * ax - nx * az, bz = nx * ay - ny * ax;
            double c = Math.Cos(twist), sn = Math.Sin(twist);
            IdentityMatrix();
            A00 = c * ax - sn * bx; A01 = c * ay - sn * by; A02 = c * az - sn * bz;
            A10 = sn * ax + c * bx; A11 = sn * ay + c * by; A12 = sn * az + c * bz;
            A20 = nx; A21 = ny; A22 = nz;
        }
    }
}

namespace MiviTro.Render
{
    public partial class ClipRect
    {
        public double Xmin { get { return Left; } }
        public double Ymin { get { return Bottom; } }
        public double Xmax { get { return Right; } }
        public double Ymax { get { return Top; } }

        public bool Contains(gPoint point)
        {
            return point.x >= Left && point.x <= Right && point.y >= Bottom && point.y <= Top;
        }
    }

    public partial class vdRender
    {
        /// <summary>The view-to-world matrix: the inverse of the world-to-view one.</summary>
        public Matrix View2Worldmatrix
        {
            get { return World2ViewMatrix.GetInvertion(); }
        }

        /// <summary>Sets the graphics for fast drawing (no antialiasing, low-quality interpolation).</summary>
        public static void PrepareGraphicsHighSpeed(Graphics graphics)
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
        }
    }

    /// <summary>The render that draws on a System.Drawing graphics. The stand-in keeps the render state only.</summary>
    public partial class GDIPlusRender : vdRender
    {
        public GDIPlusRender(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
        public Graphics graphics { get; set; }
        public bool Destroyed { get; private set; }

        public void Init()
        {
            Destroyed = false;
        }

        public void Clear(Color color)
        {
            Clear(color, false);
        }

        public void PushPenstyle(Color color, double width)
        {
            vdGdiPenStyle pen = new vdGdiPenStyle();
            pen.color = color;
            pen.PenWidth = width;
            PushPenstyle(pen);
        }

        /// <summary>Nothing is drawn by the stand-in.</summary>
        public void DrawSolidBoundBox(object sender, Box box)
        {
        }

        public void Refresh()
        {
        }

        public void Destroy(bool disposeGraphics)
        {
            if (disposeGraphics && graphics != null) graphics.Dispose();
            graphics = null;
            Destroyed = true;
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    using MiviTro.Professional.vdFigures;

    /// <summary>The document's questions to the user (a string, an entity). The stand-in has no user to ask: each is cancelled.</summary>
    public partial class vdActionUtility
    {
        public string getUserString()
        {
            return null;
        }

        public StatusCode getUserEntity(out vdFigure entity, out gPoint pickPoint, vdDocument.LockLayerMethodEnum lockMethod)
        {
            entity = null;
            pickPoint = null;
            return StatusCode.Cancel;
        }
    }

    public partial class vdDocument
    {
        private readonly System.Collections.Generic.Stack<Tuple<gPoint, double>> mZoomHistory = new System.Collections.Generic.Stack<Tuple<gPoint, double>>();

        public vdActionUtility ActionUtility { get; } = new vdActionUtility();
        public bool DisableRedraw { get; set; }
        public Matrix World2UserMatrix { get; set; } = new Matrix();

        public vdRender ActiveActionRender
        {
            get { return ActiveLayOut.Render; }
        }

        /// <summary>Makes the layout the active one and tells the ActionLayoutActivated handlers.</summary>
        public void SelectActivelayout(vdLayout layout)
        {
            vdLayout old = ActiveLayOut;
            ActiveLayOut = layout;
            if (ActionLayoutActivated != null) ActionLayoutActivated(this, old, layout);
        }

        /// <summary>Keeps the active layout's view centre and size for a later zoom back.</summary>
        public void AddCurentZoomToHistory()
        {
            mZoomHistory.Push(Tuple.Create(new gPoint(ActiveLayOut.ViewCenter.x, ActiveLayOut.ViewCenter.y, ActiveLayOut.ViewCenter.z), ActiveLayOut.ViewSize));
        }

        /// <summary>Moves the active layout's view centre by the given distances.</summary>
        public void ScrollActiveActionRenderView(double dx, double dy, bool redraw)
        {
            gPoint c = ActiveLayOut.ViewCenter;
            ActiveLayOut.ViewCenter = new gPoint(c.x + dx, c.y + dy, c.z);
            if (redraw) Redraw(false);
        }
    }

    public partial class vdPrint
    {
        /// <summary>The printable paper area in drawing units; the stand-in has no printer paper: an empty box.</summary>
        public Box WhitePaperDU()
        {
            return new Box();
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        /// <summary>A scroll bar's range and position.</summary>
        public class ScrollPropereties
        {
            public int Minimum;
            public int Maximum = 100;
            public int LargeChange = 10;
            public int SmallChange = 1;
            public int Value;
        }

        public bool VisibleOnForms { get; set; } = true;

        public bool IsModel
        {
            get { return string.Equals(Name, "Model", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The stand-in has no drawing extents: the bars keep their full range.</summary>
        public void GetScrollingProperties(out ScrollPropereties horizontal, out ScrollPropereties vertical)
        {
            horizontal = new ScrollPropereties();
            vertical = new ScrollPropereties();
        }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdViewport
    {
        public vdRender Render { get; } = new vdRender();

        /// <summary>The stand-in computes no extents to zoom to.</summary>
        public void ZoomExtents()
        {
        }
    }
}

namespace MiviTro.Professional.vdUnDo { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.vdFilters { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.TextUtilities { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.CustomEventUtilities { internal static class NamespaceMarker { } }
