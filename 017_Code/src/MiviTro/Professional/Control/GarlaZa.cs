namespace MiviTro.Professional.Control
{
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MiviTro.Geometry;
    using MiviTro.Render;
    using MiviTro.Actions;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.Components;
    using MiviTro.WinMessages;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.Actions;
    using MiviTro.Professional.Resources;
    using MiviTro.Professional.DragDrop;
    using MiviTro.Professional.Utilities;
    using MiviTro.Serialize;
    using MiviTro.Professional.Delegates;
    using System.Security.Permissions;
    /// <summary>
    /// The control is for viewing DWG, DXF, VDF, and VDML formats.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(MiviTro.Professional.Resources.toolboximage), "MiviTroBaseControl")]
    [LicenseProvider( typeof(MyLicFileLicenseProvider))]
    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
    [UIPermission(SecurityAction.Assert, Window = UIPermissionWindow.AllWindows)]
    [UIPermission(SecurityAction.Assert, Clipboard = UIPermissionClipboard.AllClipboard)]
    public sealed partial class MiviTroBaseControl : UserControl
    {
        #region Internal fields
        /// <summary>
        /// Progress callback handed to the DWF, VDF and VDP converters; OnPercent2 treats each
        /// value as a percent from 0 to 100.
        /// </summary>
        private delegate void PercentMeter2(Int16 val);
        /// <summary>
        /// Has a handler only while one of those conversions runs: it is subscribed just before the
        /// call and removed right after.
        /// </summary>
        private event PercentMeter2 Percent2;
        /// <summary>
        /// Last cursor passed to SetCustomMousePointer. Null selects the embedded resource cursor
        /// on the next call, and OnMouseEnter makes that call.
        /// </summary>
        private Cursor mCustomMousePointer = null;
        /// <summary>
        /// True once the resource cursor is applied, so repeated null calls, such as the one on
        /// every mouse enter, skip reloading the cursor resource.
        /// </summary>
        private bool mCustomMousePointerIsNull = false;
        /// <summary>
        /// Obtained in the constructor and released in Dispose.
        /// </summary>
        private System.ComponentModel.License license = null;

        /// <summary>
        /// Null before OnLoad and after Dispose; the input overrides check it before touching
        /// ActiveLayOut.
        /// </summary>
        private vdDocument mDocument = null;
        /// <summary>
        /// When true, DXF open and save skip the talveRia reader and writer and go through vdxFcnv
        /// instead.
        /// </summary>
        private bool mDisableFenberelDxf = false;
        /// <summary>
        /// Static, so a value set through EnableAutoGripOn on any instance is what documents
        /// attached later to every instance receive.
        /// </summary>
        private static bool mEnableAutoGripOn = true;
        /// <summary>
        /// Set once ControlCreated has been raised by either WndProc or OnCreateControl.
        /// </summary>
        private bool IsCreateFire = false;
        #endregion

        #region GarlaZa events
        /// <summary>
        /// Event raise when the control is createded but not fully initialized. i.e in this soon the control can be use as usual.
        /// </summary>
        public event ControlCreatedEventHandler ControlCreated;
        /// <summary>
        /// Event raise when a vdDocument is created and initialized and not fully initialized yet. 
        /// You may set initial values in acts or subToMethods in Properties OR modify your custom global event registrations.
        /// </summary>
        public event InitializeDocumentEventHandler InitializeDocument;
        /// <summary>
        /// Event raise when a vdDocument is about to be unInitialized. You may unset your custom global event registrations at this place only.
        /// </summary>
        public event UnInitializeDocumentEventHandler UnInitializeDocument;
        /// <summary>
        /// Event raise when the vdDocument wants to preform password encryption. You may provide your own password.
        /// </summary>
        public event GetPassWordEventHandler GetPassWord;
        /// <summary>
        /// Event raise when the vdDocument wants to preform save to a format that does not fit inside the vdDocument save method.
        /// It should be used to preformed save for formats only read from vdDocument as *.png, *.bmp; 
        /// or format like *.gif, if you have used ,other free libs, to decode/encode this format.
        /// </summary>
        public event SaveUnknownFileNameEventHandler SaveUnknownFileName;
        /// <summary>
        /// Event raise when the vdDocument wants to perform open.
        /// If it fits standard format, it will perform open accordingly, else the event is raise and provide the open by other library external to vdFramework
        /// </summary>
        public event LoadUnknownFileNameEventHandler LoadUnknownFileName;
        /// <summary>
        /// Event raises if the vdDocument wants to pass a prompt message, so that you may print in your status bar/line etc.
        /// </summary>
        public event PromptEventHandler Prompt;
        /// <summary>
        /// Event raises when a save file dialog is open in vdDocument, so that you may give a friend format returned with a file filter that fits your open/save with file dialog.
        /// </summary>
        public event GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat;
        /// <summary>
        /// Event Handler raises when a open file dialog is open in vdDocument, so that you may give a friend format returned with a file filter that fits your open/save with file dialog.
        /// </summary>
        public event GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat;
        /// <summary>
        /// Event Handler raises when in open file dialog is moving and waits for a preview image, so that you may produce a preview image when a valid format is found
        /// </summary>
        public event GetFileImagePreviewEventHandler GetFileImagePreview;
        /// <summary>
        /// Event Handler raises when in open file dialog is moving and waits knowing which file formats supported from you.
        /// You may support any friend format as well or override supported by setting success value to true;
        /// </summary>
        public event IsValidOpenFormatEventHandler IsValidOpenFormat;
        /// <summary>
        /// Event Handler raises when a vdActions is started, or inside this raises when an acts want to perform a draw.
        /// You may perform your own draw giving cancel=true.
        /// </summary>
        public event ActionDrawEventHandler ActionDraw;
        /// <summary>
        /// Event Handler raises inside in acts loop. Before any draw and after any input received..
        /// </summary>
        public event ActionJobLoopEventHandler ActionJobLoop;
        /// <summary>
        /// Event Handler raises inside in acts loop. Before any draw and after any input received..
        /// </summary>
        public event ActionJobLoopExEventHandler ActionJobLoopEx;

        /// <summary>
        /// Event raises when "visible" property of the active layout scroll bars (<see cref="vdDocument.ScrollBars"/>) change
        /// </summary>
        public  event ScrollEventHandler vdScroll;
        /// <summary>
        /// Event Handler raises when the Drawing Control is about be resized.
        /// </summary>
        public event ResizeControlWindowEventHandler ResizeControlWindow;
        /// <summary>
        /// Event Handler raises when Osnap Draw is about to preform.
        /// </summary>
        public event ActionDrawOsnapEventHandler ActionDrawOsnap;
        /// <summary>
        /// Event Handler raises when a file used eg in lisp, but not found. You may open a file open dialog, and set this file name to resume.
        /// </summary>
        public event NoFileFindEventHandler NoFileFind;
        /// <summary>
        /// Event Handler raises when a web like request from a document is performed, so that you may perform own web supported action.
        /// </summary>
        public event OpenUrlEventHandler OpenUrl;
        /// <summary>
        /// Event Handler raises when a new empty document after a clear all, new, or after unInitialized.
        /// </summary>
        public event AfterNewDocumentEventHandler AfterNewDocument;

        /// <summary>
        /// Event Handler Called when the viewer draw Gizmos or grips to given acts graphic device.
        /// </summary>
        public event FigureDrawGripsEventHandler FigureDrawGrips;
        /// <summary>
        /// Event Handler Called when the viewer draw Background on this moment to provided in this method render.
        /// This will clear "endless",or "per layout", background property in this document; whenever returned.
        /// </summary>
        public event DrawBackgroundEventHandler DrawBackground;
        /// <summary>
        /// Event Handler Called when current drawing draws on this moment to provided in this method render. You may use this to draw at afore the drawing in case you don't want to use GlobalRenderProperties, RegenStyle, or BkgroundStyle.
        /// This will clear "endless", in this document; whenever returned.
        /// </summary>
        public event DrawOverAllEventHandler DrawOverAll;
        /// <summary>
        /// Event Handler Called when the viewer has been drawn and after viewport borders and frames are. so that you may draw after all current drawing.
        /// You may perform your drawing with this function in order of graphic back to font.
        /// </summary>
        public event DrawAfterEventHandler DrawAfter;
        /// <summary>
        /// Event Handler Called when the viewer draws on this moment to provided in this method render.
        /// This will clear "endless", "per layout" and "per viewport" background property in this document; whenever returned.
        /// </summary>
        public event DrawEventHandler Draw;
        /// <summary>
        /// Event Handler ( Delegate ) Called inside methods of vdFigure for the figure to be informed. This is a way to filter before method is preformed in acts.
        /// </summary>
        public event FilterFigureEventHandler FilterFigure;
        /// <summary>
        /// Event Handler Called inside method of MoveGripPointsAt() by the connector vdFigure provide the strech point indexes.
        /// This is a way to modify the original acts since vdFigure instance do not have access to vdView instance.
        /// </summary>
        public event MoveGripPointsAtEventHandler MoveGripPointsAt;
        /// <summary>
        /// Event Handler Called inside method of GetGripPoints()  provide the grips points.
        /// This is a way to ,inside an acts, modify the original grip points list, or simply to obtain a sum of the grip points.
        /// </summary>
        public event GetGripPointsEventHandler GetGripPoints;
        /// <summary>
        /// Event Handler Called inside method of Erase() by the eraces vdFigure, so that you may make a logic.
        /// This is a way to abort the acts you have to perfrom not erace the figure.
        /// </summary>
        public event EraseObjectEventHandler EraseObject;
        /// <summary>
        /// Event Handler Called inside method of DrawAfter() by the drawn vdFigure.
        /// This is a way to perfrom after the drawn figure draw, since the vdFigure.DrawAfter() is empty method by acts, so that you may make custom gizmos.
        /// </summary>
        public event DrawAfterFigureEventHandler DrawAfterFigure;
        /// <summary>
        /// Event Handler Called inside method of Draw() by the drawn vdFigure at document level so you may draw first, uses this event handler.
        /// The pass managment provideds by the event itself. and the vdFigure is part of current layout is included.
        /// </summary>
        public event DrawFigureEventHandler DrawFigure;
        /// <summary>
        /// Event Handler Called before a document is changed... where "parameters" only has the "parameterName" ie. when executing a Redo or Undo
        /// </summary>
        public event BeforeOpenDocumentEventHandler BeforeOpenDocument;
        /// <summary>
        /// Event Handler Called before a document is modified... where "parameters" contains the modificationData
        /// </summary>
        public event BeforeModifyObjectEventHandler BeforeModifyObject;
        /// <summary>
        /// Event Handler Called after a document is changed.
        /// </summary>
        public event AfterOpenDocumentEventHandler AfterOpenDocument;
        /// <summary>
        /// Event Handler Called after a document is modified... where "parameters" contains the propertyName which modified
        /// </summary>
        public event AfterModifyObjectEventHandler AfterModifyObject;

        /// <summary>
        /// Event Handler Called after adding an vdFigure or a vdSelection in the document or a layout..
        /// </summary>
        public event AfterAddItemEventHandler AfterAddItem;
        /// <summary>
        /// Event Handler Called before adding an vdFigure or a vdSelection in the document or a layout. This is soon mostly in LoadLayout() or document.Open().
        /// This is a way to call vdFigure.Save() so that it will filter only what you want. That is, how it was thought in vdFramework design.
        /// </summary>
        public event AddItemEventHandler AddItem;
        /// <summary>
        /// Event Handler Called in a number of preformed jobs In vdFramework and has a job description and percent..
        /// </summary>
        public event ProgressEventHandler Progress;
        /// <summary>
        /// Event Handler Raises when a new acts is about to be initialized and you may returned an new instance of acts. If action non zero the code does not assign a new instance
        /// </summary>
        public event InitBaseActionEventHandler InitBaseAction;

        /// <summary>
        /// The vd-prefixed events mirror the base control events. Where a Raise helper's result is
        /// tested, true keeps the active layout from handling that input.
        /// </summary>
        public event WindowProcEventHandler WindowProc;
        public event HandleDestroyedEventHandler vdHandleDestroyed;
        public event PaintEventHandler vdPaint ;
        public event InvalidatedEventHandler vdInvalidated;
        public event DragDropEventHandler vdDragDrop;
        public event DragEnterEventHandler vdDragEnter;
        public event DragLeaveEventHandler vdDragLeave;
        public event DragOverEventHandler vdDragOver;
        public event GotFocusEventHandler vdGotFocus;
        public event LostFocusEventHandler vdLostFocus;
        public event KeyDownEventHandler vdKeyDown ;
        public event KeyPressEventHandler vdKeyPress ;
        public event KeyUpEventHandler vdKeyUp;
        public event MouseClickEventHandler vdMouseClick ;
        public event MouseDoubleClickEventHandler vdMouseDoubleClick ;
        public event MouseDownEventHandler vdMouseDown ;
        public event MouseEnterEventHandler vdMouseEnter;
        public event MouseLeaveEventHandler vdMouseLeave ;
        public event MouseMoveEventHandler vdMouseMove ;

        /// <summary>
        /// Raised only after the layout has processed a move, and only while the layout has active
        /// actions.
        /// </summary>
        public event MouseMoveAfterEventHandler MouseMoveAfter ;
        
        public event MouseUpEventHandler vdMouseUp;
        public event MouseWheelEventHandler vdMouseWheel ;

        public event MouseHoverEventHandler vdMouseHover;
        public event ResizeEventHandler vdResize;
        public event DoubleClickEventHandler vdDoubleClick ;

        /// <summary>
        /// Event raises when a new vdSelection is about to be added.
        /// The event sourec is  the vdDocument.
        /// </summary>
        public event SelectionsAddItemEventHandler SelectionsAddItem ;
        /// <summary>
        /// Event raises when a new vdSelection is about to be removed.
        /// The event sourec is  the vdDocument.
        /// </summary>
        public event SelectionsRemoveItemEventHandler SelectionsRemoveItem ;
        /// <summary>
        /// Event raises when all vdSelection items is about to be removed.
        /// </summary>
        public event SelectionsRemoveAllItemsEventHandler SelectionsRemoveAllItems ;
        /// <summary>
        /// A MiviTro Kernel dll raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// You may do any action at this point but the event is raised at the end of activating layout.
        /// </summary>
        public event ActionLayoutActivatedEventHandler ActionLayoutActivated;
        /// <summary>
        /// A MiviTro Kernel dll raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// You may do any action at this point without any limitation.
        /// </summary>
        public event GripSelectionModifiedEventHandler GripSelectionModified;
        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="BaseAction"/>.
        /// You may either modify the argument pt parameter or stop the event to do any junk.
        /// Check the parameter arg CanceljobLoop in the event arguments. (This is a bool).
        /// </summary>
        public event FilterActionPointEventHandler FilterActionPoint ;
        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// You may either modify the argument newText parameter.
        /// </summary>
        public event GetDimensionTextEventHandler GetDimensionText ;
        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// </summary>
        public event ActionErrorEventHandler ActionError ;
        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// </summary>
        public event ActionEndEventHandler ActionEnd ;
        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// Check the parameter "cancel" in the event arguments. (This is a bool).
        /// </summary>
        public event ActionStartEventHandler ActionStart ;
        /// <summary>
        /// The <see cref="vdDocument"/> initializes an instance of windows timer that interval property is about five thousanths of a second. This event raises from this be elapsed.
        /// </summary>
        public event TimerEventHandler OnTimer;

        /// <summary>
        /// An Action raises this event for extension purpose.
        /// The event Source is a <see cref="vdDocument"/>.
        /// </summary>
        public event MiviTro.Professional.vdObjects.vdDocument.ActionMouseMoveEventHandler OnActionMouseMove ;
        #endregion

        /// <summary>
        /// Initiates an new instance of <see cref="MiviTroBaseControl"/> class.
        /// </summary>
        public MiviTroBaseControl()
        {
            // A static switch: this turns the cross-thread check off for every control in the
            // process, not only for this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            // Runs before InitializeComponent. LicenseManager.Validate throws when no valid
            // license is granted, so construction stops before any child component exists.
            license = LicenseManager.Validate(typeof(MiviTroBaseControl), this);
            InitializeComponent();
            //Environment Initialization for serialization based on Constructors
            MiviTro.Actions.Dump.StartUp=true;
            MiviTro.Generics.Dump.StartUp=true;
            MiviTro.Geometry.Dump.StartUp=true;
            OpenVDF.Dump.StartUp = true;
            MiviTro.Render.Dump.StartUp=true;
            RenderFormats.Dump.StartUp=true;
            MiviTro.Serialize.Dump.StartUp=true;
            talveRia.Dump.StartUp=true;
            vdxFcnv.Dump.StartUp=true;
            MiviTro.WinMessages.Dump.StartUp=true;

        }
       #region Overrides
        /// <summary>
        /// Raises the <see cref="Load"/> event. 
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>
        /// This function initialize the active <see cref="vdDocument"/> of a new empty document
        /// </remarks>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Opaque makes WinForms skip the background erase, so OnPaint fills the background
            // itself when no document is attached.
            SetStyle(ControlStyles.Opaque, true);
            // From here on ActiveDocument is non-null until Dispose or SetActiveDocument(null).
            EnsureDocument();
        }
       
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Raised even if WndProc already raised it; IsCreateFire only keeps WndProc from
            // raising it again.
            RaiseControlCreated();
            IsCreateFire = true;
        }
        /// <summary>
        /// Process Widows messages.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Messages can arrive before OnCreateControl, so the first message handled raises
            // ControlCreated if nothing has raised it yet.
            if (!IsCreateFire)
            {
                RaiseControlCreated();
                IsCreateFire = true;
            }
            // The document sees each message before the base control processes it; while no
            // document is attached, only the base handles it.
            if (mDocument != null)mDocument.WndProc(MessageManager.MSG.Create(m.HWnd, m.Msg, m.WParam, m.LParam));
            base.WndProc(ref m);
        }
        private void document_OnTimer(object sender, EventArgs e)
        {
            // OnTimer is raised on every tick, but idle processing on the active layout runs only
            // while the control is visible and has a document.
            RaiseOnTimer();
            if(this.Visible)
                if (mDocument!=null)mDocument.ActiveLayOut.OnIdle(this);
        }
        
       /// <summary>
        /// Raises the HandleDestroyed event. 
       /// </summary>
       /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The layout is told before base.OnHandleDestroyed runs, and vdHandleDestroyed is
            // raised last.
            if (mDocument != null)
                mDocument.ActiveLayOut.HandleDestroyed(this, e);
            base.OnHandleDestroyed(e);
            RaiseHandleDestroyed(e);
        }
        /// <summary>
        /// Raises the Paint event. 
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With a document the layout paints; without one the clip rectangle is filled with
            // BackColor, because the Opaque style disables the background erase.
            if (mDocument != null)
                mDocument.ActiveLayOut.Paint(this, e);
            else
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.BackColor))
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
            // Raised after all drawing, so handlers draw over the painted drawing.
            RaisePaint(e);
        }
        /// <summary>
        /// Raises the Invalidated event. 
        /// </summary>
        /// <param name="e">A System.Windows.Forms.InvalidateEventArgs that contains the event data.</param>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            if (mDocument != null)
                mDocument.ActiveLayOut.Invalidated(this, e.InvalidRect);
            RaiseInvalidated(e);
        }
        /// <summary>
        /// Raises the DragDrop event. 
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // Without a document the drop is ignored. When the vdDragDrop handler returns true,
            // the layout never sees the drop.
            if (mDocument == null) return;
            if (RaiseDragDrop(drgevent))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.DragDrop(this, drgevent);
        }
        /// <summary>
        /// Raises the DragEnter event. 
        /// </summary>
        /// <param name="drgevent">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // The default effect is computed before base.OnDragEnter, so DragEnter subscribers
            // already see it and may change it.
            if (mDocument != null) drgevent.Effect = DropTarget.GetDefualtEffect(drgevent, mDocument.ActiveLayOut);
            base.OnDragEnter(drgevent);
            if (mDocument == null) return;
            if (RaiseDragEnter(drgevent))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.DragEnter(this, drgevent);
        }
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);
            // Holding both the left and right buttons during a drag cancels it.
            if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left && (Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
                qcdevent.Action = DragAction.Cancel;
        }
        /// <summary>
        /// Raises the DragLeave event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            if (mDocument == null) return;
            if (RaiseDragLeave(e))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.DragLeave(this, e);
        }
        /// <summary>
        /// Raises the DragOver event. 
        /// </summary>
        /// <param name="drgevent">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Bit 8 of KeyState is the CTRL key: holding CTRL adds Copy when the source allows it.
            if ((drgevent.AllowedEffect & DragDropEffects.Copy) != 0 && (drgevent.KeyState & 8) == 8)
                drgevent.Effect |= DragDropEffects.Copy;
            if ((drgevent.AllowedEffect & DragDropEffects.Move) != 0 && (drgevent.KeyState & 8) != 8)
            {
                // Without CTRL, Copy is cleared and Move is set. OR then XOR clears Copy whatever
                // its prior state: starting from Copy (1), the steps give 1, then 0, then Move
                // (2).
                drgevent.Effect |= DragDropEffects.Copy;
                drgevent.Effect ^= DragDropEffects.Copy;
                drgevent.Effect |= DragDropEffects.Move;
            }
            base.OnDragOver(drgevent);
            if (mDocument == null) return;
            if (RaiseDragOver(drgevent))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.DragOver(this, drgevent);
        }
        /// <summary>
        /// Raises the GotFocus event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (mDocument == null) return;
            // Focus changes reach the layout first and the application event afterwards, and there
            // is no way to stop the layout.
            mDocument.ActiveLayOut.GotFocus(this, e);
            RaiseGotFocus(e);
        }
        /// <summary>
        /// Raises the LostFocus event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (mDocument == null) return;
            mDocument.ActiveLayOut.LostFocus(this, e);
            RaiseLostFocus(e);
        }
        /// <summary>
        /// Raises the KeyDown event. 
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (mDocument == null) return;
            // Application key handlers run only while the layout has active actions; otherwise the
            // key goes straight to the layout.
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
            {
                if (RaiseKeyDown(e))
                    return;
                // A handler that sets SuppressKeyPress also keeps the key from the layout.
                if (e.SuppressKeyPress) return;
            }
            
            mDocument.ActiveLayOut.KeyDown(this, e);
        }
        /// <summary>
        /// Raises the KeyPress event. 
        /// </summary>
        /// <param name="e">A KeyPressEventArgs that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (mDocument == null) return;
            // Same rule as OnKeyDown, but without the SuppressKeyPress check.
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseKeyPress(e))
                    return;
            mDocument.ActiveLayOut.KeyPress(this, e);
        }
        /// <summary>
        /// Raises the KeyUp event. 
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseKeyUp(e))
                    return;
            mDocument.ActiveLayOut.KeyUp(this, e);
        }
        /// <summary>
        /// Raises the MouseClick event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseClick(e))
                    return;
            mDocument.ActiveLayOut.MouseClick(this, e);
        }
        /// <summary>
        /// Raises the MouseDoubleClick event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (mDocument == null) return;
            // Raised whether or not actions are active, unlike most mouse events; a true result
            // keeps the layout from handling it.
            if (RaiseMouseDoubleClick(e))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.MouseDoubleClick(this, e);
        }
        /// <summary>
        /// Raises the MouseDown event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseDown(e))
                    return;
            mDocument.ActiveLayOut.MouseDown(this, e);
        }
        /// <summary>
        /// Raises the MouseUp event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseUp(e))
                    return;
            mDocument.ActiveLayOut.MouseUp(this, e);
        }
        System.Drawing.Point lastpoint = System.Drawing.Point.Empty;
        /// <summary>
        /// Raises the MouseMove event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A move reporting the same position as the last one is dropped, so neither the layout
            // nor the handlers see repeats.
            if (lastpoint.Equals(e.Location))
                return;
            lastpoint = e.Location;
            base.OnMouseMove(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseMove(e))
                    return;
            mDocument.ActiveLayOut.MouseMove(this, e);
            // Tested after the layout handled the move, so it reflects the state that move left
            // behind.
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                RaiseMouseMoveAfter(e);
        }
        /// <summary>
        /// Raises the MouseEnter event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Cleared on enter, so the first move after re-entering is forwarded even at the point
            // where the cursor left.
            lastpoint = System.Drawing.Point.Empty;
            base.OnMouseEnter(e);
            // Reapplies the custom or resource cursor each time the pointer enters.
            this.SetCustomMousePointer(mCustomMousePointer);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseEnter(e))
                    return;
            mDocument.ActiveLayOut.MouseEnter(this, e);
        }
        /// <summary>
        /// Raises the MouseLeave event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseLeave(e))
                    return;
            mDocument.ActiveLayOut.MouseLeave(this, e);
        }
        /// <summary>
        /// Raises the MouseWheel event. 
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseWheel(e))
                    return;
            mDocument.ActiveLayOut.MouseWheel(this, e);
        }
        /// <summary>
        /// Raises the MouseHover event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (mDocument == null) return;
            if (mDocument.ActiveLayOut.OverAllActiveActions != null)
                if (RaiseMouseHover(e))
                    return;
            mDocument.ActiveLayOut.MouseHover(this, e);
        }
        /// <summary>
        /// Raises the Resize event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (mDocument == null) return;
            // Resize handlers are asked regardless of active actions; returning true keeps the
            // layout from resizing.
            if (RaiseResize(e))
                return;
            if (mDocument != null)
                mDocument.ActiveLayOut.Resize(this);
        }
        /// <summary>
        /// Raises the DoubleClick event. 
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (mDocument == null) return;
            // Unlike the other inputs, a plain double click is only raised and never passed to the
            // layout.
            RaiseDoubleClick(e);
        }

       

        /// <summary>
        /// Processes keyboard commands that are handled by the control itself.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            bool  retValue= base.ProcessCmdKey(ref msg, keyData);
            return retValue;
        }
        /// <summary>
        /// Used in OnKeyDown to notify the message system for messages that must be handled.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            // Arrow keys are claimed as input keys so they reach OnKeyDown instead of moving focus
            // to another control.
            if ((keyData & Keys.Up) == Keys.Up || (keyData & Keys.Down) == Keys.Down || (keyData & Keys.Left) == Keys.Left || (keyData & Keys.Right) == Keys.Right  )
                return true;
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Detaching first removes the handlers this control placed on the document and clears
            // its ActionControl, before the license and components are released.
            if (disposing) SetActiveDocument(null);
            if (disposing && (license != null))
            {
                license.Dispose();
                license = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
                components = null;
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Hiden Base Signatures
        /// <summary>
        /// The background color for the control. This property is overridden and hidden in this control.
        /// </summary>
        [Browsable(false)]
        public override System.Drawing.Color BackColor
        {
            // Browsable(false) only hides these from the property grid; the values still behave as
            // in the base control.
            get{return base.BackColor;}
            set{ base.BackColor = value;}
        }
        /// <summary>
        /// Gets or sets an image to display in the background of the control. This property is overridden and hidden in this control.
        /// </summary>
        [Browsable(false)]
        public override System.Drawing.Image BackgroundImage
        {
            get{return base.BackgroundImage;}
            set{ base.BackgroundImage = value;}
        }
        /// <summary>
        /// Gets or sets the layout of the background image displayed in the control. This property is overridden and hidden in this control.
        /// </summary>
        [Browsable(false)]
        public override System.Windows.Forms.ImageLayout BackgroundImageLayout
        {
            get{return base.BackgroundImageLayout;}
            set{ base.BackgroundImageLayout = value;}
        }
        /// <summary>
        /// The font for the control(it is hidden in this control)
        /// </summary>
        [Browsable(false)]
        public override  System.Drawing.Font Font 
        {
            get{return base.Font;}
            set {base.Font = value; }
        }
        /// <summary>
        /// The foreground color for the control(it is hidden in this control)
        /// </summary>
        [Browsable(false)]
        public override  System.Drawing.Color ForeColor
        {
            get{return base.ForeColor;}
            set { base.ForeColor = value; }
        }

        #endregion

        /// <summary>
        /// The active <see cref="vdDocument"/> of this control.
        /// </summary>
        public vdDocument ActiveDocument
        {
            // Null until OnLoad or EnsureDocument attaches a document, and null again after
            // Dispose.
            get{return mDocument;}
        }
        /// <summary>
        /// For internal use for Lisp method imlementation. the default is false. See Lisp documentations. This internal memeber can be use if you need to save a dwg as dxf. dwg is not 100% supported. 
        /// </summary>
        public bool DisableFenberelDxf
        {
            get { return mDisableFenberelDxf; }
             set { mDisableFenberelDxf=value; }
        }
        /// <summary>
        /// An enable-disable property for auto grips ON Gizmo causes AutoGrip jobs while acts is preforme a job. See. vdSelectOnAction acts with a logic to grip closest grip point while hover. The Actions is not preformed only an activation of the jobs is preformed. The default Value os true. You may set false in your application if needed. 
        /// </summary>
        public bool EnableAutoGripOn
        {
            // With a document attached, that document's own flag is read; otherwise the static
            // default that the next attached document will receive.
            get { return  mDocument != null ? mDocument.EnableAutoGripOn : mEnableAutoGripOn; }
            // The static default is written first, so the value also reaches documents attached
            // later.
            set { mEnableAutoGripOn= value; if (mDocument!=null)mDocument.EnableAutoGripOn=mEnableAutoGripOn; }
        }
        /// <summary>
        /// Get the Custom mouse pointer. By default is null, that means default mouse pointer.
        /// </summary>
        /// <returns></returns>
        public Cursor GetCustomMousePointer()
        {
            return mCustomMousePointer;
        }
        /// <summary>
        /// Set a custom Mouse pointer. Set null to the desired Mouse Pointer to deactivate it and use the default one. 
        /// </summary>
        /// <param name="newCursor">A valid Cursor (*.cur) to be set. Null to deactivate.</param>
        public void SetCustomMousePointer(Cursor newCursor)
        {
            // Null selects the embedded resource cursor and turns on the document's own cursor
            // drawing. The resource is loaded only on the first null call after a custom cursor.
            if (newCursor==null)
            {
                if (!mCustomMousePointerIsNull)
                {
                    if (ActiveDocument != null)ActiveDocument.GlobalRenderProperties.ShowCursor=true;
                    // The resource name must match the embedded cursor's manifest name, or
                    // GetManifestResourceStream returns null instead of a stream.
                    Cursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("GarlaZa.Resources.Null.cur"));
                    mCustomMousePointerIsNull = true;
                }
            }
            else
            {
                // Assigning the same cursor object again is skipped. Document cursor drawing is
                // turned off whenever a different custom cursor is applied.
                if (!object.ReferenceEquals(this.Cursor, newCursor))
                {
                    if (ActiveDocument != null)ActiveDocument.GlobalRenderProperties.ShowCursor=false;
                    this.Cursor = newCursor;
                }
                mCustomMousePointerIsNull = false;
            }
            // Stored even when unchanged, so OnMouseEnter reapplies the latest choice.
            mCustomMousePointer = newCursor;
        }
        /// <summary>
        /// A static function converted a vdf or a vdml stream or a metafile Stream to VDML.
        /// </summary>
        /// <param name="document">a valid vdDocument. </param>
        /// <param name="stream">e drawing stream vdml, vdf dwg etc to load</param>
        /// <param name="fileTypeExtension">  May be ".vdml",".vdcl",".vdf",".dwg",".dxf" </param>
        /// <returns>True if conversion is preformed.</returns>
        public static bool LoadFromStream(vdDocument document,Stream stream,String fileTypeExtension)
        {
            // A null document or stream returns false without touching the document's flags.
            if (document == null || stream == null) return false;
            bool retVal = false;
            //On load flags override
            vdDocument.OpenFlagsEnum nOpenFlags = document.Openflags;
            document.Openflags = vdDocument.OpenFlagsEnum.None | vdDocument.OpenFlagsEnum.OpenNonGraphic | vdDocument.OpenFlagsEnum.OpentTranslateToWires;
            try
            {
                // Matching is by suffix, so both ".dxf" and a full name like "plan.dxf" work. An
                // unknown suffix leaves the result false, and a null extension throws inside the
                // try, which also yields false.
                if (fileTypeExtension.EndsWith(".vdml", StringComparison.CurrentCultureIgnoreCase))
                    retVal = document.LoadFromMemory(stream, false);
                else if (fileTypeExtension.EndsWith(".vdcl", StringComparison.CurrentCultureIgnoreCase))
                    retVal = document.LoadFromMemory(stream, true);
                else if (fileTypeExtension.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase))
                    retVal = talveRia.vdDXFopen.LoadFromStream(document, stream);
                else if (fileTypeExtension.EndsWith(".dwg", StringComparison.CurrentCultureIgnoreCase))
                    retVal = vdxFcnv.ConversionUtilities.LoadFromStream(document, stream);
                else if (fileTypeExtension.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase))
                    retVal = OpenVDF.StreamReader.LoadFromStream(document, stream);
            }
            catch
            {
                retVal = false;
            }
            document.Openflags = nOpenFlags;
            return retVal;
        }
        
        /// <summary>
        /// Reegenerate, and invalidates the active cad drawing layout.
        /// </summary>
        public void Redraw()
        {
            // Both refresh methods do nothing without a document.
            if (ActiveDocument == null) return;
           ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// Regenerate the active cad drawing layout.
        /// </summary>
        public void ReFresh()
        {
            if (ActiveDocument == null) return;
           ActiveDocument.ActiveLayOut.RefreshGraphicsControl(this);
        }
         /// <summary>
        /// Ensures that this higher class wrapper always posseses a  valid <see cref="vdDocument"/> instance. otherwise it creates and intializes a new instance
        /// </summary>
        public  void EnsureDocument()
        {
            // Repeated calls keep the current document.
            if (mDocument != null) return;
            // New() runs before the document is attached, so its own AfterNewDocument notification
            // cannot reach this control through OnAfterNewDocument; the explicit raise below
            // stands in for it.
            vdDocumentComponent.Document.New();
            SetActiveDocument(vdDocumentComponent.Document);
            RaiseAfterNewDocument(this.mDocument);
        }
        /// <summary>
        /// Sets a new <see cref="vdDocument"/>
        /// </summary>
        /// <param name="nDocument">A valid <see cref="vdDocument"/> or null</param>
        /// <remarks>
        /// This function sets a new <see cref="vdDocument"/> and uninitialize or initialize the corresponding internal vdFramework event hanblers.
        /// so ,the document is ready to be used.
        /// </remarks>
        public void SetActiveDocument(vdDocument nDocument)
        {
             // The old document is unhooked while mDocument still points to it, and the new one is
             // hooked only after the field is set, so ActiveDocument returns the matching document
             // in each event. Passing the current document again unhooks and rehooks it, leaving
             // one subscription per event.
             OnUnInitializeDocument(this.mDocument);
             this.mDocument = nDocument;
             OnInitializeDocument(this.mDocument);
        }
        
        private void OnPercent2(Int16 val)
        {
            // Converters report 0 to 100 and the meter takes a fraction, so 50 becomes 0.5. The
            // meter used is the control's active document's, not the converting document's.
            ActiveDocument.MeterProgress.SetProgressBarPercent(val / 100d);
        }
        /// <summary>
        /// Hooks the control's handlers onto a newly attached document, binds it to this control
        /// and then raises InitializeDocument.
        /// </summary>
        private void OnInitializeDocument(vdDocument document)
        {
            // A null document still raises InitializeDocument, with a null argument, so
            // subscribers learn the control has no document.
            if (document == null)
            {
                RaiseInitializeDocument(document);
                return;
            }
            // mDocument already equals document here, because SetActiveDocument assigns before
            // calling this.
            if (mDocument != null)
                mDocument.EnableAutoGripOn = mEnableAutoGripOn;
            // Handlers are removed in OnUnInitializeDocument through newly created delegates;
            // delegates compare equal by target and method, so a new instance removes the old one.
            document.OnPrompt +=new vdDocument.PromptEventHandler(OnPrompt);
            document.OnInitBaseAction  += new vdDocument.InitBaseActionEventHandler(OnInitBaseAction );
            document.OnLoadUnknownFileName += new vdDocument.LoadUnknownFileName(OnLoadUnknownFileName);
            document.OnSaveUnknownFileName += new vdDocument.SaveUnknownFileName(OnSaveUnknownFileName);
            document.OnProgress+=new MiviTro.Professional.Utilities.ProgressEventHandler(OnProgress);
            document.OnProgressStart += new ProgressStartEventHandler(document_OnProgressStart);
            document.OnProgressStop += new ProgressStopEventHandler(document_OnProgressStop);
            document.OnAddItem += new vdDocument.AddItemEventHandler(OnAddItem);
            document.OnAfterAddItem += new vdDocument.AfterAddItemEventHandler(OnAfterAddItem);
            document.OnAfterModifyObject +=new vdDocument.AfterModifyObjectEventHandler(OnAfterModifyObject);
            document.OnAfterOpenDocument +=new vdDocument.AfterOpenDocument(OnAfterOpenDocument);
            document.OnBeforeModifyObject += new vdDocument.BeforeModifyObjectEventHandler( OnBeforeModifyObject);
            document.OnBeforeOpenDocument += new vdDocument.BeforeOpenDocument(OnBeforeOpenDocument);
            document.OnDrawFigure += new vdDocument.FigureDrawEventHandler(OnDrawFigure);
            document.OnDrawAfterFigure += new vdDocument.FigureAfterDrawEventHandler(OnDrawAfterFigure);
            document.OnEraseObject +=new vdDocument.EraseObjectEventHandler( OnEraseObject);
            document.OnGetGripPoints += new vdDocument.GetGripPointsEventHandler(OnGetGripPoints);
            document.OnMoveGripPointsAt += new vdDocument.MoveGripPointsAtEventHandler(OnMoveGripPointsAt);
            document.OnFilterFigure += new vdDocument.FilterFigureEventHandler(OnFilterFigure);
            document.OnDraw += new vdDocument.DrawEventHandler(OnDraw);
            document.OnDrawAfter += new vdDocument.DrawAfterEventHandler(OnDrawAfter);
            document.OnDrawOverAll += new vdDocument.DrawOverAllEventHandler(OnDrawOverAll);
            document.OnDrawBackground +=new vdDocument.DrawBackgroundEventHandler(OnDrawBackground);
            document.OnFigureDrawGrips  +=new vdDocument.FigureDrawGripsEventHandler(OnFigureDrawGrips);
            document.OnAfterNewDocument += new MiviTro.Professional.vdObjects.vdDocument.AfterNewDocument(OnAfterNewDocument);
            document.OnOpenUrl += new vdDocument.OpenUrlEventHandler(OnOpenUrl);
            document.OnNoFileFind += new vdDocument.NoFileFindEventHandler(OnNoFileFind);
            document.OnActionDrawOsnap += new vdDocument.ActionDrawOsnapEventHandler(OnActionDrawOsnap);
            document.OnResizeControlWindow += new vdDocument.ResizeControlWindowEventHandler(OnResizeControlWindow);
            document.OnScroll += new MiviTro.Professional.vdObjects.vdDocument.ScrollEventHandler(OnScroll);
            document.OnActionDraw += new vdDocument.ActionDrawEventHandler(OnActionDraw);
            // The extended job-loop event is routed to OnActionJobLoop, which passes the action to
            // RaiseActionJobLoop cast to BaseAction.
            document.OnActionJobLoopEx += new vdDocument.ActionJobLoopExEventHandler(OnActionJobLoop);
            document.OnIsValidOpenFormat +=new vdDocument.IsValidOpenFormatEventHandler(OnIsValidOpenFormat );
            document.OnGetFileImagePreview += new vdDocument.GetFileImagePreviewEventHandler(OnGetFileImagePreview);
            document.OnGetOpenFileFilterFormat +=new vdDocument.GetOpenFileFilterFormatEventHandler(OnGetOpenFileFilterFormat);
            document.OnGetSaveFileFilterFormat += new vdDocument.GetSaveFileFilterFormatEventHandler(OnGetSaveFileFilterFormat);
            document.Selections.OnAddItem  +=new vdCollections.AddItemEventHandler(Selections_OnAddItem);
            document.Selections.OnRemoveItem  += new vdCollections.RemoveItemEventHandler(Selections_OnRemoveItem);
            document.Selections.OnRemoveAllItems +=new vdCollections.RemoveAllItemsEventHandler(Selections_OnRemoveAllItems);

            document.ActionLayoutActivated +=new vdDocument.ActionLayoutActivatedEventHandler(document_ActionLayoutActivated);
            document.GripSelectionModified +=new vdDocument.GripSelectionModifiedEventHandler(document_GripSelectionModified);
            document.FilterActionPoint +=new MiviTro.Professional.vdObjects.vdDocument.FilterActionPointEventHandler(document_FilterActionPoint);
            document.ActionStart +=new vdDocument.ActionStartEventHandler(document_ActionStart);
            document.ActionEnd +=new vdDocument.ActionEndEventHandler(document_ActionEnd);
            document.ActionError +=new vdDocument.ActionErrorEventHandler(document_ActionError);
            document.GetDimensionText +=new vdDocument.GetDimensionTextEventHandler(document_GetDimensionText);

            document.GetPassWord += new vdDocument.GetPassWordEventHandler(document_GetPassWord);
            document.OnActionMouseMove +=new MiviTro.Professional.vdObjects.vdDocument.ActionMouseMoveEventHandler(document_OnActionMouseMove);
            document.OnTimer +=new EventHandler(document_OnTimer);
            // Set before InitializeDocument is raised, so subscribers see the document already
            // bound to this control.
            document.ActionControl = this;
            RaiseInitializeDocument(document);
        }
        private void document_OnActionMouseMove(object  sender ,MiviTro.Actions.BaseAction action)
        {
            if (OnActionMouseMove != null)
                OnActionMouseMove(sender, action);
        }
        /// <summary>
        /// Mirror of OnInitializeDocument, run on the outgoing document before the field changes.
        /// </summary>
        private void OnUnInitializeDocument(vdDocument document)
        {
            // As on initialize, a null document still raises UnInitializeDocument.
            if (document == null)
            {
                RaiseUnInitializeDocument(document);
                return;
            }
            document.OnTimer -= new EventHandler(document_OnTimer);
            document.OnPrompt -= new vdDocument.PromptEventHandler(OnPrompt);
            document.OnInitBaseAction -= new vdDocument.InitBaseActionEventHandler(OnInitBaseAction);
            document.OnLoadUnknownFileName -= new vdDocument.LoadUnknownFileName(OnLoadUnknownFileName);
            document.OnSaveUnknownFileName -= new vdDocument.SaveUnknownFileName(OnSaveUnknownFileName);
            document.OnProgress -= new MiviTro.Professional.Utilities.ProgressEventHandler(OnProgress);
            document.OnAddItem -= new vdDocument.AddItemEventHandler(OnAddItem);
            document.OnAfterAddItem -= new vdDocument.AfterAddItemEventHandler(OnAfterAddItem);
            document.OnAfterModifyObject -= new vdDocument.AfterModifyObjectEventHandler(OnAfterModifyObject);
            document.OnAfterOpenDocument -= new vdDocument.AfterOpenDocument(OnAfterOpenDocument);
            document.OnBeforeModifyObject -= new vdDocument.BeforeModifyObjectEventHandler(OnBeforeModifyObject);
            document.OnBeforeOpenDocument -= new vdDocument.BeforeOpenDocument(OnBeforeOpenDocument);
            document.OnDrawFigure -= new vdDocument.FigureDrawEventHandler(OnDrawFigure);
            document.OnDrawAfterFigure -= new vdDocument.FigureAfterDrawEventHandler(OnDrawAfterFigure);
            document.OnEraseObject -= new vdDocument.EraseObjectEventHandler(OnEraseObject);
            document.OnGetGripPoints -= new vdDocument.GetGripPointsEventHandler(OnGetGripPoints);
            document.OnMoveGripPointsAt -= new vdDocument.MoveGripPointsAtEventHandler(OnMoveGripPointsAt);
            document.OnFilterFigure -= new vdDocument.FilterFigureEventHandler(OnFilterFigure);
            document.OnDraw -= new vdDocument.DrawEventHandler(OnDraw);
            document.OnDrawAfter -= new vdDocument.DrawAfterEventHandler(OnDrawAfter);
            document.OnDrawOverAll -= new vdDocument.DrawOverAllEventHandler(OnDrawOverAll);
            document.OnDrawBackground -= new vdDocument.DrawBackgroundEventHandler(OnDrawBackground);
            document.OnFigureDrawGrips -= new vdDocument.FigureDrawGripsEventHandler(OnFigureDrawGrips);
            document.OnAfterNewDocument -= new MiviTro.Professional.vdObjects.vdDocument.AfterNewDocument(OnAfterNewDocument);
            document.OnOpenUrl -= new vdDocument.OpenUrlEventHandler(OnOpenUrl);
            document.OnNoFileFind -= new vdDocument.NoFileFindEventHandler(OnNoFileFind);
            document.OnActionDrawOsnap -= new vdDocument.ActionDrawOsnapEventHandler(OnActionDrawOsnap);
            document.OnResizeControlWindow -= new vdDocument.ResizeControlWindowEventHandler(OnResizeControlWindow);
            document.OnScroll -= new vdDocument.ScrollEventHandler(OnScroll);
            document.OnActionDraw -= new vdDocument.ActionDrawEventHandler(OnActionDraw);
            document.OnActionJobLoopEx -= new vdDocument.ActionJobLoopExEventHandler(OnActionJobLoop);
            document.OnIsValidOpenFormat -= new vdDocument.IsValidOpenFormatEventHandler(OnIsValidOpenFormat);
            document.OnGetFileImagePreview -= new vdDocument.GetFileImagePreviewEventHandler(OnGetFileImagePreview);
            document.OnGetOpenFileFilterFormat -= new vdDocument.GetOpenFileFilterFormatEventHandler(OnGetOpenFileFilterFormat);
            document.OnGetSaveFileFilterFormat -= new vdDocument.GetSaveFileFilterFormatEventHandler(OnGetSaveFileFilterFormat);

            document.Selections.OnAddItem -= new vdCollections.AddItemEventHandler(Selections_OnAddItem);
            document.Selections.OnRemoveItem -= new vdCollections.RemoveItemEventHandler(Selections_OnRemoveItem);
            document.Selections.OnRemoveAllItems -= new vdCollections.RemoveAllItemsEventHandler(Selections_OnRemoveAllItems);
            document.ActionLayoutActivated -= new MiviTro.Professional.vdObjects.vdDocument.ActionLayoutActivatedEventHandler(document_ActionLayoutActivated);
            document.GripSelectionModified -= new vdDocument.GripSelectionModifiedEventHandler(document_GripSelectionModified);
            document.FilterActionPoint -= new MiviTro.Professional.vdObjects.vdDocument.FilterActionPointEventHandler(document_FilterActionPoint);
            document.ActionStart -= new MiviTro.Professional.vdObjects.vdDocument.ActionStartEventHandler(document_ActionStart);
            document.ActionEnd -= new MiviTro.Professional.vdObjects.vdDocument.ActionEndEventHandler(document_ActionEnd);
            document.ActionError -= new MiviTro.Professional.vdObjects.vdDocument.ActionErrorEventHandler(document_ActionError);
            document.GetDimensionText -= new MiviTro.Professional.vdObjects.vdDocument.GetDimensionTextEventHandler(document_GetDimensionText);
            document.GetPassWord -= new vdDocument.GetPassWordEventHandler(document_GetPassWord);
            document.OnActionMouseMove -= new MiviTro.Professional.vdObjects.vdDocument.ActionMouseMoveEventHandler(document_OnActionMouseMove);
            // Cleared before UnInitializeDocument is raised, so subscribers see the document
            // already released from this control.
            document.ActionControl = null;
            RaiseUnInitializeDocument(document);
        }
        void document_GetPassWord(object sender, string drawingname, ref string password, ref bool cancel)
        {
            RaiseGetPassWord(drawingname,ref password,ref cancel);
        }
      
        void document_GetDimensionText(object sender, ref string newText)
        {
            RaiseGetDimensionText(sender,ref newText);
        }
        void document_ActionError(object sender, string actionName)
        {
            RaiseActionError(sender, actionName);
        }
        void document_ActionEnd(object sender, string actionName)
        {
            RaiseActionEnd(sender, actionName);
        }
        void document_ActionStart(object sender, string actionName, ref bool cancel)
        {
            RaiseActionStart(sender, actionName, ref cancel);
        }
        void document_FilterActionPoint(object sender, object action,ref gPoint pt)
        {
            RaiseFilterActionPoint(sender,action,ref pt);
        }
       
        void document_GripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
        {
            RaiseGripSelectionModified(sender,layout , gripSelection);
        }
        void document_ActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
        {
            RaiseActionLayoutActivated(sender, deactivated, activated);
        }
        private void Selections_OnRemoveAllItems(Object sender)
        {
            // A sender that isn't a vdSelections is passed on as null.
            vdSelections sl = sender as vdSelections;
            RaiseSelectionsRemoveAllItems(sl);
        }
        private void Selections_OnRemoveItem(Object sender, Object item)
        {
            vdSelections sl = sender as vdSelections;
            RaiseSelectionsRemoveItem(sl,item as vdSelection);
        }

        private void Selections_OnAddItem(Object sender, Object item,ref bool cancel)
        {
            vdSelections sl = sender as vdSelections;
            // The handler's result replaces any cancel value set before.
            cancel = RaiseSelectionsAddItem(sl,item as vdSelection);
        }
        #region Event Raise Functions.
        /// <summary>
        /// Export dispatcher. Tests run in order and the first matching branch returns, so order
        /// decides which writer handles a suffix shared by several branches; an unmatched suffix
        /// leaves success false.
        /// </summary>
        private void OnSaveUnknownFileName(object sender, string fileName, out bool success)
        {
            success = false;
            RaiseSaveUnknownFileName(sender, fileName, out success);
            if (success) return;
            // doc is the saving document; the image size and progress meter below come from the
            // control's active document instead.
            vdDocument doc = sender as vdDocument;
            //Used to update to vdf correctly version, when from vdf0600(new format) to any other version.
            if (fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase) && doc.Version != "VDF301" && doc.Version != "VDF302" && doc.Version != "VDF303" && doc.Version != "VDF304" && doc.Version != "VDF305" && doc.Version != "VDF306" && doc.Version != "VDF307" && doc.Version != "VDF308" && doc.Version != "VDF400" && doc.Version != "VDF401" && doc.Version != "VDF402" && doc.Version != "VDF403" && doc.Version != "VDF404" && doc.Version != "VDF405" && doc.Version != "VDF406" && doc.Version != "VDF500")
            {
                
                // The document is serialized to memory first, so a failed serialization never
                // opens the target file.
                MemoryStream mem = new MemoryStream();
                MiviTro.Professional.Serialize.vdfWriter wr = new MiviTro.Professional.Serialize.vdfWriter(mem);
                success = OpenVDF.StreamWriter.Write(wr, doc, false);
                if (success)
                {
                    try
                    {
                        // FileMode.Create truncates an existing file; other processes may read it
                        // while it is being written.
                        FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                        mem.Seek(0, SeekOrigin.Begin);
                        byte[] buffer = new byte[4096];
                        int writted = 0;
                        // Copies in 4096-byte chunks until Read returns 0; a 10000-byte stream
                        // goes out as 4096, 4096 and 1808 bytes.
                        while (writted < mem.Length)
                        {
                            int i = mem.Read(buffer, 0, buffer.Length);
                            if (i == 0) break;
                            fs.Write(buffer, 0, i);
                            writted += buffer.Length;
                        }
                        fs.Close();
                    }
                    catch
                    {
                        success = false;
                    }
                }
                // Closed on both success and failure.
                wr.Close();
                return;
            }
            if (fileName.EndsWith(".emf", StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".wmf", StringComparison.CurrentCultureIgnoreCase))
            {
                // Exports every entity of the action layout that passes the add filter.
                vdEntities figs = doc.ActionLayout.Entities;
                vdSelection sel = new vdSelection();
                sel.SetUnRegisterDocument(doc);
                // The lock-layer method is pushed only around AddRange and popped straight after,
                // so it doesn't outlive the selection.
                doc.LockLayerMethodStack.Push(vdDocument.LockLayerMethodEnum.All);
                sel.AddRange(figs, vdSelection.AddItemCheck.CanAddFilter);
                doc.LockLayerMethodStack.Pop();
                int nRenderH = mDocument.ImageSaveSize;
                Box bound = sel.GetBoundingBox();
                // The box is moved into view coordinates, so its width and height match what the
                // render shows.
                bound.TransformBy(doc.ActiveRender.CurrentMatrix);
                // In a perspective view that is not 2D wire, the box becomes the perspective view
                // rectangle, centred on the origin.
                if (doc.ActiveLayOut.Render.PerspectiveMod == MiviTro.Render.vdRender.VdConstPerspectiveMod.Add && !doc.ActiveLayOut.Render.IsWire2d)
                    bound = new Box(new gPoint(doc.ActiveLayOut.Render.PerspectiveViewWidth * 0.5, doc.ActiveLayOut.Render.PerspectiveViewHeight * 0.5, 0) * -1, new gPoint(doc.ActiveLayOut.Render.PerspectiveViewWidth * 0.5, doc.ActiveLayOut.Render.PerspectiveViewHeight * 0.5, 0));
                int nRenderW = mDocument.ImageSaveSize;
                // Height is fixed to ImageSaveSize and width follows the aspect ratio: size 1000
                // with a 400 by 200 box gives 2000 by 1000. A zero-height box keeps the width at
                // ImageSaveSize.
                if (bound.Height > 0) nRenderW = (int)(nRenderH * (bound.Width / bound.Height));
                Rectangle rc = new Rectangle(0, 0, nRenderW, nRenderH);
                System.Drawing.Imaging.MetafileFrameUnit fUnit = System.Drawing.Imaging.MetafileFrameUnit.Pixel;
                // A display DC serves as the metafile's reference device; it is deleted once the
                // metafile is finished.
                IntPtr ptr = MiviTro.Render.GDIDraw.GDI.IntCreateDC("DISPLAY", "", "", System.IntPtr.Zero);
                System.Drawing.Imaging.Metafile metaF = new System.Drawing.Imaging.Metafile(fileName, ptr, rc, fUnit, System.Drawing.Imaging.EmfType.EmfPlusDual, "FromMiviTro6");
                //-------------- Using Class Graphics to draw on metaFile Objects-------------
                System.Drawing.Color backGround = (doc.ActiveRender.BkColor);
                Size renderRect = new System.Drawing.Size(nRenderW, nRenderH);
                System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(metaF);
                gr.PageUnit = GraphicsUnit.Pixel;
                sel.RenderToGraphics(gr, null, backGround, doc.ActiveRender, renderRect, bound);
                gr.Dispose();
                // Emptying the selection drops its references to the layout's entities before it
                // goes out of scope.
                sel.RemoveAll();//Some Memory manamgent
                metaF.Dispose();
                MiviTro.Render.GDIDraw.GDI.DeleteDC(ptr);
                success = true;
                return;
            }
            // Set DXF-DWG version File properties
            if (fileName.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase) && !doc.Version.EndsWith("2007") && !DisableFenberelDxf)
            {
                talveRia.vdDXFSAVE svDxf = new talveRia.vdDXFSAVE();
                success = svDxf.SaveDXF(doc, fileName);
                return;
            }
            if (fileName.EndsWith(".dwg", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".dgn", StringComparison.CurrentCultureIgnoreCase))
            {
                success = vdxFcnv.ConversionUtilities.SaveDwg(doc, fileName);
                return;
            }
            #region "DWF"
            if (fileName.EndsWith(".dwf", StringComparison.CurrentCultureIgnoreCase))
            {
                // Percent2 is hooked only for this call, so converter progress reaches the meter
                // through OnPercent2 and no handler stays behind.
                Percent2 += new PercentMeter2(OnPercent2);
                // The meter limit of 100 matches the converter's percent scale.
                mDocument.MeterProgress.start("Exporting Drawing File...", 100);
                success = vdxFcnv.ConversionUtilities.ExportSVG_DWF(fileName, doc, Percent2);
                mDocument.MeterProgress.stop();
                Percent2 -= new PercentMeter2(OnPercent2);
                return;
            }
            #endregion
            #region "VDIVDF"
            // A .vdf reaches this branch only with one of the versions listed in the first branch.
            if (fileName.EndsWith(".vdi", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".vdp", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase))
            {
                Percent2 += new PercentMeter2(OnPercent2);
                mDocument.MeterProgress.start("Exporting Drawing File...", 100);
                success = OpenVDF.ConversionUtilities.OpenVdf_SaveFromStream(fileName, doc, Percent2);
                mDocument.MeterProgress.stop();
                Percent2 -= new PercentMeter2(OnPercent2);
                return;
            }
            #endregion

        }
        /// <summary>
        /// Import dispatcher. The first matching branch that returns ends the call; a few branches
        /// fall through on failure to later ones.
        /// </summary>
        private void OnLoadUnknownFileName(object sender, string fileName, out bool success)
        {
            // The application's loader is tried first; a success from it ends the call.
            success = false;
            RaiseLoadUnknownFileName(sender, fileName, out success);
            if (success) return;
            vdDocument mDoc = sender as vdDocument;
            
            // A .vdf is first read directly. If the reader rejects it, the stream is closed and
            // the file falls through to the VDI/VDF conversion further down.
            if (fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase))
            {
                System.IO.FileStream fStream = System.IO.File.OpenRead(fileName);
                MiviTro.Professional.Serialize.vdfReader Rd = new MiviTro.Professional.Serialize.vdfReader(fStream);
                success = false;
                if (OpenVDF.StreamReader.IsVdfValid(Rd, false))
                {
                    try
                    {
                        success = OpenVDF.StreamReader.ReadDocument(Rd, mDoc, false);
                    }
                    catch (Exception er)
                    {
                        // After a read error the document is reset with New(), so a half-read
                        // drawing is not left loaded.
                        mDocument.RaiseGenericError("vdDocument.Open", er.Message);
                        mDoc.New();
                        success = false;
                    }
                    fStream.Close();
                    return;
                }
                fStream.Close();
            }

            // When DisableFenberelDxf is set, a .dxf skips this reader and is opened by vdxFcnv
            // below.
            if (!DisableFenberelDxf && fileName.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase))
            {
                talveRia.vdDXFopen vo = new talveRia.vdDXFopen();
                // ClearAll runs before the load, and EnsureDefaults runs while actions are still
                // frozen.
                mDoc.ClearAll();
                mDoc.FreezeActionsStack.Push(true);
                success = vo.LoadDXF(mDoc, fileName);
                mDoc.EnsureDefaults();
                mDoc.FreezeActionsStack.Pop();
                return;
            }
            // Runs only when UseExternalOpenMiviTro6Conversion is set in the top-most document's
            // import flags; otherwise DWG opens through vdxFcnv below.
            if (fileName.EndsWith(".dwg", StringComparison.CurrentCultureIgnoreCase) &&
                (mDoc.TopMostDocumet.FileProperties.ImportDWGFlags & vdFileProperties.ImportDWGFlagsEnum.UseExternalOpenMiviTro6Conversion) == vdFileProperties.ImportDWGFlagsEnum.UseExternalOpenMiviTro6Conversion)
            {
                mDoc.New();
                // GetTempFileName creates an empty file, which is deleted so that only its unique
                // name is kept; "tmp1A2B.tmp" becomes "tmp1A2B.dxf" in the temp folder.
                String nTempFile = System.IO.Path.GetTempFileName();
                System.IO.File.Delete(nTempFile);
                nTempFile = System.IO.Path.GetTempPath() + vdGlobals.GetFileNameWithoutExtension(nTempFile);
                nTempFile += ".dxf";
                try
                {
                    string appPath = null;
                    appPath = mDoc.TopMostDocumet.Activator.FindDllFileName("Dwg2Dxf.exe");
                    if (appPath != null && System.IO.File.Exists(appPath))
                    {
                        // Both paths are quoted so that names with spaces stay single arguments.
                        // The third argument is 1 when paper space layouts are to be imported,
                        // else 0.
                        string args = String.Format("\"{0}\" \"{1}\" {2} 1", fileName, nTempFile, (mDoc.TopMostDocumet.FileProperties.ImportDWGFlags & vdFileProperties.ImportDWGFlagsEnum.ImportPaperSpaceLayouts) == vdFileProperties.ImportDWGFlagsEnum.ImportPaperSpaceLayouts ? "1" : "0");
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(appPath, args);
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(appPath);
                        startInfo.UseShellExecute = true;
                        System.Diagnostics.Process pr = null;
                        try
                        {
                            pr = System.Diagnostics.Process.Start(startInfo);
                            // Blocks the calling thread until the converter exits; a failed start
                            // is swallowed and leaves pr null.
                            pr.WaitForExit();
                        }
                        catch
                        {
                        }
                        // The converter's exit code is not read: success means only that it
                        // started and the DXF file exists.
                        success = pr != null && System.IO.File.Exists(nTempFile);
                    }
                    else
                    {
                        // Without the external converter, vdxFcnv converts in process to DXF 12.
                        success = vdxFcnv.ConversionUtilities.ConvertDwg2Dxf(mDoc, fileName, nTempFile, vdxFcnv.ConversionUtilities.DxfVersion.DXF12, (mDoc.TopMostDocumet.FileProperties.ImportDWGFlags & vdFileProperties.ImportDWGFlagsEnum.ImportPaperSpaceLayouts) == vdFileProperties.ImportDWGFlagsEnum.ImportPaperSpaceLayouts);
                    }
                    if (success)
                    {
                        talveRia.vdDXFopen vo = new talveRia.vdDXFopen();
                        success = vo.LoadDXF(mDoc, nTempFile);
                    }
                }
                catch (Exception ex)
                {
                    mDoc.RaiseGenericError("vdDocument.Open", ex.Message);
                    success = false;
                }
                // The temporary DXF is removed whether the conversion or load succeeded, failed or
                // threw; File.Delete does not throw when the file was never written.
                System.IO.File.Delete(nTempFile);
                return;
            }


            if (fileName.EndsWith(".dwg", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".dgn", StringComparison.CurrentCultureIgnoreCase))
            {
                // Undo recording and actions are suspended for the load and restored in reverse
                // order.
                mDoc.UndoHistory.PushEnable(false);
                mDoc.FreezeActionsStack.Push(true);
                success = vdxFcnv.ConversionUtilities.OpenDwg(mDoc, fileName);
                mDoc.EnsureDefaults();
                mDoc.FreezeActionsStack.Pop();
                mDoc.UndoHistory.PopEnable();
                return;
            }
            if (fileName.EndsWith(".wmf", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".emf", StringComparison.CurrentCultureIgnoreCase))
            {
                // A failed metafile open falls through, but no later branch matches .wmf or .emf,
                // so the result stays false.
                success = OpenVDF.ConversionUtilities.OpenMetafile(fileName, mDoc);
                if (success) return;
            }
              #region "VDI VDF"
            if (fileName.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase) ||
                fileName.EndsWith(".vdi", StringComparison.CurrentCultureIgnoreCase))
            {
                Percent2 += new PercentMeter2(OnPercent2);
                mDocument.MeterProgress.start("Importing Drawing File...", 100);
                // The file is converted into an in-memory VDF stream and then read like a native
                // file; a null stream leaves success false.
                System.IO.MemoryStream ms = OpenVDF.ConversionUtilities.OpenVdf_ConvertToStream(mDoc, fileName, Percent2);
                mDocument.MeterProgress.stop();
                Percent2 -= new PercentMeter2(OnPercent2);
                if (ms != null)
                {
                    MiviTro.Professional.Serialize.vdfReader Rd = new MiviTro.Professional.Serialize.vdfReader(ms);
                    success = false;
                    try
                    {
                        if (OpenVDF.StreamReader.IsVdfValid(Rd, false))
                        {
                            success = OpenVDF.StreamReader.ReadDocument(Rd, mDoc, false);
                        }
                    }
                    catch (Exception er)
                    {
                        mDocument.RaiseGenericError("vdDocument.Open", er.Message);
                        mDoc.New();
                        success = false;
                    }
                    ms.Close();
                    if (success)
                    {
                        return;
                    }
                }
            }
            #endregion
            #region "VDP"
            if (fileName.EndsWith(".vdp", StringComparison.CurrentCultureIgnoreCase))
            {
                Percent2 += new PercentMeter2(OnPercent2);
                mDocument.MeterProgress.start("Importing Drawing File...", 100);
                success = OpenVDF.ConversionUtilities.OpenVdp(fileName, mDoc, Percent2);
                mDocument.MeterProgress.stop();
                Percent2 -= new PercentMeter2(OnPercent2);
                return;
            }
            #endregion
        }
        private void OnPrompt(object sender, ref string promptstr)
        {
            RaisePrompt(sender, ref promptstr);
        }
        /// <summary>
        /// Checked on every dialog build and format test, so the offered formats follow vdxFcnv's
        /// validation at that moment.
        /// </summary>
        private bool supportXFiles()
        {
            return vdxFcnv.ConversionUtilities.Validate();
        }
        /// <summary>
        /// Builds the save filter and its format-token list; the application may rewrite both
        /// afterwards.
        /// </summary>
        private void OnGetSaveFileFilterFormat(ref string saveFilter)
        {
            // allDef holds one ?-prefixed token per filter entry, in the same order. Adding or
            // moving an entry without its token shifts every later pairing.
            string allDef = "";
            bool bXLib = supportXFiles();
            saveFilter = "";
            //vdml first. Becomes Default
            saveFilter += "VDML (*.vdml)|*.vdml|"; allDef += "?VDML";
            saveFilter += "vdcl (*.vdcl)|*.vdcl|"; allDef += "?VDCL";
            saveFilter += "VDF (*.vdf)|*.vdf|"; allDef += "?VDF";


            saveFilter += "VDI (*.vdi)|*.vdi|"; allDef += "?VDI";



            saveFilter += "DXF 2013 (*.dxf)|*.dxf|"; allDef += "?DXF2013";
            saveFilter += "DXF 2010 (*.dxf)|*.dxf|"; allDef += "?DXF2010";
            saveFilter += "DXF 2004 (*.dxf)|*.dxf|"; allDef += "?DXF2004";
            saveFilter += "DXF 2000 (*.dxf)|*.dxf|"; allDef += "?DXF2000";
            saveFilter += "DXF 12 (*.dxf)|*.dxf|"; allDef += "?DXF12";


            // DWG and DGN entries appear only when vdxFcnv validates; the DWG entries reuse the
            // DXF version tokens.
            if (bXLib)
            { saveFilter += "DWG 2013 (*.dwg)|*.dwg|"; allDef += "?DXF2013"; }
            if (bXLib)
            { saveFilter += "DWG 2010 (*.dwg)|*.dwg|"; allDef += "?DXF2010"; }
            if (bXLib)
            { saveFilter += "DWG 2007 (*.dwg)|*.dwg|"; allDef += "?DXF2007"; }
            if (bXLib)
            { saveFilter += "DWG 2004 (*.dwg)|*.dwg|"; allDef += "?DXF2004"; }
            if (bXLib)
            { saveFilter += "DWG 2000 (*.dwg)|*.dwg|"; allDef += "?DXF2000"; }
            if (bXLib)
            { saveFilter += "DWG 12 (*.dwg)|*.dwg|"; allDef += "?DXF12"; }
            if (bXLib)
            { saveFilter += "DGN 8 (*.dgn)|*.dgn|"; allDef += "?DGN8"; }

            saveFilter += "WMF (*.wmf)|*.wmf|"; allDef += "?WMF";
            saveFilter += "EMF (*.emf)|*.emf|"; allDef += "?EMF";
            saveFilter += "BMP (*.bmp)|*.bmp|"; allDef += "?BMP";
            saveFilter += "GIF (*.gif)|*.gif|"; allDef += "?GIF";
            saveFilter += "JPG (*.jpg)|*.jpg|"; allDef += "?JPG";
            saveFilter += "TIF (*.tif)|*.tif|"; allDef += "?TIF";
            saveFilter += "PNG (*.png)|*.png|"; allDef += "?PNG";
            saveFilter += "ICO (*.ico)|*.ico|"; allDef += "?ICO";
            saveFilter += "SVG (*.svg)|*.svg|"; allDef += "?SVG";
            // Only the DWF entry depends on bXLib; the PDF and HP-GL blocks that follow are plain
            // blocks and are always added.
            if (bXLib)
            { saveFilter += "DWF (*.dwf)|*.dwf|"; allDef += "?DWF"; }
            { saveFilter += "PDF (*.pdf)|*.pdf|"; allDef += "?PDF"; }
            { saveFilter += String.Format("{0} (*.{1})|*.{1}|", "HP-GL", "HPG"); allDef += String.Format("?{0}", "HPG"); }
            // The extra bar ends the filter part with a double bar, and the tokens follow it:
            // "VDML (*.vdml)|*.vdml|...||?VDML?VDCL...".
            saveFilter += "|";

            saveFilter += allDef;
            RaiseGetSaveFileFilterFormat(ref saveFilter);
        }
        /// <summary>
        /// Builds the open filter; DWG and DGN appear only when vdxFcnv validates, and the
        /// application may change the result afterwards.
        /// </summary>
        private void OnGetOpenFileFilterFormat(ref string openFilter)
        {
            bool hasDwgOpen = supportXFiles();
            if (hasDwgOpen)
            {
                openFilter = "All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf;";
            }
            else
            {
                openFilter = "All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf;";
            }

            openFilter += "|VDML Document (*.vdml)|*.vdml";
            openFilter += "|vdcl Document (*.vdcl)|*.vdcl";
            openFilter += "|MiviTro Files (*.VDF)|*.VDF";
            openFilter += "|MiviTroI Files (*.VDI)|*.VDI";
            openFilter += "|MiviTro Project Files (*.VDP)|*.VDP";
            if (hasDwgOpen)
                openFilter += "|MiviTro Files (*.DWG)|*.DWG";
            openFilter += "|MiviTro Files (*.DXF)|*.DXF";
            if (hasDwgOpen)
                openFilter += "|MiviTro Files (*.DGN)|*.DGN";
            openFilter += "|EMF Files (*.EMF)|*.EMF";
            openFilter += "|WMF Files (*.WMF)|*.WMF";

            openFilter += "|Images(*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png)|*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png";
            openFilter += "|All Files(*.*)|*.*||";
            RaiseGetOpenFileFilterFormat(ref openFilter);
        }
        private void OnGetFileImagePreview(object sender, string Filename, out System.Drawing.Image img)
        {
            img = null;
            // Image.FromFile keeps the file locked until the returned image is disposed.
            if (Filename.ToLower().EndsWith(".wmf") || Filename.ToLower().EndsWith(".emf"))
                img = System.Drawing.Image.FromFile(Filename);
            else if ((Filename.ToLower().EndsWith(".dgn")))
            {
                // The DGN thumbnail comes back as DIB bytes and is converted before decoding; any
                // decoding error leaves img null.
                ByteArray nThumb = vdxFcnv.ConversionUtilities.getThumbnailImage(this.ActiveDocument, Filename);
                if (nThumb != null)
                {
                    try
                    {
                        byte[] nameBufArr = MiviTro.Render.ImageBind.DibBytesToImageBytes(nThumb.ToByteArray());
                        if (nameBufArr != null)
                        {
                            System.IO.MemoryStream ms = new System.IO.MemoryStream(nameBufArr);
                            img = System.Drawing.Image.FromStream(ms);
                            ms.Close();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
                img = OpenVDF.ConversionUtilities.OpenVdf_FilePreview(Filename);

            // The application is asked only when no built-in preview was produced.
            if (img == null)
                RaiseGetFileImagePreview(sender, Filename, out img);
        }
        private void OnIsValidOpenFormat(object sender, string extension, ref bool success)
        {
            // Built-in formats are accepted first, and the application handler is consulted only
            // for what is still rejected, so it cannot turn a built-in format off.
            success = extension.EndsWith(".vdf", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".vdi", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".vdp", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".dxf", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".emf", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".wmf", StringComparison.CurrentCultureIgnoreCase);

            if (!success)
            {
                // DWG and DGN count as valid only when vdxFcnv validates.
                bool hasDwgOpen = supportXFiles();
                if (hasDwgOpen)
                    success = extension.EndsWith(".dwg", StringComparison.CurrentCultureIgnoreCase) ||
                                    extension.EndsWith(".dgn", StringComparison.CurrentCultureIgnoreCase);
            }
            if (!success)
                RaiseIsValidOpenFormat(sender, extension, ref success);

        }

        private void OnActionJobLoop(object sender, object action , MessageManager.MSG msg ,ref bool cancel)
        {
            RaiseActionJobLoop( sender,  action as MiviTro.Actions.BaseAction,msg,ref cancel);
            
        }


        private void OnActionDraw(object sender, object action ,bool isHideMode, ref bool cancel)
        {
            RaiseActionDraw(sender, action as MiviTro.Actions.BaseAction,isHideMode, ref cancel);
        }
        private void OnScroll(object sender, ref double cx, ref double cy, ref bool cancel)
        {
            RaiseScroll(sender, ref cx, ref cy, ref cancel);
        }
        private void OnResizeControlWindow(object sender, int cx, int cy, ref bool cancel)
        {
            RaiseResizeControlWindow(sender, cx, cy, ref cancel);
        }
        private void OnActionDrawOsnap(object sender, MiviTro.Geometry.OsnapMode mode, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseActionDrawOsnap(sender, mode, render, ref cancel);
        }
        private void OnNoFileFind(object sender, ref string fileName, ref bool success)
        {
            RaiseNoFileFind(sender, ref fileName, ref success);
        }
        private void OnOpenUrl(object sender, ref string urlname, ref bool cancel)
        {
            RaiseOpenUrl(sender, ref urlname, ref cancel);
        }
        private void OnAfterNewDocument(object sender)
        {
            RaiseAfterNewDocument(sender);
        }
        private void OnFigureDrawGrips(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseFigureDrawGrips(sender, render, ref cancel);
        }
        private void OnDrawBackground(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseDrawBackground(sender, render, ref cancel);
        }
        private void OnDrawOverAll(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseDrawOverAll(sender, render, ref cancel);
        }
        private void OnDrawAfter(object sender, MiviTro.Render.vdRender render)
        {
            RaiseDrawAfter(sender, render);
        }
        private void OnDraw(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseDraw(sender, render, ref cancel);
        }
        private void OnFilterFigure(object sender , MiviTro.Professional.Constants.VdConstFilterFig JobId, MiviTro.Professional.vdPrimaries.vdFigure fig, ref bool cancel)
        {
            RaiseFilterFigure(sender, JobId, fig, ref cancel);
        }
        private void OnMoveGripPointsAt(object sender, MiviTro.Geometry.Int32Array Indexes, double dx, double dy, double dz, ref bool cancel)
        {
            RaiseMoveGripPointsAt(sender, Indexes, dx, dy, dz, ref cancel);
        }
        private void OnGetGripPoints(object sender, MiviTro.Geometry.gPoints gripPoints, ref bool cancel)
        {
            RaiseGetGripPoints(sender, gripPoints, ref cancel);
        }
        private void OnEraseObject(object sender, ref bool cancel)
        {
            RaiseEraseObject(sender, ref cancel);
        }
        private void OnDrawAfterFigure(object sender, MiviTro.Render.vdRender render)
        {
            RaiseDrawAfterFigure(sender, render);
        }
        private void OnDrawFigure(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            RaiseDrawFigure(sender, render, ref cancel);
        }
        private void OnBeforeOpenDocument(object sender)
        {
            RaiseBeforeOpenDocument(sender);
        }
        private void OnBeforeModifyObject(object sender ,string propertyname, object newvalue ,ref bool cancel)
        {
            RaiseBeforeModifyObject(sender, propertyname, newvalue, ref cancel);
        }
        private void OnAfterOpenDocument(object sender)
        {
            RaiseAfterOpenDocument(sender);
        }
        private void OnAfterModifyObject(object sender ,string  propertyname)
        {
            RaiseAfterModifyObject(sender , propertyname);
        }
        private void OnAfterAddItem(object obj)
        {
            RaiseAfterAddItem(obj);
        }
        private void OnAddItem(object obj,ref bool Cancel)
        {
            RaiseAddItem(obj,ref  Cancel);
        }
        private void OnProgress(object sender ,long percent, String jobDescription)
        {
            RaiseProgress(sender , percent, jobDescription);
        }
        void document_OnProgressStop(object sender, string jobDescription)
        {
            // Only outside Mono. The wait cursor is cleared when the sender is not a document or
            // the document's meter has no job left, so a nested job keeps it on.
            if (!Kernel32.IsMonoVM)
                if (System.Windows.Forms.Application.UseWaitCursor)
                {
                    vdDocument document = sender as vdDocument;
                    if (document == null || document != null && document.MeterProgress.IsEmpty) System.Windows.Forms.Application.UseWaitCursor = false;
                }
        }
        
        void document_OnProgressStart(object sender, string jobDescription, long meterLimit)
        {
                // Only outside Mono, and only for jobs with a non-zero meter limit.
                if (!Kernel32.IsMonoVM)
                    if (meterLimit != 0)
                        if (!System.Windows.Forms.Application.UseWaitCursor)
                            System.Windows.Forms.Application.UseWaitCursor = true;
        }
        private void OnInitBaseAction(object sender ,ref Object action)
        {
            // An action supplied by the application wins and skips everything below.
            RaiseInitBaseAction(sender, ref  action);
            if (action != null) return;
            mDocument.EnableAutoGripOn = EnableAutoGripOn;
            // A viewport gets a manager for its owner layout and itself; a viewport without an
            // owner layout gets none, and senders that are neither viewport nor layout leave
            // action null.
            if (sender is vdViewport)
            {
                vdViewport vp = sender as vdViewport;
                vdLayout lay = vp.OwnerLayout();
                if (lay != null)
                {
                    action = new ActionManager(lay,vp);
                }
            }
            else if (sender is vdLayout)
                action = new ActionManager(sender as vdLayout, null);
        }

        #endregion
    }
}
