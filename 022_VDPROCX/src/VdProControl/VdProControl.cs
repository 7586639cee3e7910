/*
 * Hosts a vdFramedControl, a drawing view with command line, property grid and status bar, inside
 * a COM-visible Windows Forms user control, and republishes what its BaseControl reports through
 * the _DVdraw members and _DVdrawEvents events. The constructor validates the license, builds the
 * child and hooks the base control's events. Each vDBaseControl_* handler checks the freeze flags,
 * wraps native objects, converts buttons, keys and points into short codes and view coordinates,
 * calls an On* raiser, and turns a nonzero short reply into cancel. Each raiser goes to the
 * IVdProControlEvents sink when one is set, otherwise to the delegate, then lets text stored by
 * SetEventParamValue override a ref result. Settings are cached in fields, pushed into the active
 * document when there is one, and copied into every document that is initialized.
 */
namespace VdProControl {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using System.Security.Permissions;
    using VDrawI5;
    using IxreNia;
    using System.Drawing.Design;
    using System.ComponentModel.Design.Serialization;
    using MiviTro.Professional;
    using MiviTro.Professional.ActionUtilities;
    using MiviTro.Professional.CustomEventUtilities;
    using MiviTro.Professional.Utilities;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.vdFilters;
    using MiviTro.Professional.vdUnDo;
    using MiviTro.Actions;
    using MiviTro.WinMessages;
    using MiviTro.Geometry;
    using MiviTro.Professional.vdCommandLine;
    using vdPropertyGrid;

    /// <summary>
    /// ClassInterface None with ComDefaultInterface exposes only _DVdraw to COM clients.
    /// ComSourceInterfaces makes _DVdrawEvents the outgoing interface, and COM interop connects its
    /// methods to the public events below by matching names, so renaming an event breaks that link.
    /// The LicenseProvider attribute is what LicenseManager.Validate in the constructor consults.
    /// </summary>
    [ProgId("VdProControl"), Guid("0A38BA85-110C-4257-B8C4-9986158ED7DF"), ComVisible(true), ComDefaultInterface(typeof(_DVdraw)), ComSourceInterfaces(typeof(_DVdrawEvents)), ClassInterface(ClassInterfaceType.None), LicenseProvider(typeof(MiviTro.Professional.Components.MyLicFileLicenseProvider)), System.Drawing.ToolboxBitmap(typeof(MiviTro.Professional.Resources.toolboximage), "toolboximage"), PermissionSet(SecurityAction.Assert, Name = "FullTrust"), UIPermission(SecurityAction.Assert, Window = UIPermissionWindow.AllWindows), SecurityPermission(SecurityAction.Assert, UnmanagedCode = true) ]
    public sealed class VdProControl : System.Windows.Forms.UserControl, _DVdraw, MiviTro.Professional.vdObjects.IWrapperObjectPtr {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only child control, docked to fill. Its BaseControl is the drawing surface whose
        /// events are relayed, and BaseControl.ActiveDocument is the document most members read and
        /// write, so many members do nothing or return a default while that document is null.
        /// </summary>
        private vdControls.vdFramedControl vdFramedControl;

        /// <summary>
        /// Each delegate field backs the public event whose name is the field name without the
        /// Event suffix. Null means no subscriber, and the matching On* raiser checks for a sink
        /// and then for null before invoking.
        /// </summary>
        private PropertyValueChangedDelegate PropertyValueChangedEvent;
        private _DVdrawEvents_EraseEntityEventHandler EraseEntityEvent;
        private _DVdrawEvents_AddEntityEventHandler AddEntityEvent;
        private _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntityEvent;
        private _DVdrawEvents_AfterModifyEventHandler AfterModifyEvent;
        private _DVdrawEvents_BeforeModifyEventHandler BeforeModifyEvent;
        private _DVdrawEvents_AfterOpenDocumentEventHandler AfterOpenDocumentEvent;
        private _DVdrawEvents_BeforeOpenDocumentEventHandler BeforeOpenDocumentEvent;
        private _DVdrawEvents_GetGripPointsEventHandler GetGripPointsEvent;
        private _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtExEvent;
        private _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntityEvent;
        private _DVdrawEvents_EntityDrawEventHandler EntityDrawEvent;
        private _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercentEvent;
        private _DVdrawEvents_KeyDownEventHandler KeyDownEvent;
        private _DVdrawEvents_KeyPressEventHandler KeyPressEvent;
        private _DVdrawEvents_KeyUpEventHandler KeyUpEvent;
        private _DVdrawEvents_MouseDownEventHandler MouseDownEvent;
        private _DVdrawEvents_MouseMoveEventHandler MouseMoveEvent;
        private _DVdrawEvents_CreateControlEventHandler CreateControlEvent;
        private _DVdrawEvents_MouseUpEventHandler MouseUpEvent;
        private _DVdrawEvents_MouseWheelEventHandler MouseWheelEvent;
        private _DVdrawEvents_ChangeCoordEventHandler ChangeCoordEvent;
        private _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMoveEvent;
        private _DVdrawEvents_VDDragDropExEventHandler VDDragDropExEvent;
        private _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterExEvent;
        private _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveExEvent;
        private _DVdrawEvents_VDDragOverExEventHandler VDDragOverExEvent;
        private _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDownEvent;
        private _DVdrawEvents_DblClickEventHandler DblClickEvent;
        private _DVdrawEvents_FilterFigureEventHandler FilterFigureEvent;
        private _DVdrawEvents_DrawAfterEventHandler DrawAfterEvent;
        private _DVdrawEvents_DrawBackgroundEventHandler DrawBackgroundEvent;
        private _DVdrawEvents_DrawEventHandler DrawEvent;
        private _DVdrawEvents_DrawOverAllEventHandler DrawOverAllEvent;
        private _DVdrawEvents_ScreenPaintEventHandler ScreenPaintEvent;
        private _DVdrawEvents_DrawGripsExEventHandler DrawGripsExEvent;
        private _DVdrawEvents_OpenURLEventHandler OpenURLEvent;
        private _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvertEvent;
        private _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormatEvent;
        private _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormatEvent;
        private _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormatEvent;
        private _DVdrawEvents_TimerEventHandler TimerEvent;
        private _DVdrawEvents_NoFileFindEventHandler NoFileFindEvent;
        private _DVdrawEvents_DrawOsnapEventHandler DrawOsnapEvent;
        private _DVdrawEvents_SizeWindowEventHandler SizeWindowEvent;
        private _DVdrawEvents_ScrollViewEventHandler ScrollViewEvent;
        private _DVdrawEvents_CommandActionDrawEventHandler CommandActionDrawEvent;
        private _DVdrawEvents_FilterPointEventHandler FilterPointEvent;
        private _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxtEvent;
        private _DVdrawEvents_GetPasswordEventHandler GetPasswordEvent;
        private _DVdrawEvents_JobPromptEventHandler JobPromptEvent;
        private _DVdrawEvents_JobEndEventHandler JobEndEvent;
        private _DVdrawEvents_JobErrorEventHandler JobErrorEvent;
        private _DVdrawEvents_JobStartEventHandler JobStartEvent;
        private _DVdrawEvents_JobKeyDownEventHandler JobKeyDownEvent;
        private _DVdrawEvents_JobKeyPressEventHandler JobKeyPressEvent;
        private _DVdrawEvents_JobMouseDownEventHandler JobMouseDownEvent;
        private _DVdrawEvents_JobLoopEventHandler JobLoopEvent;
        private _DVdrawEvents_CommandIdEventHandler CommandIdEvent;
        private _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecuteEvent;
        private MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate FilterVisibilityPropertyEvent;
        private MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate FilterReadOnlyPropertyEvent;
        private global::vdPropertyGrid.SelectedGridItemChangedDelegate SelectedGridItemChangedEvent;
        private global::vdPropertyGrid.SelectedObjectChangeDelegate SelectedObjectChangeEvent;
        /// <summary>
        /// The three Action* fields reuse the Job* delegate types, so ActionKeyDown, ActionKeyPress
        /// and ActionMouseDown share signatures with JobKeyDown, JobKeyPress and JobMouseDown. They
        /// are raised from the view's own key and mouse handlers rather than from the action job
        /// loop.
        /// </summary>
        private _DVdrawEvents_JobKeyDownEventHandler ActionKeyDownEvent;
        private _DVdrawEvents_JobKeyPressEventHandler ActionKeyPressEvent;
        private _DVdrawEvents_JobMouseDownEventHandler ActionMouseDownEvent;

        /// <summary>
        /// Raised through OnPropertyValueChanged when the property grid reports an edit and
        /// FreezeEvents is off. The handler receives the old value by reference, and no event
        /// parameter slot is read back afterwards.
        /// </summary>
        public event PropertyValueChangedDelegate PropertyValueChanged {
            // Synchronized locks this instance for the accessor, so concurrent add and remove
            // calls cannot lose a subscription. Delegate.Combine returns a new list, so a raise
            // already under way keeps invoking the old one. Every accessor below follows this
            // pattern.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.PropertyValueChangedEvent = (PropertyValueChangedDelegate)Delegate.Combine(this.PropertyValueChangedEvent, value); }

            // Delegate.Remove drops the last matching entry; removing a handler that was never
            // added leaves the list unchanged.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.PropertyValueChangedEvent = (PropertyValueChangedDelegate)Delegate.Remove(this.PropertyValueChangedEvent, value); }
        }

        /// <summary>
        /// Raised by vDBaseControl_EraseObject before an entity is erased. The handler gets the
        /// entity wrapper, and a nonzero reply becomes the base control's cancel.
        /// </summary>
        public event _DVdrawEvents_EraseEntityEventHandler EraseEntity {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.EraseEntityEvent = (_DVdrawEvents_EraseEntityEventHandler)Delegate.Combine(this.EraseEntityEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.EraseEntityEvent = (_DVdrawEvents_EraseEntityEventHandler)Delegate.Remove(this.EraseEntityEvent, value); }
        }

        /// <summary>
        /// Raised by vDBaseControl_AddItem before an entity is added, while entity events are
        /// unfrozen. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_AddEntityEventHandler AddEntity {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.AddEntityEvent = (_DVdrawEvents_AddEntityEventHandler)Delegate.Combine(this.AddEntityEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.AddEntityEvent = (_DVdrawEvents_AddEntityEventHandler)Delegate.Remove(this.AddEntityEvent, value); }
        }

        /// <summary>
        /// Raised by vDBaseControl_AfterAddItem once an entity has been added. It has no reply and
        /// cannot cancel.
        /// </summary>
        public event _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntity {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.AfterAddEntityEvent = (_DVdrawEvents_AfterAddEntityEventHandler)Delegate.Combine(this.AfterAddEntityEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.AfterAddEntityEvent = (_DVdrawEvents_AfterAddEntityEventHandler)Delegate.Remove(this.AfterAddEntityEvent, value); }
        }

        /// <summary>
        /// Raised by vDBaseControl_AfterModifyObject, passing the changed property's name as the
        /// modification type.
        /// </summary>
        public event _DVdrawEvents_AfterModifyEventHandler AfterModify {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.AfterModifyEvent = (_DVdrawEvents_AfterModifyEventHandler)Delegate.Combine(this.AfterModifyEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.AfterModifyEvent = (_DVdrawEvents_AfterModifyEventHandler)Delegate.Remove(this.AfterModifyEvent, value); }
        }

        /// <summary>
        /// Raised by vDBaseControl_BeforeModifyObject for each property change whose new value is
        /// not a System.Drawing.Color. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_BeforeModifyEventHandler BeforeModify {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.BeforeModifyEvent = (_DVdrawEvents_BeforeModifyEventHandler)Delegate.Combine(this.BeforeModifyEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.BeforeModifyEvent = (_DVdrawEvents_BeforeModifyEventHandler)Delegate.Remove(this.BeforeModifyEvent, value); }
        }

        /// <summary>
        /// Raised after a document opens and gated only by FreezeEvents.
        /// </summary>
        public event _DVdrawEvents_AfterOpenDocumentEventHandler AfterOpenDocument {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.AfterOpenDocumentEvent = (_DVdrawEvents_AfterOpenDocumentEventHandler)Delegate.Combine(this.AfterOpenDocumentEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.AfterOpenDocumentEvent = (_DVdrawEvents_AfterOpenDocumentEventHandler)Delegate.Remove(this.AfterOpenDocumentEvent, value); }
        }

        /// <summary>
        /// Raised before a document opens and gated only by FreezeEvents. It has no reply, so it
        /// cannot stop the open.
        /// </summary>
        public event _DVdrawEvents_BeforeOpenDocumentEventHandler BeforeOpenDocument {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.BeforeOpenDocumentEvent = (_DVdrawEvents_BeforeOpenDocumentEventHandler)Delegate.Combine(this.BeforeOpenDocumentEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.BeforeOpenDocumentEvent = (_DVdrawEvents_BeforeOpenDocumentEventHandler)Delegate.Remove(this.BeforeOpenDocumentEvent, value); }
        }

        /// <summary>
        /// Raised when a figure's grip points are gathered. The handler sees the grip list, and a
        /// nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_GetGripPointsEventHandler GetGripPoints {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.GetGripPointsEvent = (_DVdrawEvents_GetGripPointsEventHandler)Delegate.Combine(this.GetGripPointsEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.GetGripPointsEvent = (_DVdrawEvents_GetGripPointsEventHandler)Delegate.Remove(this.GetGripPointsEvent, value); }
        }

        /// <summary>
        /// Raised when grips are moved by dx, dy, dz. The handler gets the grip indexes as a
        /// variant it may replace, and vDBaseControl_MoveGripPointsAt copies them back.
        /// </summary>
        public event _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.MoveGripPointsAtExEvent = (_DVdrawEvents_MoveGripPointsAtExEventHandler)Delegate.Combine(this.MoveGripPointsAtExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.MoveGripPointsAtExEvent = (_DVdrawEvents_MoveGripPointsAtExEventHandler)Delegate.Remove(this.MoveGripPointsAtExEvent, value); }
        }

        /// <summary>
        /// Raised after each figure is drawn, and only while events, draw events and figure draw
        /// events are all unfrozen.
        /// </summary>
        public event _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntity {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawAfterEntityEvent = (_DVdrawEvents_DrawAfterEntityEventHandler)Delegate.Combine(this.DrawAfterEntityEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawAfterEntityEvent = (_DVdrawEvents_DrawAfterEntityEventHandler)Delegate.Remove(this.DrawAfterEntityEvent, value); }
        }

        /// <summary>
        /// Raised before each figure is drawn, under the same three freeze flags as
        /// DrawAfterEntity. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_EntityDrawEventHandler EntityDraw {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.EntityDrawEvent = (_DVdrawEvents_EntityDrawEventHandler)Delegate.Combine(this.EntityDrawEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.EntityDrawEvent = (_DVdrawEvents_EntityDrawEventHandler)Delegate.Remove(this.EntityDrawEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's progress reports with the percent cast to short. Nothing
        /// is raised while EnableProgressBar is false, and the reply is ignored.
        /// </summary>
        public event _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ProgressBarPercentEvent = (_DVdrawEvents_ProgressBarPercentEventHandler)Delegate.Combine(this.ProgressBarPercentEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ProgressBarPercentEvent = (_DVdrawEvents_ProgressBarPercentEventHandler)Delegate.Remove(this.ProgressBarPercentEvent, value); }
        }

        /// <summary>
        /// Declared with the same name as Control.KeyDown, so for callers using this type it hides
        /// that event. It carries a key code by reference plus VdShiftState bits.
        /// </summary>
        public event _DVdrawEvents_KeyDownEventHandler KeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.KeyDownEvent = (_DVdrawEvents_KeyDownEventHandler)Delegate.Combine(this.KeyDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.KeyDownEvent = (_DVdrawEvents_KeyDownEventHandler)Delegate.Remove(this.KeyDownEvent, value); }
        }

        /// <summary>
        /// Hides the inherited KeyPress event in the same way. Handlers get the character code by
        /// reference and may change it before ActionKeyPress sees it.
        /// </summary>
        public event _DVdrawEvents_KeyPressEventHandler KeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.KeyPressEvent = (_DVdrawEvents_KeyPressEventHandler)Delegate.Combine(this.KeyPressEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.KeyPressEvent = (_DVdrawEvents_KeyPressEventHandler)Delegate.Remove(this.KeyPressEvent, value); }
        }

        /// <summary>
        /// Hides Control.KeyUp. It is raised with the key code and shift bits and has no cancel.
        /// </summary>
        public event _DVdrawEvents_KeyUpEventHandler KeyUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.KeyUpEvent = (_DVdrawEvents_KeyUpEventHandler)Delegate.Combine(this.KeyUpEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.KeyUpEvent = (_DVdrawEvents_KeyUpEventHandler)Delegate.Remove(this.KeyUpEvent, value); }
        }

        /// <summary>
        /// Hides Control.MouseDown. It reports the button code, modifier bits and the point in view
        /// coordinates, and it has no cancel.
        /// </summary>
        public event _DVdrawEvents_MouseDownEventHandler MouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.MouseDownEvent = (_DVdrawEvents_MouseDownEventHandler)Delegate.Combine(this.MouseDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.MouseDownEvent = (_DVdrawEvents_MouseDownEventHandler)Delegate.Remove(this.MouseDownEvent, value); }
        }

        /// <summary>
        /// Hides Control.MouseMove. It is raised right after CoordMouseMove with the same
        /// coordinates.
        /// </summary>
        public event _DVdrawEvents_MouseMoveEventHandler MouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.MouseMoveEvent = (_DVdrawEvents_MouseMoveEventHandler)Delegate.Combine(this.MouseMoveEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.MouseMoveEvent = (_DVdrawEvents_MouseMoveEventHandler)Delegate.Remove(this.MouseMoveEvent, value); }
        }

        /// <summary>
        /// Shares its name with the inherited CreateControl method and hides it for callers of this
        /// type. It is raised at most once, from OnCreateControl or from the first message reaching
        /// WndProc.
        /// </summary>
        public event _DVdrawEvents_CreateControlEventHandler CreateControl {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.CreateControlEvent = (_DVdrawEvents_CreateControlEventHandler)Delegate.Combine(this.CreateControlEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.CreateControlEvent = (_DVdrawEvents_CreateControlEventHandler)Delegate.Remove(this.CreateControlEvent, value); }
        }

        /// <summary>
        /// Hides Control.MouseUp. It reports the released button code, modifier bits and view
        /// coordinates, and it cannot cancel.
        /// </summary>
        public event _DVdrawEvents_MouseUpEventHandler MouseUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.MouseUpEvent = (_DVdrawEvents_MouseUpEventHandler)Delegate.Combine(this.MouseUpEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.MouseUpEvent = (_DVdrawEvents_MouseUpEventHandler)Delegate.Remove(this.MouseUpEvent, value); }
        }

        /// <summary>
        /// Hides Control.MouseWheel. Its first short packs buttons and modifiers in the wheel
        /// layout built by vDBaseControl_MouseWheel, not the MouseDown layout.
        /// </summary>
        public event _DVdrawEvents_MouseWheelEventHandler MouseWheel {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.MouseWheelEvent = (_DVdrawEvents_MouseWheelEventHandler)Delegate.Combine(this.MouseWheelEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.MouseWheelEvent = (_DVdrawEvents_MouseWheelEventHandler)Delegate.Remove(this.MouseWheelEvent, value); }
        }

        /// <summary>
        /// Raised from the framed control's ChangeCoord with a type code, x, y, z and the display
        /// text, which the handler may replace.
        /// </summary>
        public event _DVdrawEvents_ChangeCoordEventHandler ChangeCoord {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ChangeCoordEvent = (_DVdrawEvents_ChangeCoordEventHandler)Delegate.Combine(this.ChangeCoordEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ChangeCoordEvent = (_DVdrawEvents_ChangeCoordEventHandler)Delegate.Remove(this.ChangeCoordEvent, value); }
        }

        /// <summary>
        /// Raised on every mouse move, before MouseMove, with only the view x and y.
        /// </summary>
        public event _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.CoordMouseMoveEvent = (_DVdrawEvents_CoordMouseMoveEventHandler)Delegate.Combine(this.CoordMouseMoveEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.CoordMouseMoveEvent = (_DVdrawEvents_CoordMouseMoveEventHandler)Delegate.Remove(this.CoordMouseMoveEvent, value); }
        }

        /// <summary>
        /// Raised on drop with the data wrapper, the CCS drop point and the effect masked to Copy
        /// and Move. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_VDDragDropExEventHandler VDDragDropEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.VDDragDropExEvent = (_DVdrawEvents_VDDragDropExEventHandler)Delegate.Combine(this.VDDragDropExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.VDDragDropExEvent = (_DVdrawEvents_VDDragDropExEventHandler)Delegate.Remove(this.VDDragDropExEvent, value); }
        }

        /// <summary>
        /// Raised when a drag enters the view. The handler may change the effect, and that effect
        /// is written back to the drag event.
        /// </summary>
        public event _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.VDDragEnterExEvent = (_DVdrawEvents_VDDragEnterExEventHandler)Delegate.Combine(this.VDDragEnterExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.VDDragEnterExEvent = (_DVdrawEvents_VDDragEnterExEventHandler)Delegate.Remove(this.VDDragEnterExEvent, value); }
        }

        /// <summary>
        /// Raised when a drag leaves the view, always with a null data object.
        /// </summary>
        public event _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.VDDragLeaveExEvent = (_DVdrawEvents_VDDragLeaveExEventHandler)Delegate.Combine(this.VDDragLeaveExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.VDDragLeaveExEvent = (_DVdrawEvents_VDDragLeaveExEventHandler)Delegate.Remove(this.VDDragLeaveExEvent, value); }
        }

        /// <summary>
        /// Raised repeatedly while a drag moves over the view. The effect is written back as in
        /// VDDragEnterEx.
        /// </summary>
        public event _DVdrawEvents_VDDragOverExEventHandler VDDragOverEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.VDDragOverExEvent = (_DVdrawEvents_VDDragOverExEventHandler)Delegate.Combine(this.VDDragOverExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.VDDragOverExEvent = (_DVdrawEvents_VDDragOverExEventHandler)Delegate.Remove(this.VDDragOverExEvent, value); }
        }

        /// <summary>
        /// Raised only for a left-button press, just before MouseDown, with the view x and y.
        /// </summary>
        public event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.LeftMouseButtonDownEvent = (_DVdrawEvents_LeftMouseButtonDownEventHandler)Delegate.Combine(this.LeftMouseButtonDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.LeftMouseButtonDownEvent = (_DVdrawEvents_LeftMouseButtonDownEventHandler)Delegate.Remove(this.LeftMouseButtonDownEvent, value); }
        }

        /// <summary>
        /// Raised on every double click of the drawing surface, even while events are frozen.
        /// </summary>
        public event _DVdrawEvents_DblClickEventHandler DblClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DblClickEvent = (_DVdrawEvents_DblClickEventHandler)Delegate.Combine(this.DblClickEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DblClickEvent = (_DVdrawEvents_DblClickEventHandler)Delegate.Remove(this.DblClickEvent, value); }
        }

        /// <summary>
        /// Raised with the filter job id cast to short and the figure wrapper. A nonzero reply is
        /// returned as cancel.
        /// </summary>
        public event _DVdrawEvents_FilterFigureEventHandler FilterFigure {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.FilterFigureEvent = (_DVdrawEvents_FilterFigureEventHandler)Delegate.Combine(this.FilterFigureEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.FilterFigureEvent = (_DVdrawEvents_FilterFigureEventHandler)Delegate.Remove(this.FilterFigureEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's DrawAfter with the shared render wrapper. It has no
        /// reply.
        /// </summary>
        public event _DVdrawEvents_DrawAfterEventHandler DrawAfter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawAfterEvent = (_DVdrawEvents_DrawAfterEventHandler)Delegate.Combine(this.DrawAfterEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawAfterEvent = (_DVdrawEvents_DrawAfterEventHandler)Delegate.Remove(this.DrawAfterEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's DrawBackground. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_DrawBackgroundEventHandler DrawBackground {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawBackgroundEvent = (_DVdrawEvents_DrawBackgroundEventHandler)Delegate.Combine(this.DrawBackgroundEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawBackgroundEvent = (_DVdrawEvents_DrawBackgroundEventHandler)Delegate.Remove(this.DrawBackgroundEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's Draw. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_DrawEventHandler Draw {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawEvent = (_DVdrawEvents_DrawEventHandler)Delegate.Combine(this.DrawEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawEvent = (_DVdrawEvents_DrawEventHandler)Delegate.Remove(this.DrawEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's DrawOverAll. A nonzero reply only skips the default axis
        /// that this control otherwise draws.
        /// </summary>
        public event _DVdrawEvents_DrawOverAllEventHandler DrawOverAll {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawOverAllEvent = (_DVdrawEvents_DrawOverAllEventHandler)Delegate.Combine(this.DrawOverAllEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawOverAllEvent = (_DVdrawEvents_DrawOverAllEventHandler)Delegate.Remove(this.DrawOverAllEvent, value); }
        }

        /// <summary>
        /// Raised on each paint of the drawing surface and gated only by the draw-event freeze
        /// flag.
        /// </summary>
        public event _DVdrawEvents_ScreenPaintEventHandler ScreenPaint {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ScreenPaintEvent = (_DVdrawEvents_ScreenPaintEventHandler)Delegate.Combine(this.ScreenPaintEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ScreenPaintEvent = (_DVdrawEvents_ScreenPaintEventHandler)Delegate.Remove(this.ScreenPaintEvent, value); }
        }

        /// <summary>
        /// Raised before a figure's grips are drawn. A nonzero reply is returned as cancel.
        /// </summary>
        public event _DVdrawEvents_DrawGripsExEventHandler DrawGripsEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawGripsExEvent = (_DVdrawEvents_DrawGripsExEventHandler)Delegate.Combine(this.DrawGripsExEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawGripsExEvent = (_DVdrawEvents_DrawGripsExEventHandler)Delegate.Remove(this.DrawGripsExEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's OpenUrl. The handler may rewrite the URL or cancel with a
        /// nonzero reply.
        /// </summary>
        public event _DVdrawEvents_OpenURLEventHandler OpenURL {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.OpenURLEvent = (_DVdrawEvents_OpenURLEventHandler)Delegate.Combine(this.OpenURLEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.OpenURLEvent = (_DVdrawEvents_OpenURLEventHandler)Delegate.Remove(this.OpenURLEvent, value); }
        }

        /// <summary>
        /// Raised for files the base control hands over through its unknown-file load and save
        /// events. IsOpen tells which of the two applies, and the handler reports success.
        /// </summary>
        public event _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.NeedFileConvertEvent = (_DVdrawEvents_NeedFileConvertEventHandler)Delegate.Combine(this.NeedFileConvertEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.NeedFileConvertEvent = (_DVdrawEvents_NeedFileConvertEventHandler)Delegate.Remove(this.NeedFileConvertEvent, value); }
        }

        /// <summary>
        /// Raised when the open filter text is requested, even while events are frozen. The handler
        /// may replace the text.
        /// </summary>
        public event _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.GetOpenFileFilterFormatEvent = (_DVdrawEvents_GetOpenFileFilterFormatEventHandler)Delegate.Combine(this.GetOpenFileFilterFormatEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.GetOpenFileFilterFormatEvent = (_DVdrawEvents_GetOpenFileFilterFormatEventHandler)Delegate.Remove(this.GetOpenFileFilterFormatEvent, value); }
        }

        /// <summary>
        /// Raised when the save filter text is requested, even while events are frozen. The handler
        /// may replace the text.
        /// </summary>
        public event _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.GetSaveFileFilterFormatEvent = (_DVdrawEvents_GetSaveFileFilterFormatEventHandler)Delegate.Combine(this.GetSaveFileFilterFormatEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.GetSaveFileFilterFormatEvent = (_DVdrawEvents_GetSaveFileFilterFormatEventHandler)Delegate.Remove(this.GetSaveFileFilterFormatEvent, value); }
        }

        /// <summary>
        /// Raised with a file extension. The handler's success flag is returned to the base
        /// control.
        /// </summary>
        public event _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormat {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.IsValidOpenFormatEvent = (_DVdrawEvents_IsValidOpenFormatEventHandler)Delegate.Combine(this.IsValidOpenFormatEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.IsValidOpenFormatEvent = (_DVdrawEvents_IsValidOpenFormatEventHandler)Delegate.Remove(this.IsValidOpenFormatEvent, value); }
        }

        /// <summary>
        /// Raised for each WM_TIMER sent to this control's handle, carrying the id given to
        /// SetTimer. The reply is ignored.
        /// </summary>
        public event _DVdrawEvents_TimerEventHandler Timer {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.TimerEvent = (_DVdrawEvents_TimerEventHandler)Delegate.Combine(this.TimerEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.TimerEvent = (_DVdrawEvents_TimerEventHandler)Delegate.Remove(this.TimerEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's NoFileFind. The handler may give another file name, and a
        /// nonzero reply reports success rather than cancel.
        /// </summary>
        public event _DVdrawEvents_NoFileFindEventHandler NoFileFind {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.NoFileFindEvent = (_DVdrawEvents_NoFileFindEventHandler)Delegate.Combine(this.NoFileFindEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.NoFileFindEvent = (_DVdrawEvents_NoFileFindEventHandler)Delegate.Remove(this.NoFileFindEvent, value); }
        }

        /// <summary>
        /// Raised when an object snap marker is drawn, with the snap mode. A nonzero reply is
        /// returned as cancel.
        /// </summary>
        public event _DVdrawEvents_DrawOsnapEventHandler DrawOsnap {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DrawOsnapEvent = (_DVdrawEvents_DrawOsnapEventHandler)Delegate.Combine(this.DrawOsnapEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DrawOsnapEvent = (_DVdrawEvents_DrawOsnapEventHandler)Delegate.Remove(this.DrawOsnapEvent, value); }
        }

        /// <summary>
        /// Raised from OnResize with the control's width and height cast to short. The reply is
        /// ignored.
        /// </summary>
        public event _DVdrawEvents_SizeWindowEventHandler SizeWindow {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.SizeWindowEvent = (_DVdrawEvents_SizeWindowEventHandler)Delegate.Combine(this.SizeWindowEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.SizeWindowEvent = (_DVdrawEvents_SizeWindowEventHandler)Delegate.Remove(this.SizeWindowEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's scroll event with the offsets by reference, so the
        /// handler can change them or cancel.
        /// </summary>
        public event _DVdrawEvents_ScrollViewEventHandler ScrollView {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ScrollViewEvent = (_DVdrawEvents_ScrollViewEventHandler)Delegate.Combine(this.ScrollViewEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ScrollViewEvent = (_DVdrawEvents_ScrollViewEventHandler)Delegate.Remove(this.ScrollViewEvent, value); }
        }

        /// <summary>
        /// Raised from the base control's ActionDraw with the action's type name, its reference
        /// point and the mouse location.
        /// </summary>
        public event _DVdrawEvents_CommandActionDrawEventHandler CommandActionDraw {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.CommandActionDrawEvent = (_DVdrawEvents_CommandActionDrawEventHandler)Delegate.Combine(this.CommandActionDrawEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.CommandActionDrawEvent = (_DVdrawEvents_CommandActionDrawEventHandler)Delegate.Remove(this.CommandActionDrawEvent, value); }
        }

        /// <summary>
        /// Raised for each point an action filters. The handler may move the point.
        /// </summary>
        public event _DVdrawEvents_FilterPointEventHandler FilterPoint {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.FilterPointEvent = (_DVdrawEvents_FilterPointEventHandler)Delegate.Combine(this.FilterPointEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.FilterPointEvent = (_DVdrawEvents_FilterPointEventHandler)Delegate.Remove(this.FilterPointEvent, value); }
        }

        /// <summary>
        /// Raised when a dimension asks for its text, with the measured length. The handler may
        /// replace the text.
        /// </summary>
        public event _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxt {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.DefaultDimTxtEvent = (_DVdrawEvents_DefaultDimTxtEventHandler)Delegate.Combine(this.DefaultDimTxtEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.DefaultDimTxtEvent = (_DVdrawEvents_DefaultDimTxtEventHandler)Delegate.Remove(this.DefaultDimTxtEvent, value); }
        }

        /// <summary>
        /// Raised when a drawing needs a password, even while events are frozen. The handler
        /// supplies the password or cancels.
        /// </summary>
        public event _DVdrawEvents_GetPasswordEventHandler GetPassword {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.GetPasswordEvent = (_DVdrawEvents_GetPasswordEventHandler)Delegate.Combine(this.GetPasswordEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.GetPasswordEvent = (_DVdrawEvents_GetPasswordEventHandler)Delegate.Remove(this.GetPasswordEvent, value); }
        }

        /// <summary>
        /// Raised with each prompt text from the base control, even while events are frozen. The
        /// handler may replace the text.
        /// </summary>
        public event _DVdrawEvents_JobPromptEventHandler JobPrompt {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobPromptEvent = (_DVdrawEvents_JobPromptEventHandler)Delegate.Combine(this.JobPromptEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobPromptEvent = (_DVdrawEvents_JobPromptEventHandler)Delegate.Remove(this.JobPromptEvent, value); }
        }

        /// <summary>
        /// Raised when an action ends, with its name.
        /// </summary>
        public event _DVdrawEvents_JobEndEventHandler JobEnd {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobEndEvent = (_DVdrawEvents_JobEndEventHandler)Delegate.Combine(this.JobEndEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobEndEvent = (_DVdrawEvents_JobEndEventHandler)Delegate.Remove(this.JobEndEvent, value); }
        }

        /// <summary>
        /// Raised when an action reports an error, with its name.
        /// </summary>
        public event _DVdrawEvents_JobErrorEventHandler JobError {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobErrorEvent = (_DVdrawEvents_JobErrorEventHandler)Delegate.Combine(this.JobErrorEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobErrorEvent = (_DVdrawEvents_JobErrorEventHandler)Delegate.Remove(this.JobErrorEvent, value); }
        }

        /// <summary>
        /// Raised when an action starts. A nonzero reply cancels the start.
        /// </summary>
        public event _DVdrawEvents_JobStartEventHandler JobStart {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobStartEvent = (_DVdrawEvents_JobStartEventHandler)Delegate.Combine(this.JobStartEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobStartEvent = (_DVdrawEvents_JobStartEventHandler)Delegate.Remove(this.JobStartEvent, value); }
        }

        /// <summary>
        /// Raised from the action job loop for key-down messages. The action name is prefixed with
        /// "BaseAction_".
        /// </summary>
        public event _DVdrawEvents_JobKeyDownEventHandler JobKeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobKeyDownEvent = (_DVdrawEvents_JobKeyDownEventHandler)Delegate.Combine(this.JobKeyDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobKeyDownEvent = (_DVdrawEvents_JobKeyDownEventHandler)Delegate.Remove(this.JobKeyDownEvent, value); }
        }

        /// <summary>
        /// Raised from the action job loop for character messages, with the prefixed action name.
        /// </summary>
        public event _DVdrawEvents_JobKeyPressEventHandler JobKeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobKeyPressEvent = (_DVdrawEvents_JobKeyPressEventHandler)Delegate.Combine(this.JobKeyPressEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobKeyPressEvent = (_DVdrawEvents_JobKeyPressEventHandler)Delegate.Remove(this.JobKeyPressEvent, value); }
        }

        /// <summary>
        /// Raised from the action job loop for mouse-button-down messages, with the prefixed action
        /// name and view coordinates.
        /// </summary>
        public event _DVdrawEvents_JobMouseDownEventHandler JobMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobMouseDownEvent = (_DVdrawEvents_JobMouseDownEventHandler)Delegate.Combine(this.JobMouseDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobMouseDownEvent = (_DVdrawEvents_JobMouseDownEventHandler)Delegate.Remove(this.JobMouseDownEvent, value); }
        }

        /// <summary>
        /// Raised on each pass of an action's job loop with the unprefixed type name. A nonzero
        /// reply cancels the pass before any message is relayed.
        /// </summary>
        public event _DVdrawEvents_JobLoopEventHandler JobLoop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.JobLoopEvent = (_DVdrawEvents_JobLoopEventHandler)Delegate.Combine(this.JobLoopEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.JobLoopEvent = (_DVdrawEvents_JobLoopEventHandler)Delegate.Remove(this.JobLoopEvent, value); }
        }

        /// <summary>
        /// Raised from WndProc for ids posted with PostCommandId.
        /// </summary>
        public event _DVdrawEvents_CommandIdEventHandler CommandId {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.CommandIdEvent = (_DVdrawEvents_CommandIdEventHandler)Delegate.Combine(this.CommandIdEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.CommandIdEvent = (_DVdrawEvents_CommandIdEventHandler)Delegate.Remove(this.CommandIdEvent, value); }
        }

        /// <summary>
        /// Raised for each command executed on the command line, even while events are frozen. The
        /// handler may set success.
        /// </summary>
        public event _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecute {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.CommandLineExecuteEvent = (_DVdrawEvents_CommandLineExecuteEventHandler)Delegate.Combine(this.CommandLineExecuteEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.CommandLineExecuteEvent = (_DVdrawEvents_CommandLineExecuteEventHandler)Delegate.Remove(this.CommandLineExecuteEvent, value); }
        }

        /// <summary>
        /// Raised by the property grid for each property. The handler can set isvisible to hide it,
        /// matched by component type name and property name.
        /// </summary>
        public event MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate FilterVisibilityProperty {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.FilterVisibilityPropertyEvent = (MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate)Delegate.Combine(this.FilterVisibilityPropertyEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.FilterVisibilityPropertyEvent = (MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate)Delegate.Remove(this.FilterVisibilityPropertyEvent, value); }
        }

        /// <summary>
        /// Raised by the property grid for each property. The handler can set isreadonly to lock
        /// it.
        /// </summary>
        public event MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate FilterReadOnlyProperty {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.FilterReadOnlyPropertyEvent = (MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate)Delegate.Combine(this.FilterReadOnlyPropertyEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.FilterReadOnlyPropertyEvent = (MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate)Delegate.Remove(this.FilterReadOnlyPropertyEvent, value); }
        }

        /// <summary>
        /// Raised when the grid's selected item moves, with the old and new type and property
        /// names. The handler can cancel the move.
        /// </summary>
        public event global::vdPropertyGrid.SelectedGridItemChangedDelegate SelectedGridItemChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.SelectedGridItemChangedEvent = (global::vdPropertyGrid.SelectedGridItemChangedDelegate)Delegate.Combine(this.SelectedGridItemChangedEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.SelectedGridItemChangedEvent = (global::vdPropertyGrid.SelectedGridItemChangedDelegate)Delegate.Remove(this.SelectedGridItemChangedEvent, value); }
        }

        /// <summary>
        /// Raised before the grid shows a new object. The handler can cancel the change.
        /// </summary>
        public event global::vdPropertyGrid.SelectedObjectChangeDelegate SelectedObjectChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.SelectedObjectChangeEvent = (global::vdPropertyGrid.SelectedObjectChangeDelegate)Delegate.Combine(this.SelectedObjectChangeEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.SelectedObjectChangeEvent = (global::vdPropertyGrid.SelectedObjectChangeDelegate)Delegate.Remove(this.SelectedObjectChangeEvent, value); }
        }

        /// <summary>
        /// Raised from the view's key-down handler after KeyDown. It fires only while an overall
        /// action has started and its action list, when present, holds at least two entries.
        /// </summary>
        public event _DVdrawEvents_JobKeyDownEventHandler ActionKeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ActionKeyDownEvent = (_DVdrawEvents_JobKeyDownEventHandler)Delegate.Combine(this.ActionKeyDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ActionKeyDownEvent = (_DVdrawEvents_JobKeyDownEventHandler)Delegate.Remove(this.ActionKeyDownEvent, value); }
        }

        /// <summary>
        /// Raised from the view's key-press handler under the same action conditions as
        /// ActionKeyDown.
        /// </summary>
        public event _DVdrawEvents_JobKeyPressEventHandler ActionKeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ActionKeyPressEvent = (_DVdrawEvents_JobKeyPressEventHandler)Delegate.Combine(this.ActionKeyPressEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ActionKeyPressEvent = (_DVdrawEvents_JobKeyPressEventHandler)Delegate.Remove(this.ActionKeyPressEvent, value); }
        }

        /// <summary>
        /// Raised from the view's mouse-down handler only for a started overall action whose list
        /// holds more than one entry.
        /// </summary>
        public event _DVdrawEvents_JobMouseDownEventHandler ActionMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ActionMouseDownEvent = (_DVdrawEvents_JobMouseDownEventHandler)Delegate.Combine(this.ActionMouseDownEvent, value); }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ActionMouseDownEvent = (_DVdrawEvents_JobMouseDownEventHandler)Delegate.Remove(this.ActionMouseDownEvent, value); }
        }

        /// <summary>
        /// On the finalizer path only the base runs; managed members are touched only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (!disposing) {
                base.Dispose(disposing);
                return;
            }

            // Handlers are detached before the active document is cleared, so clearing it raises
            // nothing back into this control. That includes vDBaseControl_UnInitializeDocument, so
            // mCvdDocument and mActions are not nulled by it here.
            UnInitBaseControlEvents();
            if (vdFramedControl != null && vdFramedControl.BaseControl != null)
                vdFramedControl.BaseControl.SetActiveDocument(null);

            // The license from LicenseManager.Validate is disposed and set to null, so a second
            // Dispose call skips it; components gets the same treatment.
            if (this.license != null) {
                license.Dispose();
                license = null;
            }

            if (this.components != null) {
                components.Dispose();
                components = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        ///<Summary>Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</Summary>
        private void InitializeComponent() {
            this.vdFramedControl = new vdControls.vdFramedControl();
            this.SuspendLayout();
            // 
            // vdFramedControl
            // 
            this.vdFramedControl.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
            this.vdFramedControl.AllowDrop = true;
            this.vdFramedControl.DisplayPolarCoord = false;
            this.vdFramedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vdFramedControl.HistoryLines = ((uint) (3u));
            this.vdFramedControl.Location = new System.Drawing.Point(0, 0);
            this.vdFramedControl.Name = "vdFramedControl";
            this.vdFramedControl.PropertyGridWidth = ((uint) (300u));
            this.vdFramedControl.Size = new System.Drawing.Size(412, 293);
            this.vdFramedControl.TabIndex = 0;
            // 
            // VdProControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vdFramedControl);
            this.Name = "VdProControl";
            this.Size = new System.Drawing.Size(412, 293);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Win32 timer message. WndProc turns it into the Timer event for timers that SetTimer
        /// created on this control's handle.
        /// </summary>
        private const int WM_TIMER = 0x0113;

        /// <summary>
        /// Layout bit flags, tested one by one in UpdateLayout. ScrollBar and StatusBar are applied
        /// after them and override the scroll and status bar bits.
        /// </summary>
        private FrameDisplay mFrames = FrameDisplay.Default;
        /// <summary>
        /// Bit 1 shows the horizontal scroll bar and bit 2 the vertical one, so the default 3 shows
        /// both and 0 hides both.
        /// </summary>
        private short mScrollBar = (short)3;
        private bool mStatusBar = true;
        /// <summary>
        /// Besides the status bar pane, this flag gates OnProgressBarPercent, so ProgressBarPercent
        /// is never raised while it is false.
        /// </summary>
        private bool mEnableProgressBar = true;
        private bool mStatusBarOptionGrid = true;
        private bool mStatusBarOptionOrtho = true;
        private bool mStatusBarOptionOsnap = true;
        private bool mStatusBarOptionSnap = true;
        /// <summary>
        /// These three freeze flags start true, so draw, figure-draw and entity events stay silent
        /// until the host unfreezes them. mFreezeEvents, below, starts false and blocks most relays
        /// when set.
        /// </summary>
        private bool mFreezeDrawEntityEvents = true;
        private bool mFreezeDrawEvents = true;
        private bool mFreezeEntityEvents = true;
        /// <summary>
        /// Drawing file that vDBaseControl_AfterNewDocument opens into every new active document.
        /// </summary>
        private string mPropFileName = "";
        /// <summary>
        /// Document settings from here to mShowWCSAxis are cached so the property getters work
        /// without a document. vDBaseControl_InitializeDocument copies them into each document it
        /// initializes.
        /// </summary>
        private int mImageSaveSize = 768;
        private short mCrossSize = (short)50;
        private int mCurveResolution = 500;
        private bool mEnableToolTips = true;
        private bool mEnableURLs = true;
        private short mGripSize = (short)10;
        private bool mStatusBarPaper = false;
        private bool mStatusBarMenu = false;

        private License license = null;
        private short mOSnapSize = (short)10;
        private short mPickSize = (short)15;
        /// <summary>
        /// Colors are kept as "(r,g,b)" text and converted by StringColorToSysColor each time they
        /// are applied.
        /// </summary>
        private string mCursorColor = "(0,0,0)";
        private string mGripColor = "(0,0,255)";
        private string mOSnapColor = "(255,255,0)";
        private string mRubberBandColor = "(0,0,0)";
        private bool mUndoMode = true;
        /// <summary>
        /// Parsed case-insensitively into VdConstCodePage by Enum.Parse. A name that is no member
        /// makes Enum.Parse throw ArgumentException, both in the DwgCodePage setter and during
        /// document initialization.
        /// </summary>
        private string mdcodepage = "SYSTEM";
        /// <summary>
        /// Resources directory applied by UpdateResourcesDirectory. An empty or missing directory
        /// leaves the library's current resources directory unchanged.
        /// </summary>
        private string mVdrawRes = "";
        /// <summary>
        /// Chooses the cursor built by CreateCursor. The Custom mode uses mCustomMousePointer first
        /// and mCustomMousePointerFileName second.
        /// </summary>
        private VDrawI5.VdConstMouse mMousePointer = VDrawI5.VdConstMouse.Default;
        private stdole.IPictureDisp mCustomMousePointer = null;
        private string mCustomMousePointerFileName = null;
        private bool mFreezeEvents = false;
        private bool mBackupOnSave = false;
        private stdole.IFontDisp mAltTTFFont;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value. vdNone turns the document's
        /// UCS axis off, and other values pick the style DefaultVdrawWrapperDrawCCSAxis draws.
        /// </summary>
        private VDrawI5.VdConstUCSIcon mShowWCSAxis;

        /// <summary>
        /// One render wrapper shared by every caller. GetRender re-points it on each call, so a
        /// vdRender handed out earlier, through Render, ScreenRender or a draw event, then refers
        /// to the newest render.
        /// </summary>
        private cvdRender mRender = new IxreNia.cvdRender();
        /// <summary>
        /// Created with no document and switched by SelectDocument in the document initialize and
        /// uninitialize handlers. Its PropertyChanged handler is attached only while a document is
        /// selected.
        /// </summary>
        private cvdUtility mUtility = new cvdUtility((MiviTro.Professional.vdObjects.vdDocument)null);
        /// <summary>
        /// Both wrappers are null until vDBaseControl_InitializeDocument runs and again after
        /// vDBaseControl_UnInitializeDocument, so ActiveDocument and Actions can return null.
        /// </summary>
        private cvdDocument mCvdDocument;
        private cvdActions mActions;
        /// <summary>
        /// Ten text slots, positions 0 to 9. SetEventParamValue fills them while a handler runs,
        /// and GetEventParamValue reads and clears them after it returns.
        /// </summary>
        private string[] paramvalues = new string[10];

        #region Constructor and Destructor
        /// <summary>
        /// CheckForIllegalCrossThreadCalls is a static Windows Forms switch, so turning it off here
        /// affects every control in the process.
        /// </summary>
        public VdProControl() {
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            // LicenseManager.Validate throws LicenseException when the provider grants no license,
            // so construction fails before any child control exists.
            this.license = System.ComponentModel.LicenseManager.Validate(typeof(VdProControl), this);
            InitializeComponent();
            // Auto grips start off; the EnableAutoGripOn property can turn them on later.
            vdFramedControl.BaseControl.EnableAutoGripOn = false;
            // Handlers are hooked before EnsureDocument, so an InitializeDocument raised while the
            // first document is created already reaches vDBaseControl_InitializeDocument and fills
            // mCvdDocument and mActions.
            InitBaseControlEvents();

            vdFramedControl.BaseControl.EnsureDocument();
            // The document has no action control until OnLoad assigns BaseControl.
            vdFramedControl.BaseControl.ActiveDocument.ActionControl = null;

        }

        /// <summary>
        /// Once loaded, the document gets its action control, then UpdateOnLoad applies layout,
        /// status bar options and the resources directory. Both UpdateLayout and
        /// UpdateResourcesDirectory return early without a document.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            vdFramedControl.BaseControl.ActiveDocument.ActionControl = vdFramedControl.BaseControl;
            UpdateOnLoad();
        }

        /// <summary>
        /// Keeps the framed control's polar coordinate display in step with the utility's
        /// coordinate mode; any mode other than Polar turns the display off.
        /// </summary>
        void mUtility_PropertyChanged(object sender) {
            if (this.vdFramedControl == null) return;

            cvdUtility u = sender as cvdUtility;
            if (u == null) return;

            this.vdFramedControl.DisplayPolarCoord = u.CoordMode == VdConstCoordMode.Polar;
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnInitBaseControlEvents, and Dispose
        /// relies on that pairing. Removal works with a freshly built delegate because delegates
        /// compare equal by target and method. A handler added here without its removal there stays
        /// attached after disposal.
        /// </summary>
        private void InitBaseControlEvents() {
            vdFramedControl.BaseControl.vdKeyPress += new MiviTro.Professional.Control.KeyPressEventHandler(vDBaseControl_KeyPress);
            vdFramedControl.BaseControl.DrawBackground += new MiviTro.Professional.Control.DrawBackgroundEventHandler(vDBaseControl_DrawBackground);
            vdFramedControl.BaseControl.vdScroll += new MiviTro.Professional.Control.ScrollEventHandler(vDBaseControl_Scroll);
            vdFramedControl.BaseControl.vdDragDrop += new MiviTro.Professional.Control.DragDropEventHandler(vDBaseControl_DragDrop);
            vdFramedControl.BaseControl.vdMouseUp += new MiviTro.Professional.Control.MouseUpEventHandler(vDBaseControl_MouseUp);
            vdFramedControl.BaseControl.UnInitializeDocument += new MiviTro.Professional.Control.UnInitializeDocumentEventHandler(this.vDBaseControl_UnInitializeDocument);
            vdFramedControl.BaseControl.GetOpenFileFilterFormat += new MiviTro.Professional.Control.GetOpenFileFilterFormatEventHandler(vDBaseControl_GetOpenFileFilterFormat);
            vdFramedControl.BaseControl.ActionDraw += new MiviTro.Professional.Control.ActionDrawEventHandler(vDBaseControl_ActionDraw);
            vdFramedControl.BaseControl.ActionJobLoopEx += new MiviTro.Professional.Control.ActionJobLoopExEventHandler(vDBaseControl_ActionJobLoop);
            vdFramedControl.BaseControl.Draw += new MiviTro.Professional.Control.DrawEventHandler(vDBaseControl_Draw); ;
            vdFramedControl.BaseControl.AddItem += new MiviTro.Professional.Control.AddItemEventHandler(vDBaseControl_AddItem);
            vdFramedControl.BaseControl.vdMouseHover += new MiviTro.Professional.Control.MouseHoverEventHandler(vDBaseControl_MouseHover);
            vdFramedControl.BaseControl.vdKeyUp += new MiviTro.Professional.Control.KeyUpEventHandler(vDBaseControl_KeyUp);
            vdFramedControl.BaseControl.LoadUnknownFileName += new MiviTro.Professional.Control.LoadUnknownFileNameEventHandler(vDBaseControl_LoadUnknownFileName);
            vdFramedControl.BaseControl.AfterNewDocument += new MiviTro.Professional.Control.AfterNewDocumentEventHandler(vDBaseControl_AfterNewDocument);
            vdFramedControl.BaseControl.Progress += new MiviTro.Professional.Control.ProgressEventHandler(vDBaseControl_Progress);
            // Coordinate text changes come from the framed control itself, not from BaseControl.
            vdFramedControl.ChangeCoord += new vdControls.ChangeCoordEventHandler(vdFramedControl_ChangeCoord);
            vdFramedControl.BaseControl.vdDragEnter += new MiviTro.Professional.Control.DragEnterEventHandler(this.vDBaseControl_DragEnter);
            vdFramedControl.BaseControl.FilterFigure += new MiviTro.Professional.Control.FilterFigureEventHandler(this.vDBaseControl_FilterFigure);
            vdFramedControl.BaseControl.vdMouseEnter += new MiviTro.Professional.Control.MouseEnterEventHandler(vDBaseControl_MouseEnter);
            vdFramedControl.BaseControl.vdMouseDown += new MiviTro.Professional.Control.MouseDownEventHandler(vDBaseControl_MouseDown);
            vdFramedControl.BaseControl.BeforeModifyObject += new MiviTro.Professional.Control.BeforeModifyObjectEventHandler(vDBaseControl_BeforeModifyObject);
            vdFramedControl.BaseControl.vdMouseDoubleClick += new MiviTro.Professional.Control.MouseDoubleClickEventHandler(vDBaseControl_MouseDoubleClick);
            vdFramedControl.BaseControl.vdMouseLeave += new MiviTro.Professional.Control.MouseLeaveEventHandler(vDBaseControl_MouseLeave);
            vdFramedControl.BaseControl.AfterAddItem += new MiviTro.Professional.Control.AfterAddItemEventHandler(this.vDBaseControl_AfterAddItem);
            vdFramedControl.BaseControl.GetFileImagePreview += new MiviTro.Professional.Control.GetFileImagePreviewEventHandler(this.vDBaseControl_GetFileImagePreview);
            vdFramedControl.BaseControl.GetGripPoints += new MiviTro.Professional.Control.GetGripPointsEventHandler(this.vDBaseControl_GetGripPoints);
            vdFramedControl.BaseControl.FigureDrawGrips += new MiviTro.Professional.Control.FigureDrawGripsEventHandler(this.vDBaseControl_FigureDrawGrips);
            vdFramedControl.BaseControl.GetSaveFileFilterFormat += new MiviTro.Professional.Control.GetSaveFileFilterFormatEventHandler(this.vDBaseControl_GetSaveFileFilterFormat);
            vdFramedControl.BaseControl.vdKeyDown += new MiviTro.Professional.Control.KeyDownEventHandler(this.vDBaseControl_KeyDown);
            vdFramedControl.BaseControl.IsValidOpenFormat += new MiviTro.Professional.Control.IsValidOpenFormatEventHandler(this.vDBaseControl_IsValidOpenFormat);
            vdFramedControl.BaseControl.InitializeDocument += new MiviTro.Professional.Control.InitializeDocumentEventHandler(this.vDBaseControl_InitializeDocument);
            vdFramedControl.BaseControl.MoveGripPointsAt += new MiviTro.Professional.Control.MoveGripPointsAtEventHandler(this.vDBaseControl_MoveGripPointsAt);
            vdFramedControl.BaseControl.DrawAfter += new MiviTro.Professional.Control.DrawAfterEventHandler(this.vDBaseControl_DrawAfter);
            vdFramedControl.BaseControl.AfterModifyObject += new MiviTro.Professional.Control.AfterModifyObjectEventHandler(this.vDBaseControl_AfterModifyObject);
            vdFramedControl.BaseControl.ActionDrawOsnap += new MiviTro.Professional.Control.ActionDrawOsnapEventHandler(this.vDBaseControl_ActionDrawOsnap);
            vdFramedControl.BaseControl.InitBaseAction += new MiviTro.Professional.Control.InitBaseActionEventHandler(this.vDBaseControl_InitBaseAction);
            vdFramedControl.BaseControl.WindowProc += new MiviTro.Professional.Control.WindowProcEventHandler(this.vDBaseControl_WindowProc);
            vdFramedControl.BaseControl.GetPassWord += new MiviTro.Professional.Control.GetPassWordEventHandler(this.vDBaseControl_GetPassWord);
            vdFramedControl.BaseControl.OpenUrl += new MiviTro.Professional.Control.OpenUrlEventHandler(this.vDBaseControl_OpenUrl);
            vdFramedControl.BaseControl.vdDoubleClick += new MiviTro.Professional.Control.DoubleClickEventHandler(this.vDBaseControl_DoubleClick);
            vdFramedControl.BaseControl.ResizeControlWindow += new MiviTro.Professional.Control.ResizeControlWindowEventHandler(this.vDBaseControl_ResizeControlWindow);
            vdFramedControl.BaseControl.vdResize += new MiviTro.Professional.Control.ResizeEventHandler(this.vDBaseControl_Resize);
            vdFramedControl.BaseControl.DrawAfterFigure += new MiviTro.Professional.Control.DrawAfterFigureEventHandler(this.vDBaseControl_DrawAfterFigure);
            vdFramedControl.BaseControl.vdPaint += new MiviTro.Professional.Control.PaintEventHandler(this.vDBaseControl_Paint);
            vdFramedControl.BaseControl.SaveUnknownFileName += new MiviTro.Professional.Control.SaveUnknownFileNameEventHandler(this.vDBaseControl_SaveUnknownFileName);
            vdFramedControl.BaseControl.vdDragLeave += new MiviTro.Professional.Control.DragLeaveEventHandler(this.vDBaseControl_DragLeave);
            vdFramedControl.BaseControl.vdDragOver += new MiviTro.Professional.Control.DragOverEventHandler(this.vDBaseControl_DragOver);
            vdFramedControl.BaseControl.EraseObject += new MiviTro.Professional.Control.EraseObjectEventHandler(this.vDBaseControl_EraseObject);
            vdFramedControl.BaseControl.BeforeOpenDocument += new MiviTro.Professional.Control.BeforeOpenDocumentEventHandler(this.vDBaseControl_BeforeOpenDocument);
            vdFramedControl.BaseControl.Prompt += new MiviTro.Professional.Control.PromptEventHandler(this.vDBaseControl_Prompt);
            vdFramedControl.BaseControl.NoFileFind += new MiviTro.Professional.Control.NoFileFindEventHandler(this.vDBaseControl_NoFileFind);
            vdFramedControl.BaseControl.DrawOverAll += new MiviTro.Professional.Control.DrawOverAllEventHandler(this.vDBaseControl_DrawOverAll);
            vdFramedControl.BaseControl.AfterOpenDocument += new MiviTro.Professional.Control.AfterOpenDocumentEventHandler(this.vDBaseControl_AfterOpenDocument);
            vdFramedControl.BaseControl.vdMouseMove += new MiviTro.Professional.Control.MouseMoveEventHandler(this.vDBaseControl_MouseMove);
            vdFramedControl.BaseControl.DrawFigure += new MiviTro.Professional.Control.DrawFigureEventHandler(this.vDBaseControl_DrawFigure);
            vdFramedControl.BaseControl.vdMouseWheel += new MiviTro.Professional.Control.MouseWheelEventHandler(this.vDBaseControl_MouseWheel);
            vdFramedControl.BaseControl.vdHandleDestroyed += new MiviTro.Professional.Control.HandleDestroyedEventHandler(this.vDBaseControl_HandleDestroyed);
            vdFramedControl.BaseControl.HandleCreated += new System.EventHandler(this.vDBaseControl_HandleCreated);
            vdFramedControl.BaseControl.ControlCreated += new MiviTro.Professional.Control.ControlCreatedEventHandler(this.vDBaseControl_ControlCreated);
            vdFramedControl.BaseControl.FilterActionPoint += new MiviTro.Professional.Control.FilterActionPointEventHandler(BaseControl_FilterActionPoint);
            vdFramedControl.BaseControl.GetDimensionText += new MiviTro.Professional.Control.GetDimensionTextEventHandler(BaseControl_GetDimensionText);
            vdFramedControl.BaseControl.ActionStart += new MiviTro.Professional.Control.ActionStartEventHandler(BaseControl_ActionStart);
            vdFramedControl.BaseControl.ActionEnd += new MiviTro.Professional.Control.ActionEndEventHandler(BaseControl_ActionEnd);
            vdFramedControl.BaseControl.ActionError += new MiviTro.Professional.Control.ActionErrorEventHandler(BaseControl_ActionError);
            // The property grid and command line events below relay their own arguments, and no
            // event parameter slot is read back for them.
            vdFramedControl.vdGrid.PropertyValueChanged += new global::vdPropertyGrid.PropertyValueChangedDelegate(vdGrid_PropertyValueChanged);
            this.vdFramedControl.CommandLine.CommandExecute += new MiviTro.Professional.vdCommandLine.CommandExecuteEventHandler(CommandLine_CommandExecute);
            vdFramedControl.vdGrid.FilterReadOnlyProperty += new MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate(vdGrid_FilterReadOnlyProperty);
            vdFramedControl.vdGrid.FilterVisibilityProperty += new MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate(vdGrid_FilterVisibilityProperty);
            vdFramedControl.vdGrid.SelectedGridItemChanged += new global::vdPropertyGrid.SelectedGridItemChangedDelegate(vdGrid_SelectedGridItemChanged);
            vdFramedControl.vdGrid.SelectedObjectChange += new global::vdPropertyGrid.SelectedObjectChangeDelegate(vdGrid_SelectedObjectChange);
        }

        /// <summary>
        /// The grid relays share one rule: nothing while FreezeEvents is set, otherwise the sink
        /// when present, otherwise the delegate. The ref cancel or flag passes straight through.
        /// </summary>
        void vdGrid_SelectedObjectChange(object newObject, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mEventsExtra != null) this.mEventsExtra.SelectedObjectChange(newObject, ref cancel);
            else if (this.SelectedObjectChangeEvent != null) this.SelectedObjectChangeEvent(newObject, ref cancel);
        }

        void vdGrid_SelectedGridItemChanged(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mEventsExtra != null) this.mEventsExtra.SelectedGridItemChanged(oldComponentTypeName, oldPropertyName, newComponentTypeName, newPropertyName,ref cancel);
            else if (this.SelectedGridItemChangedEvent != null) this.SelectedGridItemChangedEvent(oldComponentTypeName, oldPropertyName, newComponentTypeName, newPropertyName,ref cancel);
        }

        void vdGrid_FilterVisibilityProperty(string ComponentTypeName, string PropertyName, ref bool isvisible) {
            if (this.mFreezeEvents) return;
            if (this.mEventsExtra != null) this.mEventsExtra.FilterVisibilityProperty(ComponentTypeName, PropertyName, ref isvisible);
            else if (this.FilterVisibilityPropertyEvent != null) this.FilterVisibilityPropertyEvent(ComponentTypeName, PropertyName, ref isvisible);
        }

        void vdGrid_FilterReadOnlyProperty(string ComponentTypeName, string PropertyName, ref bool isreadonly) {
            if (this.mFreezeEvents) return;
            if (this.mEventsExtra != null) this.mEventsExtra.FilterReadOnlyProperty(ComponentTypeName, PropertyName, ref isreadonly);
            else if (this.FilterReadOnlyPropertyEvent != null) this.FilterReadOnlyPropertyEvent(ComponentTypeName, PropertyName, ref isreadonly);
        }

        /// <summary>
        /// Mirror of InitBaseControlEvents. It returns quietly when the child was never created.
        /// </summary>
        private void UnInitBaseControlEvents() {
            if (this.vdFramedControl == null) return;
            vdFramedControl.BaseControl.vdKeyPress -= new MiviTro.Professional.Control.KeyPressEventHandler(vDBaseControl_KeyPress);
            vdFramedControl.BaseControl.DrawBackground -= new MiviTro.Professional.Control.DrawBackgroundEventHandler(vDBaseControl_DrawBackground);
            vdFramedControl.BaseControl.vdScroll -= new MiviTro.Professional.Control.ScrollEventHandler(vDBaseControl_Scroll);
            vdFramedControl.BaseControl.vdDragDrop -= new MiviTro.Professional.Control.DragDropEventHandler(vDBaseControl_DragDrop);
            vdFramedControl.BaseControl.vdMouseUp -= new MiviTro.Professional.Control.MouseUpEventHandler(vDBaseControl_MouseUp);
            vdFramedControl.BaseControl.UnInitializeDocument -= new MiviTro.Professional.Control.UnInitializeDocumentEventHandler(this.vDBaseControl_UnInitializeDocument);
            vdFramedControl.BaseControl.GetOpenFileFilterFormat -= new MiviTro.Professional.Control.GetOpenFileFilterFormatEventHandler(vDBaseControl_GetOpenFileFilterFormat);
            vdFramedControl.BaseControl.ActionDraw -= new MiviTro.Professional.Control.ActionDrawEventHandler(vDBaseControl_ActionDraw);
            vdFramedControl.BaseControl.ActionJobLoopEx -= new MiviTro.Professional.Control.ActionJobLoopExEventHandler(vDBaseControl_ActionJobLoop);
            vdFramedControl.BaseControl.Draw -= new MiviTro.Professional.Control.DrawEventHandler(vDBaseControl_Draw); ;
            vdFramedControl.BaseControl.AddItem -= new MiviTro.Professional.Control.AddItemEventHandler(vDBaseControl_AddItem);
            vdFramedControl.BaseControl.vdMouseHover -= new MiviTro.Professional.Control.MouseHoverEventHandler(vDBaseControl_MouseHover);
            vdFramedControl.BaseControl.vdKeyUp -= new MiviTro.Professional.Control.KeyUpEventHandler(vDBaseControl_KeyUp);
            vdFramedControl.BaseControl.LoadUnknownFileName -= new MiviTro.Professional.Control.LoadUnknownFileNameEventHandler(vDBaseControl_LoadUnknownFileName);
            vdFramedControl.BaseControl.AfterNewDocument -= new MiviTro.Professional.Control.AfterNewDocumentEventHandler(vDBaseControl_AfterNewDocument);
            vdFramedControl.BaseControl.Progress -= new MiviTro.Professional.Control.ProgressEventHandler(vDBaseControl_Progress);
            vdFramedControl.ChangeCoord -= new vdControls.ChangeCoordEventHandler(vdFramedControl_ChangeCoord);
            vdFramedControl.BaseControl.vdDragEnter -= new MiviTro.Professional.Control.DragEnterEventHandler(this.vDBaseControl_DragEnter);
            vdFramedControl.BaseControl.FilterFigure -= new MiviTro.Professional.Control.FilterFigureEventHandler(this.vDBaseControl_FilterFigure);
            vdFramedControl.BaseControl.vdMouseEnter -= new MiviTro.Professional.Control.MouseEnterEventHandler(vDBaseControl_MouseEnter);
            vdFramedControl.BaseControl.vdMouseDown -= new MiviTro.Professional.Control.MouseDownEventHandler(vDBaseControl_MouseDown);
            vdFramedControl.BaseControl.BeforeModifyObject -= new MiviTro.Professional.Control.BeforeModifyObjectEventHandler(vDBaseControl_BeforeModifyObject);
            vdFramedControl.BaseControl.vdMouseDoubleClick -= new MiviTro.Professional.Control.MouseDoubleClickEventHandler(vDBaseControl_MouseDoubleClick);
            vdFramedControl.BaseControl.vdMouseLeave -= new MiviTro.Professional.Control.MouseLeaveEventHandler(vDBaseControl_MouseLeave);
            vdFramedControl.BaseControl.AfterAddItem -= new MiviTro.Professional.Control.AfterAddItemEventHandler(this.vDBaseControl_AfterAddItem);
            vdFramedControl.BaseControl.GetFileImagePreview -= new MiviTro.Professional.Control.GetFileImagePreviewEventHandler(this.vDBaseControl_GetFileImagePreview);
            vdFramedControl.BaseControl.GetGripPoints -= new MiviTro.Professional.Control.GetGripPointsEventHandler(this.vDBaseControl_GetGripPoints);
            vdFramedControl.BaseControl.FigureDrawGrips -= new MiviTro.Professional.Control.FigureDrawGripsEventHandler(this.vDBaseControl_FigureDrawGrips);
            vdFramedControl.BaseControl.GetSaveFileFilterFormat -= new MiviTro.Professional.Control.GetSaveFileFilterFormatEventHandler(this.vDBaseControl_GetSaveFileFilterFormat);
            vdFramedControl.BaseControl.vdKeyDown -= new MiviTro.Professional.Control.KeyDownEventHandler(this.vDBaseControl_KeyDown);
            vdFramedControl.BaseControl.IsValidOpenFormat -= new MiviTro.Professional.Control.IsValidOpenFormatEventHandler(this.vDBaseControl_IsValidOpenFormat);
            vdFramedControl.BaseControl.InitializeDocument -= new MiviTro.Professional.Control.InitializeDocumentEventHandler(this.vDBaseControl_InitializeDocument);
            vdFramedControl.BaseControl.MoveGripPointsAt -= new MiviTro.Professional.Control.MoveGripPointsAtEventHandler(this.vDBaseControl_MoveGripPointsAt);
            vdFramedControl.BaseControl.DrawAfter -= new MiviTro.Professional.Control.DrawAfterEventHandler(this.vDBaseControl_DrawAfter);
            vdFramedControl.BaseControl.AfterModifyObject -= new MiviTro.Professional.Control.AfterModifyObjectEventHandler(this.vDBaseControl_AfterModifyObject);
            vdFramedControl.BaseControl.ActionDrawOsnap -= new MiviTro.Professional.Control.ActionDrawOsnapEventHandler(this.vDBaseControl_ActionDrawOsnap);
            vdFramedControl.BaseControl.InitBaseAction -= new MiviTro.Professional.Control.InitBaseActionEventHandler(this.vDBaseControl_InitBaseAction);
            vdFramedControl.BaseControl.WindowProc -= new MiviTro.Professional.Control.WindowProcEventHandler(this.vDBaseControl_WindowProc);
            vdFramedControl.BaseControl.GetPassWord -= new MiviTro.Professional.Control.GetPassWordEventHandler(this.vDBaseControl_GetPassWord);
            vdFramedControl.BaseControl.OpenUrl -= new MiviTro.Professional.Control.OpenUrlEventHandler(this.vDBaseControl_OpenUrl);
            vdFramedControl.BaseControl.vdDoubleClick -= new MiviTro.Professional.Control.DoubleClickEventHandler(this.vDBaseControl_DoubleClick);
            vdFramedControl.BaseControl.ResizeControlWindow -= new MiviTro.Professional.Control.ResizeControlWindowEventHandler(this.vDBaseControl_ResizeControlWindow);
            vdFramedControl.BaseControl.vdResize -= new MiviTro.Professional.Control.ResizeEventHandler(this.vDBaseControl_Resize);
            vdFramedControl.BaseControl.DrawAfterFigure -= new MiviTro.Professional.Control.DrawAfterFigureEventHandler(this.vDBaseControl_DrawAfterFigure);
            vdFramedControl.BaseControl.vdPaint -= new MiviTro.Professional.Control.PaintEventHandler(this.vDBaseControl_Paint);
            vdFramedControl.BaseControl.SaveUnknownFileName -= new MiviTro.Professional.Control.SaveUnknownFileNameEventHandler(this.vDBaseControl_SaveUnknownFileName);
            vdFramedControl.BaseControl.vdDragLeave -= new MiviTro.Professional.Control.DragLeaveEventHandler(this.vDBaseControl_DragLeave);
            vdFramedControl.BaseControl.vdDragOver -= new MiviTro.Professional.Control.DragOverEventHandler(this.vDBaseControl_DragOver);
            vdFramedControl.BaseControl.EraseObject -= new MiviTro.Professional.Control.EraseObjectEventHandler(this.vDBaseControl_EraseObject);
            vdFramedControl.BaseControl.BeforeOpenDocument -= new MiviTro.Professional.Control.BeforeOpenDocumentEventHandler(this.vDBaseControl_BeforeOpenDocument);
            vdFramedControl.BaseControl.Prompt -= new MiviTro.Professional.Control.PromptEventHandler(this.vDBaseControl_Prompt);
            vdFramedControl.BaseControl.NoFileFind -= new MiviTro.Professional.Control.NoFileFindEventHandler(this.vDBaseControl_NoFileFind);
            vdFramedControl.BaseControl.DrawOverAll -= new MiviTro.Professional.Control.DrawOverAllEventHandler(this.vDBaseControl_DrawOverAll);
            vdFramedControl.BaseControl.AfterOpenDocument -= new MiviTro.Professional.Control.AfterOpenDocumentEventHandler(this.vDBaseControl_AfterOpenDocument);
            vdFramedControl.BaseControl.vdMouseMove -= new MiviTro.Professional.Control.MouseMoveEventHandler(this.vDBaseControl_MouseMove);
            vdFramedControl.BaseControl.DrawFigure -= new MiviTro.Professional.Control.DrawFigureEventHandler(this.vDBaseControl_DrawFigure);
            vdFramedControl.BaseControl.vdMouseWheel -= new MiviTro.Professional.Control.MouseWheelEventHandler(this.vDBaseControl_MouseWheel);
            vdFramedControl.BaseControl.vdHandleDestroyed -= new MiviTro.Professional.Control.HandleDestroyedEventHandler(this.vDBaseControl_HandleDestroyed);
            vdFramedControl.BaseControl.HandleCreated -= new System.EventHandler(this.vDBaseControl_HandleCreated);
            vdFramedControl.BaseControl.ControlCreated -= new MiviTro.Professional.Control.ControlCreatedEventHandler(this.vDBaseControl_ControlCreated);
            vdFramedControl.BaseControl.FilterActionPoint -= new MiviTro.Professional.Control.FilterActionPointEventHandler(BaseControl_FilterActionPoint);
            vdFramedControl.BaseControl.GetDimensionText -= new MiviTro.Professional.Control.GetDimensionTextEventHandler(BaseControl_GetDimensionText);
            vdFramedControl.BaseControl.ActionStart -= new MiviTro.Professional.Control.ActionStartEventHandler(BaseControl_ActionStart);
            vdFramedControl.BaseControl.ActionEnd -= new MiviTro.Professional.Control.ActionEndEventHandler(BaseControl_ActionEnd);
            vdFramedControl.BaseControl.ActionError -= new MiviTro.Professional.Control.ActionErrorEventHandler(BaseControl_ActionError);
            vdFramedControl.vdGrid.PropertyValueChanged -= new global::vdPropertyGrid.PropertyValueChangedDelegate(vdGrid_PropertyValueChanged);
            this.vdFramedControl.CommandLine.CommandExecute -= new MiviTro.Professional.vdCommandLine.CommandExecuteEventHandler(CommandLine_CommandExecute);
            vdFramedControl.vdGrid.FilterReadOnlyProperty -= new MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate(vdGrid_FilterReadOnlyProperty);
            vdFramedControl.vdGrid.FilterVisibilityProperty -= new MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate(vdGrid_FilterVisibilityProperty);
            vdFramedControl.vdGrid.SelectedGridItemChanged -= new global::vdPropertyGrid.SelectedGridItemChangedDelegate(vdGrid_SelectedGridItemChanged);
            vdFramedControl.vdGrid.SelectedObjectChange -= new global::vdPropertyGrid.SelectedObjectChangeDelegate(vdGrid_SelectedObjectChange);
        }

        /// <summary>
        /// Component.Dispose runs Dispose(true) on this control, then a full garbage collection is
        /// forced. The control cannot be used afterwards.
        /// </summary>
        public void CleanUp() {
            base.Dispose();
            System.GC.Collect();
        }
        #endregion Constructor and Destructor

        #region Aux Functions

        /// <summary>
        /// Wraps whatever the Windows Forms clipboard holds at call time. Clipboard access needs a
        /// single-threaded apartment thread.
        /// </summary>
        public VDrawI5.vdDataObject GetClipboardDataObject() {
            return new IxreNia.cvdDataObject(System.Windows.Forms.Clipboard.GetDataObject());
        }

        /// <summary>
        /// Returns null without an active document. Otherwise it re-points the shared mRender at
        /// wrapObj and returns that same instance.
        /// </summary>
        private cvdRender GetRender(MiviTro.Render.vdRender wrapObj) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return null;

            this.mRender.SelectWrapper(wrapObj, vdFramedControl.BaseControl.ActiveDocument);
            return this.mRender;
        }

        #region StatusBar
        /// <summary>
        /// Parses text such as "(0,0,255)", the format of the color fields, through
        /// vdColor.FromString and returns the System.Drawing equivalent.
        /// </summary>
        private Color StringColorToSysColor(string colorstring) {
            MiviTro.Professional.vdObjects.vdColor c = new MiviTro.Professional.vdObjects.vdColor();
            c.FromString(colorstring);
            return c.AsSystemColor();
        }
        #endregion StatusBar

        /// <summary>
        /// Packs modifiers as Shift 1, Ctrl 2, Alt 4; Ctrl+Alt gives 0 + (1 &lt;&lt; 1) + (1
        /// &lt;&lt; 2) = 6. The mouse relays build the same layout by hand, while the wheel relay
        /// uses its own.
        /// </summary>
        private short VdShiftState(System.Windows.Forms.KeyEventArgs e) {
            int shift = e.Shift ? 1 : 0; ;
            int ctrl = e.Control ? 1 : 0;
            int alt = e.Alt ? 1 : 0;

            return (short)(shift + (ctrl << 1) + (alt << 2));
        }

        #endregion Aux Functions

        #region Message Processing
        /// <summary>
        /// Focus given to this container is passed on to the framed control, so key events reach
        /// the drawing surface.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e) {
            base.OnGotFocus(e);
            this.FrameControl.Focus();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
            bool r = base.ProcessCmdKey(ref msg, keyData);
            return r;
        }

        /// <summary>
        /// Needs the child and an active document; until then it does nothing, and OnLoad applies
        /// the layout later through UpdateOnLoad.
        /// </summary>
        private void UpdateLayout() {
            if (vdFramedControl == null || vdFramedControl.BaseControl.ActiveDocument == null) return;
            bool dispstate = false;

            // Each FrameDisplay flag shows its layout part only when all of its bits are set in
            // mFrames.
            dispstate = (this.mFrames & FrameDisplay.ShowLayoutPopupMenu) == FrameDisplay.ShowLayoutPopupMenu;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.PopUpMenu, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowCommandLine) == FrameDisplay.ShowCommandLine;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.CommandLine, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowHorizontalScroll) == FrameDisplay.ShowHorizontalScroll;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.HScrollBar, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowLayoutTab) == FrameDisplay.ShowLayoutTab;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.LayoutTab, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowPropertyGrid) == FrameDisplay.ShowPropertyGrid;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.PropertyGrid, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowStatusBar) == FrameDisplay.ShowStatusBar;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.StatusBarDisp, dispstate);

            dispstate = (this.mFrames & FrameDisplay.ShowVerticalScroll) == FrameDisplay.ShowVerticalScroll;
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.VScrollBar, dispstate);

            // Applied last, so ScrollBar and StatusBar win over the ShowHorizontalScroll,
            // ShowVerticalScroll and ShowStatusBar flags. With those frame flags set and ScrollBar
            // = 2, the horizontal bar still ends hidden because 2 & 1 is 0.
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.HScrollBar, (this.mScrollBar & 0x1) == 1);
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.VScrollBar, (this.mScrollBar & 0x2) == 2);
            vdFramedControl.SetLayoutStyle(vdControls.vdFramedControl.LayoutStyle.StatusBarDisp, this.mStatusBar);
        }

        private void UpdateOnLoad() {
            // Any exception is swallowed so OnLoad finishes even when a step throws; the steps
            // after the failing one are then skipped.
            try {
                UpdateLayout();
                // All status bar options are cleared first, and each is turned back on only when
                // StatusBar is true. With StatusBar false, every option stays off whatever its own
                // property says.
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.All, false);
                if (this.StatusBar) {
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.ProgressBar, EnableProgressBar);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Grid, StatusBarOptionGrid);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Ortho, StatusBarOptionOrtho);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Osnap, StatusBarOptionOsnap);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Snap, StatusBarOptionSnap);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Menu, StatusBarMenu);
                    vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Paper, StatusBarPaper);
                }
                UpdateResourcesDirectory();
            }
            catch { }
        }

        /// <summary>
        /// Raises CreateControl the first time. WndProc also calls OnVdCreateControl, and
        /// IsCreateFire makes the event fire once, whichever path comes first.
        /// </summary>
        protected override void OnCreateControl() {
            base.OnCreateControl();
            OnVdCreateControl();
        }


        /// <summary>
        /// OnVdCreateControl runs on every message but fires only once. Timer messages aimed at
        /// this window's own handle raise Timer with the timer id, and the reply is discarded.
        /// </summary>
        protected override void WndProc(ref Message m) {
            OnVdCreateControl();
            if (m.Msg == WM_TIMER) {
                if (m.HWnd == this.Handle) {
                    int wparam = m.WParam.ToInt32();
                    short numRef2 = 0;
                    OnTimer(wparam, ref numRef2);
                }
            }

            // The registered command id message carries the id in LParam, as posted by
            // PostCommandId.
            if (m.Msg == VdProControl.commandIdMessage) {
                OnCommandId(m.LParam.ToInt32());
            }

            // Base processing always follows, so these messages are observed, not consumed.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Command line execution is relayed even while events are frozen; success passes through
        /// by reference.
        /// </summary>
        void CommandLine_CommandExecute(string commandname, bool isDefaultImplemented, ref bool success) {
            if (this.mEventsExtra != null) this.mEventsExtra.CommandLineExecute(commandname, isDefaultImplemented, ref success);
            else if(this.CommandLineExecuteEvent!=null) this.CommandLineExecuteEvent(commandname, isDefaultImplemented, ref success);
        }

        /// <summary>
        /// Grid edits are relayed only while events are not frozen.
        /// </summary>
        void vdGrid_PropertyValueChanged(string propertyName, ref object OldValue) {
            if (this.mFreezeEvents) return;
            OnPropertyValueChanged(propertyName, ref OldValue);
        }

        void BaseControl_ActionError(object sender, string actionName) {
            if (this.mFreezeEvents) return;
            OnJobError(actionName);
        }

        void BaseControl_ActionEnd(object sender, string actionName) {
            if (this.mFreezeEvents) return;
            OnJobEnd(actionName);
        }

        /// <summary>
        /// A nonzero reply from JobStart, whether assigned directly or through slot 1, cancels the
        /// action before it starts.
        /// </summary>
        void BaseControl_ActionStart(object sender, string actionName, ref bool cancel) {
            if (this.mFreezeEvents) return;
            short s = 0;
            OnJobStart(actionName, ref s);
            cancel = s != 0;
        }

        /// <summary>
        /// Only dimension senders reach DefaultDimTxt, and only while entity events are unfrozen.
        /// The handler gets the measured length and may replace the text.
        /// </summary>
        void BaseControl_GetDimensionText(object sender, ref string newText) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            MiviTro.Professional.vdFigures.vdDimension d = sender as MiviTro.Professional.vdFigures.vdDimension;
            if (d == null) return;

            OnDefaultDimTxt(d.DimLength, ref newText);
        }

        /// <summary>
        /// x, y and z are copied out, offered to FilterPoint and written back, so a handler, or
        /// slots 0 to 2, can move the point. With no handler they come back unchanged.
        /// </summary>
        void BaseControl_FilterActionPoint(object sender, object action, ref gPoint pt) {
            if (this.mFreezeEvents) return;

            double x = pt.x;
            double y = pt.y;
            double z = pt.z;

            OnFilterPoint(ref x, ref y, ref z);

            pt.x = x;
            pt.y = y;
            pt.z = z;
        }

        /// <summary>
        /// Each pass first offers JobLoop the action's type name, and a nonzero reply cancels and
        /// ends the pass. Otherwise messages aimed at the drawing surface are relayed with the
        /// action name prefixed by "BaseAction_", a prefix JobLoop does not get.
        /// </summary>
        private void vDBaseControl_ActionJobLoop(object sender, object action, MessageManager.MSG msg, ref bool cancel) {
            if (this.mFreezeEvents) return;

            short iret = 0;
            BaseAction a = action as BaseAction;
            if (a == null) return;

            OnActionJobLoop(action.GetType().Name, ref iret);
            cancel = iret != 0;

            if (cancel) return;

            // Empty messages and messages for other windows end the pass with cancel still false.
            if (msg.Equals(MessageManager.MSG.Empty)) return;
            if (msg.hwnd != this.vdFramedControl.BaseControl.Handle) return;

            // Messages 513, 516 and 519 become button codes 1, 2 and 4. Modifier keys are read
            // from Control.ModifierKeys at this moment, not from the message.
            if (msg.message == 513 || msg.message == 516 || msg.message == 519) {
                short button = 0;
                if (msg.message == 513) button = 1;
                else if (msg.message == 516) button = 2;
                else if (msg.message == 519) button = 4;

                short shift = 0;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) shift += 1;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) shift += 2;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0) shift += 4;

                // The cursor position packed in lParam becomes a world point and then a
                // view-coordinate point, the same space MouseDown reports.
                gPoint scr = vdFramedControl.BaseControl.ActiveDocument.CursorPos(MessageManager.MousePositionFromLParam(msg.lParam));
                scr = vdFramedControl.BaseControl.ActiveDocument.World2ViewMatrix.Transform(scr);
                OnJobMouseDown("BaseAction_" + a.GetType().Name, button, shift, scr.x, scr.y, ref iret);
            }
            else if (msg.message == 256) {
                // Message 256 is relayed as JobKeyDown with wParam as the key code and the same
                // modifier bits; message 258 goes to JobKeyPress below.
                short shift = 0;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) shift += 1;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) shift += 2;
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0) shift += 4;
                OnJobKeyDown("BaseAction_" + a.GetType().Name, (short)msg.wParam.ToInt32(), shift, ref iret);
            }
            else if (msg.message == 258) {
                OnJobKeyPress("BaseAction_" + a.GetType().Name, (short)msg.wParam.ToInt32(), ref iret);
            }

            // The last reply decides cancel. For messages matching no branch, iret is still 0, so
            // cancel ends false.
            cancel = iret != 0;

        }

        /// <summary>
        /// Gives CommandActionDraw the action's render, reference point and mouse location, and
        /// returns a nonzero reply as cancel. It is skipped while events or draw events are frozen,
        /// or when the action is not a BaseAction.
        /// </summary>
        private void vDBaseControl_ActionDraw(object sender, object action, bool isHideMode, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;

            short iret = 0;
            BaseAction a = action as BaseAction;
            if (a == null) return;

            this.OnCommandActionDraw(GetRender(a.Render), action.GetType().Name, new cvdxyz(a.ReferencePoint), new cvdxyz(a.MouseLocation), ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// The cast keeps OsnapMode's number, so it relies on VdConstOsnap using the same numbers
        /// for the same modes.
        /// </summary>
        private void vDBaseControl_ActionDrawOsnap(object sender, OsnapMode mode, MiviTro.Render.vdRender render, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;

            short iret = 0;
            OnDrawOsnap(GetRender(render), (VDrawI5.VdConstOsnap)mode, ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// The entity add, after-add, modify, erase, filter and grip relays skip while events or
        /// entity events are frozen, or when no wrapper results for the sender.
        /// </summary>
        void vDBaseControl_AddItem(object obj, ref bool Cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdPrimary p = IxreNia.cvdPrimary.Create(obj as MiviTro.Professional.vdObjects.vdPrimary);
            if (p == null) return;

            short iret = 0;
            OnAddEntity(p, ref iret);
            Cancel = iret != 0;
        }

        void vDBaseControl_AfterAddItem(object obj) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdPrimary p = IxreNia.cvdPrimary.Create(obj as MiviTro.Professional.vdObjects.vdPrimary);
            if (p == null) return;

            OnAfterAddEntity(p);
        }

        void vDBaseControl_AfterModifyObject(object sender, string propertyname) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdPrimary p = IxreNia.cvdPrimary.Create(sender as MiviTro.Professional.vdObjects.vdPrimary);
            if (p == null) return;

            OnAfterModify(p, propertyname);
        }

        /// <summary>
        /// Only the active document is handled. Its file name is kept, PropFileName is opened into
        /// it as a starting drawing, and the name is restored so the new document is not named
        /// after that file. This runs even while events are frozen.
        /// </summary>
        void vDBaseControl_AfterNewDocument(object sender) {
            if (!object.ReferenceEquals(sender, vdFramedControl.BaseControl.ActiveDocument)) return;

            string fname = vdFramedControl.BaseControl.ActiveDocument.FileName;


            vdFramedControl.BaseControl.ActiveDocument.Open(PropFileName);

            vdFramedControl.BaseControl.ActiveDocument.FileName = fname;
        }

        void vDBaseControl_AfterOpenDocument(object sender) {
            if (this.mFreezeEvents) return;
            OnAfterOpenDocument();
        }

        /// <summary>
        /// The handler gets the new value by reference plus a second null reference, but only the
        /// nonzero code flows back, as cancel.
        /// </summary>
        void vDBaseControl_BeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;
            VDrawI5.vdPrimary p = IxreNia.cvdPrimary.Create(sender as MiviTro.Professional.vdObjects.vdPrimary);
            if (p == null) return;

            if (newvalue is Color) return;

            short iret = 0;
            object obj2 = null;
            OnBeforeModify(p, propertyname, ref newvalue, ref obj2, ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_BeforeOpenDocument(object sender) {
            if (this.mFreezeEvents) return;
            OnBeforeOpenDocument();
        }

        /// <summary>
        /// Double clicks are relayed whatever the freeze flags, and cancel is left untouched.
        /// </summary>
        void vDBaseControl_DoubleClick(System.EventArgs e, ref bool cancel) {
            OnDblClick();
        }

        /// <summary>
        /// Screen coordinates go to client pixels and then to a CCS point. The effect is masked to
        /// its Copy and Move bits, so Copy|Move|Link becomes Copy|Move before the cast to
        /// VdDropEffect, which assumes matching numbers. The effect is not written back on drop.
        /// </summary>
        void vDBaseControl_DragDrop(System.Windows.Forms.DragEventArgs drgevent, ref bool cancel) {
            if (this.mFreezeEvents) return;

            Point ptWnd = vdFramedControl.BaseControl.PointToClient(new Point(drgevent.X, drgevent.Y));
            gPoint p = vdFramedControl.BaseControl.ActiveDocument.CursorPosCCS(ptWnd);

            int tempVal = 0;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Copy;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Move;
            VDrawI5.VdDropEffect vddropeffect = (VDrawI5.VdDropEffect)tempVal;

            short iret = 0;
            OnVDDragDropEx(new cvdDataObject(drgevent.Data), p.x, p.y, p.z, vddropeffect, ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// Unlike drop, enter and over write the handler's effect back to the drag event. Whatever
        /// value the handler sets is cast back unmasked.
        /// </summary>
        void vDBaseControl_DragEnter(System.Windows.Forms.DragEventArgs drgevent, ref bool cancel) {
            if (this.mFreezeEvents) return;
            
            Point ptWnd = vdFramedControl.BaseControl.PointToClient(new Point(drgevent.X, drgevent.Y));
            gPoint p = vdFramedControl.BaseControl.ActiveDocument.CursorPosCCS(ptWnd);

            int tempVal = 0;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Copy;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Move;
            VDrawI5.VdDropEffect vddropeffect = (VDrawI5.VdDropEffect)tempVal;

            short iret = 0;
            OnVDDragEnterEx(new cvdDataObject(drgevent.Data), p.x, p.y, p.z, ref vddropeffect, ref iret);
            cancel = iret != 0;
            drgevent.Effect = (DragDropEffects)vddropeffect;
        }

        /// <summary>
        /// No data object is passed on leave; handlers get null.
        /// </summary>
        void vDBaseControl_DragLeave(System.EventArgs e,ref  bool cancel) {
            if (this.mFreezeEvents) return;
            OnVDDragLeaveEx(null);
        }

        void vDBaseControl_DragOver(System.Windows.Forms.DragEventArgs drgevent,ref bool cancel) {
            if (this.mFreezeEvents) return;
            
            Point ptWnd = vdFramedControl.BaseControl.PointToClient(new Point(drgevent.X, drgevent.Y));
            gPoint p = vdFramedControl.BaseControl.ActiveDocument.CursorPosCCS(ptWnd);

            int tempVal = 0;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Copy;
            tempVal |= (int)drgevent.Effect & (int)DragDropEffects.Move;
            VDrawI5.VdDropEffect vddropeffect = (VDrawI5.VdDropEffect)tempVal;

            short iret = 0;
            OnVDDragOverEx(new cvdDataObject(drgevent.Data), p.x, p.y, p.z, ref vddropeffect, ref iret);
            cancel = iret != 0;
            drgevent.Effect = (DragDropEffects)vddropeffect;
        }

        /// <summary>
        /// Draw, DrawAfter and DrawBackground skip while events or draw events are frozen; the
        /// figure-level relays below also need figure draw events unfrozen.
        /// </summary>
        void vDBaseControl_Draw(object sender, MiviTro.Render.vdRender render, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;
            short iret = 0;
            OnDraw(GetRender(render), ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_DrawAfter(object sender, MiviTro.Render.vdRender render) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;
            OnDrawAfter(GetRender(render));
        }

        void vDBaseControl_DrawAfterFigure(object sender, MiviTro.Render.vdRender render) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;
            if (this.mFreezeDrawEntityEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(sender as MiviTro.Professional.vdPrimaries.vdFigure);
            if (f == null) return;

            OnDrawAfterEntity(GetRender(render), f);
        }

        void vDBaseControl_DrawFigure(object sender, MiviTro.Render.vdRender render, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;
            if (this.mFreezeDrawEntityEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(sender as MiviTro.Professional.vdPrimaries.vdFigure);
            if (f == null) return;

            short iret = 0;
            OnEntityDraw(GetRender(render), f, ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_DrawBackground(object sender, MiviTro.Render.vdRender render, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEvents) return;
            short iret = 0;
            OnDrawBackground(GetRender(render), ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// vdNone or a null document draws nothing. Otherwise vdNorm draws the icon only,
        /// vdICON_ORIGIN the icon and partial, vdOrigin_Partial partial only, and any other value
        /// neither, with red, green and blue axes.
        /// </summary>
        void DefaultVdrawWrapperDrawCCSAxis(MiviTro.Professional.vdObjects.vdDocument document, MiviTro.Render.vdRender render) {
            if (ShowWCSAxis == VdConstUCSIcon.vdNone || document == null) return;

            bool partial = (ShowWCSAxis == VdConstUCSIcon.vdICON_ORIGIN) || (ShowWCSAxis== VdConstUCSIcon.vdOrigin_Partial);
            bool drawicon = (ShowWCSAxis == VdConstUCSIcon.vdNorm) || (ShowWCSAxis == VdConstUCSIcon.vdICON_ORIGIN);

            document.ActiveLayOut.DrawCCSAxis(render, true, true, true, true, Color.Red, Color.Green, Color.Blue,drawicon, partial);
        }

        void vDBaseControl_DrawOverAll(object sender, MiviTro.Render.vdRender render, ref bool cancel) {
            // While frozen, the default axis is drawn and cancel set without asking the host.
            if (this.mFreezeEvents || this.mFreezeDrawEvents) {
                DefaultVdrawWrapperDrawCCSAxis(sender as MiviTro.Professional.vdObjects.vdDocument, render);
                cancel = true;
                return;
            }

            // A nonzero host reply only skips the default axis. cancel ends true on every path
            // through this method.
            short iret = 0;
            OnDrawOverAll(GetRender(render), ref iret);
            cancel = iret != 0;

            if (!cancel) {
                DefaultVdrawWrapperDrawCCSAxis(sender as MiviTro.Professional.vdObjects.vdDocument, render);
                cancel = true;
            }
        }

        void vDBaseControl_EraseObject(object sender, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdPrimary p = IxreNia.cvdPrimary.Create(sender as MiviTro.Professional.vdObjects.vdPrimary);
            if (p == null) return;

            short iret = 0;
            OnEraseEntity(p, ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_FigureDrawGrips(object sender, MiviTro.Render.vdRender render, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeDrawEntityEvents) return;
            if (this.mFreezeDrawEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(sender as MiviTro.Professional.vdPrimaries.vdFigure);
            if (f == null) return;

            short iret = 0;
            OnDrawGripsEx(f, GetRender(render), ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_FilterFigure(object sender, MiviTro.Professional.Constants.VdConstFilterFig JobId, MiviTro.Professional.vdPrimaries.vdFigure fig, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(fig);
            if (f == null) return;

            short iret = 0;
            OnFilterFigure((short)JobId, f, ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// No preview image is supplied for any file.
        /// </summary>
        void vDBaseControl_GetFileImagePreview(object sender, string Filename, out System.Drawing.Image img) {
            img = null;
        }

        /// <summary>
        /// The base control's grip list reaches GetGripPoints through a cvdxyzlist wrapper.
        /// </summary>
        void vDBaseControl_GetGripPoints(object sender, MiviTro.Geometry.gPoints gripPoints, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(sender as MiviTro.Professional.vdPrimaries.vdFigure);
            if (f == null) return;

            short iret = 0;
            OnGetGripPoints(f, new cvdxyzlist(gripPoints), ref iret);
   	        cancel=iret!=0;
        }

        /// <summary>
        /// Open and save filter texts are relayed whatever the freeze flags; the handler or slot 0
        /// may replace them.
        /// </summary>
        void vDBaseControl_GetOpenFileFilterFormat(ref string openFilter) {
            OnGetOpenFileFilterFormat(ref openFilter);
        }

        /// <summary>
        /// The drawing name is passed by reference, but only the password and cancel flow back. Not
        /// gated by the freeze flags.
        /// </summary>
        void vDBaseControl_GetPassWord(string drawingname, ref string password, ref bool cancel) {
            short iret = 0;
            OnGetPassword(ref drawingname, ref password, ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_GetSaveFileFilterFormat(ref string saveFilter) {
            OnGetSaveFileFilterFormat(ref saveFilter);
        }

        /// <summary>
        /// Actions being initialized are left unchanged.
        /// </summary>
        void vDBaseControl_InitBaseAction(object sender, ref object action) {
        }

        /// <summary>
        /// Undoes vDBaseControl_InitializeDocument. The flag handler is removed before mActions is
        /// dropped, the wrappers are nulled and the utility is detached, leaving ActiveDocument and
        /// Actions null until the next document.
        /// </summary>
        void vDBaseControl_UnInitializeDocument(MiviTro.Professional.vdObjects.vdDocument document) {
            if (mActions != null)
                mActions.ActionFlagChanged -= new ActionFlagChangedEventHandler(mActions_ActionFlagChanged);
            this.mCvdDocument = null;
            this.mActions = null;
            this.mUtility.PropertyChanged -= new IxreNia.PropertyChangedEventHandler(this.mUtility_PropertyChanged);
            this.mUtility.SelectDocument(null);
        }

        /// <summary>
        /// Every initialized document gets fresh wrappers and all cached settings. A null document
        /// is ignored and keeps the previous wrappers.
        /// </summary>
        void vDBaseControl_InitializeDocument(MiviTro.Professional.vdObjects.vdDocument document) {
            if (document == null) return;

            mCvdDocument = new cvdDocument(document);
            mActions = new cvdActions(document);
            mUtility.SelectDocument(document);

            // Paired with the removal in vDBaseControl_UnInitializeDocument: one subscription per
            // initialize.
            mUtility.PropertyChanged += new IxreNia.PropertyChangedEventHandler(this.mUtility_PropertyChanged);

            document.EnableActiveLayerFrozen = true;

            document.BackupOnSave = this.BackupOnSave;
            document.ImageSaveSize = this.IMGSaveSize;
            // If DwgCodePage names no VdConstCodePage member, Enum.Parse throws here and the
            // remaining settings are not applied.
            document.FileProperties.DefaultDrawingCodePage = (MiviTro.Render.grTextStyle.VdConstCodePage)Enum.Parse(typeof(MiviTro.Render.grTextStyle.VdConstCodePage), DwgCodePage, true);

            document.GlobalRenderProperties.CurveResolution = CurveResolution;
            document.GlobalRenderProperties.AxisSize = this.CrossSize;
            document.GlobalRenderProperties.GripSize = this.GripSize;
            document.GlobalRenderProperties.OsnapSize = this.OSnapSize;
            document.GlobalRenderProperties.PickSize = this.PickSize;

            // CursorColor drives three properties: cursor axis, cursor pick and reference cross
            // colors.
            document.GlobalRenderProperties.CursorAxisColor = StringColorToSysColor(CursorColor);
            document.GlobalRenderProperties.CursorPickColor = StringColorToSysColor(CursorColor);
            document.GlobalRenderProperties.ReferenceCrossColor = StringColorToSysColor(CursorColor);

            document.GlobalRenderProperties.GripColor = StringColorToSysColor(GripColor);
            document.GlobalRenderProperties.OsnapColor = StringColorToSysColor(OSnapColor);
            document.GlobalRenderProperties.RubberBandColor = StringColorToSysColor(RubberBandColor);

            document.EnableToolTips = EnableToolTips;
            document.EnableUrls = EnableURLs;
            document.ShowUCSAxis = this.ShowWCSAxis != VdConstUCSIcon.vdNone;

            // PushEnable runs only when the document's undo state differs from UndoMode.
            if (document.UndoHistory.Enable != this.UndoMode) {
                document.UndoHistory.PushEnable(UndoMode);
            }

            // Document properties are set from the default action flags. The DXF flag is then
            // mirrored onto the base control, and the subscription below keeps it mirrored.
            mActions.UpdateDocumentProperties(cvdActions.ActionFlags.Default);
            vdFramedControl.BaseControl.DisableFenberelDxf = mActions.DisableVdrawDxf;
            mActions.ActionFlagChanged += new ActionFlagChangedEventHandler(mActions_ActionFlagChanged);
        }

        /// <summary>
        /// Only a change that includes the DisableVdrawDxf flag is copied to the base control's
        /// DisableFenberelDxf; other flags are ignored here.
        /// </summary>
        void mActions_ActionFlagChanged(object sender, cvdActions.ActionFlags flags) {
            if ((int)(flags & cvdActions.ActionFlags.DisableVdrawDxf) == (int)cvdActions.ActionFlags.DisableVdrawDxf) {
                vdFramedControl.BaseControl.DisableFenberelDxf = mActions.DisableVdrawDxf;
            }
        }

        /// <summary>
        /// The extension is passed by reference, but only the success flag flows back. Not gated by
        /// the freeze flags.
        /// </summary>
        void vDBaseControl_IsValidOpenFormat(object sender, string extension, ref bool success) {
            OnIsValidOpenFormat(ref extension, ref success);
        }

        /// <summary>
        /// KeyDown gets the key code and VdShiftState bits and may change the code; ActionKeyDown
        /// receives the changed code. ActionKeyDown runs only for a started overall action and,
        /// when the action list exists, only with at least two entries. Only ActionKeyDown can set
        /// cancel.
        /// </summary>
        void vDBaseControl_KeyDown(System.Windows.Forms.KeyEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;
            short kc = (short)e.KeyValue;

            OnKeyDown(ref kc, VdShiftState(e));
            BaseAction foverAllAction = vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction;
            if (foverAllAction == null) return;
            if (!foverAllAction.IsStarted) return;
            if (vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveActions != null && vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveActions.Count < 2) return;
            short iret = 0;


            OnActionKeyDown("BaseAction_" + foverAllAction.GetType().Name, kc, VdShiftState(e), ref iret);
            cancel = iret != 0;
        }

        void vDBaseControl_KeyPress(System.Windows.Forms.KeyPressEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;
            // The character is widened to short. KeyPress may change it before ActionKeyPress sees
            // it, under the same action conditions as key down.
            short kc = (short)e.KeyChar;
            OnKeyPress(ref kc);

            BaseAction foverAllAction = vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction;
            if (foverAllAction == null) return;
            if (!foverAllAction.IsStarted) return;
            if (vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveActions != null && vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveActions.Count < 2) return;
            short iret = 0;
            OnActionKeyPress("BaseAction_" + foverAllAction.GetType().Name, kc, ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// Key up cannot cancel; only the code and modifier bits are relayed.
        /// </summary>
        void vDBaseControl_KeyUp(System.Windows.Forms.KeyEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;
            short kc = (short)e.KeyValue;
            OnKeyUp(ref kc, VdShiftState(e));
        }

        void vDBaseControl_MouseDoubleClick(System.Windows.Forms.MouseEventArgs e, ref bool cancel) {
            
        }

        /// <summary>
        /// Button codes come from exact comparisons, so two buttons pressed together give 0.
        /// Modifiers use Shift 1, Ctrl 2, Alt 4. The click point goes from client pixels to view
        /// coordinates.
        /// </summary>
        void vDBaseControl_MouseDown(System.Windows.Forms.MouseEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;

            short num1 = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) num1 = (short)1;
            if (e.Button == System.Windows.Forms.MouseButtons.Right) num1 = (short)2;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) num1 = (short)4;

            short num2 = 0;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) num2++;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) num2 += (short)2;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0) num2 += (short)4;

            gPoint scrpnt = vdFramedControl.BaseControl.ActiveDocument.CursorPos(e.Location);
            scrpnt = vdFramedControl.BaseControl.ActiveDocument.World2ViewMatrix.Transform(scrpnt);

            // A left press raises LeftMouseButtonDown before MouseDown.
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                OnLeftMouseButtonDown(scrpnt.x, scrpnt.y);
            }
            OnMouseDown(num1, num2, scrpnt.x, scrpnt.y);

            // ActionMouseDown runs only for a started overall action with more than one entry in
            // the action list, and only it can set cancel.
            BaseAction foverAllAction = vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction;
            if (foverAllAction != null && foverAllAction.IsStarted && vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveActions.Count > 1) {
                short cancelstate = 0;
                OnActionMouseDown("BaseAction_" + foverAllAction.GetType().Name, num1, num2, scrpnt.x, scrpnt.y, ref cancelstate);
                cancel = cancelstate != 0;
            }
        }

        /// <summary>
        /// With auto focus enabled, the drawing surface takes focus as soon as the mouse enters.
        /// The cursor is rebuilt on every enter. Neither step depends on the freeze flags.
        /// </summary>
        void vDBaseControl_MouseEnter(System.EventArgs e, ref bool cancel) {
            if (this.Actions.EnableAutoFocus && !this.vdFramedControl.BaseControl.Focused) {
                this.vdFramedControl.BaseControl.Focus();
            }
            this.vdFramedControl.BaseControl.SetCustomMousePointer(CreateCursor());
        }

        void vDBaseControl_MouseHover(System.EventArgs e, ref bool cancel) {
        }

        void vDBaseControl_MouseLeave(System.EventArgs e, ref bool cancel) {}

        /// <summary>
        /// Every move raises CoordMouseMove and then MouseMove with the same view coordinates.
        /// Buttons and modifiers are coded as in MouseDown, and nothing can cancel.
        /// </summary>
        void vDBaseControl_MouseMove(System.Windows.Forms.MouseEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;

            short num1 = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) num1 = (short)1;
            if (e.Button == System.Windows.Forms.MouseButtons.Right) num1 = (short)2;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) num1 = (short)4;

            short num2 = 0;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) num2++;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) num2 += (short)2;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0) num2 += (short)4;

            gPoint scrpnt = vdFramedControl.BaseControl.ActiveDocument.CursorPos(e.Location);
            scrpnt = vdFramedControl.BaseControl.ActiveDocument.World2ViewMatrix.Transform(scrpnt);

            OnCoordMouseMove(scrpnt.x, scrpnt.y);
            OnMouseMove(num1, num2, scrpnt.x, scrpnt.y);
        }

        void vdFramedControl_ChangeCoord(short stype, double x, double y, double z, ref string NewString) {
            if (this.mFreezeEvents) return;
            OnChangeCoord(stype, x, y, z, ref NewString);
        }

        void vDBaseControl_MouseUp(System.Windows.Forms.MouseEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;

            short num1 = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) num1 = (short)1;
            if (e.Button == System.Windows.Forms.MouseButtons.Right) num1 = (short)2;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) num1 = (short)4;

            short num2 = 0;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) num2 += (short)1;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) num2 += (short)2;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0) num2 += (short)4;

            gPoint scrpnt = vdFramedControl.BaseControl.ActiveDocument.CursorPos(e.Location);
            scrpnt = vdFramedControl.BaseControl.ActiveDocument.World2ViewMatrix.Transform(scrpnt);

            OnMouseUp(num1, num2, scrpnt.x, scrpnt.y);
        }

        /// <summary>
        /// The indexes become a variant the handler may replace; afterwards Indexes is emptied and
        /// refilled from the returned variant. This round trip runs whether or not a handler is
        /// attached.
        /// </summary>
        void vDBaseControl_MoveGripPointsAt(object sender, MiviTro.Geometry.Int32Array Indexes, double dx, double dy, double dz, ref bool cancel) {
            if (this.mFreezeEvents) return;
            if (this.mFreezeEntityEvents) return;

            VDrawI5.vdFigure f = IxreNia.cvdFigure.Create(sender as MiviTro.Professional.vdPrimaries.vdFigure);
            if (f == null) return;

            short iret = 0;
            object i32array = IxreNia.Variants.Int32Array2Variant(Indexes);

            this.OnMoveGripPointsAtEx(f, ref i32array, dx, dy, dz, ref iret);
            MiviTro.Geometry.Int32Array retInt32Array = IxreNia.Variants.Variant2Int32Array(i32array);
            Indexes.RemoveAll();
            Indexes.AddRange(retInt32Array);
            cancel = iret != 0;
        }

        /// <summary>
        /// Here a nonzero reply means found and sets success, the opposite sense from the cancel
        /// codes elsewhere. The handler, or slot 0, may supply another file name.
        /// </summary>
        void vDBaseControl_NoFileFind(object sender, ref string fileName, ref bool success) {
            if (this.mFreezeEvents) return;
            short iret = 0;
            OnNoFileFind(ref fileName, ref iret);
            success = iret != 0;
        }

        /// <summary>
        /// The handler, or slot 0, may rewrite the URL; a nonzero reply is returned as cancel.
        /// </summary>
        void vDBaseControl_OpenUrl(object sender, ref string urlname, ref bool cancel) {
            if (this.mFreezeEvents) return;
            short iret = 0;
            OnOpenURL(ref urlname, ref iret);
            cancel = iret != 0;
        }

        /// <summary>
        /// Screen paint is gated only by the draw-event freeze, not by FreezeEvents.
        /// </summary>
        void vDBaseControl_Paint(System.Windows.Forms.PaintEventArgs e) {
            if (this.mFreezeDrawEvents) return;

            this.OnScreenPaint();
        }

        /// <summary>
        /// The long percent is cast to short, and the handler's reply is ignored.
        /// </summary>
        void vDBaseControl_Progress(object sender, long percent, string jobDescription) {
            if (this.mFreezeEvents) return;
            short retsate = 0;
            OnProgressBarPercent((short)percent, ref retsate);
        }

        /// <summary>
        /// Prompt text is relayed whatever the freeze flags and may be replaced by the handler or
        /// slot 0.
        /// </summary>
        void vDBaseControl_Prompt(object sender, ref string promptstr) {
            OnJobPrompt(ref promptstr);
        }

         /// <summary>
         /// Width and height are cast to short in the default unchecked context, so sizes above
         /// 32767 wrap: 40000 becomes -25536. The reply is ignored.
         /// </summary>
         protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);

            if (this.mFreezeEvents) return;
            short csstate = 0;
            OnSizeWindow((short)this.Width, (short)this.Height, ref csstate);
        }

        void vDBaseControl_Resize(System.EventArgs e, ref bool cancel) {}

        void vDBaseControl_ResizeControlWindow(object sender, int cx, int cy, ref bool cancel) {}

        /// <summary>
        /// success starts false. NeedFileConvert gets IsOpen false for save and true for load, plus
        /// a wrapper around the sender document, and decides success.
        /// </summary>
        void vDBaseControl_SaveUnknownFileName(object sender, string fileName, out bool success) {
            success = false;
            OnNeedFileConvert(false, new cvdDocument(sender as MiviTro.Professional.vdObjects.vdDocument), fileName, ref success);
        }

        void vDBaseControl_LoadUnknownFileName(object sender, string fileName, out bool success) {
            success = false;
            OnNeedFileConvert(true, new cvdDocument(sender as MiviTro.Professional.vdObjects.vdDocument), fileName, ref success);
        }

        /// <summary>
        /// ScrollView may change the offsets in place, directly or through slots 0 and 1. A nonzero
        /// value in the reply or slot 2 is returned as cancel.
        /// </summary>
        void vDBaseControl_Scroll(object sender, ref double cx, ref double cy, ref bool cancel) {
            if (this.mFreezeEvents) return;
            short num3 = 0;
            OnScrollView(ref cx, ref cy, ref num3);
            cancel = num3 != 0;
        }

        void vDBaseControl_WindowProc(ref System.Windows.Forms.Message m) {}

        void vDBaseControl_HandleDestroyed(System.EventArgs e) { }

        void vDBaseControl_HandleCreated(object sender, System.EventArgs e) {}

        void vDBaseControl_ControlCreated() {}

        /// <summary>
        /// The wheel relay packs buttons and modifiers into one short with its own layout: left 1,
        /// right 2, Shift 4, Ctrl 8, middle 16, and no Alt bit. Ctrl with the middle button gives 8
        /// | 16 = 24.
        /// </summary>
        void vDBaseControl_MouseWheel(System.Windows.Forms.MouseEventArgs e, ref bool cancel) {
            if (this.mFreezeEvents) return;

            short num1 = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) num1 |= (short)1;
            if (e.Button == System.Windows.Forms.MouseButtons.Right) num1 |= (short)2;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) num1 |= (short)16;

            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) num1 |= (short)4;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) num1 |= (short)8;

            gPoint scrpnt = vdFramedControl.BaseControl.ActiveDocument.CursorPos(e.Location);
            scrpnt = vdFramedControl.BaseControl.ActiveDocument.World2ViewMatrix.Transform(scrpnt);

            short iret = 0;
            OnMouseWheel(num1, (short)e.Delta, scrpnt.x, scrpnt.y, ref iret);
            cancel = iret != 0;
        }
        #endregion MessageProcessing

        #region Extended Function Methods
        /// <summary>
        /// Passes the whole command line text to the framed control's command line for execution.
        /// </summary>
        public void ExecuteCommandEx(String fullcommandline) {
            vdFramedControl.CommandLine.ExecuteCommandEx(fullcommandline);
        }

        #endregion

        #region IVDraw Members
        /// <summary>
        /// Setting reapplies the whole layout at once. Scroll bar and status bar visibility still
        /// follow ScrollBar and StatusBar.
        /// </summary>
        public FrameDisplay DisplayFrames {
            get {
                return mFrames;
            }

            set {
                mFrames = value;
                UpdateLayout();
            }
        }

        public short ScrollBar {
            get {
                return mScrollBar;
            }
            set {
                mScrollBar = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Drives the status bar's visibility and, in UpdateOnLoad, whether any status bar option
        /// is turned on.
        /// </summary>
        public bool StatusBar {
            get {
                return mStatusBar;
            }
            set {
                mStatusBar = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Setters from here to StatusBarMenu store the value and apply that one option right away;
        /// UpdateOnLoad reapplies them all on load.
        /// </summary>
        public bool EnableProgressBar {
            get {
                return mEnableProgressBar;
            }
            set {
                mEnableProgressBar = value;
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.ProgressBar, value);
            }
        }

        public bool StatusBarOptionGrid {
            get {
                return mStatusBarOptionGrid;
            }
            set {
                mStatusBarOptionGrid = value;
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Grid, value);
            }
        }

        public bool StatusBarOptionOrtho {
            get {
                return mStatusBarOptionOrtho;
            }
            set {
                mStatusBarOptionOrtho = value;
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Ortho, value);
            }
        }

        public bool StatusBarOptionOsnap {
            get {
                return mStatusBarOptionOsnap;
            }
            set {
                mStatusBarOptionOsnap = value;
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Osnap, value);
            }
        }

        public bool StatusBarOptionSnap {
            get {
                return mStatusBarOptionSnap;
            }
            set {
                mStatusBarOptionSnap = value;
                vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Snap, value);
            }
        }

        public bool StatusBarPaper {
            get { return mStatusBarPaper; }
            set { mStatusBarPaper = value; vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Paper, value); }
        }

        public bool StatusBarMenu {
            get { return mStatusBarMenu; }
            set { mStatusBarMenu = value; vdFramedControl.SetStatusBarOption(vdControls.vdFramedControl.StatusBarOptions.Menu, value); }
        }

        /// <summary>
        /// Passed straight to the base control; the constructor starts it at false.
        /// </summary>
        public bool EnableAutoGripOn {
            get { return vdFramedControl.BaseControl.EnableAutoGripOn; }
            set { vdFramedControl.BaseControl.EnableAutoGripOn = value; }
        }

        /// <summary>
        /// Null until a document has been initialized.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public VDrawI5.vdActions Actions {
            get { return this.mActions; }
        }

        [Browsable(false)]
        public VDrawI5.vdDocument ActiveDocument {
            get { return this.mCvdDocument; }
        }

        /// <summary>
        /// The getter returns the current action flags, or 0 without a document. The setter clears
        /// all flags, then turns on one flag per recognized bit; other bits are ignored. For
        /// example, 1024 | 512 enables only EnableAutoFocus and IgnoreLockLayers.
        /// </summary>
        public int ActionValidates {
            get {
                if (this.mActions == null) return 0;
                return (int)this.mActions.actionFlags;
            }
            set {
                if (this.mActions == null) return;
                this.mActions.Clear();

                if ((value & 2) != 0)
                    this.mActions.DisableRedraw = true;

                if ((value & 134217728) != 0)
                    this.mActions.DisableZoomOnResize = true;

                if ((value & 4194304) != 0)
                    this.mActions.DisableSavePreview = true;

                if ((value & 1073741824) != 0)
                    this.mActions.DisableShowPrinterPaper = true;

                if ((value & 128) != 0)
                    this.mActions.DisableUndoWrite = true;

                if ((value & 67108864) != 0)
                    this.mActions.DisableVdrawDxf = true;

                if ((value & 8192) != 0)
                    this.mActions.DisableXrefToolTips = true;

                if ((value & 1024) != 0)
                    this.mActions.EnableAutoFocus = true;

                if ((value & 33554432) != 0)
                    this.mActions.EnableFullCircleArc = true;

                if ((value & 512) != 0)
                    this.mActions.IgnoreLockLayers = true;

                if ((value & 32) != 0)
                    this.mActions.DisableOsnapDialog = true;  
            }
        }

        /// <summary>
        /// Setters from here on store the field and update the active document immediately when
        /// there is one. Otherwise vDBaseControl_InitializeDocument applies the stored value later.
        /// </summary>
        public bool BackupOnSave {
            get {
                return mBackupOnSave;
            }
            set {
                mBackupOnSave = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.BackupOnSave = BackupOnSave;
            }
        }

        /// <summary>
        /// 0, 1 and 2 select None, FixedSingle and Fixed3D, and other values are ignored. The
        /// getter returns the enum's number, the same 0, 1 or 2.
        /// </summary>
        public int BorderStyle {
            get {
                return (int)base.BorderStyle;
            }
            set {
                switch (value) {
                    case 0: base.BorderStyle = System.Windows.Forms.BorderStyle.None; break;
                    case 1: base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; break;
                    case 2: base.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D; break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// A new wrapper is built on each read.
        /// </summary>
        [Browsable(false)]
        public VDrawI5.vdCommand CommandAction {
            get {
                return new cvdCommand(vdFramedControl.BaseControl.ActiveDocument.CommandAction);
            }
        }

        /// <summary>
        /// The view is refreshed before the new axis size is stored.
        /// </summary>
        public short CrossSize {
            get {
                return this.mCrossSize;
            }
            set {
                this.mCrossSize = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ReFresh();
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.AxisSize = CrossSize;
                }
            }
        }

        /// <summary>
        /// Returns the CCS cursor position as a variant, or null without a document.
        /// </summary>
        [Browsable(false)]
        public object CursorPos {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
                return IxreNia.Variants.GPoint2Variant(vdFramedControl.BaseControl.ActiveDocument.CCS_CursorPos());
            }
        }

        public int CurveResolution {
            get {
                return this.mCurveResolution;
            }
            set {
                this.mCurveResolution = value;

                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.CurveResolution = CurveResolution;
            }
        }

        public bool EnableToolTips {
            get {
                return this.mEnableToolTips;
            }
            set {
                this.mEnableToolTips = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.EnableToolTips = EnableToolTips;
            }
        }

        public bool EnableURLs {
            get {
                return this.mEnableURLs;
            }
            set {
                this.mEnableURLs = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.EnableUrls = EnableURLs;
            }
        }

        public short GripSize {
            get {
                return this.mGripSize;
            }
            set {
                this.mGripSize = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.GripSize = GripSize;
            }
        }

        public int IMGSaveSize {
            get {
                return this.mImageSaveSize;
            }
            set {
                this.mImageSaveSize = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.ImageSaveSize = value;
                }
            }
        }

        /// <summary>
        /// Not cached: it reads as an empty string and ignores writes while there is no document.
        /// </summary>
        [Browsable(false)]
        public string LicVAL {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    return vdFramedControl.BaseControl.ActiveDocument.LicVal;
                }
                else return "";
            }
            set {
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.LicVal = value;
                }
            }
        }

        public short OSnapSize {
            get {
                return this.mOSnapSize;
            }
            set {
                this.mOSnapSize = value;

                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.OsnapSize = OSnapSize;
            }
        }

        /// <summary>
        /// A new palette wrapper on each read, or null without a document.
        /// </summary>
        public VDrawI5.vdPalette Palette {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
                return new cvdPalette(vdFramedControl.BaseControl.ActiveDocument.Palette);
            }
        }

        public short PickSize {
            get {
                return this.mPickSize;
            }
            set {
                this.mPickSize = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.PickSize = PickSize;
            }
        }

        /// <summary>
        /// Only stored. It takes effect for the next new document, in
        /// vDBaseControl_AfterNewDocument.
        /// </summary>
        public string PropFileName {
            get {
                return this.mPropFileName;
            }
            set {
                this.mPropFileName = value;
            }
        }

        /// <summary>
        /// Render and ScreenRender both return the shared mRender, re-pointed at the active render
        /// or the active action render. Reading one re-targets a reference obtained from the other.
        /// </summary>
        [Browsable(false)]
        public VDrawI5.vdRender Render {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
                return GetRender(vdFramedControl.BaseControl.ActiveDocument.ActiveRender);
            }
        }

        public string CursorColor {
            get {
                return mCursorColor;
            }
            set {
                mCursorColor = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.CursorAxisColor = StringColorToSysColor(mCursorColor);
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.CursorPickColor = StringColorToSysColor(mCursorColor);
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.ReferenceCrossColor = StringColorToSysColor(mCursorColor);
                }
            }
        }

        public string GripColor {
            get {
                return mGripColor;
            }
            set {
                mGripColor = value;

                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.GripColor = StringColorToSysColor(mGripColor);
                }
            }
        }

        public string OSnapColor {
            get {
                return mOSnapColor;
            }
            set {
                mOSnapColor = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.OsnapColor = StringColorToSysColor(mOSnapColor);
            }
        }

        public string RubberBandColor {
            get {
                return mRubberBandColor;
            }
            set {
                this.mRubberBandColor = value;

                if (vdFramedControl.BaseControl.ActiveDocument != null)
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.RubberBandColor = StringColorToSysColor(mRubberBandColor);
            }
        }

        [Browsable(false)]
        public VDrawI5.vdRender ScreenRender {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
                return GetRender(vdFramedControl.BaseControl.ActiveDocument.ActiveActionRender);
            }
        }

        /// <summary>
        /// Any value other than vdNone turns the document's UCS axis on; the value itself picks the
        /// style DefaultVdrawWrapperDrawCCSAxis draws.
        /// </summary>
        public VdConstUCSIcon ShowWCSAxis {
            get {
                return this.mShowWCSAxis;
            }
            set {
                this.mShowWCSAxis = value;

                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.ShowUCSAxis = this.ShowWCSAxis != VdConstUCSIcon.vdNone;
                }
            }
        }

        /// <summary>
        /// As during initialization, PushEnable runs only when the document's undo state differs
        /// from the new value.
        /// </summary>
        public bool UndoMode {
            get {
                return mUndoMode;
            }
            set {
                this.mUndoMode = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    if (vdFramedControl.BaseControl.ActiveDocument.UndoHistory.Enable != this.UndoMode) {
                        vdFramedControl.BaseControl.ActiveDocument.UndoHistory.PushEnable(UndoMode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared utility only while a document exists.
        /// </summary>
        [Browsable(false)]
        public VDrawI5.vdUtility Utility {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
                return mUtility;
            }
        }

        /// <summary>
        /// Does nothing without an active document. An existing directory becomes the library's
        /// resources directory; a missing one, or an error checking it, leaves that setting alone.
        /// Commands and main menu are then reloaded, and vdres.txt, located through the document's
        /// FindFile, becomes the global dictionary.
        /// </summary>
        private void UpdateResourcesDirectory() {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return;
            string dir = this.mVdrawRes;
            try {
                if (!System.IO.Directory.Exists(dir)) dir = "";
                else
                    MiviTro.Serialize.Activator.SetResourcesDirectory(dir);
            } catch { dir = ""; }

            vdFramedControl.LoadCommands();
            vdFramedControl.LoadMainMenu();

            string fvdres = MiviTro.Serialize.Activator.GetResourcesDirectory() + "vdres.txt";
            string fvdresResult = fvdres;
            bool fvdresExists = vdFramedControl.BaseControl.ActiveDocument.FindFile(fvdres, out fvdresResult);
            if (fvdresExists) {
                fvdres = fvdresResult;
                // The dictionary is replaced only when none is loaded or its path differs,
                // compared case-insensitively. Being static, it affects every instance in the
                // process.
                if (MiviTro.Serialize.GlobalizedDictionary.Dictionary == null || String.Compare(MiviTro.Serialize.GlobalizedDictionary.Dictionary.FilePathName, fvdres, true) != 0) {
                    MiviTro.Serialize.GlobalizedDictionary.Dictionary = new MiviTro.Serialize.GlobalizedDictionary(fvdres);
                }
            }
        }

        public string VdrawRes {
            get {
                return this.mVdrawRes;
            }
            set {
                mVdrawRes = value;
                UpdateResourcesDirectory();

            }
        }

        /// <summary>
        /// IntPtr.ToInt32 throws OverflowException for a handle value that does not fit in 32 bits.
        /// </summary>
        [Browsable(false)]
        public int hWndView {
            get {
                return this.vdFramedControl.BaseControl.Handle.ToInt32();
            }
        }

        /// <summary>
        /// The assembly version as four-part text.
        /// </summary>
        public string version {
            get {
                return this.GetType().Assembly.GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Delegates to the document wrapper, so it needs an initialized document.
        /// </summary>
        public object CreateInstance(VDrawI5.VdConstObjectType ObjectType) {
            return this.mCvdDocument.CreateInstance(ObjectType);
        }

        public object CreateNewVdFigure(string FigureName) {
            return this.mCvdDocument.CreateNewVdFigure(FigureName);
        }

        /// <summary>
        /// Palette IDs are 1-based: ID 1 is entry 0. Returns false only when there is no document.
        /// </summary>
        public bool DetachMaterial(short ID) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return false;
            vdFramedControl.BaseControl.ActiveDocument.Palette[ID - 1].MaterialImage = null;
            return true;
        }

        /// <summary>
        /// Pumps the message queue, so event handlers and timers can run re-entrantly during the
        /// call.
        /// </summary>
        public void DoEvents() {
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Only figure wrappers are drawn; anything else returns false. A nonzero UpdateBoundRect
        /// updates the figure first. The wrapper's objectptr is an IUnknown pointer that
        /// Marshal.GetObjectForIUnknown turns back into the managed figure, which is drawn as an
        /// action figure.
        /// </summary>
        public bool DrawEntity(object entity, short UpdateBoundRect) {
            VDrawI5.vdFigure f = entity as VDrawI5.vdFigure;
            if (f == null) return false;

            if (UpdateBoundRect != 0) f.Update();
            IntPtr intptr = new IntPtr(f.objectptr);
            MiviTro.Professional.vdPrimaries.vdFigure realf = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(intptr) as MiviTro.Professional.vdPrimaries.vdFigure;
            vdFramedControl.BaseControl.ActiveDocument.ActionDrawFigure(realf);
            return true;
        }

        /// <summary>
        /// Stores the flag and, with a document, pushes it onto the document's
        /// FreezeEntityDrawEvents.
        /// </summary>
        public bool FreezeDrawEntityEvents {
            get {
                return this.mFreezeDrawEntityEvents;
            }
            set {
                this.mFreezeDrawEntityEvents = value;
                if (this.vdFramedControl.BaseControl.ActiveDocument != null)
                    this.vdFramedControl.BaseControl.ActiveDocument.FreezeEntityDrawEvents.Push(mFreezeDrawEntityEvents);
            }
        }

        /// <summary>
        /// Any nonzero bFreeze freezes. The flag is also pushed onto the document's
        /// FreezeEntityDrawEvents, so a document must exist.
        /// </summary>
        public void FreezeDrawEvents(short bFreeze) {
            if (bFreeze == 0)
                this.mFreezeDrawEvents = false;
            else
                this.mFreezeDrawEvents = true;

            vdFramedControl.BaseControl.ActiveDocument.FreezeEntityDrawEvents.Push(mFreezeDrawEvents);
        }

        /// <summary>
        /// Any nonzero bFreeze freezes entity events, and the flag is pushed onto the document's
        /// FreezeModifyEvents.
        /// </summary>
        public void FreezeEntityEvents(short bFreeze) {
            if (bFreeze == 0)
                this.mFreezeEntityEvents = false;
            else
                this.mFreezeEntityEvents = true;

            vdFramedControl.BaseControl.ActiveDocument.FreezeModifyEvents.Push(mFreezeEntityEvents);
        }

        /// <summary>
        /// Sets the master flag most relays check and pushes it onto both document freeze lists.
        /// </summary>
        public void FreezeEvents(bool bFreeze) {
            this.mFreezeEvents = bFreeze;
            vdFramedControl.BaseControl.ActiveDocument.FreezeModifyEvents.Push(bFreeze);
            vdFramedControl.BaseControl.ActiveDocument.FreezeEntityDrawEvents.Push(bFreeze);
        }

        /// <summary>
        /// Index is 1-based. The 0 to 255 alpha is scaled to 0 to 1, so 128 reads back as about
        /// 0.502.
        /// </summary>
        public double GetColorTrasparency(short Index) {
            return vdFramedControl.BaseControl.ActiveDocument.Palette[Index - 1].AlphaBlending / 255.0; ;
        }

        /// <summary>
        /// Returns 1 without a document; ID is 1-based.
        /// </summary>
        public double GetMaterialScale(short ID) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return 1;
            return vdFramedControl.BaseControl.ActiveDocument.Palette[ID - 1].GetMaterialScale();
        }

        /// <summary>
        /// User values are read from and written to the current-user registry hive; WriteUserValue
        /// always reports true.
        /// </summary>
        public string GetUserValue(string SectionName, string defaultValue) {
            return MiviTro.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, SectionName, defaultValue);
        }

        public bool WriteUserValue(string SectionName, string Value) {
            MiviTro.Professional.Utilities.vdGlobals.writeuservalue(Microsoft.Win32.Registry.CurrentUser, SectionName, Value);
            return true;
        }

        /// <summary>
        /// Accepts any non-null object whose type's full name starts with a fixed prefix.
        /// </summary>
        public bool IsValidVDObject(object Object) {
            if (Object == null) return false;
            return Object.GetType().FullName.StartsWith("VdrawPro");
        }

        /// <summary>
        /// Posts the text to the active document's command action through the drawing surface;
        /// always returns true.
        /// </summary>
        public bool PostCommandString(string String) {
            vdFramedControl.BaseControl.ActiveDocument.PostCommandActionString(vdFramedControl.BaseControl, String);
            return true;
        }

        /// <summary>
        /// Only spaces are trimmed. Text that is empty after trimming becomes null, so "   " is
        /// passed on exactly like a null argument.
        /// </summary>
        public bool Prompt(string String) {
            string s = String;
            if (s != null)
                s = s.Trim(' ');

            if (s == "") s = null;
            vdFramedControl.BaseControl.ActiveDocument.Prompt(s);
            return true;
        }

        /// <summary>
        /// Index 0 sets the background through Color.FromArgb, which throws for components outside
        /// 0 to 255. Higher indexes are 1-based palette entries whose components are cast to byte,
        /// so 300 becomes 44. Returns false without a document or for an index past the palette
        /// end.
        /// </summary>
        public bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return false;
            if (Index == 0) {
                vdFramedControl.BaseControl.ActiveDocument.Palette.Background = System.Drawing.Color.FromArgb(RedValue, GreenValue, BlueValue);
                return true;
            }
            if ((Index - 1) >= vdFramedControl.BaseControl.ActiveDocument.Palette.Count) return false;
            vdFramedControl.BaseControl.ActiveDocument.Palette[Index - 1].FromRGB((byte)RedValue, (byte)GreenValue, (byte)BlueValue);
            return true;
        }

        /// <summary>
        /// ReFresh repaints the Windows Forms control, while Redraw asks the base control to redraw
        /// its drawing.
        /// </summary>
        public void ReFresh() {
            this.vdFramedControl.BaseControl.Refresh();
        }

        public void Redraw() {
            vdFramedControl.BaseControl.Redraw();
        }

        /// <summary>
        /// Scrolls the active action render view by dx and dy; nothing happens without a document.
        /// </summary>
        public void Scroll(double dx, double dy) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return;
            vdFramedControl.BaseControl.ActiveDocument.ScrollActiveActionRenderView(dx, dy, false);
        }

        /// <summary>
        /// Index is 1-based. Value is scaled to 0 to 255 and truncated, so 0.5 stores 127.
        /// </summary>
        public bool SetColorTrasparency(short Index, double Value) {
            vdFramedControl.BaseControl.ActiveDocument.Palette[Index - 1].AlphaBlending = (byte)(Value * 255);
            return true;
        }

        /// <summary>
        /// Text stored at Position overrides value, here parsed as a short with nonzero meaning
        /// true: "1" gives true, while "true" fails to parse and leaves value unchanged. Parse
        /// errors are swallowed, and the slot is cleared either way so it cannot carry into a later
        /// event.
        /// </summary>
        private void GetEventParamValue(int Position, ref bool value) {
            if (Position < 0 || Position > 9) return;
            try {
                string strvalue=(string)this.paramvalues.GetValue(Position);
                if(strvalue==null) return;
                value = (short.Parse(strvalue.ToString()) != 0);
            } catch { }
            paramvalues.SetValue(null, Position);
        }

        /// <summary>
        /// Same protocol using double.Parse with the current culture, so "1.5" can fail where the
        /// decimal separator is a comma.
        /// </summary>
        private void GetEventParamValue(int Position, ref double value) {
            if (Position < 0 || Position > 9) return;
            try {
                string strvalue = (string)this.paramvalues.GetValue(Position);
                if (strvalue == null) return;
                value = double.Parse(strvalue.ToString());
            } catch { }
            paramvalues.SetValue(null, Position);
        }

        /// <summary>
        /// Same protocol; text outside the short range fails to parse and leaves value as it was.
        /// </summary>
        private void GetEventParamValue(int Position, ref short value) {
            if (Position < 0 || Position > 9) return;
            try {
                string strvalue = (string)this.paramvalues.GetValue(Position);
                if (strvalue == null) return;
                value = short.Parse(strvalue.ToString());
            } catch { }
            paramvalues.SetValue(null, Position);
        }

        /// <summary>
        /// Same protocol; any stored text, including an empty string, replaces value.
        /// </summary>
        private void GetEventParamValue(int Position, ref string value) {
            if (Position < 0 || Position > 9) return;
            try {
                string strvalue = (string)this.paramvalues.GetValue(Position);
                if (strvalue == null) return;
                value = strvalue.ToString();
            } catch { }
            paramvalues.SetValue(null, Position);
        }

        /// <summary>
        /// Position is the zero-based index of the argument in the event's signature, and only ref
        /// arguments the raiser reads back are affected. For example, SetEventParamValue(1, "1")
        /// inside an AddEntity handler makes OnAddEntity read 1 and cancel the addition. Positions
        /// outside 0 to 9 are ignored, and an unread slot stays until a later raiser reads that
        /// position.
        /// </summary>
        public void SetEventParamValue(int Position, string Value) {
            if (Position < 0 || Position > 9) return;
            this.paramvalues.SetValue(Value, Position);
        }

        /// <summary>
        /// ID is 1-based; returns false only without a document.
        /// </summary>
        public bool SetMaterialScale(short ID, double Scale) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return false;
            vdFramedControl.BaseControl.ActiveDocument.Palette[ID - 1].SetMaterialScale(Scale);
            return true;
        }

        /// <summary>
        /// Nothing happens without a document.
        /// </summary>
        public void SetProgressBarPercent(double percent) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return;
            vdFramedControl.BaseControl.ActiveDocument.MeterProgress.SetProgressBarPercent(percent);
        }

        /// <summary>
        /// Timers belong to this control's window handle, so their messages come back through
        /// WndProc as the Timer event with the same id.
        /// </summary>
        public void KillTimer(int timerid) {
            IxreNia.User32Lib.KillTimer(this.Handle, (uint)timerid);
        }

        /// <summary>
        /// No callback is given, so expiry arrives as WM_TIMER messages; calling again with the
        /// same id resets that timer.
        /// </summary>
        public void SetTimer(int timerid, int milliseconds) {
            IxreNia.User32Lib.SetTimer(this.Handle, (uint)timerid, (uint)milliseconds, new IntPtr(0));
        }

        /// <summary>
        /// Moves the control to 0,0 and sizes it to the client area of the given window. With a
        /// document, the active layout is then resized to the drawing surface.
        /// </summary>
        public void SizeToContent(int WindowHandle) {
            IxreNia.User32Lib.RECT rect1;
            rect1 = new IxreNia.User32Lib.RECT();
            IxreNia.User32Lib.GetClientRect(new System.IntPtr(WindowHandle), ref rect1);
            this.Location = new Point(0, 0);
            this.Size = rect1.Size;
            this.UpdateBounds();
            if (vdFramedControl.BaseControl.ActiveDocument != null)
                vdFramedControl.BaseControl.ActiveDocument.ActiveLayOut.Resize(vdFramedControl.BaseControl);
        }

        /// <summary>
        /// Returns 0 without a document wrapper.
        /// </summary>
        public int VdColorIndexToRGB(short Index) {
            if (mCvdDocument == null) return 0;

            return mCvdDocument.Palette.VdColorIndexToRGB(Index);
        }

        /// <summary>
        /// Starts ApplicationName through the shell with Operation as the verb. ShowCmd 0 hides the
        /// window, and any other value shows it normally. Process.Start returns null when no new
        /// process was started, which reports false; start failures throw.
        /// </summary>
        public bool VdShellExecute(string Operation, string ApplicationName, string Parameters, int ShowCmd) {
            bool success = false;
            System.Diagnostics.ProcessStartInfo pri = new System.Diagnostics.ProcessStartInfo(ApplicationName, Parameters);
            pri.UseShellExecute = true;
            pri.Verb = Operation;
            pri.WindowStyle = (ShowCmd != 0) ? System.Diagnostics.ProcessWindowStyle.Normal : System.Diagnostics.ProcessWindowStyle.Hidden;

            System.Diagnostics.Process p = System.Diagnostics.Process.Start(pri);
            success = !(p == null);
            if (p != null) p.Dispose();
            return success;
        }

        /// <summary>
        /// The variant point's x and y are truncated to whole pixels, so 10.7 becomes 10, before
        /// conversion to view coordinates. Returns null without a document.
        /// </summary>
        public object PixelToVdView(object PixPoint) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return null;

            gPoint pCoord = Variants.Variant2GPoint(PixPoint);
            Point p = new Point((int)pCoord.x, (int)pCoord.y);
            gPoint vpnt = vdFramedControl.BaseControl.ActiveDocument.ActiveActionRender.Pixel2View(p);
            return IxreNia.Variants.GPoint2Variant(vpnt);
        }

        /// <summary>
        /// Unlike PixelToVdView, the result keeps fractional pixel coordinates.
        /// </summary>
        public object VdViewToPixel(object VdViewPoint) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return null;
            gPoint p = vdFramedControl.BaseControl.ActiveDocument.ActiveActionRender.View2PixelD(Variants.Variant2GPoint(VdViewPoint));
            return IxreNia.Variants.GPoint2Variant(p);
        }

        /// <summary>
        /// Reads as round without a document and ignores writes then; any value other than
        /// vdPenCapSquare selects round.
        /// </summary>
        public VDrawI5.VdConstPenCaps PenCaps {
            get {
                if (vdFramedControl.BaseControl.ActiveDocument == null) {
                    return VdConstPenCaps.vdPenCapRound;
                } else {
                    if (vdFramedControl.BaseControl.ActiveDocument.PenCapsSquare)
                        return VdConstPenCaps.vdPenCapSquare;
                    else
                        return VdConstPenCaps.vdPenCapRound;
                }
            }
            set {
                if (vdFramedControl.BaseControl.ActiveDocument == null) return;
                if (value == VdConstPenCaps.vdPenCapSquare) {
                    vdFramedControl.BaseControl.ActiveDocument.PenCapsSquare = true;
                } else {
                    vdFramedControl.BaseControl.ActiveDocument.PenCapsSquare = false;
                }
            }
        }

        public void ResetScrollPosition() {
            this.vdFramedControl.ScrollableControl.UpdateScrollExtends();
        }

        /// <summary>
        /// A value that is not an IFontDisp stores null and leaves the document's font alone.
        /// Otherwise the document gets a 15-point font with the same name, whose bold, italic,
        /// strikethrough and underline flags are combined into one FontStyle; the source font's
        /// size is not used.
        /// </summary>
        public object AltTTFFont {
            get {
                return this.mAltTTFFont;
            }
            set {
                this.mAltTTFFont = value as stdole.IFontDisp;
                if (this.mAltTTFFont != null && vdFramedControl.BaseControl.ActiveDocument != null) {
                    System.Drawing.FontStyle fstyle = System.Drawing.FontStyle.Regular;

                    if (this.mAltTTFFont.Bold)
                        fstyle = fstyle | System.Drawing.FontStyle.Bold;

                    if (this.mAltTTFFont.Italic)
                        fstyle = fstyle | System.Drawing.FontStyle.Italic;

                    if (this.mAltTTFFont.Strikethrough)
                        fstyle = fstyle | System.Drawing.FontStyle.Strikeout;

                    if (this.mAltTTFFont.Underline)
                        fstyle = fstyle | System.Drawing.FontStyle.Underline;

                    vdFramedControl.BaseControl.ActiveDocument.AltTTFFont = new System.Drawing.Font(mAltTTFFont.Name, 15, fstyle);
                }
            }
        }

        /// <summary>
        /// Non-picture values keep the previous picture, but the cursor is rebuilt either way; the
        /// picture matters only when MousePointer is Custom.
        /// </summary>
        public object MouseIcon {
            get {
                return mCustomMousePointer;
            }
            set {
                if (value is stdole.IPictureDisp) {
                    this.mCustomMousePointer = value as stdole.IPictureDisp;
                }
                this.vdFramedControl.BaseControl.SetCustomMousePointer(this.CreateCursor());
            }
        }

        /// <summary>
        /// The file is used only in Custom mode when no picture converts. In UserDefined mode with
        /// a document, the drawing cursor is hidden.
        /// </summary>
        public string MouseIconFile {
            get {
                return this.mCustomMousePointerFileName;
            }
            set {
                this.mCustomMousePointerFileName = value;
                this.vdFramedControl.BaseControl.SetCustomMousePointer(this.CreateCursor());
                if (mMousePointer == VdConstMouse.UserDefined && vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.GlobalRenderProperties.ShowCursor = false;
                }
            }
        }

        /// <summary>
        /// The cursor is rebuilt at once; CreateCursor returns null for several modes.
        /// </summary>
        public VdConstMouse MousePointer {
            get {
                return mMousePointer;
            }
            set {
                mMousePointer = value;
                this.vdFramedControl.BaseControl.SetCustomMousePointer(this.CreateCursor());
            }
        }

        /// <summary>
        /// Maps the mode to a stock cursor. Default, UserDefined, ArrowQuestion and unlisted values
        /// give null; Icon gives Arrow, and Move and SizeAll both give SizeAll.
        /// </summary>
        private System.Windows.Forms.Cursor CreateCursor() {
            System.Windows.Forms.Cursor cur = null;
            switch (this.mMousePointer) {
                case VdConstMouse.UserDefined: { cur = null; break; }
                case VdConstMouse.Default: { cur = null; break; }
                case VdConstMouse.Arrow: {
                        cur = System.Windows.Forms.Cursors.Arrow;
                        break;
                    }
                case VdConstMouse.Cross: {
                        cur = System.Windows.Forms.Cursors.Cross;
                        break;
                    }
                case VdConstMouse.IBeam: {
                        cur = System.Windows.Forms.Cursors.IBeam;
                        break;
                    }
                case VdConstMouse.Icon: {
                        cur = System.Windows.Forms.Cursors.Arrow;
                        break;
                    }
                case VdConstMouse.Move: {
                        cur = System.Windows.Forms.Cursors.SizeAll;
                        break;
                    }
                case VdConstMouse.SizeNESW: {
                        cur = System.Windows.Forms.Cursors.SizeNESW;
                        break;
                    }
                case VdConstMouse.SizeNS: {
                        cur = System.Windows.Forms.Cursors.SizeNS;
                        break;
                    }
                case VdConstMouse.SizeNWSE: {
                        cur = System.Windows.Forms.Cursors.SizeNWSE;
                        break;
                    }
                case VdConstMouse.SizeWE: {
                        cur = System.Windows.Forms.Cursors.SizeWE;
                        break;
                    }
                case VdConstMouse.Up: {
                        cur = System.Windows.Forms.Cursors.UpArrow;
                        break;
                    }
                case VdConstMouse.Hourglass: {
                        cur = System.Windows.Forms.Cursors.WaitCursor;
                        break;
                    }
                case VdConstMouse.NoDrop: {
                        cur = System.Windows.Forms.Cursors.No;
                        break;
                    }
                case VdConstMouse.AppStarting: {
                        cur = System.Windows.Forms.Cursors.AppStarting;
                        break;
                    }
                case VdConstMouse.ArrowQuestion: {
                        break;
                    }
                case VdConstMouse.SizeAll: {
                        cur = System.Windows.Forms.Cursors.SizeAll;
                        break;
                    }
                // Custom tries the picture first, then the file; any conversion error falls back
                // to null.
                case VdConstMouse.Custom:
                    try {
                        if (this.mCustomMousePointer != null && this.mCustomMousePointer is stdole.IPictureDisp) {
                            cur = IxreNia.STDOLE.Utilities.IPictureDispToCursor(this.mCustomMousePointer);
                        }
                        if (cur == null && this.mCustomMousePointerFileName != null && this.mCustomMousePointerFileName != "") {
                            cur = new System.Windows.Forms.Cursor(this.mCustomMousePointerFileName);
                        }
                    } catch { cur = null; }
                    break;
                default:
                    break;
            }

            return cur;
        }

        /// <summary>
        /// Uses the same parsing and failure rule as initialization. The field keeps the new name
        /// even when parsing throws.
        /// </summary>
        public string DwgCodePage {
            get {
                return mdcodepage;
            }
            set {
                mdcodepage = value;
                if (vdFramedControl.BaseControl.ActiveDocument != null) {
                    vdFramedControl.BaseControl.ActiveDocument.FileProperties.DefaultDrawingCodePage = (MiviTro.Render.grTextStyle.VdConstCodePage)Enum.Parse(typeof(MiviTro.Render.grTextStyle.VdConstCodePage), DwgCodePage, true);
                }
            }
        }

        /// <summary>
        /// Marshal.GetIUnknownForObject adds a COM reference to the pointer it returns, and ToInt32
        /// throws OverflowException when the pointer does not fit in 32 bits.
        /// </summary>
        public int objectptr {
            get {
                return Marshal.GetIUnknownForObject(this).ToInt32();
            }
        }

        /// <summary>
        /// The control is its own wrapper object.
        /// </summary>
        public object WrapperObject {
            get {
                return this;
            }
        }

        public vdControls.vdFramedControl FrameControl {
            get {
                return vdFramedControl;
            }
        }

        public void Grid_Refresh() {
            vdFramedControl.vdGrid.RefreshGrid();
        }

        /// <summary>
        /// The getter maps the grid's object to its wrapper through the document wrapper, or
        /// returns it raw without one. The setter passes the value to the grid unchanged.
        /// </summary>
        [Browsable(false)]
        public object Grid_SelectedObject {
            get {
                if (this.mCvdDocument == null)
                    return this.vdFramedControl.vdGrid.SelectedObject;
                return this.mCvdDocument.GetWrapperObject(this.vdFramedControl.vdGrid.SelectedObject);
            }
            set {
                vdFramedControl.vdGrid.SelectedObject = value;
            }
        }

        public void Grid_Clear() {
            vdFramedControl.vdGrid.Clear();
        }

        [Browsable(false)]
        public string Grid_Font {
            get {
                return vdFramedControl.vdGrid.Font;
            }
            set {
                vdFramedControl.vdGrid.Font = value;
            }
        }

        [Browsable(false)]
        public bool Grid_ReadOnly {
            get {
                return vdFramedControl.vdGrid.ReadOnly;
            }
            set {
                vdFramedControl.vdGrid.ReadOnly = value;
            }
        }

        public bool RulerIsVisible {
            get {
                return this.vdFramedControl.ScrollableControl.RulerObject.Visible;
            }
            set {
                this.vdFramedControl.ScrollableControl.RulerObject.Visible = value;
            }
        }

        public bool RulerIsInMillimeters {
            get {
                return this.vdFramedControl.ScrollableControl.RulerObject.IsMillimeters;
            }
            set {
                this.vdFramedControl.ScrollableControl.RulerObject.IsMillimeters = value;
            }
        }

        public bool RulerIsModelInPrinterPaper {
            get {
                return this.vdFramedControl.ScrollableControl.RulerObject.IsModelInPrinterPaper;
            }
            set {
                this.vdFramedControl.ScrollableControl.RulerObject.IsModelInPrinterPaper = value;
            }
        }

        /// <summary>
        /// Read back as vdColor text and written through StringColorToSysColor, so it uses the same
        /// "(r,g,b)" format as the other color properties.
        /// </summary>
        public string RulerBackColor {
            get {
                MiviTro.Professional.vdObjects.vdColor c=new MiviTro.Professional.vdObjects.vdColor(this.vdFramedControl.ScrollableControl.RulerObject.BackColor);
                return c.ToString();
            }
            set {
                this.vdFramedControl.ScrollableControl.RulerObject.BackColor = StringColorToSysColor(value);
            }
        }

        public vdScrollableControl.vdScrollableControl.vdRuler RulerObject {
            get { return this.vdFramedControl.ScrollableControl.RulerObject; }
        }
        #endregion IVDraw Members

        #region Events
        /// <summary>
        /// Optional event sink set by SetInterfaceEvents. While it is non-null, every relay calls
        /// it and the delegate events are not raised at all.
        /// </summary>
        private IVdProControlEvents mEventsExtra = null;
        public void SetInterfaceEvents(IVdProControlEvents IObj) {
            this.mEventsExtra = IObj;
            // Installing a sink refreshes the global dictionary's grid property descriptors when a
            // dictionary is loaded; passing null just reverts to the delegate events.
            if (this.mEventsExtra != null && MiviTro.Serialize.GlobalizedDictionary.Dictionary != null) MiviTro.Serialize.GlobalizedDictionary.Dictionary.UpdateGridPropertyDescriptors();
        }

        /// <summary>
        /// Set on the first call and never reset, so CreateControl fires at most once per instance.
        /// </summary>
        bool IsCreateFire = false;
        private void OnVdCreateControl() {
            if (IsCreateFire) return;
            IsCreateFire = true;
            if (this.mEventsExtra != null)
                this.mEventsExtra.CreateControl();
            else if (this.CreateControlEvent != null)
                this.CreateControlEvent();
        }

        /// <summary>
        /// On* raisers share one rule: the sink when set, else the delegate when subscribed, else
        /// nothing. Those with ref results then let a stored event parameter override the handler's
        /// value.
        /// </summary>
        public void OnDrawAfterEntity(VDrawI5.vdRender render1, VDrawI5.vdFigure figure1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.DrawAfterEntity(render1, figure1);
            else if (this.DrawAfterEntityEvent != null)
                this.DrawAfterEntityEvent(render1, figure1);
        }

        /// <summary>
        /// Slot 2 can override the reply, which vDBaseControl_DrawFigure turns into cancel.
        /// </summary>
        public void OnEntityDraw(VDrawI5.vdRender render1, VDrawI5.vdFigure figure1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.EntityDraw(render1, figure1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.EntityDrawEvent != null) {
                this.EntityDrawEvent(render1, figure1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// No slot is read back, so OldValue changes only by reference.
        /// </summary>
        public void OnPropertyValueChanged(string propertyName, ref object OldValue) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.PropertyValueChanged(propertyName, ref OldValue);
            } else if (this.PropertyValueChangedEvent != null) {
                this.PropertyValueChangedEvent(propertyName, ref OldValue);
            }
        }

        /// <summary>
        /// Slot 1 can override the reply that cancels the addition.
        /// </summary>
        public void OnAddEntity(VDrawI5.vdPrimary primary1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.AddEntity(primary1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.AddEntityEvent != null) {
                this.AddEntityEvent(primary1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        public void OnAfterAddEntity(VDrawI5.vdPrimary primary1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.AfterAddEntity(primary1);
            else if (this.AfterAddEntityEvent != null)
                this.AfterAddEntityEvent(primary1);
        }

        public void OnAfterModify(VDrawI5.vdPrimary primary1, string ModificationType) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.AfterModify(primary1, ModificationType);
            else if (this.AfterModifyEvent != null)
                this.AfterModifyEvent(primary1, ModificationType);
        }

        public void OnAfterOpenDocument() {
            if (this.mEventsExtra != null)
                this.mEventsExtra.AfterOpenDocument();
            else if (this.AfterOpenDocumentEvent != null)
                this.AfterOpenDocumentEvent();
        }

        /// <summary>
        /// Only slot 4, the reply, is read back; neither value reference can be set through slots.
        /// </summary>
        public void OnBeforeModify(VDrawI5.vdPrimary primary1, string ModificationType, ref object objRef1, ref object objRef2, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.BeforeModify(primary1, ModificationType, ref objRef1, ref objRef2, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            } else if (this.BeforeModifyEvent != null) {
                this.BeforeModifyEvent(primary1, ModificationType, ref objRef1, ref objRef2, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            }
        }

        public void OnBeforeOpenDocument() {
            if (this.mEventsExtra != null)
                this.mEventsExtra.BeforeOpenDocument();
            else if (this.BeforeOpenDocumentEvent != null)
                this.BeforeOpenDocumentEvent();
        }

        /// <summary>
        /// Slot 4 can replace the coordinate text.
        /// </summary>
        public void OnChangeCoord(short num1, double num2, double num3, double num4, ref string textRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ChangeCoord(num1, num2, num3, num4, ref textRef1);
                this.GetEventParamValue(4, ref textRef1);
            } else if (this.ChangeCoordEvent != null) {
                this.ChangeCoordEvent(num1, num2, num3, num4, ref textRef1);
                this.GetEventParamValue(4, ref textRef1);
            }
        }

        /// <summary>
        /// Posts rather than sends, so CommandId is raised later from WndProc on the control's
        /// thread, after this call returns.
        /// </summary>
        public void PostCommandId(int cmdid) {
            MessageManager.PostMessage(this.Handle, VdProControl.commandIdMessage, (System.IntPtr)0, (System.IntPtr)cmdid);
        }

        public void OnCommandId(int cmdid) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.CommandId(cmdid);
            } else if (this.CommandIdEvent != null) {
                this.CommandIdEvent(cmdid);
            }
        }

        /// <summary>
        /// Slot 1 can override the loop reply.
        /// </summary>
        public void OnActionJobLoop(string actionType, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobLoop(actionType, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.JobLoopEvent != null) {
                this.JobLoopEvent(actionType, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 4 can override the reply; the point wrappers are not read back.
        /// </summary>
        public void OnCommandActionDraw(VDrawI5.vdRender render1, string actionType, VDrawI5.vdxyz vdxyz1, VDrawI5.vdxyz vdxyz2, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.CommandActionDraw(render1, actionType, vdxyz1, vdxyz2, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            } else if (this.CommandActionDrawEvent != null) {
                this.CommandActionDrawEvent(render1, actionType, vdxyz1, vdxyz2, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            }
        }

        public void OnCoordMouseMove(double num1, double num2) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.CoordMouseMove(num1, num2);
            else if (this.CoordMouseMoveEvent != null)
                this.CoordMouseMoveEvent(num1, num2);
        }

        public void OnDblClick() {
            if (this.mEventsExtra != null)
                this.mEventsExtra.DblClick();
            else if (this.DblClickEvent != null)
                this.DblClickEvent();
        }

        /// <summary>
        /// Slot 1 can replace the dimension text.
        /// </summary>
        public void OnDefaultDimTxt(double num1, ref string textRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.DefaultDimTxt(num1, ref textRef1);
                this.GetEventParamValue(1, ref textRef1);
            } else if (this.DefaultDimTxtEvent != null) {
                this.DefaultDimTxtEvent(num1, ref textRef1);
                this.GetEventParamValue(1, ref textRef1);
            }
        }

        /// <summary>
        /// Slot 1 can override the draw reply.
        /// </summary>
        public void OnDraw(VDrawI5.vdRender render1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.Draw(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.DrawEvent != null) {
                this.DrawEvent(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        public void OnDrawAfter(VDrawI5.vdRender render1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.DrawAfter(render1);
            else if (this.DrawAfterEvent != null)
                this.DrawAfterEvent(render1);
        }

        /// <summary>
        /// Slot 1 can override the background reply.
        /// </summary>
        public void OnDrawBackground(VDrawI5.vdRender render1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.DrawBackground(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.DrawBackgroundEvent != null) {
                this.DrawBackgroundEvent(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 2 can override the grip drawing reply.
        /// </summary>
        public void OnDrawGripsEx(VDrawI5.vdFigure figure1, VDrawI5.vdRender render1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.DrawGripsEx(figure1, render1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.DrawGripsExEvent != null) {
                this.DrawGripsExEvent(figure1, render1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 2 can override the snap drawing reply.
        /// </summary>
        public void OnDrawOsnap(VDrawI5.vdRender render1, VDrawI5.VdConstOsnap osnap1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.DrawOsnap(render1, osnap1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.DrawOsnapEvent != null) {
                this.DrawOsnapEvent(render1, osnap1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 1 can override the reply that decides whether the default axis is drawn.
        /// </summary>
        public void OnDrawOverAll(VDrawI5.vdRender render1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.DrawOverAll(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.DrawOverAllEvent != null) {
                this.DrawOverAllEvent(render1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 1 can override the erase reply.
        /// </summary>
        public void OnEraseEntity(VDrawI5.vdPrimary primary1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.EraseEntity(primary1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.EraseEntityEvent != null) {
                this.EraseEntityEvent(primary1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 2 can override the filter reply.
        /// </summary>
        public void OnFilterFigure(short num1, VDrawI5.vdFigure figure1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.FilterFigure(num1, figure1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.FilterFigureEvent != null) {
                this.FilterFigureEvent(num1, figure1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slots 0, 1 and 2 can replace x, y and z independently; any slot left empty keeps the
        /// handler's value.
        /// </summary>
        public void OnFilterPoint(ref double numRef1, ref double numRef2, ref double numRef3) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.FilterPoint(ref numRef1, ref numRef2, ref numRef3);
                this.GetEventParamValue(0, ref numRef1);
                this.GetEventParamValue(1, ref numRef2);
                this.GetEventParamValue(2, ref numRef3);
            } else if (this.FilterPointEvent != null) {
                this.FilterPointEvent(ref numRef1, ref numRef2, ref numRef3);
                this.GetEventParamValue(0, ref numRef1);
                this.GetEventParamValue(1, ref numRef2);
                this.GetEventParamValue(2, ref numRef3);
            }
        }

        /// <summary>
        /// Slot 2 can override the grip reply.
        /// </summary>
        public void OnGetGripPoints(VDrawI5.vdFigure figure1, VDrawI5.vdxyzlist vdxyzlist1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.GetGripPoints(figure1, vdxyzlist1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.GetGripPointsEvent != null) {
                this.GetGripPointsEvent(figure1, vdxyzlist1, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 0 can replace the open filter text.
        /// </summary>
        public void OnGetOpenFileFilterFormat(ref string textRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.GetOpenFileFilterFormat(ref textRef1);
                this.GetEventParamValue(0, ref textRef1);
            } else if (this.GetOpenFileFilterFormatEvent != null) {
                this.GetOpenFileFilterFormatEvent(ref textRef1);
                this.GetEventParamValue(0, ref textRef1);
            }
        }

        /// <summary>
        /// Slots 1 and 2 override the password and the reply; slot 0 is not read, so the drawing
        /// name cannot be changed that way.
        /// </summary>
        public void OnGetPassword(ref string textRef1, ref string textRef2, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.GetPassword(ref textRef1, ref textRef2, ref numRef1);
                this.GetEventParamValue(1, ref textRef2);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.GetPasswordEvent != null) {
                this.GetPasswordEvent(ref textRef1, ref textRef2, ref numRef1);
                this.GetEventParamValue(1, ref textRef2);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 0 can replace the save filter text.
        /// </summary>
        public void OnGetSaveFileFilterFormat(ref string textRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.GetSaveFileFilterFormat(ref textRef1);
                this.GetEventParamValue(0, ref textRef1);
            } else if (this.GetSaveFileFilterFormatEvent != null) {
                this.GetSaveFileFilterFormatEvent(ref textRef1);
                this.GetEventParamValue(0, ref textRef1);
            }
        }

        /// <summary>
        /// Slot 1 is parsed as a short, with nonzero meaning a valid format.
        /// </summary>
        public void OnIsValidOpenFormat(ref string textRef1, ref bool flagRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.IsValidOpenFormat(ref textRef1, ref flagRef1);
                this.GetEventParamValue(1, ref flagRef1);
            } else if (this.IsValidOpenFormatEvent != null) {
                this.IsValidOpenFormatEvent(ref textRef1, ref flagRef1);
                this.GetEventParamValue(1, ref flagRef1);
            }
        }

        public void OnJobEnd(string JobName) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.JobEnd(JobName);
            else if (this.JobEndEvent != null)
                this.JobEndEvent(JobName);
        }

        public void OnJobError(string JobName) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.JobError(JobName);
            else if (this.JobErrorEvent != null)
                this.JobErrorEvent(JobName);
        }

        /// <summary>
        /// Slot 3 can override the cancel code.
        /// </summary>
        public void OnActionKeyDown(string JobName, short KeyCode, short Shift, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ActionKeyDown(JobName, KeyCode, Shift, ref cancel);
                this.GetEventParamValue(3, ref cancel);
            } else if (this.ActionKeyDownEvent != null) {
                this.ActionKeyDownEvent(JobName, KeyCode, Shift, ref cancel);
                this.GetEventParamValue(3, ref cancel);
            }
        }

        /// <summary>
        /// Slot 2 can override the cancel code.
        /// </summary>
        public void OnActionKeyPress(string JobName, short KeyAscii, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ActionKeyPress(JobName, KeyAscii, ref cancel);
                this.GetEventParamValue(2, ref cancel);
            } else if (this.ActionKeyPressEvent != null) {
                this.ActionKeyPressEvent(JobName, KeyAscii, ref cancel);
                this.GetEventParamValue(2, ref cancel);
            }
        }

        /// <summary>
        /// Slot 5 can override the cancel code.
        /// </summary>
        public void OnActionMouseDown(string JobName, short Button, short Shift, double x, double y, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ActionMouseDown(JobName, Button, Shift, x, y, ref cancel);
                this.GetEventParamValue(5, ref cancel);
            } else if (this.ActionMouseDownEvent != null) {
                this.ActionMouseDownEvent(JobName, Button, Shift, x, y, ref cancel);
                this.GetEventParamValue(5, ref cancel);
            }
        }

        /// <summary>
        /// Slot 3 can override the cancel code.
        /// </summary>
        public void OnJobKeyDown(string JobName, short KeyCode, short Shift, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobKeyDown(JobName, KeyCode, Shift, ref cancel);
                this.GetEventParamValue(3, ref cancel);
            } else if (this.JobKeyDownEvent != null) {
                this.JobKeyDownEvent(JobName, KeyCode, Shift, ref cancel);
                this.GetEventParamValue(3, ref cancel);
            }
        }

        /// <summary>
        /// Slot 2 can override the cancel code.
        /// </summary>
        public void OnJobKeyPress(string JobName, short KeyAscii, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobKeyPress(JobName, KeyAscii, ref cancel);
                this.GetEventParamValue(2, ref cancel);
            } else if (this.JobKeyPressEvent != null) {
                this.JobKeyPressEvent(JobName, KeyAscii, ref cancel);
                this.GetEventParamValue(2, ref cancel);
            }
        }

        /// <summary>
        /// Slot 5 can override the cancel code.
        /// </summary>
        public void OnJobMouseDown(string JobName, short Button, short Shift, double x, double y, ref short cancel) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobMouseDown(JobName, Button, Shift, x, y, ref cancel);
                this.GetEventParamValue(5, ref cancel);
            } else if (this.JobMouseDownEvent != null) {
                this.JobMouseDownEvent(JobName, Button, Shift, x, y, ref cancel);
                this.GetEventParamValue(5, ref cancel);
            }
        }

        /// <summary>
        /// Slot 0 can replace the prompt text.
        /// </summary>
        public void OnJobPrompt(ref string promptText) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobPrompt(ref promptText);
                this.GetEventParamValue(0, ref promptText);
            } else if (this.JobPromptEvent != null) {
                this.JobPromptEvent(ref promptText);
                this.GetEventParamValue(0, ref promptText);
            }
        }

        /// <summary>
        /// Slot 1 can override the start reply.
        /// </summary>
        public void OnJobStart(string JobName, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.JobStart(JobName, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.JobStartEvent != null) {
                this.JobStartEvent(JobName, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// No slot is read here, so the key code changes only through the reference.
        /// </summary>
        public void OnKeyDown(ref short numRef1, short num1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.KeyDown(ref numRef1, num1);
            else if (this.KeyDownEvent != null)
                this.KeyDownEvent(ref numRef1, num1);
        }

        public void OnKeyPress(ref short numRef1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.KeyPress(ref numRef1);
            else if (this.KeyPressEvent != null)
                this.KeyPressEvent(ref numRef1);
        }

        public void OnKeyUp(ref short numRef1, short num1) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.KeyUp(ref numRef1, num1);
            else if (this.KeyUpEvent != null)
                this.KeyUpEvent(ref numRef1, num1);
        }

        public void OnLeftMouseButtonDown(double num1, double num2) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.LeftMouseButtonDown(num1, num2);
            else if (this.LeftMouseButtonDownEvent != null)
                this.LeftMouseButtonDownEvent(num1, num2);
        }

        public void OnMouseDown(short num1, short num2, double num3, double num4) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.MouseDown(num1, num2, num3, num4);
            else if (this.MouseDownEvent != null)
                this.MouseDownEvent(num1, num2, num3, num4);
        }

        public void OnMouseMove(short num1, short num2, double num3, double num4) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.MouseMove(num1, num2, num3, num4);
            else if (this.MouseMoveEvent != null)
                this.MouseMoveEvent(num1, num2, num3, num4);
        }

        public void OnMouseUp(short num1, short num2, double num3, double num4) {
            if (this.mEventsExtra != null)
                this.mEventsExtra.MouseUp(num1, num2, num3, num4);
            else if (this.MouseUpEvent != null)
                this.MouseUpEvent(num1, num2, num3, num4);
        }

        /// <summary>
        /// Slot 4 can override the wheel reply.
        /// </summary>
        public void OnMouseWheel(short num1, short num2, double num3, double num4, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.MouseWheel(num1, num2, num3, num4, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            } else if (this.MouseWheelEvent != null) {
                this.MouseWheelEvent(num1, num2, num3, num4, ref numRef1);
                this.GetEventParamValue(4, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 5 can override the reply; the index variant is never read from a slot.
        /// </summary>
        public void OnMoveGripPointsAtEx(VDrawI5.vdFigure figure1, ref object objRef1, double num1, double num2, double num3, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.MoveGripPointsAtEx(figure1, ref objRef1, num1, num2, num3, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            } else if (this.MoveGripPointsAtExEvent != null) {
                this.MoveGripPointsAtExEvent(figure1, ref objRef1, num1, num2, num3, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 3 is parsed as a short, with nonzero meaning success.
        /// </summary>
        public void OnNeedFileConvert(bool IsOpen, VDrawI5.vdDocument Document, string FileName, ref bool success) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.NeedFileConvert(IsOpen, Document, FileName, ref success);
                this.GetEventParamValue(3, ref success);
            } else if (this.NeedFileConvertEvent != null) {
                this.NeedFileConvertEvent(IsOpen, Document, FileName, ref success);
                this.GetEventParamValue(3, ref success);
            }
        }

        /// <summary>
        /// Slot 0 can replace the file name and slot 1 the found reply.
        /// </summary>
        public void OnNoFileFind(ref string textRef1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.NoFileFind(ref textRef1, ref numRef1);
                this.GetEventParamValue(0, ref textRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.NoFileFindEvent != null) {
                this.NoFileFindEvent(ref textRef1, ref numRef1);
                this.GetEventParamValue(0, ref textRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 0 can replace the URL and slot 1 the cancel reply.
        /// </summary>
        public void OnOpenURL(ref string textRef1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.OpenURL(ref textRef1, ref numRef1);
                this.GetEventParamValue(0, ref textRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.OpenURLEvent != null) {
                this.OpenURLEvent(ref textRef1, ref numRef1);
                this.GetEventParamValue(0, ref textRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Returns before any handler while EnableProgressBar is false.
        /// </summary>
        public void OnProgressBarPercent(short num1, ref short numRef1) {
            if (mEnableProgressBar == false) return;
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ProgressBarPercent(num1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.ProgressBarPercentEvent != null) {
                this.ProgressBarPercentEvent(num1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        public void OnScreenPaint() {
            if (this.mEventsExtra != null)
                this.mEventsExtra.ScreenPaint();
            else if (this.ScreenPaintEvent != null)
                this.ScreenPaintEvent();
        }

        /// <summary>
        /// Slots 0 and 1 can replace the scroll offsets, and slot 2 the cancel reply.
        /// </summary>
        public void OnScrollView(ref double numRef1, ref double numRef2, ref short numRef3) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.ScrollView(ref numRef1, ref numRef2, ref numRef3);
                this.GetEventParamValue(0, ref numRef1);
                this.GetEventParamValue(1, ref numRef2);
                this.GetEventParamValue(2, ref numRef3);
            } else if (this.ScrollViewEvent != null) {
                this.ScrollViewEvent(ref numRef1, ref numRef2, ref numRef3);
                this.GetEventParamValue(0, ref numRef1);
                this.GetEventParamValue(1, ref numRef2);
                this.GetEventParamValue(2, ref numRef3);
            }
        }

        /// <summary>
        /// Slot 2 can override a reply that the caller ignores.
        /// </summary>
        public void OnSizeWindow(short num1, short num2, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.SizeWindow(num1, num2, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            } else if (this.SizeWindowEvent != null) {
                this.SizeWindowEvent(num1, num2, ref numRef1);
                this.GetEventParamValue(2, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 1 can override a reply that WndProc discards.
        /// </summary>
        public void OnTimer(int num1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.Timer(num1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            } else if (this.TimerEvent != null) {
                this.TimerEvent(num1, ref numRef1);
                this.GetEventParamValue(1, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 5 can override the drop reply.
        /// </summary>
        public void OnVDDragDropEx(VDrawI5.vdDataObject obj1, double num1, double num2, double num3, VDrawI5.VdDropEffect effect1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.VDDragDropEx(obj1, num1, num2, num3, effect1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            } else if (this.VDDragDropExEvent != null) {
                this.VDDragDropExEvent(obj1, num1, num2, num3, effect1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            }
        }

        /// <summary>
        /// Slot 5 can override the reply; the effect at position 4 changes only through the
        /// reference.
        /// </summary>
        public void OnVDDragEnterEx(VDrawI5.vdDataObject obj1, double num1, double num2, double num3, ref VDrawI5.VdDropEffect effectRef1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.VDDragEnterEx(obj1, num1, num2, num3, ref effectRef1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            } else if (this.VDDragEnterExEvent != null) {
                this.VDDragEnterExEvent(obj1, num1, num2, num3, ref effectRef1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            }
        }

        /// <summary>
        /// No result flows back from leave.
        /// </summary>
        public void OnVDDragLeaveEx(VDrawI5.vdDataObject obj1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.VDDragLeaveEx(obj1);
            } else if (this.VDDragLeaveExEvent != null) {
                this.VDDragLeaveExEvent(obj1);
            }
        }

        /// <summary>
        /// Same slots as enter: 5 for the reply, and the effect only by reference.
        /// </summary>
        public void OnVDDragOverEx(VDrawI5.vdDataObject obj1, double num1, double num2, double num3, ref VDrawI5.VdDropEffect effectRef1, ref short numRef1) {
            if (this.mEventsExtra != null) {
                this.mEventsExtra.VDDragOverEx(obj1, num1, num2, num3, ref effectRef1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            } else if (this.VDDragOverExEvent != null) {
                this.VDDragOverExEvent(obj1, num1, num2, num3, ref effectRef1, ref numRef1);
                this.GetEventParamValue(5, ref numRef1);
            }
        }
        #endregion Events

        /// <summary>
        /// Shows only the control's full type name.
        /// </summary>
        public void AboutBox() {
            System.Windows.Forms.MessageBox.Show(this.GetType().FullName);
        }

        /// <summary>
        /// Adds the file to the document's images and assigns it to palette entry ID, which is
        /// 1-based. Returns false only without a document.
        /// </summary>
        public bool AttachMaterial(string FileName, short ID) {
            if (vdFramedControl.BaseControl.ActiveDocument == null) return false;
            MiviTro.Professional.vdPrimaries.vdImageDef img = vdFramedControl.BaseControl.ActiveDocument.Images.Add(FileName);
            vdFramedControl.BaseControl.ActiveDocument.Palette[ID - 1].MaterialImage = img;
            return true;
        }

        /// <summary>
        /// Registered once per process by the static initializer. PostCommandId posts this id, and
        /// WndProc compares incoming messages against it.
        /// </summary>
        private static int commandIdMessage = MiviTro.WinMessages.MessageManager.vdRegisterWindowMessage("commandIdMessage");

        #region COM Registration
        // Re-creates the COM category entries expected of an ActiveX control.
        // Called automatically during REGASM registration.
        [ComRegisterFunction]
        private static void ComRegister(System.Type t) {
            // Opens the existing CLSID key writable instead of creating it, so the key must
            // already exist when this runs.
            string keyname = "CLSID\\" + t.GUID.ToString("B");
            using (RegistryKey k = Registry.ClassesRoot.OpenSubKey(keyname, true)) {
                k.CreateSubKey("Control").Close();
                using (RegistryKey sk = k.CreateSubKey("MiscStatus")) {
                    // The default value of MiscStatus is a fixed string; the DWORD flag value goes
                    // in subkey "1".
                    sk.SetValue("", "131473");
                    RegistryKey ssk = sk.CreateSubKey("1");
                    // OLEMISC_SETCLIENTSITEFIRST | OLEMISC_ACTIVATEWHENVISIBLE | OLEMISC_INSIDEOUT | OLEMISC_RECOMPOSEONRESIZE
                    int miscVal = 0x20000 | 0x100 | 0x80 | 0x1;
                    // 0x20000 | 0x100 | 0x80 | 0x1 = 0x20181, stored as a DWORD.
                    ssk.SetValue("", miscVal, Microsoft.Win32.RegistryValueKind.DWord);
                    sk.Close();
                    ssk.Close();
                }
                using (RegistryKey inproc = k.CreateSubKey("InprocServer32")) {
                    // The in-process server is the runtime shim mscoree.dll in the system
                    // directory.
                    inproc.SetValue("", System.Environment.SystemDirectory + "\\mscoree.dll");
                    inproc.Close();
                }
                using (RegistryKey tl = k.CreateSubKey("TypeLib")) {
                    // Links the control to the type library GUID derived from this assembly.
                    Guid tlguid = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    tl.SetValue("", tlguid.ToString("B"));
                    tl.Close();
                }
                using (RegistryKey ver = k.CreateSubKey("Version")) {
                    Version vernum = t.Assembly.GetName().Version;
                    string fullver = string.Format("{0}.{1}", vernum.Major, vernum.Minor);
                    ver.SetValue("", fullver);
                    ver.Close();
                }
                using (RegistryKey cat = k.CreateSubKey("Implemented Categories")) {
                    // Three component category keys; ComUnregister deletes the same three.
                    cat.CreateSubKey("{40FC6ED4-2438-11CF-A3DB-080036F12502}").Close();
                    cat.CreateSubKey("{7DD95801-9882-11CF-9FA9-00AA006C42C4}").Close();
                    cat.CreateSubKey("{7DD95802-9882-11CF-9FA9-00AA006C42C4}").Close();
                    cat.Close();
                }
                k.Close();
            }
        }

        // Removes the keys written by ComRegister.
        // Called automatically during REGASM unregistration.
        [ComUnregisterFunction]
        private static void ComUnregister(System.Type t) {
            // Returns when the CLSID key is gone. DeleteSubKeyTree throws ArgumentException for a
            // missing subkey, so removal stops at the first key already absent.
            string keyname = "CLSID\\" + t.GUID.ToString("B");
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(keyname, true);
            if (k == null) { return; }
            k.DeleteSubKeyTree("Control");
            k.DeleteSubKeyTree("MiscStatus");
            k.DeleteSubKeyTree("TypeLib");
            k.DeleteSubKeyTree("Version");
            k.DeleteSubKeyTree("Implemented Categories\\{40FC6ED4-2438-11CF-A3DB-080036F12502}");
            k.DeleteSubKeyTree("Implemented Categories\\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
            k.DeleteSubKeyTree("Implemented Categories\\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
        }
        #endregion COM Registration
    }
}
