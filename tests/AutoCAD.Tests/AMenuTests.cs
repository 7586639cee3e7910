/*
 * Runs the menu programs as separate processes against a library tree of folders made in the
 * output folder. It then checks the menu file and the Designer list written under the common
 * application data folder, and that the removal program takes both entries out again.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace AutoCAD.Tests
{
    // AMenuDesigner / UnAmenuDesigner run as programs from the test's output folder, where they find the 图库 tree.
    public class AMenuTests
    {
        static readonly string Bin = AMenu.Tool.GetAssemblyPath();
        static readonly string Main = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VALVIZO");

        static void Run(string exe)
        {
            // The full path is quoted so that a folder with spaces stays one argument to mono.
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\"") { UseShellExecute = false });
            // The files are read only after the process has exited.
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        [Fact]
        public void MenuIsBuiltFromLibraryTreeAndRemovedAgain()
        {
            var library = Path.Combine(Bin, "图库");
            Directory.CreateDirectory(Path.Combine(library, "柱"));
            Directory.CreateDirectory(Path.Combine(library, "梁", "钢梁"));
            // Recorded before the run so that finally removes the data folder only when this test
            // created it.
            bool existed = Directory.Exists(Main);
            try
            {
                Run("AMenuDesigner.exe");
                var menu = File.ReadAllText(Path.Combine(Main, "ACADMenu", "SubMenu", "智能详图"));
                var designer = Path.Combine(Bin, "Designer.exe");
                // The folder 柱, with no subfolders, becomes an item line, and 梁 becomes a POPUP
                // block holding its subfolder 钢梁. Each item runs Designer.exe on the folder's
                // quoted path. CRLF is turned into LF first, so either line ending passes.
                Assert.Equal("1\n\t柱, " + designer + "<s>\"" + Path.Combine(library, "柱") + "\" <hwnd>\nPOPUP 梁\nBEGIN\n\t钢梁, "
                    + designer + "<s>\"" + Path.Combine(library, "梁", "钢梁") + "\" <hwnd>\nEND\n", menu.Replace("\r\n", "\n"));
                Assert.Contains(designer, File.ReadAllLines(Path.Combine(Main, "Designer", "1")));

                Run("UnAmenuDesigner.exe");
                Assert.False(File.Exists(Path.Combine(Main, "ACADMenu", "SubMenu", "智能详图")));
                Assert.DoesNotContain(designer, File.ReadAllLines(Path.Combine(Main, "Designer", "1")));
            }
            finally
            {
                Directory.Delete(library, true);
                if (!existed && Directory.Exists(Main))
                    Directory.Delete(Main, true);
            }
        }
    }
}
