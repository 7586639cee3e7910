// Stands in for the MiviTro CAD engine: what VdProControl (the ActiveX-compatible control) and its framed control
// call: the document's display settings as given, cursor positions mapped through the active render's matrices,
// prompts and posted command strings, event freezing, user values. Nothing is drawn or computed for display.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Actions
{
    public partial class BaseAction
    {
        public bool IsStarted { get; set; }
        public gPoint MouseLocation { get; set; } = new gPoint();
        public vdRender Render { get; set; }
    }
}

namespace MiviTro.WinMessages
{
    public static partial class MessageManager
    {
        public partial struct MSG
        {
            public static readonly MSG Empty = new MSG();
        }

        /// <summary>The client point packed in a mouse message's lParam (x low word, y high word, signed).</summary>
        public static Point MousePositionFromLParam(IntPtr lParam)
        {
            int value = unchecked((int)lParam.ToInt64());
            return new Point((short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF));
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class Int32Array
    {
        public void RemoveAll()
        {
            Clear();
        }
    }
}

namespace MiviTro.Render
{
    public partial class vdRender
    {
        /// <summary>A view point in pixels (through the view-to-pixel matrix).</summary>
        public gPoint View2PixelD(gPoint viewPoint)
        {
            gPoint ret = new gPoint();
            View2PixelMatrix.TransformPt(viewPoint, ret);
            return ret;
        }
    }
}

namespace MiviTro.Serialize
{
    public partial class GlobalizedDictionary
    {
        /// <summary>A dictionary read from a file of "name=display name" lines.</summary>
        public GlobalizedDictionary(string filePathName)
        {
            FilePathName = filePathName;
            foreach (string line in System.IO.File.ReadAllLines(filePathName))
            {
                int i = line.IndexOf('=');
                if (i > 0) mNames[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }

        public string FilePathName { get; private set; }
    }
}

namespace MiviTro.Professional.Utilities
{
    public static partial class vdGlobals
    {
        /// <summary>Writes a value of the engine's user values (SOFTWARE\MiviTro\UserValues).</summary>
        public static void writeuservalue(Microsoft.Win32.RegistryKey root, string name, string value)
        {
            using (Microsoft.Win32.RegistryKey key = root.CreateSubKey(@"SOFTWARE\MiviTro\UserValues"))
            {
                key.SetValue(name, value ?? "");
            }
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    using MiviTro.Professional.vdFigures;

    public partial class vdGlobalRenderProperties
    {
        public int CurveResolution { get; set; } = 36;
        public short AxisSize { get; set; } = 10;
        public short GripSize { get; set; } = 10;
        public short OsnapSize { get; set; } = 10;
        public short PickSize { get; set; } = 10;
        public Color CursorAxisColor { get; set; } = Color.White;
        public Color CursorPickColor { get; set; } = Color.White;
        public Color ReferenceCrossColor { get; set; } = Color.White;
        public Color GripColor { get; set; } = Color.Blue;
        public Color OsnapColor { get; set; } = Color.Yellow;
        public Color RubberBandColor { get; set; } = Color.Gray;
    }

    public partial class vdDocument
    {
        /// <summary>The licence value the host hands the document; it is held, nothing is checked with it here.</summary>
        public string LicVal { get; set; } = "";
        public bool PenCapsSquare { get; set; }
        public bool ShowUCSAxis { get; set; }
        public bool EnableUrls { get; set; }
        public bool EnableToolTips { get; set; }
        public bool BackupOnSave { get; set; }
        public bool EnableActiveLayerFrozen { get; set; }
        public Font AltTTFFont { get; set; }
        public vdBoolStack FreezeEntityDrawEvents { get; } = new vdBoolStack();
        public vdBoolStack FreezeModifyEvents { get; } = new vdBoolStack();

        /// <summary>The world point under a pixel of the drawing control (pixel to view to world).</summary>
        public gPoint CursorPos(Point pixel)
        {
            vdRender render = ActiveLayOut.Render;
            gPoint view = new gPoint();
            render.Pixel2ViewMatrix.TransformPt(new gPoint(pixel.X, pixel.Y, 0), view);
            gPoint world = new gPoint();
            render.View2Worldmatrix.TransformPt(view, world);
            return world;
        }

        /// <summary>The point under a pixel in the current user coordinate system.</summary>
        public gPoint CursorPosCCS(Point pixel)
        {
            gPoint world = CursorPos(pixel);
            gPoint user = new gPoint();
            World2UserMatrix.TransformPt(world, user);
            return user;
        }

        /// <summary>The last cursor point the active action got, in the user coordinate system.</summary>
        public gPoint CCS_CursorPos()
        {
            List<BaseAction> actions = ActiveLayOut.OverAllActiveActions;
            gPoint world = actions.Count == 0 ? new gPoint() : actions[actions.Count - 1].MouseLocation;
            gPoint user = new gPoint();
            World2UserMatrix.TransformPt(world, user);
            return user;
        }

        /// <summary>Shows the prompt (through the OnPrompt handlers).</summary>
        public void Prompt(string prompt)
        {
            RaiseOnPrompt(ref prompt);
        }

        /// <summary>Posts the string to the control to be handed to the running action when the control next runs its messages.</summary>
        public void PostCommandActionString(Control control, string text)
        {
            control.BeginInvoke(new MethodInvoker(delegate { SendCommandActionString(text); }));
        }

        /// <summary>Draws the figure as an action's rubber band; the stand-in draws nothing.</summary>
        public void ActionDrawFigure(vdFigure figure)
        {
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        /// <summary>The action running on top of the layout's actions, or null.</summary>
        public BaseAction OverAllActiveAction
        {
            get { return OverAllActiveActions.Count == 0 ? null : OverAllActiveActions[OverAllActiveActions.Count - 1]; }
        }

        /// <summary>Draws the user coordinate system's axes; the stand-in draws nothing.</summary>
        public void DrawCCSAxis(vdRender render, bool drawX, bool drawY, bool drawZ, bool drawOrigin, Color xColor, Color yColor, Color zColor, bool drawIcon, bool partial)
        {
        }
    }
}
