// Stand-in for the AutoCAD application object (COM "AutoCAD.Application.NN") that CYNEVIK.Libacad.AutoCADController
// reaches by late binding: ActiveDocument, HWND and Version. AutoCAD itself is a host program and is not rebuilt.
using System.Collections.Generic;

namespace AutoCAD
{
    public class AcadApplication
    {
        public AcadApplication(long hwnd, string version)
        {
            HWND = hwnd;
            Version = version;
            ActiveDocument = new AcadDocument();
        }

        public object ActiveDocument { get; private set; }

        public long HWND { get; private set; }

        public string Version { get; private set; }
    }

    // Stand-in for the AutoCAD document: it records the command strings given to SendCommand.
    public class AcadDocument
    {
        public readonly List<string> Commands = new List<string>();

        public void SendCommand(string command)
        {
            Commands.Add(command);
        }
    }
}
