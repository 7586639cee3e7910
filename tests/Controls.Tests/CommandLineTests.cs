using System;
using System.IO;
using MiviTro.Professional.vdObjects;
using Xunit;

namespace Controls.Tests
{
    // A command named in the command line's commands file (here, a method of this assembly).
    public static class SampleCommands
    {
        /// <summary>
        /// Hello stores the document it was called with, so the test can see which document the
        /// command line passed to it.
        /// </summary>
        public static vdDocument LastDocument;

        public static void Hello(vdDocument document)
        {
            LastDocument = document;
        }
    }

    public class CommandLineTests
    {
        // The command line loads its commands file and runs a command typed by name or shortcut on its document.
        [Fact]
        public void LoadsCommandsFileAndRunsCommandOnDocument()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vdCommandLineTest");
            Directory.CreateDirectory(folder);
            // The file has a comment line, then one command per line: HELLO with shortcut hi,
            // found as method Hello of SampleCommands in this test assembly.
            File.WriteAllText(Path.Combine(folder, "Commands.txt"),
                "// command, shortcut, dll, type, function\r\nHELLO, hi, Controls.Tests.dll, Controls.Tests.SampleCommands, Hello\r\n");
            using (var commandLine = new MiviTro.Professional.vdCommandLine.vdCommandLine())
            {
                var document = new vdDocument();
                // The document is selected before any command runs, so the command has a document
                // to receive.
                commandLine.SelectDocument(document);
                Assert.True(commandLine.LoadCommands(folder, "Commands.txt"));

                // Typed by its shortcut; the history records the command's full name.
                commandLine.ExecuteCommand("hi");
                Assert.Same(document, SampleCommands.LastDocument);
                Assert.EndsWith("Command: HELLO", commandLine.History.Text);

                commandLine.ExecuteCommand("nosuch");
                Assert.EndsWith("Unknown Command!!! nosuch", commandLine.History.Text);
            }
        }
    }
}
