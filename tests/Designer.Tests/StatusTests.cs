using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Designer;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using SQL;
using UIData;
using Xunit;

namespace Designer.Tests
{
    /// <summary>The Designer's status as its pages use it: a file or folder chosen, opened and drawn, edited and saved.</summary>
    public class StatusTests
    {
        /// <summary>The start's part, as MainWindow does it (the settings installed and read), then a status.</summary>
        static Status NewStatus()
        {
            // Settings are installed before any drawing is decoded, as at the program's start.
            Drawing.Tests.Settings.Install();
            // Width and Height size the canvas the folder preview lays its cells into: 500 wide
            // holds two cells a row.
            var status = new Status { VdDoc = new vdDocument(), Width = 500, Height = 400 };
            return status;
        }

        /// <summary>Opening a drawing (the 打开 button, the navigation tree) reads it, decodes it and draws it; the
        /// learning edition has no licence.</summary>
        [Fact]
        public void OpeningDrawingReadsAndDrawsIt()
        {
            var status = NewStatus();
            var changed = new System.Collections.Generic.List<string>();
            status.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Setting FileSystemInfo alone opens, decodes and draws, and raises both Model and
            // FileSystemInfo changes.
            status.FileSystemInfo = new FileInfo("Sample.qydb");

            Assert.False(status.IsDirectory);
            Assert.Equal("100", status.Model.Parameters[0].Value);
            var lines = status.VdDoc.Model.Entities.OfType<vdLine>().ToList();
            // The second line ends at (L, h): (100, 30) here, (200, 55) and (300, 80) below.
            Assert.Equal(new[] { 100d, 30 }, new[] { lines[1].EndPoint.x, lines[1].EndPoint.y });
            Assert.Contains("L=100", status.VdDoc.Model.Entities.OfType<vdText>().Select(text => text.TextString));
            Assert.Contains("Model", changed);
            Assert.Contains("FileSystemInfo", changed);
            Assert.False(status.HasLicense);
        }

        /// <summary>A parameter edited on the parameter page redraws the drawing, and 另存为 keeps the new value.</summary>
        [Fact]
        public void EditedParameterRedrawsAndIsSaved()
        {
            var status = NewStatus();
            status.FileSystemInfo = new FileInfo("Sample.qydb");
            var path = Path.Combine(Path.GetTempPath(), "Designer.Tests.qydb");

            // Editing the value redraws with no further call. The model is then saved to the temp
            // path and reopened to check it.
            status.Model.Parameters[0].Value = "200";
            status.Model.SQLIteSaveData(path);

            var lines = status.VdDoc.Model.Entities.OfType<vdLine>().ToList();
            Assert.Equal(3, lines.Count);
            Assert.Equal(new[] { 200d, 55 }, new[] { lines[1].EndPoint.x, lines[1].EndPoint.y });
            Assert.Equal("200", path.SQLIteOpenData().Parameters[0].Value);
        }

        /// <summary>A drawing opened as Invoker.Initialize opens it (TankInvoke, SaveFileInvoke, a component) is first drawn
        /// with the calling program's script; a later edit wins.</summary>
        [Fact]
        public void InvokedDrawingTakesScriptOnFirstDrawThenEdit()
        {
            var status = NewStatus();
            // IsFirstDraw and the script are set before the file is chosen, so the opening draw
            // uses L = 300.
            status.IsFirstDraw = true;
            status.ScriptComponent = "L = 300";
            status.FileSystemInfo = new FileInfo("Sample.qydb");

            var line = status.VdDoc.Model.Entities.OfType<vdLine>().ToList()[1];
            Assert.Equal(new[] { 300d, 80 }, new[] { line.EndPoint.x, line.EndPoint.y });

            // A later edit overrides the script's value.
            status.Model.Parameters[0].Value = "200";

            Assert.Equal(200, status.VdDoc.Model.Entities.OfType<vdLine>().ToList()[1].EndPoint.x);
        }

        /// <summary>A header file (表头文件) opens the drawing of its first variant; choosing another variant on the
        /// parameter page (Sel1) opens and draws that one.</summary>
        [Fact]
        public void HeaderFileVariantIsOpenedAndDrawn()
        {
            var status = NewStatus();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Designer.Tests.header"));
            var variant = "Sample.qydb".SQLIteOpenData();
            variant.SQLIteSaveData(Path.Combine(dir.FullName, "a.qydb"));
            // a.qydb keeps L = 100, and b.qydb is the same drawing with L = 300.
            variant.Parameters[0].Value = "300";
            variant.SQLIteSaveData(Path.Combine(dir.FullName, "b.qydb"));
            var header = new ComplexPrimitive { IsHeaderFile = true };
            var cells = new[] { "2", "1", "短", "长", "a.qydb", "b.qydb" };
            for (int i = 0; i < cells.Length; i++)
                header.Parameters.Add(new Parameter { Number = i + 1, Name = "p" + i, Type = "字符", Value = cells[i], Note = cells[i] });
            header.SQLIteSaveData(Path.Combine(dir.FullName, "head.qydb"));
            int changes = 0;
            // Counts configuration changes; opening the header raises one.
            status.ConfigurationChanged = () => changes++;

            status.FileSystemInfo = new FileInfo(Path.Combine(dir.FullName, "head.qydb"));

            Assert.Equal(new[] { "短", "长" }, status.Configuration.FirstSelection);
            Assert.Equal("100", status.Model.Parameters[0].Value);
            Assert.Equal(1, changes);

            // Index 1 picks the second variant, 长, whose file b.qydb is opened and drawn with L =
            // 300.
            status.Sel1 = 1;

            Assert.Equal("300", status.Model.Parameters[0].Value);
            Assert.Equal(300, status.VdDoc.Model.Entities.OfType<vdLine>().ToList()[1].EndPoint.x);
        }

        /// <summary>Choosing a folder previews its drawings in a grid (thumbnail and name); a click on a cell names the file.</summary>
        [Fact]
        public void FolderPreviewDrawsGridAndClickNamesFile()
        {
            var status = NewStatus();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Designer.Tests.folder"));
            foreach (var name in new[] { "a", "b", "c" })
            {
                // Each file's thumbnail is a script drawing one line from (0, 50) to (100, 50).
                var model = new ComplexPrimitive { Thumbnail = "Drawing.DrawLine(0, 50, 100, 50, '0', 'CONTINUOUS', 1, -1, -1)" };
                model.SQLIteSaveData(Path.Combine(dir.FullName, name + ".qydb"));
            }

            status.FileSystemInfo = dir;

            Assert.True(status.IsDirectory);
            // A folder has no model; its drawings are only previewed.
            Assert.Null(status.Model);
            Assert.Equal(new[] { "a.qydb", "b.qydb", "c.qydb" }, status.ModelsPreview.Select(item => item.Item1).OrderBy(name => name));
            var entities = status.VdDoc.Model.Entities;
            Assert.Equal(3, entities.OfType<vdText>().Count());
            // two cells a row in 500 pixels: the third drawing starts the second row
            var starts = entities.OfType<vdLine>().Select(line => Tuple.Create(line.StartPoint.x, line.StartPoint.y)).ToList();
            // Cells are 200 apart. The thumbnail line at y 50 lands at −150 in the first row and
            // at −350 in the second.
            Assert.Equal(new[] { Tuple.Create(0d, -150d), Tuple.Create(200d, -150d), Tuple.Create(0d, -350d) }, starts);
            // Screen y runs down. (50, 250) hits the third cell, index 2. (250, 250) is the empty
            // cell beside it, and (450, 50) lies past the two columns; both give −1.
            Assert.Equal(2, new MouseEventArgs(MouseButtons.Left, 1, 50, 250, 0).VdMouseClick(status.VdDoc));
            Assert.Equal(-1, new MouseEventArgs(MouseButtons.Left, 1, 250, 250, 0).VdMouseClick(status.VdDoc));
            Assert.Equal(-1, new MouseEventArgs(MouseButtons.Left, 1, 450, 50, 0).VdMouseClick(status.VdDoc));
        }
    }
}
