using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MiviTro.Geometry;
using RenderFormats;
using Xunit;

namespace Formats.Tests
{
    public class ExportTests
    {
        private static string ExportSample(RenderFormat exporter, string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), "formats-test-" + Guid.NewGuid().ToString("N") + "." + extension);
            Assert.True(Export.Program.ExportTo(Export.Program.SampleDocument(), exporter, file));
            return file;
        }

        // SVG export: each line, curve and polyline is a polyline at its pixel position, the text a text element.
        [Fact]
        public void SvgHoldsTheEntitiesGeometry()
        {
            var exporter = new SvgRender();
            var svg = XDocument.Load(ExportSample(exporter, "svg"));
            XNamespace ns = "http://www.w3.org/2000/svg";

            var polylines = svg.Descendants(ns + "polyline").Select(p => p.Attribute("points").Value.Trim()).ToList();
            // Lines, curves and polylines each export as one polyline.
            Assert.Equal(5, polylines.Count);
            // Expected pixels come from the exporter's own view matrix after the export, written
            // with two decimals in the invariant culture.
            gPoint start = exporter.View2PixelMatrix.Transform(new gPoint(0, 0));
            gPoint end = exporter.View2PixelMatrix.Transform(new gPoint(100, 0));
            Assert.Equal(FormattableString.Invariant($"{start.x:0.00},{start.y:0.00} {end.x:0.00},{end.y:0.00}"), polylines[0]);
            // The third polyline, the circle, is expected with 65 points.
            Assert.Equal(65, polylines[2].Split(' ').Length);
            Assert.Equal("Column C1", svg.Descendants(ns + "text").Single().Value);
        }

        // HP-GL export: the first line is a pen-up move to its start and a pen-down draw to its end, 40 units a mm;
        // the text stands on its insertion point.
        [Fact]
        public void HpglHoldsTheEntitiesGeometry()
        {
            var exporter = new HPGLRender();
            string hpgl = File.ReadAllText(ExportSample(exporter, "hpg"));
            // The view width is ViewSize times PixelWidth/PixelHeight, and left is half of that
            // from the centre.
            double left = exporter.ViewCenter.x - exporter.ViewSize * Export.Program.PixelWidth / Export.Program.PixelHeight / 2;
            double bottom = exporter.ViewCenter.y - exporter.ViewSize / 2;
            // 40 units a mm, and +0.5 rounds non-negative values: 1.2 mm from the left gives 48.
            Func<double, double, string> at = (x, y) => $"{(int)(40 * (x - left) + 0.5)},{(int)(40 * (y - bottom) + 0.5)}";

            Assert.StartsWith("IN;IP;SC;SP1;", hpgl);
            Assert.Contains($"PU,{at(0, 0)};PD;PA,{at(100, 0)};PU;", hpgl);
            string polyline = $"PU,{at(0, 60)};PD;PA,{at(30, 70)};PA,{at(60, 60)};PU;";
            Assert.Contains(polyline, hpgl);
            Assert.EndsWith("PU;PG;", hpgl);

            // The text's glyphs follow; "Column C1" has no descenders: its lowest point is on the insertion point.
            string glyphs = hpgl.Substring(hpgl.IndexOf(polyline) + polyline.Length);
            int baseline = int.Parse(at(5, 80).Split(',')[1]);
            // ±5 units is 0.125 mm around the baseline.
            Assert.InRange(Regex.Matches(glyphs, @",(\d+);").Cast<Match>().Min(m => int.Parse(m.Groups[1].Value)), baseline - 5, baseline + 5);
        }

        // PDF export: a complete PDF 1.4 file with one page and the layer as optional content.
        [Fact]
        public void PdfFileIsProduced()
        {
            string pdf = File.ReadAllText(ExportSample(new PdfRender(), "pdf"), System.Text.Encoding.ASCII);
            Assert.StartsWith("%PDF-1.4", pdf);
            // The line end after "/Page" keeps "/Type /Pages" from matching. The \r? accepts
            // either line ending.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(pdf, @"/Type /Page\r?\n"));
            Assert.Contains("/Name(Steel)", pdf);
            Assert.Contains("startxref", pdf);
            // The file must end with the platform's newline after %%EOF.
            Assert.EndsWith("%%EOF" + Environment.NewLine, pdf);
        }
    }
}
