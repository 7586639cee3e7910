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
using MiviTro.Professional.Actions;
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

namespace MiviTro.Professional.Actions
{
    /// <summary>The document's command action: it hands prompts to the document's OnPrompt handlers.</summary>
    public partial class vdCommandAction
    {
        private readonly vdDocument mDocument;

        public vdCommandAction(vdDocument document)
        {
            mDocument = document;
        }

        public void Prompt(string prompt)
        {
            mDocument.RaiseOnPrompt(ref prompt);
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
        public struct MSG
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

        private vdCommandAction mCommandAction;

        /// <summary>The control that shows the document, when one does.</summary>
        public Control ActionControl { get; set; }

        public vdCommandAction CommandAction
        {
            get { return mCommandAction ?? (mCommandAction = new vdCommandAction(this)); }
        }

        internal void RaiseOnPrompt(ref string prompt)
        {
            if (OnPrompt != null) OnPrompt(this, ref prompt);
        }

        /// <summary>Ends the action: it is taken off the active layout and the ActionFinish handlers get it.</summary>
        public void FinishAction(BaseAction action)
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
            Object = 1,
            RemoveInVisibleEntities = 2
        }

        public vdSelection() { }

        public vdSelection(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>Adds the figure; with a check, not when the selection already holds it.</summary>
        public bool AddItem(vdFigure item, bool checkIsVisible, AddItemCheck check)
        {
            if (check != AddItemCheck.Nochecking && Contains(item)) return false;
            Add(item);
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
