// Stands in for the MiviTro CAD engine: what the CAD controls (GarlaZa's MiviTroBaseControl, vdCommandLine,
// vdPropertyGrid, vdScrollableControl, VdProControl) call: the licence provider (it always refuses), the
// libraries' start-up flags, window messages, the document's prompt and action events, selections and the
// property-grid dictionary. The document holds what it is given; nothing is drawn or computed for display.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Actions { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.Generics { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.Geometry { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.Render { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.Serialize { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.WinMessages { public static class Dump { public static bool StartUp { get; set; } } }
namespace MiviTro.Professional { public static class Dump { public static bool StartUp { get; set; } } }

namespace MiviTro.Professional.Resources
{
    /// <summary>The type the controls name for their toolbox bitmaps.</summary>
    public class toolboximage { }
}

namespace MiviTro.Professional.Components
{
    /// <summary>The engine's licence provider. It stands in for a licence server here and always refuses.</summary>
    public class MyLicFileLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, "No MiviTro licence is available for " + type.FullName + ".");
            }
            return null;
        }
    }
}

namespace MiviTro.Actions
{
    /// <summary>A user action (pick a point, a distance, a string ...) running on a layout: what it holds.</summary>
    public partial class BaseAction
    {
        public bool Cancelled { get; set; }
        public object Value { get; set; }
        public bool WaitingPoint { get; set; }

        public string GetValueString(LUnits lunits, AUnits aunits)
        {
            return Value == null ? "" : Value.ToString();
        }
    }
}

namespace MiviTro.Generics
{
    /// <summary>Marks a property whose change needs the document redrawn.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NeedRedrawAttribute : Attribute { }

    /// <summary>Marks a property whose change needs the drawing control refreshed.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NeedRefreshAttribute : Attribute { }

    /// <summary>Expands an object's properties in a property grid.</summary>
    public class vdBaseObjectExpandableObjectConverter : ExpandableObjectConverter
    {
        public static bool IsPropertiesReadOnly;
    }
}

namespace MiviTro.Serialize
{
    public static partial class Activator
    {
        private static string mResourcesDirectory;

        /// <summary>The folder (ending in a separator) where the engine's resource files lie: beside the engine unless set.</summary>
        public static string GetResourcesDirectory()
        {
            if (mResourcesDirectory == null)
            {
                mResourcesDirectory = Path.GetDirectoryName(typeof(Activator).Assembly.Location) + Path.DirectorySeparatorChar;
            }
            return mResourcesDirectory;
        }

        public static void SetResourcesDirectory(string path)
        {
            mResourcesDirectory = path;
        }
    }

    /// <summary>The document's search for the engine's helper programs and libraries.</summary>
    public partial class ObjectActivator
    {
        /// <summary>The full path of the file beside the engine or the program, or null.</summary>
        public string FindDllFileName(string filename)
        {
            return Activator.FindFile(filename);
        }
    }

    /// <summary>Display names of the object types and properties shown in property grids.</summary>
    public partial class GlobalizedDictionary
    {
        public static bool FreezeGridEvents;
        public static GlobalizedDictionary Dictionary = new GlobalizedDictionary();

        private readonly Dictionary<string, string> mNames = new Dictionary<string, string>();

        public GlobalizedDictionary() { }

        /// <summary>The display name of a type or property; the name itself when none is given.</summary>
        public string this[string name]
        {
            get
            {
                string value;
                return mNames.TryGetValue(name, out value) ? value : name;
            }
            set { mNames[name] = value; }
        }

        public void UpdateGridPropertyDescriptors()
        {
            TypeDescriptor.Refresh(typeof(vdBaseObject));
        }
    }

    /// <summary>Events a property grid raises to let the program hide or lock an object's properties.</summary>
    public partial class PropertyDescriptorEvents
    {
        public delegate void FilterVisibilityPropertyDelegate(string ComponentTypeName, string PropertyName, ref bool isvisible);
        public delegate void FilterReadOnlyPropertyDelegate(string ComponentTypeName, string PropertyName, ref bool isreadonly);

        public static PropertyDescriptorEvents GlobalPropertyDescriptorEvents = new PropertyDescriptorEvents();

        public event FilterVisibilityPropertyDelegate FilterVisibilityProperty;
        public event FilterReadOnlyPropertyDelegate FilterReadOnlyProperty;
    }
}

namespace MiviTro.WinMessages
{
    /// <summary>Window messages: registered message numbers, posting and dispatching to a control's window procedure.</summary>
    public static partial class MessageManager
    {
        public partial struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;

            public static MSG Create(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam)
            {
                MSG m = new MSG();
                m.hwnd = hwnd;
                m.message = msg;
                m.wParam = wparam;
                m.lParam = lparam;
                return m;
            }
        }

        private static readonly Dictionary<string, int> mRegistered = new Dictionary<string, int>();

        /// <summary>A message number unique to the name, in the range Windows gives registered messages.</summary>
        public static int vdRegisterWindowMessage(string name)
        {
            lock (mRegistered)
            {
                int id;
                if (!mRegistered.TryGetValue(name, out id))
                {
                    id = 0xC000 + mRegistered.Count;
                    mRegistered.Add(name, id);
                }
                return id;
            }
        }

        private static void Dispatch(MSG msg)
        {
            Control control = Control.FromHandle(msg.hwnd);
            if (control == null) return;
            Message m = Message.Create(msg.hwnd, msg.message, msg.wParam, msg.lParam);
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { m });
        }

        /// <summary>Queues the message for the window's procedure and returns.</summary>
        public static bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hwnd);
            if (control == null) return false;
            MSG m = MSG.Create(hwnd, msg, wParam, lParam);
            control.BeginInvoke(new MethodInvoker(delegate { Dispatch(m); }));
            return true;
        }

        /// <summary>Hands the message to the window's procedure now.</summary>
        public static void TranslateAndDispatchMessage(ref MSG msg)
        {
            Dispatch(msg);
        }
    }
}

namespace MiviTro.Professional.ActionUtilities
{
    public partial class vdCommandAction
    {
        /// <summary>Hands the prompt to the document's OnPrompt handlers.</summary>
        public void Prompt(string prompt)
        {
            Document.RaiseOnPrompt(ref prompt);
        }
    }
}

namespace MiviTro.Professional.UndoRedo
{
    public interface ISupportUndoStream
    {
        MiviTro.Professional.vdObjects.vdUndoHistory UndoHistory { get; }
    }
}

namespace MiviTro.Professional.vdObjects
{
    /// <summary>An object a COM wrapper stands for: the pointer to its IUnknown.</summary>
    public interface IWrapperObjectPtr
    {
        int objectptr { get; }
    }

    public partial class vdUndoHistory
    {
        /// <summary>The number of last undo steps that undo as one.</summary>
        public int GroupCount { get; private set; }

        public void MakeGroup(int count)
        {
            GroupCount = count;
        }
    }

    public partial class vdDocument
    {
        public delegate void PromptEventHandler(object sender, ref string promptstr);
        public delegate void ActionFinishEventHandler(object sender, object action);

        public event PromptEventHandler OnPrompt;
        public event ActionFinishEventHandler ActionFinish;

        /// <summary>The control that shows the document, when one does.</summary>
        public Control ActionControl { get; set; }

        internal void RaiseOnPrompt(ref string prompt)
        {
            if (OnPrompt != null) OnPrompt(this, ref prompt);
        }

        /// <summary>Ends the action: it is taken off the active layout and the ActionFinish handlers get it.</summary>
        private void FinishAction(BaseAction action)
        {
            ActiveLayOut.OverAllActiveActions.Remove(action);
            if (ActionFinish != null) ActionFinish(this, action);
        }

        /// <summary>Hands the text to the running action as its value; false when no action runs.</summary>
        public bool SendCommandActionString(string text)
        {
            vdArray<BaseAction> actions = ActiveLayOut.OverAllActiveActions;
            if (actions.Count == 0) return false;
            BaseAction action = actions[actions.Count - 1];
            action.Value = text;
            FinishAction(action);
            return true;
        }

        /// <summary>Finds a file by name beside the engine or the program; false (and the name itself) when none is there.</summary>
        public bool FindFile(string filename, out string fullpath)
        {
            fullpath = File.Exists(filename) ? Path.GetFullPath(filename) : MiviTro.Serialize.Activator.FindFile(filename);
            if (fullpath != null) return true;
            fullpath = filename;
            return false;
        }

        public bool Redraw(bool forceRefresh)
        {
            if (ActionControl != null) ActionControl.Invalidate();
            return true;
        }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        /// <summary>The actions running on the layout, the last one being the active.</summary>
        public vdArray<BaseAction> OverAllActiveActions { get; } = new vdArray<BaseAction>();

        public void RefreshGraphicsControl(Control control)
        {
            if (control != null) control.Refresh();
        }
    }

    public partial class vdFigure
    {
        public string _TypeName
        {
            get { return GetType().Name; }
        }

        /// <summary>Nothing is drawn by the stand-in: there is no cached display to drop.</summary>
        public void Invalidate() { }

        /// <summary>Nothing is computed for display by the stand-in.</summary>
        public void Update() { }
    }
}

namespace MiviTro.Professional.vdCollections
{
    /// <summary>A named set of figures.</summary>
    public partial class vdSelection : vdCollection<vdFigure>
    {
        public enum AddItemCheck
        {
            Nochecking = 0,
            None = 0,
            Object = 1,
            RemoveInVisibleEntities = 2,
            CanAddFilter = 3,
            DoNotCheckDuplicate = 4,
            Highlight = 5,
            WITH_ADD_AND_REMOVE_EVENTS = 6
        }

        public vdSelection() { }

        public vdSelection(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>Adds the figure; when duplicates are checked, not when the selection already holds it.</summary>
        public bool AddItem(vdFigure item, bool checkIsVisible, AddItemCheck check)
        {
            if (check != AddItemCheck.Nochecking && check != AddItemCheck.DoNotCheckDuplicate && Contains(item)) return false;
            Add(item);
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

namespace MiviTro.Professional.Utilities
{
    public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);
    public delegate void ProgressStartEventHandler(object sender, string jobDescription, long meterLimit);
    public delegate void ProgressStopEventHandler(object sender, string jobDescription);
}

namespace MiviTro.Professional.vdCollections
{
    public delegate void AddItemEventHandler(object sender, object item, ref bool cancel);
    public delegate void RemoveItemEventHandler(object sender, object item);
    public delegate void RemoveAllItemsEventHandler(object sender);

    /// <summary>The document's named selections; each change is told to the handlers.</summary>
    public partial class vdSelections : vdCollection<vdSelection>
    {
        public event AddItemEventHandler OnAddItem;
        public event RemoveItemEventHandler OnRemoveItem;
        public event RemoveAllItemsEventHandler OnRemoveAllItems;
    }
}

namespace MiviTro.Professional.vdObjects
{
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.Utilities;
    using MiviTro.Render;

    /// <summary>The document's events: the engine raises them while it opens, draws and runs actions.</summary>
    public partial class vdDocument
    {
        public delegate void InitBaseActionEventHandler(object sender, ref object action);
        public delegate void LoadUnknownFileName(object sender, string fileName, out bool success);
        public delegate void SaveUnknownFileName(object sender, string fileName, out bool success);
        public delegate void AddItemEventHandler(object obj, ref bool Cancel);
        public delegate void AfterAddItemEventHandler(object obj);
        public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
        public delegate void AfterOpenDocument(object sender);
        public delegate void BeforeModifyObjectEventHandler(object sender, string propertyname, object newvalue, ref bool cancel);
        public delegate void BeforeOpenDocument(object sender);
        public delegate void FigureDrawEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void FigureAfterDrawEventHandler(object sender, vdRender render);
        public delegate void EraseObjectEventHandler(object sender, ref bool cancel);
        public delegate void GetGripPointsEventHandler(object sender, gPoints gripPoints, ref bool cancel);
        public delegate void MoveGripPointsAtEventHandler(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel);
        public delegate void FilterFigureEventHandler(object sender, VdConstFilterFig JobId, vdFigure fig, ref bool cancel);
        public delegate void DrawEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void DrawAfterEventHandler(object sender, vdRender render);
        public delegate void DrawOverAllEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void DrawBackgroundEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void FigureDrawGripsEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void AfterNewDocument(object sender);
        public delegate void OpenUrlEventHandler(object sender, ref string urlname, ref bool cancel);
        public delegate void NoFileFindEventHandler(object sender, ref string fileName, ref bool success);
        public delegate void ActionDrawOsnapEventHandler(object sender, OsnapMode mode, vdRender render, ref bool cancel);
        public delegate void ResizeControlWindowEventHandler(object sender, int cx, int cy, ref bool cancel);
        public delegate void ScrollEventHandler(object sender, ref double cx, ref double cy, ref bool cancel);
        public delegate void ActionDrawEventHandler(object sender, object action, bool isHideMode, ref bool cancel);
        public delegate void ActionJobLoopExEventHandler(object sender, object action, MiviTro.WinMessages.MessageManager.MSG msg, ref bool cancel);
        public delegate void IsValidOpenFormatEventHandler(object sender, string extension, ref bool success);
        public delegate void GetFileImagePreviewEventHandler(object sender, string Filename, out System.Drawing.Image img);
        public delegate void GetOpenFileFilterFormatEventHandler(ref string openFilter);
        public delegate void GetSaveFileFilterFormatEventHandler(ref string saveFilter);
        public delegate void ActionLayoutActivatedEventHandler(object sender, vdLayout deactivated, vdLayout activated);
        public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);
        public delegate void FilterActionPointEventHandler(object sender, object action, ref gPoint pt);
        public delegate void ActionStartEventHandler(object sender, string actionName, ref bool cancel);
        public delegate void ActionEndEventHandler(object sender, string actionName);
        public delegate void ActionErrorEventHandler(object sender, string actionName);
        public delegate void GetDimensionTextEventHandler(object sender, ref string newText);
        public delegate void GetPassWordEventHandler(object sender, string drawingname, ref string password, ref bool cancel);
        public delegate void ActionMouseMoveEventHandler(object sender, BaseAction action);

        public event InitBaseActionEventHandler OnInitBaseAction;
        public event LoadUnknownFileName OnLoadUnknownFileName;
        public event SaveUnknownFileName OnSaveUnknownFileName;
        public event ProgressEventHandler OnProgress;
        public event ProgressStartEventHandler OnProgressStart;
        public event ProgressStopEventHandler OnProgressStop;
        public event AddItemEventHandler OnAddItem;
        public event AfterAddItemEventHandler OnAfterAddItem;
        public event AfterModifyObjectEventHandler OnAfterModifyObject;
        public event AfterOpenDocument OnAfterOpenDocument;
        public event BeforeModifyObjectEventHandler OnBeforeModifyObject;
        public event BeforeOpenDocument OnBeforeOpenDocument;
        public event FigureDrawEventHandler OnDrawFigure;
        public event FigureAfterDrawEventHandler OnDrawAfterFigure;
        public event EraseObjectEventHandler OnEraseObject;
        public event GetGripPointsEventHandler OnGetGripPoints;
        public event MoveGripPointsAtEventHandler OnMoveGripPointsAt;
        public event FilterFigureEventHandler OnFilterFigure;
        public event DrawEventHandler OnDraw;
        public event DrawAfterEventHandler OnDrawAfter;
        public event DrawOverAllEventHandler OnDrawOverAll;
        public event DrawBackgroundEventHandler OnDrawBackground;
        public event FigureDrawGripsEventHandler OnFigureDrawGrips;
        public event AfterNewDocument OnAfterNewDocument;
        public event OpenUrlEventHandler OnOpenUrl;
        public event NoFileFindEventHandler OnNoFileFind;
        public event ActionDrawOsnapEventHandler OnActionDrawOsnap;
        public event ResizeControlWindowEventHandler OnResizeControlWindow;
        public event ScrollEventHandler OnScroll;
        public event ActionDrawEventHandler OnActionDraw;
        public event ActionJobLoopExEventHandler OnActionJobLoopEx;
        public event IsValidOpenFormatEventHandler OnIsValidOpenFormat;
        public event GetFileImagePreviewEventHandler OnGetFileImagePreview;
        public event GetOpenFileFilterFormatEventHandler OnGetOpenFileFilterFormat;
        public event GetSaveFileFilterFormatEventHandler OnGetSaveFileFilterFormat;
        public event ActionLayoutActivatedEventHandler ActionLayoutActivated;
        public event GripSelectionModifiedEventHandler GripSelectionModified;
        public event FilterActionPointEventHandler FilterActionPoint;
        public event ActionStartEventHandler ActionStart;
        public event ActionEndEventHandler ActionEnd;
        public event ActionErrorEventHandler ActionError;
        public event GetDimensionTextEventHandler GetDimensionText;
        public event GetPassWordEventHandler GetPassWord;
        public event ActionMouseMoveEventHandler OnActionMouseMove;
        public event System.EventHandler OnTimer;

        public vdSelections Selections { get; } = new vdSelections();
    }
}

namespace MiviTro.Professional.Constants
{
    /// <summary>The job for which a figure is filtered.</summary>
    public enum VdConstFilterFig
    {
        Draw = 0,
        Select = 1,
        Osnap = 2
    }
}

namespace MiviTro.Geometry
{
    /// <summary>Object snap modes (flags); Base and BasePoint are the two that the ActiveX model swaps.</summary>
    [Flags]
    public enum OsnapMode
    {
        NONE = 0,
        Base = 1,
        BasePoint = 2
    }
}

namespace MiviTro.Professional.dUtilities { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.ImageObjects { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.ICtranslators { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.Delegates { internal static class NamespaceMarker { } }

namespace MiviTro.Professional.Components
{
    /// <summary>A component that holds a document for a control.</summary>
    public partial class vdDocumentComponent : Component
    {
        public vdDocumentComponent(IContainer container)
        {
            container.Add(this);
        }

        public vdDocument Document { get; } = new vdDocument();
    }
}

namespace MiviTro.Professional.DragDrop
{
    public static partial class DropTarget
    {
        /// <summary>The effect a drop on the layout has: a copy when the data are files, none otherwise.</summary>
        public static DragDropEffects GetDefualtEffect(DragEventArgs drgevent, vdLayout layout)
        {
            return drgevent.Data != null && drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }
    }
}

namespace MiviTro.Professional.Actions
{
    using MiviTro.Professional.vdFigures;

    /// <summary>The default action of a layout (or of a viewport in it): it waits for the user's input.</summary>
    public partial class ActionManager : BaseAction
    {
        public ActionManager(vdLayout layout, vdViewport viewport)
        {
            Layout = layout;
            Viewport = viewport;
        }

        public vdLayout Layout { get; private set; }
        public vdViewport Viewport { get; private set; }
    }
}

namespace MiviTro.Professional.vdObjects
{
    using System.Drawing;
    using MiviTro.Render;

    public partial class vdFileProperties
    {
        [Flags]
        public enum ImportDWGFlagsEnum
        {
            None = 0,
            ImportPaperSpaceLayouts = 1,
            UseExternalOpenMiviTro6Conversion = 2
        }
    }

    public partial class vdGlobalRenderProperties
    {
        /// <summary>Whether the cross-hair cursor is drawn in the drawing area.</summary>
        public bool ShowCursor { get; set; } = true;
    }

    public partial class vdProgressMeter
    {
        /// <summary>True when no task runs.</summary>
        public bool IsEmpty
        {
            get { return Task == null; }
        }
    }

    public partial class vdDocument
    {
        private vdDocument mTopMostDocument;

        /// <summary>The document that holds this one (itself unless it is an external reference).</summary>
        public vdDocument TopMostDocumet
        {
            get { return mTopMostDocument ?? this; }
            set { mTopMostDocument = value; }
        }

        public bool EnableAutoGripOn { get; set; } = true;
        public int ImageSaveSize { get; set; } = 600;

        /// <summary>The layout the actions run on: the active layout.</summary>
        public vdLayout ActionLayout
        {
            get { return ActiveLayOut; }
        }

        /// <summary>Makes the document an empty new drawing with its default tables.</summary>
        public void New()
        {
            ClearAll();
            EnsureDefaults();
        }

        /// <summary>Reads the engine's own format from the stream. The stand-in has no format of its own: false.</summary>
        public bool LoadFromMemory(Stream stream, bool openNonGraphic)
        {
            return false;
        }

        /// <summary>The stand-in runs no actions on window messages: the message is kept as the last one seen.</summary>
        public void WndProc(MiviTro.WinMessages.MessageManager.MSG msg)
        {
            LastMessage = msg;
        }

        public MiviTro.WinMessages.MessageManager.MSG LastMessage { get; private set; }
    }
}

namespace MiviTro.Professional.vdPrimaries
{
    using System.Drawing;
    using MiviTro.Render;

    /// <summary>The layout's share of the control's window events. The stand-in draws nothing and runs no actions:
    /// each event is kept as the last one the layout got.</summary>
    public partial class vdLayout
    {
        public string LastEvent { get; private set; }

        private void Got(string name) { LastEvent = name; }

        public void Paint(object sender, PaintEventArgs e) { Got("Paint"); }
        public void Resize(object sender) { Got("Resize"); }
        public void OnIdle(object sender) { Got("OnIdle"); }
        public void Invalidated(object sender, Rectangle rect) { Got("Invalidated"); }
        public void HandleDestroyed(object sender, EventArgs e) { Got("HandleDestroyed"); }
        public void DragDrop(object sender, DragEventArgs e) { Got("DragDrop"); }
        public void DragEnter(object sender, DragEventArgs e) { Got("DragEnter"); }
        public void DragLeave(object sender, EventArgs e) { Got("DragLeave"); }
        public void DragOver(object sender, DragEventArgs e) { Got("DragOver"); }
        public void GotFocus(object sender, EventArgs e) { Got("GotFocus"); }
        public void LostFocus(object sender, EventArgs e) { Got("LostFocus"); }
        public void KeyDown(object sender, KeyEventArgs e) { Got("KeyDown"); }
        public void KeyPress(object sender, KeyPressEventArgs e) { Got("KeyPress"); }
        public void KeyUp(object sender, KeyEventArgs e) { Got("KeyUp"); }
        public void MouseClick(object sender, MouseEventArgs e) { Got("MouseClick"); }
        public void MouseDoubleClick(object sender, MouseEventArgs e) { Got("MouseDoubleClick"); }
        public void MouseDown(object sender, MouseEventArgs e) { Got("MouseDown"); }
        public void MouseUp(object sender, MouseEventArgs e) { Got("MouseUp"); }
        public void MouseMove(object sender, MouseEventArgs e) { Got("MouseMove"); }
        public void MouseEnter(object sender, EventArgs e) { Got("MouseEnter"); }
        public void MouseLeave(object sender, EventArgs e) { Got("MouseLeave"); }
        public void MouseWheel(object sender, MouseEventArgs e) { Got("MouseWheel"); }
        public void MouseHover(object sender, EventArgs e) { Got("MouseHover"); }
    }
}

namespace MiviTro.Professional.vdFigures
{
    public partial class vdViewport
    {
        /// <summary>The layout the viewport stands in: the one that was given to it.</summary>
        public vdLayout Owner { get; set; }

        public vdLayout OwnerLayout()
        {
            return Owner;
        }
    }
}

namespace MiviTro.Professional.vdCollections
{
    using System.Drawing;
    using MiviTro.Render;

    public partial class vdSelection
    {
        public vdDocument Document { get; private set; }

        public void SetUnRegisterDocument(vdDocument document)
        {
            Document = document;
        }

        /// <summary>Adds the figures among the entities.</summary>
        public void AddRange(vdEntities entities, AddItemCheck check)
        {
            foreach (object item in entities)
            {
                vdFigure figure = item as vdFigure;
                if (figure != null) AddItem(figure, false, check);
            }
        }

        /// <summary>The box around the figures' sample points, as the entities give it.</summary>
        public Box GetBoundingBox()
        {
            vdEntities entities = new vdEntities();
            entities.AddRange(this);
            return entities.GetBoundingBox(true, true);
        }

        /// <summary>The stand-in draws nothing: the area is filled with the background colour.</summary>
        public void RenderToGraphics(Graphics graphics, object layer, Color background, vdRender render, Size size, Box bound)
        {
            using (SolidBrush brush = new SolidBrush(background))
            {
                graphics.FillRectangle(brush, 0, 0, size.Width, size.Height);
            }
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class gPoint
    {
        public static gPoint operator *(gPoint point, double factor)
        {
            return new gPoint(point.x * factor, point.y * factor, point.z * factor);
        }
    }

    public partial class Box
    {
        /// <summary>The box of the eight corners transformed by the matrix.</summary>
        public void TransformBy(Matrix matrix)
        {
            if (IsEmpty) return;
            gPoint min = Min, max = Max;
            Empty();
            foreach (double x in new[] { min.x, max.x })
                foreach (double y in new[] { min.y, max.y })
                    foreach (double z in new[] { min.z, max.z })
                    {
                        gPoint p = new gPoint(x, y, z);
                        matrix.TransformPt(p, p);
                        AddPoint(p);
                    }
        }
    }

    public partial class ByteArray
    {
        public byte[] ToByteArray()
        {
            return ToArray();
        }
    }
}

namespace MiviTro.Render
{
    public partial class vdRender
    {
        public VdConstPerspectiveMod PerspectiveMod { get; set; } = VdConstPerspectiveMod.PerspectOFF;
        public double PerspectiveViewWidth { get; set; }
        public double PerspectiveViewHeight { get; set; }
        public virtual bool IsWire2d { get; set; } = true;
        public Matrix CurrentMatrix { get; set; } = new Matrix();
    }

    public partial class ImageBind
    {
        /// <summary>A device-independent bitmap (header and pixels) as the bytes of a BMP file.</summary>
        public static byte[] DibBytesToImageBytes(byte[] dib)
        {
            if (dib == null || dib.Length < 40) return null;
            int headerSize = BitConverter.ToInt32(dib, 0);
            short bitCount = BitConverter.ToInt16(dib, 14);
            int colors = BitConverter.ToInt32(dib, 32);
            if (colors == 0 && bitCount <= 8) colors = 1 << bitCount;
            int offset = 14 + headerSize + colors * 4;
            byte[] file = new byte[14 + dib.Length];
            file[0] = (byte)'B';
            file[1] = (byte)'M';
            BitConverter.GetBytes(file.Length).CopyTo(file, 2);
            BitConverter.GetBytes(offset).CopyTo(file, 10);
            dib.CopyTo(file, 14);
            return file;
        }
    }
}

namespace MiviTro.Render.GDIDraw
{
    /// <summary>Device contexts for metafiles: on Windows from gdi32; elsewhere none (zero), and Metafile uses the screen.</summary>
    public static partial class GDI
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "CreateDC")]
        private static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDCNative(IntPtr hdc);

        public static IntPtr IntCreateDC(string driver, string device, string output, IntPtr initData)
        {
            if (MiviTro.WinMessages.Kernel32.IsMonoVM) return IntPtr.Zero;
            return CreateDC(driver, device, output, initData);
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            if (hdc == IntPtr.Zero) return false;
            return DeleteDCNative(hdc);
        }
    }
}

namespace MiviTro.WinMessages
{
    public static partial class Kernel32
    {
        /// <summary>True when the program runs on Mono.</summary>
        public static bool IsMonoVM
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }
    }
}

namespace MiviTro.Professional.Utilities
{
    public static partial class vdGlobals
    {
        public static string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }
    }
}
