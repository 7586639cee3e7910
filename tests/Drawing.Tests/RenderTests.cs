/*
 * Renders parametric models into a vdDocument and checks the engine's layers, styles and entities
 * against the installed settings. Both tests call Settings.Install and point the static
 * NPyServer.Drawing.VdDoc at a fresh document first. The Python collection keeps xUnit from
 * running them in parallel with the other tests of that collection. The first test takes the whole
 * path: expressions decoded, a render tree built at paper scale, array parents set, then Initially
 * writing entities to the document; the second calls the layer and dimension style helpers
 * directly.
 */
using System.Linq;
using Analysis;
using GUIT;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using Renderer;
using UIData;
using Xunit;

namespace Drawing.Tests
{
    /// <summary>Rendering: a decoded drawing rendered into a document, on the layers and text styles of the settings.</summary>
    [Collection("Python")]
    public class RenderTests
    {
        [Fact]
        public void DecodedDrawingRendersOnSettingsLayersAndTextStyles()
        {
            Settings.Install();
            var doc = new vdDocument();
            NPyServer.Drawing.VdDoc = doc;
            var model = new ComplexPrimitive();
            model.DoubleExpressions.Add(new ExpressionEntry<double> { Number = 1, Name = "L", Content = "2" });
            var start = new PointEntry { Number = 1, Name = "p1", X = new Expression<double> { Content = "0" }, Y = new Expression<double> { Content = "0" } };
            var end = new PointEntry { Number = 2, Name = "p2", X = new Expression<double> { Content = "L" }, Y = new Expression<double> { Content = "L / 4" } };
            model.Points.Add(start);
            model.Points.Add(end);
            var center = new Layer { Name = "CENTER" };
            model.Layers.Add(center);
            model.TextStyles.Add(new TextStyle { Name = "STANDARD" });
            model.Figures.Add(new Figure { Number = 1, Name = "f1", Primitive = new Line { Start = start, End = end, Layer = center } });
            model.Figures.Add(new Figure { Number = 2, Name = "f2", Primitive = new Text { Content = new Expression<string> { Content = "'L=' + str0(L)" }, InsertionPoint = end } });

            model.Decoder(model.ScaleModel, model.ScalePaper, 0);
            var root = model.ToRenderObject(1, model.ScalePaper.Value);
            root.HandleArrayParents();
            root.Initially(model, doc, 0, 1, false);

            var line = doc.Model.Entities.OfType<vdLine>().Single();
            // The end point's expressions give L = 2 and L / 4 = 0.5, and the expected 200 and 50
            // are these times 100, so the points are scaled by 100 on their way into the document.
            Assert.Equal(new[] { 0d, 0, 200, 50 }, new[] { line.StartPoint.x, line.StartPoint.y, line.EndPoint.x, line.EndPoint.y });
            Assert.Same(doc.Layers.Single(), line.Layer);
            // The model names its layer CENTER, yet the document's single layer, the one the line
            // sits on, is named 中心线.
            Assert.Equal("中心线", line.Layer.Name);
            var text = doc.Model.Entities.OfType<vdText>().Single();
            // With L = 2 the expression 'L=' + str0(L) yields L=2, with no decimal part.
            Assert.Equal("L=2", text.TextString);
            // The model's STANDARD style names no font files, so both files expected here are
            // filled in during rendering.
            Assert.Equal(new[] { "STANDARD", "simplex.shx", "gbcbig.shx" }, new[] { text.Style.Name, text.Style.FontFile, text.Style.BigFontFile });
            Assert.Contains(doc.TextStyles, style => style.Name == "STANDARD");
            // Only the line's handle is recorded on its figure, tying the model figure to the
            // entity it produced.
            Assert.Equal(new object[] { line.Handle }, model.Figures[0].Handles);
        }

        /// <summary>The settings' layers and dimension styles, with their text styles, reach the document under the engine's own values.</summary>
        [Fact]
        public void SettingsLineWeightAndDimensionUnitsReachTheDocument()
        {
            Settings.Install();
            var doc = new vdDocument();
            NPyServer.Drawing.VdDoc = doc;
            LayerDictRead.LayersNew.Single(l => l.Name == "CENTER").LineWeight = LineWeight.W9;
            var dimText = new TextStyle { Name = "DIM", FontFile = "romans.shx", BigFontFile = "gbcbig.shx" };
            LayerDictRead.TextStyles.Add(dimText);
            LayerDictRead.DimStyles = new BusinessCollection<DimStyle> { new DimStyle { Name = "GB", TextStyle = dimText, DimLunit = LinearUnit.Decimal, DimZin = ZeroSuppressionLinear.DecimalTrailing } };
            var line = new vdLine();
            var dimension = new vdDimension();

            NPyServer.Drawing.AddLayer(line, "中心线");
            NPyServer.Drawing.DimStyle(dimension, "GB");

            // AddLayer is handed 中心线, and the line ends on a layer named CENTER carrying the W9
            // weight set above, seen in the engine as Lineweight009.
            Assert.Equal("CENTER", line.Layer.Name);
            Assert.Equal(VdConstLineWeight.Lineweight009, line.Layer.LineWeight);
            Assert.Equal(LUnits.LUnitType.Decimal, dimension.Style.DimLunit);
            Assert.Equal(LUnits.LZeroSuppression.TrailingSuppress, dimension.Style.DimZin);
            Assert.Equal(new[] { "DIM", "romans.shx" }, new[] { dimension.Style.TextStyle.Name, dimension.Style.TextStyle.FontFile });
        }
    }
}
