/*
 * Walks one document through the IxreNia wrappers. It adds and renames a layer, then adds a line
 * and a circle and reads them back both through the wrappers and directly from the document. It
 * also checks default style names and sends one command whose recorded arguments are inspected.
 */
using System;
using System.Linq;
using IxreNia;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using Xunit;

namespace Controls.Tests
{
    // The ActiveX object model over a document, joined as VdProControl joins it when its control makes a
    // document: tables and entities added through the wrappers read back through them, and a command goes to
    // the document's command actions with its arguments converted from script values.
    public class ObjectModelTests
    {
        [Fact]
        public void WrappersAddAndReadBackTablesEntitiesAndCommands()
        {
            var document = new vdDocument();
            document.New();
            var doc = new cvdDocument(document);

            var layer = (cvdLayer)((cvdLayers)doc.Layers).Add("Wall");
            layer.LayerName = "Walls";
            // The lookup uses the new name in lower case and gets back the same underlying layer,
            // so it goes by the renamed value and ignores case.
            Assert.Same(layer.WrapperObject, ((cvdLayer)((cvdLayers)doc.Layers).FindName("walls")).WrapperObject);

            var entities = (cvdEntities)doc.Entities;
            var line = (cvdLine)entities.AddLine(new double[] { 0, 0, 0 }, new double[] { 3, 4, 0 });
            line.LayerName = "Walls";
            // A 3-4-5 triangle: the line from (0,0,0) to (3,4,0) is 5 long.
            Assert.Equal(5, line.Length);

            var back = (cvdLine)entities[0];
            Assert.Equal(1, entities.Count);
            Assert.Equal(new double[] { 3, 4, 0 }, (double[])back.EndPoint);
            Assert.Equal("Walls", back.LayerName);
            // The wrapper at index 0 and Model.Entities[0] are the same object, so the wrapper
            // works on the document's entity and not on a copy.
            Assert.Same(document.Model.Entities[0], back.WrapperObject);
            Assert.Same(document, ((vdPrimary)back.WrapperObject).Document);

            var layer0 = (cvdLayer)((cvdLayers)doc.Layers).FindName("0");
            Assert.Equal(layer.PenStyle, layer0.PenStyle);
            var circle = (cvdFigure)entities.AddCircle(new double[] { 40, 60, 0 }, 17.25);
            // Circle at (40,60) with radius 17.25: 40 − 17.25 = 22.75, 60 − 17.25 = 42.75, 40 +
            // 17.25 = 57.25 and 60 + 17.25 = 77.25. Rounding to 9 places removes floating-point
            // noise before the exact comparison.
            Assert.Equal(new[] { 22.75, 42.75, 57.25, 77.25 }, ((double[])circle.GetBoundingBox()).Take(4).Select(v => Math.Round(v, 9)));
            // Moving an entity before itself returns false, and the circle stays at index 1.
            Assert.False(entities.MoveBefore(circle, circle));
            Assert.Same(circle.WrapperObject, document.Model.Entities[1]);
            Assert.Equal("Standard", ((cvdText)doc.CreateNewVdFigure("vdText")).StyleName);
            Assert.Equal("Standard", ((cvdDimstyle)((cvdDimstyles)doc.DimStyles).Add("RACK-DIM")).TextStyle);

            var command = new cvdCommand(document.CommandAction);
            // The center is passed as two numbers; the recorded call holds a gPoint with z filled
            // in as 0, and the float radius 2.5 is exact.
            Assert.True(command.CmdCircle(new double[] { 1, 2 }, 2.5f));
            var sent = document.CommandAction.Commands.Last();
            Assert.Equal("CmdCircle", sent.Key);
            var center = Assert.IsType<gPoint>(sent.Value[0]);
            Assert.Equal(new[] { 1.0, 2.0, 0.0 }, new[] { center.x, center.y, center.z });
            Assert.Equal(2.5, sent.Value[1]);
        }
    }
}
