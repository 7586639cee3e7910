// Example: SVG, HP-GL and PDF exports of a document (045 RenderFormats). The engine creates an exporter while it
// renders a document; its stand-in does not render, so this program does the host's part and the draw calls the
// engine makes: it fills a document, sets the exporter's view, draws each entity (a scan pass, then the pass that
// writes), saves the file and prints what it holds.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using RenderFormats;

namespace Export
{
    public static class Program
    {
        public const int PixelWidth = 800;
        public const int PixelHeight = 600;

        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            vdDocument document = SampleDocument();
            RenderFormat[] exporters = { new SvgRender(), new HPGLRender(), new PdfRender() };
            string[] extensions = { "svg", "hpg", "pdf" };
            for (int i = 0; i < exporters.Length; i++)
            {
                string file = Path.Combine(folder, "drawing." + extensions[i]);
                if (!ExportTo(document, exporters[i], file))
                {
                    Console.WriteLine("Could not write " + file);
                    return 1;
                }
                Console.WriteLine("== " + file + " (" + new FileInfo(file).Length + " bytes)");
                Console.WriteLine(Printable(File.ReadAllBytes(file)));
            }
            return 0;
        }

        /// <summary>A layer, two lines, a circle, an arc, a polyline and a text.</summary>
        public static vdDocument SampleDocument()
        {
            vdDocument document = new vdDocument();
            document.EnsureDefaults();
            vdLayer layer = new vdLayer { Name = "Steel" };
            layer.PenColor.FromRGB(255, 0, 0);
            document.Layers.AddItem(layer);
            vdFigure[] figures =
            {
                new vdLine(new gPoint(0, 0), new gPoint(100, 0)),
                new vdLine(new gPoint(100, 0), new gPoint(100, 50)),
                new vdCircle { Center = new gPoint(50, 25), Radius = 10 },
                new vdArc { Center = new gPoint(20, 20), Radius = 5, StartAngle = 0, EndAngle = Math.PI / 2 },
                new vdPolyline { VertexList = { new gPoint(0, 60), new gPoint(30, 70), new gPoint(60, 60) } },
                new vdText { TextString = "Column C1", InsertionPoint = new gPoint(5, 80), Height = 5, Style = document.TextStyles.FindName("Standard") },
            };
            foreach (vdFigure figure in figures)
            {
                figure.Layer = layer;
                document.Model.Entities.AddItem(figure);
            }
            return document;
        }

        /// <summary>Renders the document with the exporter as the engine does when it saves in that format.</summary>
        public static bool ExportTo(vdDocument document, RenderFormat exporter, string file)
        {
            SetView(exporter, document);
            exporter.InitializeStream(null);
            Render(exporter, document);

            MemoryStream stream = new MemoryStream();
            exporter.InitializeStream(stream);
            exporter.IntializePaper(new gPoint(), exporter.ViewSize * PixelWidth / PixelHeight, exporter.ViewSize);
            Render(exporter, document);
            bool saved = exporter.StreamToFile(stream, file);
            exporter.InitializeStream(null);
            return saved;
        }

        /// <summary>The view of the whole drawing: its extents with a margin on a page of PixelWidth x PixelHeight.</summary>
        public static void SetView(vdRender render, vdDocument document)
        {
            Box extents = new Box();
            foreach (vdFigure figure in document.Model.Entities)
                foreach (gPoint point in Outline(figure))
                    extents.AddPoint(point);
            double aspect = (double)PixelWidth / PixelHeight;
            render.Width = PixelWidth;
            render.Height = PixelHeight;
            render.ViewCenter = new gPoint((extents.Min.x + extents.Max.x) / 2, (extents.Min.y + extents.Max.y) / 2);
            render.ViewSize = 1.1 * Math.Max(extents.Max.y - extents.Min.y, (extents.Max.x - extents.Min.x) / aspect);

            double scale = PixelHeight / render.ViewSize;
            Matrix view2pixel = new Matrix();
            view2pixel.TranslateMatrix(-render.ViewCenter.x, -render.ViewCenter.y, 0);
            view2pixel.ScaleMatrix(scale, -scale, 1);
            view2pixel.TranslateMatrix(PixelWidth / 2.0, PixelHeight / 2.0, 0);
            render.View2PixelMatrix = view2pixel;
            render.Pixel2ViewMatrix = view2pixel.GetInvertion();
            render.ClipBounds = new ClipRect
            {
                Left = render.ViewCenter.x - render.ViewSize * aspect / 2,
                Right = render.ViewCenter.x + render.ViewSize * aspect / 2,
                Bottom = render.ViewCenter.y - render.ViewSize / 2,
                Top = render.ViewCenter.y + render.ViewSize / 2
            };
        }

        private static void Render(RenderFormat render, vdDocument document)
        {
            render.StartDraw(true);
            render.StartPage();
            render.Clear(render.BackGroundColor, false);
            foreach (vdFigure figure in document.Model.Entities)
                Draw(render, figure);
            render.EndPage();
            render.EndDraw();
        }

        /// <summary>The draw calls for one entity: its pen, then lines, polylines (curves as points) or a string. The
        /// renderers draw a string down from the top of its em (here 100 units, the font's ascent above the baseline):
        /// its matrix lifts it by the ascent onto the insertion point and scales the em to the text's height.</summary>
        private static void Draw(vdRender render, vdFigure figure)
        {
            vdColor color = figure.PenColor.ByLayer && figure.Layer != null ? figure.Layer.PenColor : figure.PenColor;
            render.PenStyle = new vdGdiPenStyle { color = color.AsSystemColor() };
            render.PushDrawFigureList(figure);
            if (figure is vdLine line)
            {
                render.DrawLine(figure, line.StartPoint, line.EndPoint);
            }
            else if (figure is vdText text)
            {
                grTextStyle style = new grTextStyle { FontFile = text.Style == null ? "" : text.Style.FontFile, EmHeight = 100 };
                style.Ascent = style.EmHeight * style.FontFamily.GetCellAscent(FontStyle.Regular) / style.FontFamily.GetEmHeight(FontStyle.Regular);
                Matrix placement = new Matrix();
                placement.TranslateMatrix(0, style.Ascent, 0);
                placement.ScaleMatrix(text.Height * text.WidthFactor / style.EmHeight, text.Height / style.EmHeight, 1);
                placement.RotateZMatrix(text.Rotation);
                placement.TranslateMatrix(text.InsertionPoint);
                render.PushMatrix(placement);
                render.DrawString(figure, style, null, text.TextString, null);
                render.PopMatrix();
            }
            else
            {
                render.DrawPLine(figure, Outline(figure));
            }
            bool freezeDrawEvents = false;
            render.PopDrawFigureList(ref freezeDrawEvents);
        }

        /// <summary>The points the engine draws a figure with: curves as 64 segments per turn.</summary>
        public static gPoints Outline(vdFigure figure)
        {
            gPoints points = new gPoints();
            if (figure is vdLine line)
            {
                points.Add(line.StartPoint);
                points.Add(line.EndPoint);
            }
            else if (figure is vdCircle circle)
            {
                double start = 0, end = 2 * Math.PI;
                if (figure is vdArc arc)
                {
                    start = arc.StartAngle;
                    end = arc.EndAngle > arc.StartAngle ? arc.EndAngle : arc.EndAngle + 2 * Math.PI;
                }
                int segments = Math.Max(2, (int)Math.Ceiling(64 * (end - start) / (2 * Math.PI)));
                for (int i = 0; i <= segments; i++)
                {
                    double angle = start + (end - start) * i / segments;
                    points.Add(new gPoint(circle.Center.x + circle.Radius * Math.Cos(angle), circle.Center.y + circle.Radius * Math.Sin(angle)));
                }
            }
            else if (figure is vdPolyline polyline)
            {
                points.AddRange(polyline.VertexList.Select(v => new gPoint(v.x, v.y, v.z)));
            }
            else if (figure is vdText text)
            {
                points.Add(text.InsertionPoint);
                points.Add(new gPoint(text.InsertionPoint.x + text.TextString.Length * text.Height, text.InsertionPoint.y + text.Height));
            }
            return points;
        }

        /// <summary>The file as text, with each compressed stream shown as a mark.</summary>
        private static string Printable(byte[] bytes)
        {
            string text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
            return Regex.Replace(text, @"(/Filter /FlateDecode\s*>>\s*stream\r?\n).*?(\r?\nendstream)", "$1[compressed]$2", RegexOptions.Singleline);
        }
    }
}
