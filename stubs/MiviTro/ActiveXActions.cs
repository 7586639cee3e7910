// Stands in for the MiviTro CAD engine: actions, commands, dialogs and the object activator that 013 (the
// ActiveX object model) calls. The stand-in has no view and no user: actions end cancelled at once, dialogs
// choose nothing, and the command actions record each command with its arguments (as the AutoCAD stand-in
// records the commands sent to it) instead of running it interactively.
using System;
using System.Collections.Generic;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Actions
{

    /// <summary>An interactive action: with no view to take input from, it finishes cancelled.</summary>
    public partial class BaseAction
    {
        public gPoint ReferencePoint { get; set; }
        public StatusCode Status { get; protected set; } = StatusCode.Cancel;

        public StatusCode WaitToFinish() { return Status; }
    }

    public partial class ActionGetRectFromPointDCS : BaseAction
    {
    }

    /// <summary>The render an action draws with.</summary>
    public partial class ActionWrapperRender : vdRender
    {
    }
}

namespace MiviTro.Professional.CommandActions
{
    public partial class ActionArc : BaseAction
    {
        public ActionArc(gPoint center, double radius, double startAngle, vdLayout layout)
        {
            ReferencePoint = center;
        }
    }

    public partial class ActionArcClockWise : BaseAction
    {
        public ActionArcClockWise(gPoint center, double radius, double startAngle, vdLayout layout)
        {
            ReferencePoint = center;
        }
    }

    public partial class ActionCircle : BaseAction
    {
        public ActionCircle(gPoint center, vdLayout layout)
        {
            ReferencePoint = center;
        }
    }
}

namespace MiviTro.Generics
{
    public partial class vdArray<T> : List<T>
    {
    }
}

namespace MiviTro.Professional.Exceptions
{
    public partial class vdGeneralException : Exception
    {
        public vdGeneralException(string message) : base(message) { }
    }
}

namespace MiviTro.Professional.Dialogs
{
    /// <summary>The engine's dialogs: the stand-in shows none and reports that nothing was chosen.</summary>
    public partial class VdrawDialogs
    {
        public VdrawDialogs(vdDocument document, object owner) { }

        public vdColor GetColorDlg(vdColor color) { return null; }
        public vdColor GetColorDlg(vdColor color, bool showByBlockLayer) { return null; }
        public vdLineType GetLineTypeDlg(vdLineType lineType, bool addLayerLineTypes) { return null; }
        public vdHatchPattern GetHatchPatternDlg(vdHatchPattern pattern) { return null; }
        public T GetLineWeightDlg<T>(T lineWeight) { return lineWeight; }
        public void GetOsnapDialog() { }
        public bool XrefDialog() { return false; }
        public void LayerControl() { }
    }
}

namespace MiviTro.Serialize
{

    public static partial class Activator
    {
    }

    /// <summary>A document's activator: makes engine objects by type name, among the engine's own types and the ones added.</summary>
    public partial class ObjectActivator
    {
        private readonly List<Type> mTypes = new List<Type>();

        public void AddType(Type type) { mTypes.Add(type); }

        public object CreateInstanceFromType(Type type) { return System.Activator.CreateInstance(type); }

        public object CreateInstance(string typeName)
        {
            Type type = mTypes.Find(t => string.Equals(t.Name, typeName, StringComparison.OrdinalIgnoreCase));
            if (type == null)
                foreach (Type t in typeof(vdDocument).Assembly.GetTypes())
                    if (string.Equals(t.Name, typeName, StringComparison.OrdinalIgnoreCase) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                        type = t;
            return type == null ? null : System.Activator.CreateInstance(type);
        }
    }
}

namespace MiviTro.Professional.ActionUtilities
{
    /// <summary>The engine's commands. The stand-in runs none: it records each command with the arguments it was
    /// given in <see cref="Commands"/> and reports it taken.</summary>
    public partial class vdCommandAction
    {
        public vdCommandAction(vdDocument document)
        {
            Document = document;
        }

        public vdDocument Document { get; private set; }
        public List<KeyValuePair<string, object[]>> Commands { get; } = new List<KeyValuePair<string, object[]>>();
        public int OpenLoops { get; private set; }

        private bool Record(string command, object[] args)
        {
            Commands.Add(new KeyValuePair<string, object[]>(command, args));
            return true;
        }

        public void Cancel() { Record("Cancel", new object[0]); }
        public void Cancel1() { Record("Cancel1", new object[0]); }
        public void Pan() { Record("Pan", new object[0]); }
        public void Redo() { Record("Redo", new object[0]); }
        public void RegenAll() { Record("RegenAll", new object[0]); }
        public void LayerControl() { Record("LayerControl", new object[0]); }
        public void AddAttribute() { Record("AddAttribute", new object[0]); }
        public void bHatch() { Record("bHatch", new object[0]); }
        public void EditAttrib(object entity) { Record("EditAttrib", new[] { entity }); }
        public void InitUserGetString(params object[] args) { Record("InitUserGetString", args); }
        public void Zoom(params object[] args) { Record("Zoom", args); }
        public int DoDragDrop(params object[] args) { Record("DoDragDrop", args); return 0; }
        public bool Undo(string option) { return Record("Undo", new object[] { option }); }
        public bool UCS(params object[] args) { return Record("UCS", args); }
        public bool UCSWorld() { return Record("UCSWorld", new object[0]); }
        public bool View3D(object args) { return Record("View3D", new[] { args }); }
        public bool LookAt(params object[] args) { return Record("LookAt", args); }
        public bool Cmd3DMesh(params object[] args) { return Record("Cmd3DMesh", args); }
        public bool Cmd3dFace(params object[] args) { return Record("Cmd3dFace", args); }
        public bool CmdArc(params object[] args) { return Record("CmdArc", args); }
        public bool CmdArrayPolar(params object[] args) { return Record("CmdArrayPolar", args); }
        public bool CmdArrayRectangular(params object[] args) { return Record("CmdArrayRectangular", args); }
        public bool CmdBox3d(params object[] args) { return Record("CmdBox3d", args); }
        public bool CmdBreak(params object[] args) { return Record("CmdBreak", args); }
        public bool CmdCircle(params object[] args) { return Record("CmdCircle", args); }
        public bool CmdClipCopy(params object[] args) { return Record("CmdClipCopy", args); }
        public bool CmdClipCut(params object[] args) { return Record("CmdClipCut", args); }
        public bool CmdClipPaste(params object[] args) { return Record("CmdClipPaste", args); }
        public bool CmdCone(params object[] args) { return Record("CmdCone", args); }
        public bool CmdCopy(params object[] args) { return Record("CmdCopy", args); }
        public bool CmdDim(params object[] args) { return Record("CmdDim", args); }
        public bool CmdDimStyleDialog() { return Record("CmdDimStyleDialog", new object[0]); }
        public bool CmdEllipse(params object[] args) { return Record("CmdEllipse", args); }
        public bool CmdErase(params object[] args) { return Record("CmdErase", args); }
        public bool CmdExplode(params object[] args) { return Record("CmdExplode", args); }
        public bool CmdExtend(params object[] args) { return Record("CmdExtend", args); }
        public bool CmdFillet(params object[] args) { return Record("CmdFillet", args); }
        public bool CmdImage(params object[] args) { return Record("CmdImage", args); }
        public bool CmdInsert(params object[] args) { return Record("CmdInsert", args); }
        public bool CmdInsertBlockDialog() { return Record("CmdInsertBlockDialog", new object[0]); }
        public bool CmdLine(params object[] args) { return Record("CmdLine", args); }
        public bool CmdMakeBlock(params object[] args) { return Record("CmdMakeBlock", args); }
        public bool CmdMirror(params object[] args) { return Record("CmdMirror", args); }
        public bool CmdMove(params object[] args) { return Record("CmdMove", args); }
        public bool CmdOffset(params object[] args) { return Record("CmdOffset", args); }
        public bool CmdPlineToMesh(params object[] args) { return Record("CmdPlineToMesh", args); }
        public bool CmdPoint(params object[] args) { return Record("CmdPoint", args); }
        public bool CmdPointStyleDlg() { return Record("CmdPointStyleDlg", new object[0]); }
        public bool CmdPolyLine(params object[] args) { return Record("CmdPolyLine", args); }
        public bool CmdPrintDialog(params object[] args) { return Record("CmdPrintDialog", args); }
        public bool CmdRect(params object[] args) { return Record("CmdRect", args); }
        public bool CmdRotate(params object[] args) { return Record("CmdRotate", args); }
        public bool CmdRotate3d(params object[] args) { return Record("CmdRotate3d", args); }
        public bool CmdScale(params object[] args) { return Record("CmdScale", args); }
        public bool CmdSelect(params object[] args) { return Record("CmdSelect", args); }
        public bool CmdSphere(params object[] args) { return Record("CmdSphere", args); }
        public bool CmdStretch(params object[] args) { return Record("CmdStretch", args); }
        public bool CmdText(params object[] args) { return Record("CmdText", args); }
        public bool CmdTextStyle(params object[] args) { return Record("CmdTextStyle", args); }
        public bool CmdTrim(params object[] args) { return Record("CmdTrim", args); }
        public bool CmdWriteBlock(params object[] args) { return Record("CmdWriteBlock", args); }
        public bool CmdXref(params object[] args) { return Record("CmdXref", args); }
    }
}

namespace MiviTro.Professional.Serialize
{
    public partial class vdfReader
    {
    }
}
