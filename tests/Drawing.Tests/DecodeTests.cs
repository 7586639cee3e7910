/*
 * Runs a drawing model through Decoder and checks what its Python script puts into a vdDocument.
 * Model builds one parameter L = 100, an expression h given by the caller, and one script figure
 * that draws two lines and a text from L and h. NPyServer.Drawing.VdDoc is set to the target
 * document before each decode so that the script's Drawing calls land there. The tests cover
 * values, layers and handles, a text parameter holding quotes, and the error a broken expression
 * raises.
 */
using System;
using System.Linq;
using Analysis;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using NPyServer;
using UIData;
using Xunit;

namespace Drawing.Tests
{
    /// <summary>Drawing decode and its error path: a drawing evaluated in Python, its script drawing through NPyServer.Drawing.</summary>
    [Collection("Python")]
    public class DecodeTests
    {
        /// <summary>
        /// Shared with ModelFileTests; hExpression becomes the expression named h, which the script
        /// reads after decoding.
        /// </summary>
        internal static ComplexPrimitive Model(string hExpression)
        {
            var model = new ComplexPrimitive();
            model.Parameters.Add(new Parameter { Number = 1, Name = "L", Type = "数值", Value = "100", Content = "100" });
            model.DoubleExpressions.Add(new ExpressionEntry<double> { Number = 1, Name = "h", Content = hExpression });
            model.Figures.Add(new Figure
            {
                Number = 1,
                Name = "s1",
                Primitive = new ScriptPrimitive
                {
                    Script = "Drawing.DrawLine(0, 0, L, 0, '默认图层', 'CONTINUOUS', 1, -1, -1)\r\n"
                           + "Drawing.DrawLine(L, 0, L, h, '中心线', 'CENTER', 1, -1, 1)\r\n"
                           + "Drawing.DrawText(0, h, 0, h, 0, 'L=' + str0(L), 'STANDARD', 3.5, 0.7, 0, 0, '默认图层', 'CONTINUOUS', 1, -1, -1)"
                }
            });
            return model;
        }

        [Fact]
        public void ParametersFeedExpressionAndScriptDraws()
        {
            // Copies the shipped default.qydb into the data folder and reads the layer dictionary
            // before anything is drawn.
            Settings.Install();
            var doc = new vdDocument();
            NPyServer.Drawing.VdDoc = doc;
            var model = Model("L / 4 + 5");

            model.Decoder(model.ScaleModel, model.ScalePaper, 0);

            // h = L / 4 + 5 with L = 100 gives 25 + 5 = 30.
            Assert.Equal(30, model.DoubleExpressions[0].Value);
            var lines = doc.Model.Entities.OfType<vdLine>().ToList();
            Assert.Equal(2, lines.Count);
            // First line runs from (0, 0) to (L, 0) = (100, 0).
            Assert.Equal(new[] { 0d, 0, 100, 0 }, new[] { lines[0].StartPoint.x, lines[0].StartPoint.y, lines[0].EndPoint.x, lines[0].EndPoint.y });
            Assert.Equal(new[] { 100d, 0, 100, 30 }, new[] { lines[1].StartPoint.x, lines[1].StartPoint.y, lines[1].EndPoint.x, lines[1].EndPoint.y });
            // The lines are expected on layers "0" and "CENTER", not on the layer names the script
            // passes as written.
            Assert.Equal(new[] { "0", "CENTER" }, lines.Select(l => l.Layer.Name));
            var text = doc.Model.Entities.OfType<vdText>().Single();
            Assert.Equal("L=100", text.TextString);
            // The text string is 'L=' + str0(L) = "L=100", inserted at y = h = 30.
            Assert.Equal(30, text.InsertionPoint.y);
            Assert.Equal("STANDARD", text.Style.Name);
            // One handle per entity the script drew: two lines and one text.
            Assert.Equal(3, model.Figures[0].Handles.Count);
        }

        [Fact]
        public void TextParameterWithQuotesDraws()
        {
            Settings.Install();
            var doc = new vdDocument();
            NPyServer.Drawing.VdDoc = doc;
            var model = Model("L / 4 + 5");
            // The value holds a single and a double quote; the appended DrawText passes s by name,
            // so both quotes must reach the drawn text unchanged.
            model.Parameters.Add(new Parameter { Number = 2, Name = "s", Type = "字符", Value = "5'-0\"", Content = "5'-0\"" });
            ((ScriptPrimitive)model.Figures[0].Primitive).Script += "\r\nDrawing.DrawText(0, 0, 0, 0, 0, s, 'STANDARD', 3.5, 0.7, 0, 0, '默认图层', 'CONTINUOUS', 1, -1, -1)";

            model.Decoder(model.ScaleModel, model.ScalePaper, 0);

            Assert.Contains(doc.Model.Entities.OfType<vdText>(), text => text.TextString == "5'-0\"");
        }

        [Fact]
        public void ExpressionErrorIsReported()
        {
            NPyServer.Drawing.VdDoc = new vdDocument();
            var model = Model("L / ");

            // "L / " lacks an operand, so Decoder throws; the message must start with "Run:" and a
            // CRLF and quote the failing assignment as h=L / .
            var error = Assert.Throws<ApplicationException>(() => model.Decoder(model.ScaleModel, model.ScalePaper, 0));
            Assert.StartsWith("Run:\r\n", error.Message);
            Assert.Contains("h=L / ", error.Message);
            // TryDecoder reports the same failure by returning false.
            Assert.False(model.TryDecoder(model.ScaleModel, model.ScalePaper));
        }
    }
}
