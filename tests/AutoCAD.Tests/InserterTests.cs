using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CYNEVIK.Common;
using CYNEVIK.Libacad;
using LibAcadHelper;
using Xunit;

namespace AutoCAD.Tests
{
    // Inserter's hand-over to AutoCAD. The controller is built around the AutoCAD stand-in the way
    // GetAutoCADController builds it around the object it finds running.
    public class InserterTests
    {
        const string Suffix = "\nX\n1\nY\n1\nZ\n1\nR\n0\n";
        static readonly string Temp = Path.GetTempPath();

        static AutoCADController Controller(AcadApplication app)
        {
            // Single() requires exactly one non-public instance constructor. The test fails here
            // if that constructor is missing or overloaded.
            var ctor = typeof(AutoCADController).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single();
            return (AutoCADController)ctor.Invoke(new object[] { ACADVersion.v2018, Constants.DictProgId[ACADVersion.v2018], app.GetType(), app });
        }

        static List<string> Commands(AcadApplication app)
        {
            return ((AcadDocument)app.ActiveDocument).Commands;
        }

        // What Designer hands Inserter: the drawing and the parameters file, numbered by parameter number.
        static Dictionary<int, ParameterValue> HandOver(string dwg)
        {
            // The drawing must exist before the hand-over. The insert test later asserts that this
            // file is gone.
            File.WriteAllText(dwg, "dwg");
            // Saving and then reopening the parameters file round-trips the values. The later
            // asserts expect the key order 9999 then 3 to survive that trip.
            new Dictionary<int, ParameterValue> { { 9999, new ParameterValue("H", "高", "1200") }, { 3, new ParameterValue("B", "宽", "300") } }
                .Save(Path.Combine(Temp, "CYNEVIKParameters.txt"));
            return ParametersHelper.Open(Path.Combine(Temp, "CYNEVIKParameters.txt"));
        }

        static ParameterStruct ReadParameterXml()
        {
            // This reads back the parameter XML the controller wrote to its version-specific temp
            // path.
            using (var reader = new StreamReader(ParameterStruct.GetTempFilePath(ACADVersion.v2018)))
                return (ParameterStruct)new System.Xml.Serialization.XmlSerializer(typeof(ParameterStruct)).Deserialize(reader);
        }

        [Fact]
        public void WithoutAutoCADInserterSaysSoAndEnds()
        {
            string shown = null;
            var main = new Thread(() => Assembly.Load("Inserter").GetType("Inserter.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "insert" } }));
            main.Start();
            // The loop polls up to 200 times at 100 ms intervals, for about 20 seconds in all, and
            // stops once a message text has been captured.
            for (int i = 0; i < 200 && shown == null; i++)
            {
                Thread.Sleep(100);
                var box = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault();
                if (box != null)
                {
                    // The text comes from the first control whose text mentions AutoCAD. If no
                    // control matches, it falls back to the form's private msgbox_text field.
                    shown = box.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text).FirstOrDefault(t => t.Contains("AutoCAD"))
                            ?? (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box);
                    // The form is closed on its own UI thread, which lets Main return so the Join
                    // below can succeed.
                    box.Invoke(new Action(box.Close));
                }
            }
            Assert.True(main.Join(20000));
            Assert.Equal("找不到正在运行的AutoCAD.", shown);
        }

        [Fact]
        public void InsertCopiesDrawingWritesParametersAndSendsInsert()
        {
            var app = new AcadApplication(1, "22.0");
            var dwg = Path.Combine(Temp, "InsertCYNEVIK.dwg");
            Controller(app).InsertDrawing(dwg, HandOver(dwg));

            // Insert sends exactly one command, which points at a drawing under the temp folder.
            var command = Commands(app).Single();
            Assert.StartsWith("-INSERT \"" + Temp, command);
            Assert.EndsWith(".dwg\"" + Suffix, command);
            Assert.False(File.Exists(dwg));
            var xml = ReadParameterXml();
            Assert.Equal(dwg, xml.DrawingPath);
            // A plain insert has no block reference yet, so its handle is written as 0.
            Assert.Equal(0, xml.BlockReferenceHandle);
            Assert.Equal(new[] { 9999, 3 }, xml.Parameters.Select(p => p.Id));
            Assert.Equal("1200", xml.Parameters[0].Value);
        }

        [Fact]
        public void UpdateSendsInsertThenUpdateCommandWithBlockHandle()
        {
            var app = new AcadApplication(1, "22.0");
            var dwg = Path.Combine(Temp, "InsertCYNEVIK.dwg");
            Controller(app).UpdateDrawing(dwg, 4711, HandOver(dwg));

            // Update inserts the given drawing itself and then sends the update command, in that
            // order.
            Assert.Equal(new[] { "-INSERT \"" + dwg + "\"" + Suffix, "CYNEVIKUpdateDrawingCommand" + Suffix }, Commands(app));
            var xml = ReadParameterXml();
            Assert.Equal(4711, xml.BlockReferenceHandle);
            Assert.Equal(new[] { "H", "B" }, xml.Parameters.Select(p => p.Name));
            Assert.Equal(new[] { 9999, 3 }, xml.Parameters.Select(p => p.Id));

            var other = new AcadApplication(1, "22.0");
            Assert.Throws<ArgumentException>(() => Controller(other).UpdateDrawing(Path.Combine(Temp, "NoSuchCYNEVIK.dwg"), 4711, HandOver(dwg)));
            Assert.Empty(Commands(other));
        }

        [Fact]
        public void DrawingOperationsAreWrittenAndSentSingleOrAsBatch()
        {
            var app = new AcadApplication(1, "22.0");
            var controller = Controller(app);
            var operations = Path.Combine(Temp, "CYNEVIK.Operation.xml");

            // A single operation outside a batch is sent at once. Its end point is written as
            // "1000:500".
            controller.DrawLine(new Point2d(0, 0), new Point2d(1000, 500), "梁");
            Assert.Equal("CYNEVIKSingleOperationCommand" + Suffix, Commands(app).Last());
            Assert.Contains("<string>1000:500</string>", File.ReadAllText(operations));

            // Between StartDrawing and EndDrawing, operations are only buffered. The four calls
            // below send nothing until EndDrawing sends one batch command with four Operation
            // entries in call order.
            controller.StartDrawing();
            controller.AddLayer("柱", true, false, false, 1);
            controller.DrawHatch(new List<Point2d> { new Point2d(0, 0), new Point2d(1, 0), new Point2d(1, 1), new Point2d(0, 0) }, "SOLID", "柱");
            controller.RemoveLayer("梁");
            controller.AddDimStyle("GB", new DimStyleCreationData { Gap = 0.625 });
            Assert.Single(Commands(app));
            controller.EndDrawing();
            Assert.Equal("CYNEVIKBatchOperationCommand" + Suffix, Commands(app).Last());
            var xml = File.ReadAllText(operations);
            Assert.True(xml.IndexOf("Layer") < xml.IndexOf("Hatch"));
            Assert.Equal(4, xml.Split(new[] { "<Operation>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("<string>0.625</string>", xml);

            var open = new List<Point2d> { new Point2d(0, 0), new Point2d(1, 0), new Point2d(1, 1) };
            // The polygon's last point differs from its first, so it is rejected.
            Assert.Throws<ArgumentException>(() => controller.DrawHatch(open, "SOLID"));
            // The batch has already ended, so a second EndDrawing is expected to throw exactly
            // Exception.
            Assert.Throws<Exception>(() => controller.EndDrawing());
        }
    }
}
