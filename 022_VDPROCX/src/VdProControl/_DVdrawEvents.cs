/*
 * Defines the event contract that a COM client sees when it hosts the drawing control, along with
 * a set of managed delegate types that match it. The interface is exposed as a late-bound
 * IDispatch source. Clients therefore reach each event by its DispId rather than by vtable slot,
 * and the interface Guid plus the DispId numbers are what keep an existing client bound. When a
 * member has ref parameters, a handler can write a value back, such as a nonzero Cancel or a
 * replaced string, and the raising side can read it once the call returns. The delegates are
 * hidden from COM and repeat the parameter lists of most interface members as managed handler
 * types.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.TextUtilities;
using MiviTro.Actions;
using System.ComponentModel;
using MiviTro.Professional.Actions;
using MiviTro.Professional.vdObjects;

namespace VdProControl
{
    /// <summary>
    /// Event interface for DVdrawEvents
    /// </summary>
    [Guid("2EFE4A0A-62BA-4D43-B74B-EA7BE9481C4E")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface _DVdrawEvents
    {
        /// <summary>
        /// Cancel is passed by reference so that a handler can set it before AddEntity returns.
        /// Every member below with a ref short Cancel follows the same pattern, using short as the
        /// flag type that crosses COM.
        /// </summary>
        [DispId(22)]
        void AddEntity(VDrawI5.vdPrimary entity, ref short  Cancel);
        /// <summary>
        /// The DispId values are not in sequence and run from single digits into the thousands.
        /// Each one is the fixed dispatch number a late-bound client uses, so renumbering an event
        /// breaks handlers already bound to the old number.
        /// </summary>
        [DispId(3410)]
        void AfterAddEntity(VDrawI5.vdPrimary entity);
        [DispId(18)]
        void AfterModify(VDrawI5.vdPrimary Figure,string  ModificationType);
        [DispId(3008)]
        void AfterOpenDocument ();
        /// <summary>
        /// newValue and exValue are marshaled by reference as VARIANTs through
        /// UnmanagedType.Struct. A handler can replace either value and can also set Cancel.
        /// AfterModify above receives only the figure and the modification type string.
        /// </summary>
        [DispId(19)]
        void BeforeModify(VDrawI5.vdPrimary Figure,string  ModificationType, [MarshalAs(UnmanagedType.Struct)] ref object newValue, [MarshalAs(UnmanagedType.Struct)] ref object exValue, ref short  Cancel);
        [DispId(3007)]
        void BeforeOpenDocument ();
        /// <summary>
        /// NewString is a BSTR passed by reference, so a handler can return text alongside the
        /// stype and x, y, z values, which arrive by value.
        /// </summary>
        [DispId(15)]
        void ChangeCoord(short  stype,double  x,double  y,double  z,[MarshalAs(UnmanagedType.BStr)] ref string  NewString);
        [DispId(4019)]
        void CommandActionDraw(VDrawI5.vdRender Render,string  actionType,VDrawI5.vdxyz referencePoint,VDrawI5.vdxyz currentPoint,ref short  Cancel);
        [DispId(1)]
        void CoordMouseMove(double  Xpos,double  Ypos);
        [DispId(3005)]
        void CreateControl ();
        /// <summary>
        /// dimText comes in by reference together with the Length value, so a handler can overwrite
        /// it and the new string is marshaled back as a BSTR.
        /// </summary>
        [DispId(12)]
        void DefaultDimTxt(double  Length,[MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string  dimText);
        /// <summary>
        /// Draw, DrawAfter, DrawAfterEntity, DrawBackground, DrawGripsEx, DrawOsnap, DrawOverAll
        /// and EntityDraw all receive the render object. Of these, DrawAfter and DrawAfterEntity
        /// have no Cancel, so their handlers cannot signal anything back.
        /// </summary>
        [DispId(4)]
        void Draw(VDrawI5.vdRender Render,ref short  Cancel);
        [DispId(7)]
        void DrawAfter(VDrawI5.vdRender Render);
        [DispId(6)]
        void DrawAfterEntity(VDrawI5.vdRender Render,VDrawI5.vdFigure VdEntityObject);
        [DispId(13)]
        void DrawBackground(VDrawI5.vdRender Render,ref short  Cancel);
        [DispId(4049)]
        void DrawGripsEx(VDrawI5.vdFigure VdEntityObject,VDrawI5.vdRender Render,ref short  Cancel);
        [DispId(5097)]
        void DrawOsnap(VDrawI5.vdRender Render,VDrawI5.VdConstOsnap OsnapType,ref short  Cancel);
        [DispId(5050)]
        void DrawOverAll(VDrawI5.vdRender Render,ref short  Cancel);
        [DispId(5)]
        void EntityDraw(VDrawI5.vdRender Render,VDrawI5.vdFigure VdEntityObject,ref short  Cancel);
        [DispId(23)]
        void EraseEntity(VDrawI5.vdPrimary entity,ref short  Cancel);
        [DispId(17)]
        void FilterFigure(short  JobId,VDrawI5.vdFigure Figure,ref short  Cancel);
        /// <summary>
        /// All three coordinates are ref doubles, so a handler can move the point in place and the
        /// adjusted x, y and z go back to the caller.
        /// </summary>
        [DispId(3672)]
        void FilterPoint(ref double  x,ref double  y,ref double  z);
        /// <summary>
        /// Grips is an object reference passed by value, so a handler can only work on the list it
        /// was handed and cannot substitute a different one.
        /// </summary>
        [DispId(4057)]
        void GetGripPoints(VDrawI5.vdFigure VdEntityObject, VDrawI5.vdxyzlist Grips, ref short  Cancel);
        /// <summary>
        /// The filter string is passed by reference as a BSTR, and GetSaveFileFilterFormat below
        /// does the same, so a handler can replace the text the caller receives.
        /// </summary>
        [DispId(5054)]
        void GetOpenFileFilterFormat([MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
        /// <summary>
        /// drawingName and password are both ref BSTRs, so a handler can return a password and can
        /// also change the drawing name, with Cancel as a third answer.
        /// </summary>
        [DispId(5065)]
        void GetPassword([MarshalAs(UnmanagedType.BStr)] ref string drawingName,[MarshalAs(UnmanagedType.BStr)] ref string password,ref short  Cancel);
        [DispId(5058)]
        void GetSaveFileFilterFormat([MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
        /// <summary>
        /// The answer here is a ref bool rather than a short, so it crosses COM as a VARIANT_BOOL.
        /// </summary>
        [DispId(5055)]
        void IsValidOpenFormat([MarshalAs(UnmanagedType.BStr)] ref string FileExtension, ref bool bvalid);
        /// <summary>
        /// JobStart, JobEnd, JobError and JobPrompt identify a job by its name. Of these, only
        /// JobStart has a Cancel, and only JobPrompt hands back text, through promptText.
        /// </summary>
        [DispId(9)]
        void JobEnd(string  JobName);
        [DispId(10)]
        void JobError(string  JobName);
        [DispId(11)]
        void JobPrompt(ref string  promptText);
        [DispId(8)]
        void JobStart(string  JobName,ref short  Cancel);
        [DispId(3)]
        void LeftMouseButtonDown(double  Xpos,double  Ypos);
        /// <summary>
        /// Flags, Delta and the position arrive by value, so the ref Cancel is the only thing a
        /// handler can return.
        /// </summary>
        [DispId(16)]
        void MouseWheel(short  Flags,short  Delta,double  Xpos,double  Ypos,ref short  Cancel);
        /// <summary>
        /// Indexes arrives as a VARIANT by reference and may be replaced by the handler. The
        /// offsets dx, dy and dz are passed by value.
        /// </summary>
        [DispId(4048)]
        void MoveGripPointsAtEx(VDrawI5.vdFigure VdEntityObject,[MarshalAs(UnmanagedType.Struct)] ref object Indexes,double  dx,double  dy,double  dz,ref short  Cancel);
        /// <summary>
        /// IsOpen, DocumentObject and FileName are passed by value, and the handler reports its
        /// result through the ref bool success.
        /// </summary>
        [DispId(5052)]
        void  NeedFileConvert(bool IsOpen,VDrawI5.vdDocument DocumentObject,string  FileName, ref bool success);
        /// <summary>
        /// Both FileName and retvalue are by reference, so a handler can change the file name and
        /// also return a value in retvalue.
        /// </summary>
        [DispId(20)]
        void NoFileFind([MarshalAs(UnmanagedType.BStr)]  ref string FileName,ref short  retvalue);
        [DispId(21)]
        void OpenURL([MarshalAs(UnmanagedType.BStr)] ref string  URLname,ref short  Cancel);
        [DispId(3009)]
        void ProgressBarPercent(short  percent,ref short  Cancel);
        [DispId(4047)]
        void ScreenPaint ();
        /// <summary>
        /// dx and dy are ref doubles, so a handler can change the scroll amounts as well as setting
        /// Cancel.
        /// </summary>
        [DispId(24)]
        void ScrollView(ref double  dx,ref double  dy,ref short  Cancel);
        /// <summary>
        /// cx and cy are shorts, so the window size reaches handlers only within -32768 to 32767.
        /// </summary>
        [DispId(14)]
        void SizeWindow(short  cx,short  cy,ref short  Cancel);
        [DispId(4089)]
        void Timer(int  timerid,ref short  Cancel);
        /// <summary>
        /// The drag events share a data object, and all except VDDragLeaveEx also take a position
        /// and Cancel. VDDragEnterEx and VDDragOverEx take DropEffect by reference so a handler can
        /// change it, while VDDragDropEx receives it by value.
        /// </summary>
        [DispId(4045)]
        void VDDragDropEx(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
        [DispId(4043)]
        void VDDragEnterEx(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,ref VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
        [DispId(4046)]
        void VDDragLeaveEx(VDrawI5.vdDataObject DataObject);
        [DispId(4044)]
        void VDDragOverEx(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,ref VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
        //IxreNia
        [DispId(6610)]
        void PropertyValueChanged(string propertyName, [MarshalAs(UnmanagedType.Struct)]ref object OldValue);
        /// <summary>
        /// This group carries plain keyboard and mouse input, with Shift as a short state value.
        /// KeyDown, KeyPress and KeyUp take the key by reference, so a handler can alter it before
        /// the call returns.
        /// </summary>
        [DispId(6601)]
        void DblClick();
        [DispId(6602)]
        void KeyDown(ref short KeyCode, short Shift);
        [DispId(6603)]
        void KeyPress(ref short KeyAscii);
        [DispId(6604)]
        void KeyUp(ref short KeyCode, short Shift);
        /// <summary>
        /// The mouse events pass x and y as doubles and have no Cancel, so a handler can only
        /// observe them.
        /// </summary>
        [DispId(6605)]
        void MouseDown(short Button, short Shift, double x, double y);
        [DispId(6606)]
        void MouseMove(short Button, short Shift, double x, double y);
        [DispId(6607)]
        void MouseUp(short Button, short Shift, double x, double y);

        //VdCommandLine
        [DispId(3000)]
        void JobMouseDown(string JobName, short Button, short Shift, double x, double y, ref short cancel);
        /// <summary>
        /// Unlike KeyDown above, JobKeyDown and JobKeyPress pass the key by value. The only value a
        /// handler returns is cancel.
        /// </summary>
        [DispId(3001)]
        void JobKeyDown(string JobName, short KeyCode, short Shift, ref short  cancel);
        [DispId(3002)]
        void JobKeyPress(string  JobName, short KeyAscii, ref short  cancel);
        [DispId(3003)]
        void JobLoop(string  JobName, ref short  cancel);
        /// <summary>
        /// cmdid is an int passed by value, so nothing flows back to the caller from this event.
        /// </summary>
        [DispId(5068)]
        void CommandId(int cmdid);
        /// <summary>
        /// isDefaultImplemented is passed by value and success by reference, so the handler reports
        /// its result through success.
        /// </summary>
        [DispId(6121)]
        void CommandLineExecute(string commandname, bool isDefaultImplemented, ref bool success);
        /// <summary>
        /// This member and FilterReadOnlyProperty name a property by component type name and
        /// property name as strings, and return the verdict in a ref bool.
        /// </summary>
        [DispId(6123)]
        void FilterVisibilityProperty(string ComponentTypeName, string PropertyName, ref bool isvisible);
        [DispId(6124)]
        void FilterReadOnlyProperty(string ComponentTypeName, string PropertyName, ref bool isreadonly);
        /// <summary>
        /// The old and new selections each come as a pair of type name and property name. Here
        /// cancel is a bool rather than the short used by the older events.
        /// </summary>
        [DispId(6125)]
        void SelectedGridItemChanged(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel);
        /// <summary>
        /// newObject is marshaled as an IDispatch pointer, so the object passed across must expose
        /// IDispatch.
        /// </summary>
        [DispId(6126)]
        void SelectedObjectChange([MarshalAs(UnmanagedType.IDispatch)]object newObject, ref bool cancel);

        //VdAction
        [DispId(6210)]
        void ActionMouseDown(string JobName, short Button, short Shift, double x, double y, ref short  cancel);
        /// <summary>
        /// ActionMouseDown, ActionKeyDown and ActionKeyPress repeat the parameter lists of
        /// JobMouseDown, JobKeyDown and JobKeyPress under their own DispIds.
        /// </summary>
        [DispId(6211)]
        void ActionKeyDown(string JobName, short KeyCode, short Shift, ref short  cancel);
        [DispId(6212)]
        void ActionKeyPress(string  JobName, short KeyAscii, ref short  cancel);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM type export. Their parameter types and
    /// order are kept in step with the matching interface member so the two signatures agree.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVdrawEvents_AddEntityEventHandler(VDrawI5.vdPrimary entity, ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_AfterAddEntityEventHandler(VDrawI5.vdPrimary entity);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_AfterModifyEventHandler(VDrawI5.vdPrimary Figure,string ModificationType);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_AfterOpenDocumentEventHandler();
    /// <summary>
    /// The MarshalAs attributes are repeated on the delegate parameters so that the delegate
    /// matches the interface member exactly, including the VARIANT by reference marshaling.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVdrawEvents_BeforeModifyEventHandler(VDrawI5.vdPrimary Figure,string ModificationType, [MarshalAs(UnmanagedType.Struct)] ref object newValue, [MarshalAs(UnmanagedType.Struct)] ref object exValue, ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_BeforeOpenDocumentEventHandler();
    [ComVisible(false)]
    public delegate void _DVdrawEvents_ChangeCoordEventHandler(short stype,double x,double y,double z,[MarshalAs(UnmanagedType.BStr)] ref string NewString);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_CommandActionDrawEventHandler(VDrawI5.vdRender Render,string actionType, VDrawI5.vdxyz referencePoint, VDrawI5.vdxyz currentPoint, ref short Cancel);
    /// <summary>
    /// The delegates are ordered by name rather than by interface order, which is why CommandId and
    /// CommandLineExecute appear here even though their interface members are near the end.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVdrawEvents_CommandIdEventHandler(int  cmdid);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_CommandLineExecuteEventHandler(string  commandname,bool  isDefaultImplemented, ref bool  success);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_CoordMouseMoveEventHandler(double  Xpos,double  Ypos);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_CreateControlEventHandler();
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DblClickEventHandler();
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DefaultDimTxtEventHandler(double Length,[MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string dimText);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawAfterEntityEventHandler(VDrawI5.vdRender Render,VDrawI5.vdFigure VdEntityObject);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawAfterEventHandler(VDrawI5.vdRender Render);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawBackgroundEventHandler(VDrawI5.vdRender Render,ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawEventHandler(VDrawI5.vdRender Render,ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawGripsExEventHandler(VDrawI5.vdFigure VdEntityObject,VDrawI5.vdRender Render,ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawOsnapEventHandler(VDrawI5.vdRender Render,VDrawI5.VdConstOsnap OsnapType,ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_DrawOverAllEventHandler(VDrawI5.vdRender Render,ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_EntityDrawEventHandler(VDrawI5.vdRender Render,VDrawI5.vdFigure VdEntityObject, ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_EraseEntityEventHandler(VDrawI5.vdPrimary entity, ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_FilterFigureEventHandler(short  JobID,VDrawI5.vdFigure Figure,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_FilterPointEventHandler(ref double  x,ref double  y,ref double  z);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_GetGripPointsEventHandler(VDrawI5.vdFigure VdEntityObject, VDrawI5.vdxyzlist Grips, ref short Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_GetOpenFileFilterFormatEventHandler([MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_GetPasswordEventHandler([MarshalAs(UnmanagedType.BStr)] ref string drawingName,[MarshalAs(UnmanagedType.BStr)] ref  string password,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_GetSaveFileFilterFormatEventHandler([MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_IsValidOpenFormatEventHandler([MarshalAs(UnmanagedType.BStr)] ref string FileExtension,ref bool bvalid);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobEndEventHandler(string  JobName);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobErrorEventHandler(string  JobName);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobKeyDownEventHandler(string  JobName,short  KeyCode,short  Shift,ref short  cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobKeyPressEventHandler(string  JobName,short  KeyAscii,ref short  cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobLoopEventHandler(string JobName, ref short cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobMouseDownEventHandler(string  JobName,short  Button,short  Shift,double  x,double  y,ref short  cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobPromptEventHandler(ref string  promptText);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_JobStartEventHandler(string  JobName,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_KeyDownEventHandler(ref short KeyCode,short Shift);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_KeyPressEventHandler(ref short KeyAscii);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_KeyUpEventHandler(ref short KeyCode,short Shift);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_LeftMouseButtonDownEventHandler(double  Xpos,double  Ypos);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_MouseDownEventHandler(short Button,short Shift,double x,double y);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_MouseMoveEventHandler(short Button,short Shift,double x,double y);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_MouseUpEventHandler(short Button,short Shift,double x,double y);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_MouseWheelEventHandler(short  Flags,short  Delta,double  Xpos,double  Ypos, ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_MoveGripPointsAtExEventHandler(VDrawI5.vdFigure VdEntityObject,[MarshalAs(UnmanagedType.Struct)] ref object Indexes,double  dx,double  dy,double  dz,ref short  Cancel);
    /// <summary>
    /// The document parameter is named Document here but DocumentObject on the interface. Its type
    /// and position still line up.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVdrawEvents_NeedFileConvertEventHandler( bool IsOpen, VDrawI5.vdDocument Document, string  FileName, ref bool success);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_NoFileFindEventHandler([MarshalAs(UnmanagedType.BStr)] ref string FileName,ref short  retvalue);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_OpenURLEventHandler([MarshalAs(UnmanagedType.BStr)] ref string URLname,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_ProgressBarPercentEventHandler(short percent,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_ScreenPaintEventHandler();
    [ComVisible(false)]
    public delegate void _DVdrawEvents_ScrollViewEventHandler(ref double  dx,ref double  dy,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_SizeWindowEventHandler(short  cx,short  cy,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_TimerEventHandler(int  timerid,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_VDDragDropExEventHandler(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_VDDragEnterExEventHandler(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,ref VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_VDDragLeaveExEventHandler(VDrawI5.vdDataObject DataObject);
    [ComVisible(false)]
    public delegate void _DVdrawEvents_VDDragOverExEventHandler(VDrawI5.vdDataObject DataObject,double  Xpos,double  Ypos,double  ZPos,ref VDrawI5.VdDropEffect DropEffect,ref short  Cancel);
}
