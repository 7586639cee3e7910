/*
 * Starts the designer for another program: it points the shared Status at a file or folder, stores
 * the caller's script for the first draw, and returns the main window. Preview clicks then switch
 * Status directly to the chosen library file.
 */
using System.IO;
using System.Linq;
using System.Windows;
using DAL;

namespace Designer
{
    public static class Invoker
    {
        public static Window Window(string path, string script)
        {
            Status status = DataServer.Status;
            status.IsComponent = true;

            Initialize(path, script);

            return new MainWindow { ShowInTaskbar = false };
        }

        internal static void Initialize(string path, string script)
        {
            Status status = DataServer.Status;
            // Arms DrawModel to prepend the script on the next draw only.
            status.IsFirstDraw = true;
            status.ScriptComponent = script;
            status.SelectFile = SelectFile;

            // A path with an extension, such as "beam.qydb", is opened as a file; a path without
            // one is treated as a folder.
            if (Path.HasExtension(path))
            {
                status.FileSystemInfo = new FileInfo(path);
            }
            else
            {
                status.FileSystemInfo = new DirectoryInfo(path);
            }

        }

        /// <summary>
        /// The index counts the folder's .qydb files in enumeration order, the same list the
        /// previews are built from; the current entry must be a folder.
        /// </summary>
        private static void SelectFile(int indexFile)
        {
            Status status = DataServer.Status;
            var dir = status.FileSystemInfo as DirectoryInfo;
            var file = dir.EnumerateFiles("*.qydb").ToArray()[indexFile];

            status.FileSystemInfo = file;
        }
    }
}
