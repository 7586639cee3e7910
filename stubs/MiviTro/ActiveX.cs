// Stands in for the MiviTro CAD engine: the types and members that 013 (the ActiveX object model, the cvd*
// wrappers) calls. A plain stand-in: each object holds what it is given and hands it back; nothing is drawn,
// measured or computed for display; interactive input and dialogs are not there (they report no input).
using System;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>Base of the engine objects: the document an object belongs to.</summary>
    public partial class vdBaseObject
    {
        private vdDocument mDocument;

    }

    public partial class vdObject : vdBaseObject
    {
        public bool Deleted { get; set; }
    }

    public partial class vdHandle
    {

    }

    public partial class vdPrimary
    {
        public object Owner { get; set; }

        public void Update() { }

        /// <summary>A member-wise copy tied to <paramref name="document"/> (collections are shared).</summary>
        public vdPrimary Clone(vdDocument document)
        {
            vdPrimary copy = (vdPrimary)MemberwiseClone();
            copy.SetUnRegisterDocument(document);
            return copy;
        }
    }


    public partial class vdColor : vdBaseObject
    {



        /// <summary>Reads "(r,g,b)" or a colour name.</summary>
        public void FromString(string value)
        {
            string[] parts = value.Trim('(', ')', ' ').Split(',');
            if (parts.Length == 3)
                FromRGB(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]));
            else
                FromSystemColor(Color.FromName(value));
        }

        /// <summary>The colour as a Windows COLORREF (0x00BBGGRR).</summary>
        public static int RGBFromSystem(Color color) { return color.R | color.G << 8 | color.B << 16; }

        public void CopyFrom(vdColor color)
        {
            ColorFlag = color.ColorFlag;
            ByColorIndex = color.ByColorIndex;
            ColorIndex = color.ColorIndex;
            AlphaBlending = color.AlphaBlending;
            Red = color.Red;
            Green = color.Green;
            Blue = color.Blue;
        }

        public object Clone()
        {
            vdColor color = new vdColor();
            color.CopyFrom(this);
            color.Palette = Palette;
            return color;
        }
    }

    public partial class vdPalette
    {
        public vdDocument Document { get; set; }

        /// <summary>The stand-in has no default colour table: the palette is left empty.</summary>
        public void SetDefault() { Clear(); }
    }

    public partial class vdHatchProperties
    {
    }

    public partial class vdXProperty
    {

    }

    public partial class vdSectionClip
    {
    }

    public partial class vdPrint
    {
    }

    public partial class vdFilterObject
    {
        public StringArray Types { get; set; } = new StringArray();
        public StringArray Layers { get; set; } = new StringArray();
        public StringArray Labels { get; set; } = new StringArray();
        public StringArray LayOuts { get; set; } = new StringArray();
        public StringArray TextStyles { get; set; } = new StringArray();
        public StringArray DimStyles { get; set; } = new StringArray();
        public StringArray Blocks { get; set; } = new StringArray();
        public StringArray PenColors { get; set; } = new StringArray();
        public StringArray PenStyles { get; set; } = new StringArray();
        public StringArray XProperties { get; set; } = new StringArray();
        public bool NestedObjects { get; set; }
        public short Visible { get; set; }
    }

    public partial class vdFileProperties
    {
    }

    public class vdTableDependeciesArgs : EventArgs
    {
        public enum TableTypes
        {
            vdLayer,
            vdTextstyle,
            vdDimstyle,
            vdBlock
        }

        public vdTableDependeciesArgs(vdPrimary table, TableTypes tableType)
        {
            TableType = tableType;
        }

        public TableTypes TableType { get; private set; }
        public List<vdLayer> Layers { get; } = new List<vdLayer>();
        public List<vdTextstyle> TextStyles { get; } = new List<vdTextstyle>();
        public List<vdDimstyle> DimStyles { get; } = new List<vdDimstyle>();
        public List<vdBlock> Blocks { get; } = new List<vdBlock>();
    }

    /// <summary>Walks every object of a document and keeps those the filter event accepts.</summary>
    public class ObjectWalker
    {
        public delegate void FilterObjectEventHandler(object sender, vdBaseObject obj, ref bool accept);

        private readonly vdDocument mDocument;

        public object mEventContextObject;

        public ObjectWalker(vdDocument document)
        {
            mDocument = document;
        }

        public event FilterObjectEventHandler FilterObject;

        public MiviTro.Generics.vdArray<vdBaseObject> FilterObjects()
        {
            var result = new MiviTro.Generics.vdArray<vdBaseObject>();
            var objects = new List<vdBaseObject>();
            foreach (vdLayout layout in mDocument.LayOuts)
                objects.AddRange(layout.Entities);
            foreach (vdBlock block in mDocument.Blocks)
                objects.AddRange(block.Entities);
            objects.AddRange(mDocument.Model.Entities);
            foreach (vdBaseObject obj in objects)
            {
                bool accept = true;
                if (FilterObject != null)
                    FilterObject(this, obj, ref accept);
                if (accept)
                    result.Add(obj);
            }
            return result;
        }
    }

    /// <summary>The undo history: the stand-in records nothing, it only keeps the enable stack.</summary>
    public partial class vdUndoHistory
    {
        public void StoreUndoGroup(bool begin) { }

        public void Clear() { }
    }

    public class vdValueStack<T> where T : struct
    {
        private readonly Stack<T> mValues = new Stack<T>();
        private readonly Func<T> mGet;
        private readonly Action<T> mSet;

        public vdValueStack(Func<T> get, Action<T> set)
        {
            mGet = get;
            mSet = set;
        }

        public void Push(T value)
        {
            mValues.Push(mGet());
            mSet(value);
        }

        public void Pop()
        {
            if (mValues.Count > 0)
                mSet(mValues.Pop());
        }
    }

    /// <summary>The classes of custom (proxy) figures a document was told about.</summary>
    public class vdProxyClasses : List<object>
    {
        public void Add(int version, string name, string dll, string type, string progId)
        {
            Add((object)(name + "#" + dll + "#" + type + "#" + progId));
        }
    }

    /// <summary>Interactive input from the user: the stand-in has no view to take input from, so every request reports no input.</summary>
    public partial class vdActionUtility
    {
        public object getUserPoint() { return null; }
        public object getUserRefPoint(gPoint reference) { return null; }
        public object getUserRect(gPoint reference) { return null; }
        public object getUserAngle(gPoint reference) { return null; }
        public object getUserDist(gPoint reference) { return null; }

        public MiviTro.Actions.StatusCode getUserPointDCS(out gPoint point)
        {
            point = null;
            return MiviTro.Actions.StatusCode.Cancel;
        }

        public MiviTro.Actions.StatusCode getUserEntity(out vdFigure entity, out gPoint point)
        {
            entity = null;
            point = null;
            return MiviTro.Actions.StatusCode.Cancel;
        }

        public MiviTro.Actions.StatusCode getUserInt(out int value)
        {
            value = 0;
            return MiviTro.Actions.StatusCode.Cancel;
        }

        public MiviTro.Actions.StatusCode getUserDouble(out double value)
        {
            value = 0;
            return MiviTro.Actions.StatusCode.Cancel;
        }

        public MiviTro.Actions.StatusCode getUserStartWindowSelection(gPoint point, out vdSelection selection)
        {
            selection = null;
            return MiviTro.Actions.StatusCode.Cancel;
        }
    }

    public class vdMeterProgress
    {
        public bool Running { get; private set; }
        public double Percent { get; private set; }

        public void start(string message) { Running = true; }
        public void stop() { Running = false; }
        public void SetProgressBarPercent(double percent) { Percent = percent; }
    }

    public partial class vdDocument
    {



        [Flags]
        public enum LockLayerMethodEnum
        {
            Default = 0, DoNotFreezeLocked = 1, DoNotLockFrozen = 2, LockReference = 4, FreezeReference = 8, LockOffMode = 16,
            FreezeOffMode = 32, UnlockSelAble = 64, DONTLOCKPLOTS = 128, EnableGetObjects = 256, lmDocNoSelect = 512, lmDocSnap = 1024,
            lmDocOffNoFade = 2048, lmDocFade = 4096, lmDocOff = 8192, All = 16383, EnableAll = 16383
        }

        public vdValueStack<LockLayerMethodEnum> LockLayerMethodStack { get; private set; }
        public MiviTro.Serialize.ObjectActivator Activator { get; } = new MiviTro.Serialize.ObjectActivator();
        public MiviTro.Professional.ActionUtilities.vdCommandAction CommandAction { get; private set; }

        public const string ClipboardVDMLFormat = "VDML";
        public const string ClipboardVDMLBytesFormat = "VDMLBytes";

        private vdLayout mActiveLayOut;

        partial void OnCreated();

        partial void OnCreated()
        {
            Model.SetUnRegisterDocument(this);
            Model.Name = "Model";
            LockLayerMethodStack = new vdValueStack<LockLayerMethodEnum>(() => LockLayerMethod, v => LockLayerMethod = v);
            foreach (IvdDocumentCollection collection in new IvdDocumentCollection[] { Layers, TextStyles, DimStyles, LineTypes, Blocks, LayOuts, Selections, Images, HatchPatterns, Lights, Model.Entities })
                collection.Document = this;
            Palette.Document = this;
            CommandAction = new MiviTro.Professional.ActionUtilities.vdCommandAction(this);
        }

        public vdDocument Document { get { return this; } }
        public bool IsModified { get; set; }

        public LockLayerMethodEnum LockLayerMethod { get; set; }
        public vdProxyClasses ProxyClasses { get; } = new vdProxyClasses();


        public Matrix World2ViewMatrix { get { return ActiveLayOut.World2ViewMatrix; } set { ActiveLayOut.World2ViewMatrix = value; } }
        public Matrix View2WorldMatrix { get { return ActiveLayOut.World2ViewMatrix.GetInvertion(); } }
        public Matrix User2WorldMatrix { get { return ActiveLayOut.User2WorldMatrix; } }
        public Matrix World2PixelMatrix { get { return ActiveLayOut.World2ViewMatrix; } }

        public string FileName { get; set; } = "";
        public string SupportPath { get; set; } = "";
        public bool PolarTrack { get; set; }
        public double PolarTrackAngle { get; set; }
        public bool MirrorText { get; set; }
        public bool GripBlock { get; set; }
        public bool GripSnap { get; set; }
        public bool KeepAttributeHeight { get; set; }
        public OsnapMode osnapMode { get; set; }
        public gPoint LastPoint { get; set; } = new gPoint();
        public short ActiveLineWeight { get; set; } = -1;
        public vdHatchProperties ActiveHatchProperties { get; set; } = new vdHatchProperties();
        public VdConstHorJust ActiveTextHorJustify { get; set; }
        public VdConstVerJust ActiveTextVerJustify { get; set; }
        public bool ExtendedDeletedCheck { get; set; }
        public System.Windows.Forms.Keys OsnapDialogKey { get; set; }
        public bool EnableAutoFocus { get; set; }
        public bool DisableXrefToolTips { get; set; }
        public bool DisableShowPrinterPaper { get; set; }
        public bool EnableFullCircleArc { get; set; }
        public bool DisableZoomOnResize { get; set; }


        /// <summary>The stand-in reads no drawing file: it reports the error and keeps the document as it is.</summary>
        public bool Open(string fileName)
        {
            RaiseGenericError("Open", "The engine stand-in reads no drawing files: " + fileName);
            return false;
        }

        /// <summary>The stand-in writes no drawing file: it reports the error.</summary>
        public bool SaveAs(string fileName)
        {
            RaiseGenericError("SaveAs", "The engine stand-in writes no drawing files: " + fileName);
            return false;
        }

        public bool ExportToFile(string fileName) { return SaveAs(fileName); }

        public void ExportDistributionFiles(ref StringArray files, string folder, string extension, string version, bool overwrite)
        {
            RaiseGenericError("ExportDistributionFiles", "The engine stand-in writes no drawing files.");
        }

        public System.IO.MemoryStream ToStream() { return ToStream(false); }

        /// <summary>The stand-in has no file format of its own: a document goes to memory as no bytes.</summary>
        public System.IO.MemoryStream ToStream(bool compressed)
        {
            RaiseGenericError("ToStream", "The engine stand-in has no file format.");
            return null;
        }

        public bool LoadFromMemory(System.IO.MemoryStream stream) { return LoadFromMemory(stream, false); }

        public bool LoadFromMemory(System.IO.MemoryStream stream, bool compressed)
        {
            RaiseGenericError("LoadFromMemory", "The engine stand-in has no file format.");
            return false;
        }

        public bool IsvalidOpenFormat(string fileName) { return false; }

        public static vdFileProperties GetFileProperties(string fileName) { return null; }


        public void GarbageCollector() { }

        /// <summary>Removes the tables no object refers to; the stand-in keeps no references, so it removes nothing.</summary>
        public int Purge() { return 0; }

        public void GetUnUsedTables(vdTableDependeciesArgs args) { }

        public void ActionAdd(object action) { }


        public vdFigure GetGripFromPoint(gPoint point, ref int index) { return null; }

        public vdEntities Select3d(Point point, int pickSize) { return new vdEntities(); }


        public string GetEnvironmentVariable(string variable) { return Environment.GetEnvironmentVariable(variable); }

        public Image GetImageFromFile(string fileName)
        {
            string path;
            return FindFile(fileName, out path) ? Image.FromFile(path) : null;
        }

        /// <summary>No dialogs in the stand-in: no file is chosen.</summary>
        public object GetOpenFileNameDlg(short defExt, string fileName, short multiSelect) { return null; }

        public string GetSaveFileNameDlg(string fileName, out string version)
        {
            version = "";
            return null;
        }

        public StringArray GetBigSHXFonts() { return new StringArray(); }
    }
}
