// Stands in for the MiviTro CAD engine: the render members that 013's cvdRender (immediate drawing on the view)
// calls. The stand-in draws nothing: it keeps the pen, matrix and mode state it is given and hands it back.
using System;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Render.GDIDraw;

namespace MiviTro.Render.GDIDraw
{
    public enum drawingMode
    {
        DM_NORMAL = 0,
        DM_OR = 1,
        R2_COPYPEN = 13
    }
}

namespace MiviTro.Render
{
    public partial class vdRender
    {


        public class RenderGlobalProperties
        {
            public int PickSize { get; set; } = 5;
            public vdColor GripColor { get; set; } = new vdColor();
        }

        private readonly Stack<Matrix> mMatrices = new Stack<Matrix>();
        private readonly Stack<vdGdiPenStyle> mPens = new Stack<vdGdiPenStyle>();
        private drawingMode mMixMode;

        public RenderGlobalProperties GlobalProperties { get; } = new RenderGlobalProperties();
        public Graphics graphics { get; set; }
        public Bitmap MemoryBitmap { get; set; }
        public double CurveResPixelSize { get; set; }
        public bool IsBlackAndWhite { get; set; }
        public vdGdiPenStyle LockPenStyle { get; set; }

        /// <summary>No view here: the world point is the view point taken through the view-to-world matrix.</summary>
        public gPoint ViewToRealWorldPoint(gPoint point) { return View2Worldmatrix.Transform(point); }

        public void Refresh() { }
        public void Clear(Color color) { BkColor = color; }

        public drawingMode SetMixMode(drawingMode mode)
        {
            drawingMode old = mMixMode;
            mMixMode = mode;
            return old;
        }



        public void SetCurrentMatrix(Matrix matrix) { CurrentMatrix = new Matrix(matrix); }


        public void PushPenstyle(vdColor color, double width, object lineType)
        {
            PushPenstyle(new vdGdiPenStyle { color = color.SystemColor });
        }


        public bool IsBoundaryClip(Box box) { return false; }

        public void DrawPLine(object sender, gPoints points, double thickness) { }

        public Point View2PixelI(gPoint point) { return new Point((int)Math.Round(point.x / PixelSize), (int)Math.Round(-point.y / PixelSize)); }
        public gPoint Pixel2View(Point point) { return new gPoint(point.X * PixelSize, -point.Y * PixelSize); }

        /// <summary>The size that keeps the box's proportions within <paramref name="size"/>.</summary>
        public static Size MapExtendsToRect(Box box, Size size)
        {
            if (box == null || box.IsEmpty || box.Right - box.Left <= 0 || box.Top - box.Bottom <= 0)
                return size;
            double ratio = (box.Right - box.Left) / (box.Top - box.Bottom);
            return size.Width / (double)size.Height > ratio ? new Size((int)(size.Height * ratio), size.Height) : new Size(size.Width, (int)(size.Width / ratio));
        }
    }

    public partial class vdGdiPenStyle
    {
        public double StdWidth { get; private set; }

        public void SetStdWidth(double width) { StdWidth = width; }

    }

    /// <summary>An image handed to the render.</summary>
    public partial class ImageBind
    {
        public ImageBind() : this(null) { }




        public static System.Drawing.Imaging.ImageFormat RasterType(string fileName)
        {
            switch (System.IO.Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".gif": return System.Drawing.Imaging.ImageFormat.Gif;
                case ".png": return System.Drawing.Imaging.ImageFormat.Png;
                case ".tif":
                case ".tiff": return System.Drawing.Imaging.ImageFormat.Tiff;
                default: return System.Drawing.Imaging.ImageFormat.Bmp;
            }
        }
    }

    public partial class LineTypeSegment
    {
        public LineTypeSegment() { }

        public LineTypeSegment(double dashLen)
        {
            DashLen = dashLen;
        }
    }

    public partial class LineTypeSegments : MiviTro.Professional.vdCollections.vdLinetypeSegments
    {
    }

    public static partial class RenderSelect
    {
        public enum SelectingMode
        {
            ALL,
            LAST,
            FENCE,
            WINDOWS_POLYGON,
            CROSSING_POLYGON,
            WINDOWS,
            CROSSING
        }
    }
}

namespace MiviTro.DrawElements
{
    public partial class grPatternLine
    {
        /// <summary>Reads a pattern line written as "angle, x, y, dx, dy[, dash...]" (the .pat file form).</summary>
        public void FromString(string line)
        {
            double[] v = Array.ConvertAll(line.Split(','), s => double.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture));
            Angle = v[0];
            Origin = new gPoint(v[1], v[2]);
            Offset = new gPoint(v[3], v[4]);
            Dashes.Clear();
            for (int i = 5; i < v.Length; i++)
                Dashes.Add(v[i]);
        }
    }
}

namespace MiviTro.Professional.vdCollections
{
    public partial class grPatternLines
    {
        /// <summary>Moves the lines' base points and offsets by the matrix (their directions and dashes stay).</summary>
        public void Transform(Matrix matrix)
        {
            foreach (MiviTro.DrawElements.grPatternLine line in this)
            {
                line.Origin = matrix.Transform(line.Origin);
                gPoint zero = matrix.Transform(new gPoint());
                line.Offset = matrix.Transform(line.Offset) - zero;
            }
        }
    }
}
