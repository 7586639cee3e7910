/*
 * Saves drawing models with SQLIteSaveData and reads them back with SQLIteOpenData, or with
 * PreSQLIteOpenData for a preview only. The first test checks that parameters, expressions, the
 * script, a line's end points and near-zero values survive a save. It also checks that a preview
 * keeps the thumbnail script but no figures. The second test edits a saved file's text into the
 * version-40 layout before reading it.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using SQL;
using UIData;
using Xunit;

namespace Drawing.Tests
{
    /// <summary>Drawing model files: a drawing saved as .qydb (gzip text, CRLF lines) and read back fully and as a preview.</summary>
    [Collection("Python")]
    public class ModelFileTests
    {
        [Fact]
        public void SavedDrawingReadsBackFullyAndAsPreview()
        {
            // Starts from the DecodeTests model, then adds a line figure whose ends are the two
            // points below.
            var model = DecodeTests.Model("L / 4 + 5");
            var start = new PointEntry { Number = 1, Name = "p1", X = new Expression<double> { Content = "0" }, Y = new Expression<double> { Content = "h" } };
            var end = new PointEntry { Number = 2, Name = "p2", X = new Expression<double> { Content = "L" }, Y = new Expression<double> { Content = "0" } };
            model.Points.Add(start);
            model.Points.Add(end);
            model.Figures.Add(new Figure { Number = 2, Name = "f2", Primitive = new Line { Start = start, End = end } });
            // Values are set by hand, not by decoding: the near-zero X must read back as 0 to 9
            // places, and 1.5E-05 to 12 places.
            start.X.Value = 6.123233995736766E-17;
            start.Y.Value = 1.5E-05;
            var path = Path.Combine(Path.GetTempPath(), "Drawing.Tests.qydb");

            model.SQLIteSaveData(path);
            var read = path.SQLIteOpenData();

            Assert.Equal(("L", "数值", "100"), (read.Parameters[0].Name, read.Parameters[0].Type, read.Parameters[0].Value));
            Assert.Equal(("h", "L / 4 + 5"), (read.DoubleExpressions[0].Name, read.DoubleExpressions[0].Content));
            Assert.Equal(((ScriptPrimitive)model.Figures[0].Primitive).Script, ((ScriptPrimitive)read.Figures[0].Primitive).Script);
            var line = (Line)read.Figures[1].Primitive;
            // The line's ends must match the read model's point list, start first.
            Assert.Equal(read.Points, new[] { line.Start, line.End });
            Assert.Equal(("h", "L"), (line.Start.Y.Content, line.End.X.Content));
            Assert.Equal(0, line.Start.X.Value, 9);
            Assert.Equal(1.5E-05, line.Start.Y.Value, 12);

            // The thumbnail is itself a script with a CRLF inside it; it must come back unchanged
            // although the file's own lines are also CRLF-separated.
            model.Thumbnail = "Drawing.DrawLine(0, 0, 1, 1, '0', 'CONTINUOUS', 1, -1, -1)\r\nx = 1";
            model.SQLIteSaveData(path);
            var preview = path.PreSQLIteOpenData();

            Assert.Equal(model.Thumbnail, preview.Thumbnail);
            // A preview read fills the thumbnail but leaves Figures empty.
            Assert.Empty(preview.Figures);
        }
    
        /// <summary>A version-40 file: the reader's only difference from 41 is an ellipse without start and end angle.</summary>
        [Fact]
        public void Version40FileReadsEllipseWithoutAngles()
        {
            var model = new ComplexPrimitive();
            var center = new PointEntry { Number = 1, Name = "c", X = new Expression<double> { Content = "0" }, Y = new Expression<double> { Content = "0" } };
            model.Points.Add(center);
            var ellipse = new Ellipse { Center = center, MajorLength = new Expression<double> { Content = "L", Value = 40 }, MijorLength = new Expression<double> { Content = "L / 2", Value = 20 } };
            // "a0" marks where the start angle's records sit in the saved text.
            ellipse.StartAngle.Content = "a0";
            model.Figures.Add(new Figure { Number = 1, Name = "e", Primitive = ellipse });
            var path = Path.Combine(Path.GetTempPath(), "Drawing.Tests.40.qydb");
            model.SQLIteSaveData(path);
            var lines = path.GetData().Split(new[] { "\r\n" }, System.StringSplitOptions.None).ToList();
            // The second text line holds the file version; it is rewritten to 40.
            lines[1] = "40";
            // Removes the four lines from "a0" on, which the test treats as the start and end
            // angle records that a version-40 file lacks.
            lines.RemoveRange(lines.IndexOf("a0"), 4);
            // Writes the edited lines back over the saved file, gzip-compressed and joined by
            // CRLF.
            using (var file = new StreamWriter(new GZipStream(File.Create(path), CompressionMode.Compress)))
            {
                file.Write(string.Join("\r\n", lines));
            }

            var read = (Ellipse)path.SQLIteOpenData().Figures.Single().Primitive;

            Assert.Equal(("L", 40d, "L / 2", 20d), (read.MajorLength.Content, read.MajorLength.Value, read.MijorLength.Content, read.MijorLength.Value));
            // With no angle records, the start angle's content reads as "0".
            Assert.Equal("0", read.StartAngle.Content);
        }
    }
}
