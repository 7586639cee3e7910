// Stands in for the MiviTro CAD engine: the render pipeline as the exporters (RenderFormats: SVG, HP-GL, PDF)
// see it. vdRender holds the render state it is given -- view, size, matrices (the current one, pushed and
// popped), pen, clip region, the figures being drawn -- and calls the exporters' overrides; it draws nothing
// itself and computes no view. Text metrics are the stand-in's plain ones: a character is one em wide.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Render
{
    public interface IgrLayer
    {
        string Name { get; }
        bool VisibleOnForms { get; }
    }

    public interface ISupport_grLayer
    {
        IgrLayer Layer { get; }
    }

    public interface IVDHandle
    {
        ulong HandleId { get; }
    }

    public interface IToolTip
    {
        string ToolTip { get; }
    }

    public interface IUrl
    {
        string URL { get; }
    }

    public partial class vdRender
    {
        public enum DrawStatus
        {
            Successed = 0,
            Failed = 1
        }

        public enum HighLightFilter
        {
            None = 0,
            Reverse = 1,
            Hide = 2,
            OnlyHighLightSolidLinetypes = 2,
            OnlyHighLightDashedLinetypes = 3
        }

        public enum PolygonType
        {
            Linear = 0,
            CompetePolygon = 1,
            Closed = 1
        }

        public enum DisplayMode
        {
            kWire = 0,
            kFlat = 1,
            kGouraud = 2
        }

        private readonly Stack<Matrix> _matrices = new Stack<Matrix>();
        private readonly Stack<vdGdiPenStyle> _penStyles = new Stack<vdGdiPenStyle>();
        private vdGdiPenStyle _penStyle = new vdGdiPenStyle();

        /// <summary>Line ends drawn square (the engine's setting; round here).</summary>
        public static bool PenCapsSquare { get; set; }

        public Mode RenderMode { get; set; }
        public vdPalette Palette { get; set; } = vdPalette.Standard();
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;
        public double VportScale { get; set; } = 1;
        public int Width { get; set; } = 1;
        public int Height { get; set; } = 1;
        public Point UpperLeft { get; set; }
        public HighLightFilter ActiveHighLightFilter { get; set; }
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public Matrix View2PixelMatrix { get; set; } = new Matrix();
        public Matrix Pixel2ViewMatrix { get; set; } = new Matrix();
        public ClipRegion ClippingRegion { get; } = new ClipRegion();
        public ClipRect ClipBounds { get; set; } = new ClipRect();
        public Stack<object> DrawFigureList { get; } = new Stack<object>();
        public bool Started { get; private set; }

        /// <summary>From the coordinates being drawn to pixels: the current matrix, then view to pixel.</summary>
        public Matrix World2Pixelmatrix
        {
            get { return CurrentMatrix * View2PixelMatrix; }
        }

        /// <summary>The size of a pixel in view units.</summary>
        public double PixelSize
        {
            get { return Height > 0 ? ViewSize / Height : 1; }
        }

        public vdGdiPenStyle PenStyle
        {
            get { return _penStyle; }
            set
            {
                vdGdiPenStyle previous = _penStyle;
                _penStyle = value;
                if (Started)
                    PenStyleChanged(previous);
            }
        }

        public Color SystemPenColor
        {
            get { return PenStyle.color; }
        }

        public virtual DisplayMode Display
        {
            get { return DisplayMode.kWire; }
        }

        private int mCurveResolution = 128;

        public virtual int CurveResolution
        {
            get { return mCurveResolution; }
            set { mCurveResolution = value; }
        }

        public virtual float DpiY
        {
            get { return 96; }
        }

        public void UpdateProperties()
        {
        }

        public virtual void StartDraw(bool updateproperties)
        {
            Started = true;
        }

        public virtual void EndDraw()
        {
            Started = false;
        }

        public virtual void Clear(Color color, bool applyGradient)
        {
            BkColor = color;
        }

        public virtual void PenStyleChanged(vdGdiPenStyle previousPen)
        {
        }

        public virtual void OnUpdateClipping(bool ispop)
        {
        }

        public virtual void DrawLine(object sender, gPoint sp, gPoint ep)
        {
        }

        public virtual void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
        }

        public virtual void DrawPLine(object sender, gPoints points)
        {
        }

        public virtual void DrawSolidPolygon(object sender, gPoints inpoints, PolygonType ptype)
        {
        }

        public virtual void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
        }

        public virtual void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
        }

        public virtual void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
        }

        public virtual DrawStatus PushDrawFigureList(object obj)
        {
            DrawFigureList.Push(obj);
            return DrawStatus.Successed;
        }

        public virtual DrawStatus PopDrawFigureList(ref bool FreezeDrawEvents)
        {
            if (DrawFigureList.Count > 0)
                DrawFigureList.Pop();
            return DrawStatus.Successed;
        }

        /// <summary>Makes the current matrix <paramref name="matrix"/> applied before it, until PopMatrix.</summary>
        public void PushMatrix(Matrix matrix)
        {
            _matrices.Push(CurrentMatrix);
            CurrentMatrix = matrix * CurrentMatrix;
        }

        /// <summary>Draws in view coordinates until the matching PopMatrix.</summary>
        public void PushToViewMatrix()
        {
            _matrices.Push(CurrentMatrix);
            CurrentMatrix = new Matrix();
        }

        public void PopMatrix()
        {
            if (_matrices.Count > 0)
                CurrentMatrix = _matrices.Pop();
        }

        public void PushPenstyle(vdGdiPenStyle pen)
        {
            _penStyles.Push(PenStyle);
            PenStyle = pen;
        }

        public void PopPenstyle()
        {
            if (_penStyles.Count > 0)
                PenStyle = _penStyles.Pop();
        }

        public void PushClipPerigram(Matrix matrix, gPoints points, GpcWrapper.ClippingOperation operation)
        {
            gPoints polygon = matrix.Transform(points, false);
            ClippingRegion.Polygons.Push(polygon);
            OnUpdateClipping(false);
        }

        public void PopClipPerigram()
        {
            OnUpdateClipping(true);
            if (ClippingRegion.Polygons.Count > 0)
                ClippingRegion.Polygons.Pop();
        }
    }

    /// <summary>The clip polygons in force (view coordinates).</summary>
    public partial class ClipRegion
    {
        public Stack<gPoints> Polygons { get; } = new Stack<gPoints>();

        public vdArray<gPoints> GetPolygons()
        {
            if (Polygons.Count == 0)
                return null;
            vdArray<gPoints> ret = new vdArray<gPoints>();
            ret.AddRange(Polygons);
            return ret;
        }
    }

    /// <summary>The rectangle being drawn, in view coordinates.</summary>
    public partial class ClipRect
    {
        public double Left { get; set; }
        public double Bottom { get; set; }
        public double Right { get; set; } = 1;
        public double Top { get; set; } = 1;

        public Box ToBox()
        {
            Box ret = new Box();
            ret.AddPoint(new gPoint(Left, Bottom));
            ret.AddPoint(new gPoint(Right, Top));
            return ret;
        }
    }

    public partial class vdGdiPenStyle
    {
        public Color color { get; set; } = Color.Black;
        public byte AlphaBlending { get; set; } = 255;

        /// <summary>The pen's width in drawing units (0: one pixel).</summary>
        public double PenWidth { get; set; }

        public grLineType LineType { get; set; } = new grLineType(null);
        public ImageBind MaterialBind { get; set; }
        public Matrix MaterialMatrix { get; set; } = new Matrix();

        public double GetPixelWidth(vdRender render)
        {
            return PenWidth <= 0 ? 1 : PenWidth * render.VportScale / render.PixelSize;
        }

        public void CopyFrom(vdGdiPenStyle other)
        {
            color = other.color;
            PenWidth = other.PenWidth;
            LineType = other.LineType;
            MaterialBind = other.MaterialBind;
            MaterialMatrix = other.MaterialMatrix;
            AlphaBlending = other.AlphaBlending;
        }
    }

    public partial class grLineType
    {
        /// <summary>The stand-in's pens draw every line solid.</summary>
        public bool IsDrawSolid(vdRender render)
        {
            return true;
        }

        public void DrawLine(object sender, vdRender render, gPoint sp, gPoint ep, double offset, bool closed)
        {
        }

        public void DrawLine3d(object sender, vdRender render, gPoint sp, gPoint ep, double offset, bool closed)
        {
        }

        public void DrawPLine(object sender, vdRender render, gPoints points, double offset)
        {
        }

        public void DrawPLine3d(object sender, vdRender render, gPoints points, double offset)
        {
        }
    }

    public partial class grTextStyle
    {
        public FontFamily FontFamily { get; set; } = FontFamily.GenericSansSerif;
        public bool IsSHX { get; set; }
        public float EmHeight { get; set; } = 1;
        public double Ascent { get; set; } = 1;
        public double Descent { get; set; }
        public double SpaceWidth { get; set; } = 1;
        public bool IsgrFont { get; set; }
        public VdConstCodePage BigShxDrawingCodePage { get; set; }

        /// <summary>The Windows code page of a drawing code page (0: the system's ANSI page, 1252 here).</summary>
        public static int asWinCodePage(int codepage)
        {
            return codepage > 0 ? codepage : 1252;
        }

        public char[] StringToCharArray(string str)
        {
            return (str ?? "").ToCharArray();
        }
        public double TopLeftOffsetX { get; set; }
        public double TopLeftOffsetY { get; set; }

        /// <summary>The text's box at the origin: one em per character wide, one em high.</summary>
        public Box GetBaseTextBox(string str, grTextStyleExtra extra)
        {
            Box ret = new Box();
            ret.AddPoint(new gPoint(0, 0));
            ret.AddPoint(new gPoint((str ?? "").Length * EmHeight, EmHeight));
            return ret;
        }

        /// <summary>The stand-in holds no SHX shapes.</summary>
        public vdArray<gPoints> ShxShapeDesc(char ch, out double width, out double height, out double py)
        {
            width = EmHeight;
            height = EmHeight;
            py = 0;
            return null;
        }

        /// <summary>The stand-in draws no glyphs: the exporter writes the text its own way.</summary>
        public bool DrawSHXString(object sender, vdRender render, grTextStyleExtra extra, string str)
        {
            return false;
        }

        public bool DrawTTFString(object sender, vdRender render, grTextStyleExtra extra, string str)
        {
            return false;
        }
    }

    public partial class grTextStyleExtra
    {
        public bool IsUnderLine
        {
            get { return (TextLine & TextLineFlags.UnderLine) != 0; }
        }
    }

    public partial class ImageBind
    {
        private static int _lastId;
        private readonly int _id = ++_lastId;

        public int Id
        {
            get { return _id; }
        }

        public Image Image { get; private set; }

        public int Width
        {
            get { return Bitmap().Width; }
        }

        public int Height
        {
            get { return Bitmap().Height; }
        }

        private Image Bitmap()
        {
            return Image = Image ?? System.Drawing.Image.FromStream(new MemoryStream(_bytes));
        }

        public void SelectImage(Image image)
        {
            Image = image;
        }

        public void Save(string filename)
        {
            File.WriteAllBytes(filename, _bytes);
        }

        public void Save(Stream stream, ImageFormat format, Color background)
        {
            Bitmap().Save(stream, format);
        }

        public void Export(Stream stream, ImageFormat format, PixelFormat pixelFormat, Color background)
        {
            Bitmap().Save(stream, format);
        }
    }

    /// <summary>A hatch made of closed polylines, drawn as solid polygons.</summary>
    public partial class grHatch
    {
        public vdArray<grPLine> Childs { get; } = new vdArray<grPLine>();
        public vdArray<GpcWrapper.ClippingOperation> operationFlag { get; } = new vdArray<GpcWrapper.ClippingOperation>();

        public void DrawSolidChilds(vdRender render)
        {
            foreach (grPLine child in Childs)
                render.DrawSolidPolygon(this, child.Points, vdRender.PolygonType.Linear);
        }
    }

    public partial class grPLine
    {
        public gPoints Points { get; } = new gPoints();
    }

    /// <summary>Deflate with the zlib frame that PDF's FlateDecode reads.</summary>
    public static partial class zipUtil
    {
        public static byte[] PDFCompressStream(MemoryStream instream)
        {
            byte[] data = instream.ToArray();
            MemoryStream output = new MemoryStream();
            output.WriteByte(0x78);
            output.WriteByte(0x9C);
            using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
                deflate.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte value in data)
            {
                a = (a + value) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            output.WriteByte((byte)(adler >> 24));
            output.WriteByte((byte)(adler >> 16));
            output.WriteByte((byte)(adler >> 8));
            output.WriteByte((byte)adler);
            return output.ToArray();
        }
    }
}

namespace MiviTro.Serialize
{
    public static partial class Serializer
    {
        /// <summary>A number in the invariant culture with the given format.</summary>
        public static string DoubleToString(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class gPoint
    {
        public gPoint(gPoint point) : this(point.x, point.y, point.z) { }

        public static gPoint operator -(gPoint a, gPoint b)
        {
            return new gPoint(a.x - b.x, a.y - b.y, a.z - b.z);
        }

    }

    public partial class Vector
    {
        public double Length
        {
            get { return Math.Sqrt(x * x + y * y + z * z); }
        }
    }

    public static partial class Globals
    {
        public const double DefaultVectorEquality = 1e-9;
        public const double DefaultAreaEquality = 1e-9;

        public static bool AreEqual(double a, double b, double equality)
        {
            return Math.Abs(a - b) <= equality;
        }
    }

    public partial class gPoints
    {
        public bool IsClosed()
        {
            return Count > 2 && this[0].x == this[Count - 1].x && this[0].y == this[Count - 1].y && this[0].z == this[Count - 1].z;
        }

        /// <summary>Removes each point equal to the one before it.</summary>
        public void RemoveEqualPoints()
        {
            for (int i = Count - 1; i > 0; i--)
                if (this[i].x == this[i - 1].x && this[i].y == this[i - 1].y && this[i].z == this[i - 1].z)
                    RemoveAt(i);
        }

        /// <summary>The signed area in the XY plane (positive counter-clockwise).</summary>
        public double Area()
        {
            double area = 0;
            for (int i = 0; i < Count; i++)
            {
                gPoint a = this[i], b = this[(i + 1) % Count];
                area += a.x * b.y - b.x * a.y;
            }
            return area / 2;
        }

        public Box GetBox()
        {
            Box ret = new Box();
            foreach (gPoint point in this)
                ret.AddPoint(point);
            return ret;
        }

        /// <summary>Repeats the first point at the end unless it is there.</summary>
        public void makeClosed()
        {
            if (Count > 1 && (this[0].x != this[Count - 1].x || this[0].y != this[Count - 1].y || this[0].z != this[Count - 1].z))
                Add(new gPoint(this[0]));
        }
    }

    /// <summary>The box's corners go lower left, lower right, upper right, upper left.</summary>
    public partial class Box : IEnumerable<gPoint>
    {
        public Box() { }

        public Box(Box other)
        {
            if (other != null && !other.IsEmpty)
            {
                AddPoint(other.Min);
                AddPoint(other.Max);
            }
        }

        public double Left { get { return Min.x; } }
        public double Right { get { return Max.x; } }
        public double Bottom { get { return Min.y; } }
        public double Top { get { return Max.y; } }
        public double Width { get { return Max.x - Min.x; } }
        public double Height { get { return Max.y - Min.y; } }

        public void AddBox(Box other)
        {
            if (other == null || other.IsEmpty)
                return;
            AddPoint(other.Min);
            AddPoint(other.Max);
        }

        public IEnumerator<gPoint> GetEnumerator()
        {
            if (IsEmpty)
                yield break;
            yield return new gPoint(Min.x, Min.y, Min.z);
            yield return new gPoint(Max.x, Min.y, Min.z);
            yield return new gPoint(Max.x, Max.y, Min.z);
            yield return new gPoint(Min.x, Max.y, Min.z);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class Matrix
    {
        public static Matrix Identity
        {
            get { return new Matrix(); }
        }

        public MatrixProperties Properties
        {
            get { return new MatrixProperties(this); }
        }

        public void ScaleMatrix(double sx, double sy, double sz)
        {
            Apply(new double[,] { { sx, 0, 0, 0 }, { 0, sy, 0, 0 }, { 0, 0, sz, 0 }, { 0, 0, 0, 1 } });
        }

        public void TranslateMatrix(gPoint offset)
        {
            TranslateMatrix(offset.x, offset.y, offset.z);
        }

        /// <summary>Applies <paramref name="other"/> after this matrix.</summary>
        public void Multiply(Matrix other)
        {
            Apply(other.ToArray());
        }

        /// <summary>a then b: the matrix that applies <paramref name="a"/> first.</summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            Matrix ret = new Matrix();
            ret.FromArray(a.ToArray());
            ret.Multiply(b);
            return ret;
        }

        public gPoint Transform(gPoint point)
        {
            gPoint ret = new gPoint();
            TransformPt(point, ret);
            return ret;
        }

        public gPoints Transform(gPoints points, bool closed)
        {
            gPoints ret = new gPoints();
            foreach (gPoint point in points)
                ret.Add(Transform(point));
            if (closed)
                ret.makeClosed();
            return ret;
        }

        public void TransformVector(Vector vector, bool normalize)
        {
            double x = A00 * vector.x + A01 * vector.y + A02 * vector.z;
            double y = A10 * vector.x + A11 * vector.y + A12 * vector.z;
            double z = A20 * vector.x + A21 * vector.y + A22 * vector.z;
            vector.x = x;
            vector.y = y;
            vector.z = z;
            if (normalize)
                vector.Normalize();
        }

        /// <summary>The 2-D part as a b c d e f (x' = a x + c y + e, y' = b x + d y + f); null if it has depth.</summary>
        public double[] As2dMatrix()
        {
            return new[] { A00, A10, A01, A11, A03, A13 };
        }
    }

    public partial class MatrixProperties
    {
        private readonly Matrix _matrix;

        public MatrixProperties(Matrix matrix)
        {
            _matrix = matrix;
        }

        public gPoint Scales
        {
            get
            {
                return new gPoint(Math.Sqrt(_matrix.A00 * _matrix.A00 + _matrix.A10 * _matrix.A10),
                                  Math.Sqrt(_matrix.A01 * _matrix.A01 + _matrix.A11 * _matrix.A11),
                                  Math.Sqrt(_matrix.A02 * _matrix.A02 + _matrix.A12 * _matrix.A12 + _matrix.A22 * _matrix.A22));
            }
        }

        public double Zangle
        {
            get { return Math.Atan2(_matrix.A10, _matrix.A00); }
        }

        public gPoint Offset
        {
            get { return _matrix.Offset; }
        }
    }

    public partial class GpcWrapper
    {
    }
}
