/*
 * Builds a sample drawing document, writes it to an in-memory VDF stream, reads it into a fresh
 * document and compares the two. SampleDocument sets up defaults, adds a red "Steel" layer, then
 * puts seven figures on it with by-layer line type. Describe flattens an entity into one string of
 * type, layer, line type, colour flag, visibility and its own geometry, so the round-trip test
 * compares two ordered sequences of strings instead of object graphs.
 */
using System.IO;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using Xunit;

namespace Formats.Tests
{
    public class VdfTests
    {
        /// <summary>A document with a layer, lines, a circle, an arc, a polyline and a text, as a program fills it.</summary>
        internal static vdDocument SampleDocument()
        {
            var doc = new vdDocument();
            // Runs first, so the "Standard" style lookups and LineTypes.ByLayer below read the
            // document's default tables.
            doc.EnsureDefaults();
            var layer = new vdLayer { Name = "Steel" };
            layer.PenColor.FromRGB(255, 0, 0);
            doc.Layers.AddItem(layer);
            var style = doc.TextStyles.FindName("Standard");
            // One figure of each kind; the polyline's middle vertex is given as four numbers, the
            // last of which is its bulge, which Describe prints, so a lost bulge fails the
            // comparison.
            vdFigure[] figures =
            {
                new vdLine(new gPoint(0, 0), new gPoint(100, 0)),
                new vdLine(new gPoint(100, 0), new gPoint(100, 50)),
                new vdCircle { Center = new gPoint(50, 25), Radius = 10 },
                new vdArc { Center = new gPoint(20, 20), Radius = 5, StartAngle = 0, EndAngle = 1.5 },
                new vdPolyline { VertexList = { new gPoint(0, 60), { 30, 70, 0, -0.414 }, new gPoint(60, 60) } },
                new vdText { TextString = "钢柱 C1", InsertionPoint = new gPoint(5, 80), Height = 2.5, Style = style },
                new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(100, 0), LinePosition = new gPoint(50, -10),
                                  Style = doc.DimStyles.FindName("Standard") },
            };
            foreach (var figure in figures)
            {
                // Every figure gets the same layer and the ByLayer line type, and Describe prints
                // both names for each entity.
                figure.Layer = layer;
                figure.LineType = doc.LineTypes.ByLayer;
                doc.Model.Entities.AddItem(figure);
            }
            return doc;
        }

        private static string Describe(vdObject entity)
        {
            // Every entity of the sample is a vdFigure; any other object in Model.Entities would
            // make this cast throw.
            var figure = (vdFigure)entity;
            string geometry;
            // The arc case comes before the circle case so that, should vdArc be a vdCircle, its
            // angles are still recorded.
            switch (figure)
            {
                case vdArc a: geometry = $"{a.Center.x},{a.Center.y} r{a.Radius} {a.StartAngle}-{a.EndAngle}"; break;
                case vdCircle c: geometry = $"{c.Center.x},{c.Center.y} r{c.Radius}"; break;
                case vdLine l: geometry = $"{l.StartPoint.x},{l.StartPoint.y} {l.EndPoint.x},{l.EndPoint.y}"; break;
                case vdPolyline p: geometry = string.Join(" ", p.VertexList.Select(v => $"{v.x},{v.y},{v.Bulge}")); break;
                case vdText t: geometry = $"{t.TextString} {t.InsertionPoint.x},{t.InsertionPoint.y} h{t.Height} {t.Style.Name}"; break;
                case vdDimension d: geometry = $"{d.DefPoint1.x},{d.DefPoint1.y} {d.DefPoint2.x},{d.DefPoint2.y} {d.LinePosition.y} {d.Style.Name}"; break;
                // Kinds without a case are compared only by the common fields on the returned
                // line.
                default: geometry = ""; break;
            }
            return $"{figure.GetType().Name} {figure.Layer.Name} {figure.LineType.Name} {figure.PenColor.ByLayer} {figure.visibility} {geometry}";
        }

        // VDF: a document written with StreamWriter.Write reads back with StreamReader.LoadFromStream with the same
        // entities, layers, coordinates, colours (by layer, index, true colour) and bulges.
        [Fact]
        public void DocumentWrittenToVdfReadsBackEqual()
        {
            var doc = SampleDocument();
            var file = new MemoryStream();
            // The stream is left positioned at its end after writing, so the reader gets a new
            // stream over its bytes.
            Assert.True(OpenVDF.StreamWriter.Write(new vdfWriter(file), doc, false));

            var read = new vdDocument();
            string error = null;
            // Keeps the last error message so a failed load shows it as the assertion message.
            read.GenericError += (sender, member, message) => error = message;
            Assert.True(OpenVDF.StreamReader.LoadFromStream(read, new MemoryStream(file.ToArray())), error);

            // Sequence equality: entities must come back in the same order as well as with the
            // same values.
            Assert.Equal(doc.Model.Entities.Select(Describe), read.Model.Entities.Select(Describe));
            Assert.Equal(doc.Layers.Select(l => l.Name + " " + l.PenColor.OldColorIndex + " " + l.PenColor.ToInt32()), read.Layers.Select(l => l.Name + " " + l.PenColor.OldColorIndex + " " + l.PenColor.ToInt32()));
        }
    }
}
