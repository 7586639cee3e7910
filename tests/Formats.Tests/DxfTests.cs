using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using talveRia;
using Xunit;

namespace Formats.Tests
{
    public class DxfTests
    {
        /// <summary>A document with a layer, lines, a circle, an arc, a polyline, a text and the figures given, all on
        /// the layer.</summary>
        private static vdDocument SampleDocument(params vdFigure[] more)
        {
            var doc = new vdDocument();
            doc.EnsureDefaults();
            var layer = doc.Layers.Add("Steel");
            layer.PenColor.OldColorIndex = 1;
            vdFigure[] figures =
            {
                new vdLine(new gPoint(0, 0), new gPoint(100, 0)),
                new vdLine(new gPoint(100, 0), new gPoint(100, 50)),
                new vdCircle { Center = new gPoint(50, 25), Radius = 10 },
                new vdArc { Center = new gPoint(20, 20), Radius = 5, StartAngle = 0, EndAngle = Math.PI / 2 },
                new vdPolyline { VertexList = { { 0, 60, 0, 0.5 }, new gPoint(30, 70), new gPoint(60, 60) } },
                new vdText { TextString = "C1", InsertionPoint = new gPoint(5, 80), Height = 2.5, Style = doc.TextStyles.Standard },
            };
            foreach (var figure in figures.Concat(more))
            {
                figure.Layer = layer;
                figure.LineType = doc.LineTypes.ByLayer;
                doc.Model.Entities.AddItem(figure);
            }
            return doc;
        }

        private static string F(double value)
        {
            return Math.Round(value, 6).ToString(CultureInfo.InvariantCulture);
        }

        private static string Describe(vdObject entity)
        {
            var figure = (vdFigure)entity;
            string geometry;
            switch (figure)
            {
                case vdArc a: geometry = $"{F(a.Center.x)},{F(a.Center.y)} r{F(a.Radius)} {F(a.StartAngle)}-{F(a.EndAngle)}"; break;
                case vdCircle c: geometry = $"{F(c.Center.x)},{F(c.Center.y)} r{F(c.Radius)}"; break;
                case vdLine l: geometry = $"{F(l.StartPoint.x)},{F(l.StartPoint.y)} {F(l.EndPoint.x)},{F(l.EndPoint.y)}"; break;
                case vdPolyline p: geometry = p.SPlineFlag + " " + string.Join(" ", p.VertexList.Select(v => $"{F(v.x)},{F(v.y)},{F(v.Bulge)}")); break;
                case vdText t: geometry = $"{t.TextString} {F(t.InsertionPoint.x)},{F(t.InsertionPoint.y)} h{F(t.Height)}"; break;
                default: geometry = ""; break;
            }
            return $"{figure.GetType().Name} {figure.Layer.Name} {figure.PenColor.ToInt32()} {geometry}";
        }

        private static vdDocument SaveAndOpen(vdDocument doc, string version, Func<string, string> convert = null)
        {
            string path = Path.Combine(Path.GetTempPath(), "dxf-" + Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                doc.FileProperties.ExternalFileVersion = version;
                Assert.True(new vdDXFSAVE().SaveDXF(doc, path));
                if (convert != null)
                    path = convert(path);
                var read = new vdDocument();
                Assert.True(new vdDXFopen().LoadDXF(read, path));
                return read;
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static void AssertSameDrawing(vdDocument doc, vdDocument read)
        {
            Assert.Equal(doc.Model.Entities.Select(Describe), read.Model.Entities.Select(Describe));
            Assert.Equal(doc.Layers.Select(l => l.Name + " " + l.PenColor.OldColorIndex), read.Layers.Select(l => l.Name + " " + l.PenColor.OldColorIndex));
        }

        // DXF: a document saved as DXF R12 and as DXF 2013 opens back into a new document with the same entities,
        // layers, colours, coordinates, bulges and spline kinds; its text, left without a style as in a hand-written
        // file, opens with the standard style, an attribute whose value holds a line break opens, and the document
        // saves again. After R12 (which writes a dimension exploded) a line keeps its true colour, and a dimension
        // and a leader whose style the file does not define open with the standard style and save again.
        [Theory]
        [InlineData("DXF12")]
        [InlineData("DXF2013")]
        public void DocumentSavedAsDxfOpensBackEqual(string version)
        {
            var line = new vdLine(new gPoint(0, 90), new gPoint(100, 90));
            line.PenColor.FromRGB(200, 100, 50);
            var dimension = new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(100, 0), Style = new vdDimstyle { Name = "ISO-25" } };
            var leader = new vdLeader { Style = new vdDimstyle { Name = "ISO-25" }, VertexList = { new Vertex(0, 0, 0), new Vertex(10, 10, 0), new Vertex(20, 10, 0) } };
            var attribute = new vdAttribDef { TagString = "TAG", TextString = "Prompt", ValueString = "a\nb", InsertionPoint = new gPoint(1, 1), Height = 2 };
            var spline = new vdPolyline { VertexList = { new gPoint(0, 100), new gPoint(10, 110), new gPoint(20, 100), new gPoint(30, 110) }, SPlineFlag = VdConstSplineFlag.SFlagQUADRATIC };
            var doc = version == "DXF12" ? SampleDocument(attribute, spline) : SampleDocument(line, dimension, leader, attribute, spline);
            var read = SaveAndOpen(doc, version, WithoutStyles);
            AssertSameDrawing(doc, read);
            AssertSameDrawing(doc, SaveAndOpen(read, version));
        }

        // DXF: the codes mean what DXF says. An MTEXT's attachment rows (1-3, 4-6, 7-9) open as the justification they
        // were saved from; a TRACE's four corners open as an outline, the third and fourth swapped as in a SOLID; a
        // dimension's overrides write 75/76 = 1 for suppressed extension lines, and its linear precision (271/272)
        // without the angular one (179), which it does not override; both open back.
        [Fact]
        public void MTextTraceAndDimensionOverridesKeepTheirMeaning()
        {
            var texts = new[] { VdConstVerJust.Bottom, VdConstVerJust.Middle, VdConstVerJust.Top }
                .Select(v => new vdMText { TextString = "M", Style = new vdTextstyle { Name = "Standard" }, HorJustify = VdConstHorJust.Left, VerJustify = v }).ToArray();
            var dimension = new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(100, 0), Style = new vdDimstyle { Name = "ISO-25" }, DecimalPrecision = 3, DimAdec = 1, ExtLineVisible = false };
            dimension.SetOverwritevalue(vdDimension.DimOverWrite.DimPrecision);
            dimension.SetOverwritevalue(vdDimension.DimOverWrite.ExtLineVisible);
            string overrides = null;
            var read = SaveAndOpen(SampleDocument(texts.Concat(new vdFigure[] { dimension }).ToArray()), "DXF2013", path =>
            {
                var lines = File.ReadAllLines(path, Encoding.GetEncoding(1252)).Select(l => l.Trim()).ToList();
                int start = lines.IndexOf("DSTYLE");
                overrides = string.Join(" ", lines.Skip(start + 3).Take(lines.IndexOf("}", start) - start - 3).Where((l, i) => i % 2 == 1));
                lines.InsertRange(lines.IndexOf("ENTITIES") + 1, new[] { "0", "TRACE", "8", "Steel", "10", "0", "20", "0", "11", "10", "21", "0", "12", "0", "22", "5", "13", "10", "23", "5" });
                File.WriteAllLines(path, lines, Encoding.GetEncoding(1252));
                return path;
            });

            Assert.Equal("75 1 76 1 271 3 272 3", overrides);
            Assert.Equal(texts.Select(t => t.VerJustify), read.Model.Entities.OfType<vdMText>().Select(t => t.VerJustify));
            Assert.Equal("0,0 10,0 10,5 0,5", string.Join(" ", read.Model.Entities.OfType<vdPolyline>().First().VertexList.Select(v => $"{F(v.x)},{F(v.y)}")));
            var opened = read.Model.Entities.OfType<vdDimension>().Single();
            Assert.Equal(3, opened.DecimalPrecision);
            Assert.False(opened.ExtLineVisible);
        }

        /// <summary>Leaves the styles out of the file as a hand-written file may: the STYLE and DIMSTYLE tables'
        /// entries and the TEXT entities' style (group 7).</summary>
        private static string WithoutStyles(string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding(1252));
            var kept = new List<string>();
            string record = "";
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (lines[i].Trim() == "0")
                    record = lines[i + 1].Trim();
                if (record != "STYLE" && record != "DIMSTYLE" && (record != "TEXT" || lines[i].Trim() != "7"))
                    kept.AddRange(new[] { lines[i], lines[i + 1] });
            }
            File.WriteAllLines(path, kept, Encoding.GetEncoding(1252));
            return path;
        }

        // DXF: a binary DXF (the 2004 file written as binary records, a line's with a binary chunk) opens into the
        // same document.
        [Fact]
        public void BinaryDxfOpens()
        {
            var doc = SampleDocument();
            AssertSameDrawing(doc, SaveAndOpen(doc, "DXF2004", path =>
            {
                var lines = File.ReadAllLines(path, Encoding.GetEncoding(1252)).ToList();
                lines.InsertRange(lines.FindIndex(l => l.Trim() == "AcDbLine") + 1, new[] { "310", "0102030405060708" });
                File.WriteAllLines(path, lines, Encoding.GetEncoding(1252));
                return ToBinaryDxf(path);
            }));
        }

        /// <summary>Writes the records of an ASCII DXF file as a binary DXF file (R2000 layout: 2-byte group codes).</summary>
        private static string ToBinaryDxf(string asciiPath)
        {
            string[] lines = File.ReadAllLines(asciiPath, Encoding.GetEncoding(1252));
            string binaryPath = asciiPath + ".bin.dxf";
            using (var writer = new BinaryWriter(File.Create(binaryPath), Encoding.GetEncoding(1252)))
            {
                writer.Write(Encoding.ASCII.GetBytes("AutoCAD Binary DXF\r\n\u001a\0"));
                for (int i = 0; i + 1 < lines.Length; i += 2)
                {
                    short code = short.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
                    string value = lines[i + 1];
                    if (code == 999)
                        continue;
                    writer.Write(code);
                    if ((code >= 10 && code < 60) || (code >= 110 && code < 150) || (code >= 210 && code < 240) || (code >= 460 && code < 480) || (code >= 1010 && code < 1060))
                        writer.Write(double.Parse(value, CultureInfo.InvariantCulture));
                    else if ((code >= 60 && code < 80) || (code >= 170 && code < 180) || (code >= 270 && code < 290) || (code >= 370 && code < 390) || (code >= 400 && code < 410) || (code >= 450 && code < 460) || (code >= 1060 && code < 1071))
                        writer.Write(short.Parse(value.Trim(), CultureInfo.InvariantCulture));
                    else if ((code >= 90 && code < 100) || (code >= 420 && code < 430) || (code >= 440 && code < 450) || code == 1071)
                        writer.Write(int.Parse(value.Trim(), CultureInfo.InvariantCulture));
                    else if (code >= 290 && code < 300)
                        writer.Write(byte.Parse(value.Trim(), CultureInfo.InvariantCulture));
                    else if (code == 1004 || (code >= 310 && code < 320))
                    {
                        byte[] bytes = Enumerable.Range(0, value.Length / 2).Select(k => Convert.ToByte(value.Substring(k * 2, 2), 16)).ToArray();
                        writer.Write((byte)bytes.Length);
                        writer.Write(bytes);
                    }
                    else
                    {
                        writer.Write(Encoding.GetEncoding(1252).GetBytes(value));
                        writer.Write((byte)0);
                    }
                }
            }
            File.Delete(asciiPath);
            return binaryPath;
        }
    }
}
