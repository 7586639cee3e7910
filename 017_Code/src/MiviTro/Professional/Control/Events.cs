/*
 * Declares the callback signatures used to tell subscribers about actions, drawing passes, the
 * document life cycle, mouse and keyboard input, file handling and selections. Many of them carry
 * a ref bool cancel that a handler sets to true to turn off the default handling, as the two
 * documented loop delegates describe. Others pass a value by ref or out so the handler can replace
 * it or supply a result: a point, a text, a file name, a filter string or an image. Every delegate
 * here is marked ComVisible(false), so none of them is exposed to COM clients.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.dUtilities;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;

namespace MiviTro.Professional.Control
{
    /// <summary>
    /// The action arrives typed as object, so a handler must cast it before using it. isHideMode is
    /// passed along as given, and cancel follows the same set-to-true-to-skip rule as the loop
    /// delegates.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionDrawEventHandler(object sender, object action, bool isHideMode, ref bool cancel);

    /// <summary>
    /// Passes the snap mode being drawn together with the vdRender to draw it with; cancel lets the
    /// handler replace the default snap marker.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionDrawOsnapEventHandler(object sender, OsnapMode mode, vdRender render, ref bool cancel);

    /// <summary>
    /// Only the action name is passed and there is no cancel flag, so a handler can react to the
    /// end of an action but cannot veto it.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionEndEventHandler(object sender, string actionName);

    /// <summary>
    /// Has the same shape as the end delegate: it carries the name of the failing action and no
    /// cancel flag.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionErrorEventHandler(object sender, string actionName);

    /// <summary>
    /// Delegate for the ActionJobLoop event.
    /// Occurs for each step in the action's loop.
    /// </summary>
    /// <param name="sender">The vdDocumentControl that throws the event</param>
    /// <param name="action">The current running action.This argument is of type IJob in C#</param>
    /// <param name="cancel">
    /// A Boolean that enables or disables vdDocumentControl's default implementation of the method.
    /// Set it to true to disable the default implementation.</param>
    [ComVisible(false)]
    public delegate void ActionJobLoopEventHandler(object sender, object action , ref bool cancel);

    /// <summary>
    /// Delegate for the ActionJobLoopEx event.
    /// Occurs for each step in the action's loop but before ActionJobLoop.
    /// </summary>
    /// <param name="sender">The vdDocumentControl that throws the event</param>
    /// <param name="action">The current running action. This argument is of type IJob in C#</param>
    /// <param name="cancel">
    /// A Boolean that enables or disables vdDocumentControl's default implementation of the method.
    /// Set it to true to disable the default implementation.</param>
    [ComVisible(false)]
    public delegate void ActionJobLoopExEventHandler(object sender, object action, WinMessages.MessageManager.MSG msg, ref bool cancel);

    /// <summary>
    /// Both the layout being left and the layout being entered are passed, so one handler can move
    /// state from one to the other.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionLayoutActivatedEventHandler(object sender, vdLayout deactivated, vdLayout activated);

    /// <summary>
    /// Setting cancel to true is the only way a handler can stop the named action from starting.
    /// </summary>
    [ComVisible(false)]
    public delegate void ActionStartEventHandler(object sender, string actionName, ref bool cancel);

    /// <summary>
    /// The first argument is the item itself rather than a sender. Note the capitalised Cancel; it
    /// pairs with the after-add delegate below, which cannot veto.
    /// </summary>
    [ComVisible(false)]
    public delegate void AddItemEventHandler(object obj, ref bool Cancel);

    [ComVisible(false)]
    public delegate void AfterAddItemEventHandler(object obj);

    /// <summary>
    /// Receives only the property name; the new value is available only in the before-modify
    /// delegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);

    [ComVisible(false)]
    public delegate void AfterNewDocumentEventHandler(object sender);

    [ComVisible(false)]
    public delegate void AfterOpenDocumentEventHandler(object sender);

    /// <summary>
    /// newvalue is the value about to be applied, so a handler can inspect it and set cancel before
    /// the change happens.
    /// </summary>
    [ComVisible(false)]
    public delegate void BeforeModifyObjectEventHandler(object sender, string propertyname, object newvalue, ref bool cancel);

    [ComVisible(false)]
    public delegate void BeforeOpenDocumentEventHandler(object sender);

    /// <summary>
    /// Takes no arguments at all, so a handler has to get the created control some other way.
    /// </summary>
    [ComVisible(false)]
    public delegate void ControlCreatedEventHandler();

    /// <summary>
    /// This group of input delegates has no sender parameter; the handler receives only the event
    /// arguments and the cancel flag.
    /// </summary>
    [ComVisible(false)]
    public delegate void DoubleClickEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void DragDropEventHandler(System.Windows.Forms.DragEventArgs drgevent, ref bool cancel);

    [ComVisible(false)]
    public delegate void DragEnterEventHandler(System.Windows.Forms.DragEventArgs drgevent, ref bool cancel);

    [ComVisible(false)]
    public delegate void DragLeaveEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void DragOverEventHandler(System.Windows.Forms.DragEventArgs drgevent, ref bool cancel);

    /// <summary>
    /// The After variants have no cancel flag because they run once drawing is done; the vdRender
    /// passed in is the one to draw extra content with.
    /// </summary>
    [ComVisible(false)]
    public delegate void DrawAfterEventHandler(object sender, vdRender render);

    [ComVisible(false)]
    public delegate void DrawAfterFigureEventHandler(object sender, vdRender render);

    /// <summary>
    /// Setting cancel skips the default background drawing, and the handler is expected to draw
    /// through the given vdRender itself.
    /// </summary>
    [ComVisible(false)]
    public delegate void DrawBackgroundEventHandler(object sender, vdRender render, ref bool cancel);

    [ComVisible(false)]
    public delegate void DrawEventHandler(object sender, vdRender render, ref bool cancel);

    [ComVisible(false)]
    public delegate void DrawFigureEventHandler(object sender, vdRender render, ref bool cancel);

    [ComVisible(false)]
    public delegate void DrawOverAllEventHandler(object sender, vdRender render, ref bool cancel);

    [ComVisible(false)]
    public delegate void EraseObjectEventHandler(object sender, ref bool cancel);

    [ComVisible(false)]
    public delegate void FigureDrawGripsEventHandler(object sender, vdRender render, ref bool cancel);

    /// <summary>
    /// The point is passed by ref, so a handler can snap or adjust the point the action will use.
    /// </summary>
    [ComVisible(false)]
    public delegate void FilterActionPointEventHandler(object sender, object action, ref gPoint pt);

    /// <summary>
    /// JobId tells the handler which filtering job is asking about fig; setting cancel filters that
    /// figure out.
    /// </summary>
    [ComVisible(false)]
    public delegate void FilterFigureEventHandler(object sender, VdConstFilterFig JobId, vdFigure fig, ref bool cancel);

    /// <summary>
    /// newText is passed by ref, so whatever the handler leaves in it is the text used.
    /// </summary>
    [ComVisible(false)]
    public delegate void GetDimensionTextEventHandler(object sender, ref string newText);

    /// <summary>
    /// img is an out parameter, so C# requires every handler to assign it, even if only to null,
    /// before returning.
    /// </summary>
    [ComVisible(false)]
    public delegate void GetFileImagePreviewEventHandler(object sender, string Filename, out System.Drawing.Image img);

    [ComVisible(false)]
    public delegate void GetGripPointsEventHandler(object sender, gPoints gripPoints, ref bool cancel);

    /// <summary>
    /// The filter string is passed by ref, so a handler can append or replace dialog filter
    /// entries; the save variant below works the same way.
    /// </summary>
    [ComVisible(false)]
    public delegate void GetOpenFileFilterFormatEventHandler(ref string openFilter);

    /// <summary>
    /// The handler fills password for the named drawing, or sets cancel to give up.
    /// </summary>
    [ComVisible(false)]
    public delegate void GetPassWordEventHandler(string drawingname, ref string password, ref bool cancel);

    [ComVisible(false)]
    public delegate void GetSaveFileFilterFormatEventHandler(ref string saveFilter);

    [ComVisible(false)]
    public delegate void GotFocusEventHandler(EventArgs e);

    [ComVisible(false)]
    public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);

    [ComVisible(false)]
    public delegate void HandleDestroyedEventHandler(EventArgs e);

    /// <summary>
    /// action is passed by ref, so a handler may substitute a different action object.
    /// </summary>
    [ComVisible(false)]
    public delegate void InitBaseActionEventHandler(object sender, ref object action);

    [ComVisible(false)]
    public delegate void InitializeDocumentEventHandler(vdDocument document);

    [ComVisible(false)]
    public delegate void InvalidatedEventHandler(System.Windows.Forms.InvalidateEventArgs e);

    /// <summary>
    /// The handler sets success for an extension it accepts; the flag is passed by ref, so leaving
    /// it unchanged keeps the caller's value.
    /// </summary>
    [ComVisible(false)]
    public delegate void IsValidOpenFormatEventHandler(object sender, string extension, ref bool success);

    [ComVisible(false)]
    public delegate void KeyDownEventHandler(System.Windows.Forms.KeyEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void KeyPressEventHandler(System.Windows.Forms.KeyPressEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void KeyUpEventHandler(System.Windows.Forms.KeyEventArgs e, ref bool cancel);

    /// <summary>
    /// success is an out parameter, so every handler must assign it, for example to false when it
    /// does not handle the file.
    /// </summary>
    [ComVisible(false)]
    public delegate void LoadUnknownFileNameEventHandler(object sender, string fileName, out bool success);

    [ComVisible(false)]
    public delegate void LostFocusEventHandler(EventArgs e);

    [ComVisible(false)]
    public delegate void MouseClickEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseDoubleClickEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseDownEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseEnterEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseHoverEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseLeaveEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseMoveAfterEventHandler(System.Windows.Forms.MouseEventArgs e);

    [ComVisible(false)]
    public delegate void MouseMoveEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseUpEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void MouseWheelEventHandler(System.Windows.Forms.MouseEventArgs e, ref bool cancel);

    /// <summary>
    /// Indexes selects which grip points move, and dx, dy and dz give the displacement along each
    /// axis.
    /// </summary>
    [ComVisible(false)]
    public delegate void MoveGripPointsAtEventHandler(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel);

    /// <summary>
    /// Both the file name and success are passed by ref, so a handler can point at a different path
    /// and report that it was found.
    /// </summary>
    [ComVisible(false)]
    public delegate void NoFileFindEventHandler(object sender, ref string fileName, ref bool success);

    [ComVisible(false)]
    public delegate void OpenUrlEventHandler(object sender, ref string urlname, ref bool cancel);

    [ComVisible(false)]
    public delegate void PaintEventHandler(System.Windows.Forms.PaintEventArgs e);

    /// <summary>
    /// percent is a long and jobDescription names the running job; there is no cancel flag.
    /// </summary>
    [ComVisible(false)]
    public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);

    [ComVisible(false)]
    public delegate void PromptEventHandler(object sender, ref string promptstr);

    /// <summary>
    /// Here the new size comes as two ints, while the scroll delegate below passes its offsets as
    /// doubles by ref so a handler can change them.
    /// </summary>
    [ComVisible(false)]
    public delegate void ResizeControlWindowEventHandler(object sender, int cx, int cy, ref bool cancel);

    [ComVisible(false)]
    public delegate void ResizeEventHandler(EventArgs e, ref bool cancel);

    [ComVisible(false)]
    public delegate void SaveUnknownFileNameEventHandler(object sender, string fileName, out bool success);

    [ComVisible(false)]
    public delegate void ScrollEventHandler(object sender, ref double cx, ref double cy, ref bool cancel);

    /// <summary>
    /// Only adding an item can be cancelled; the two remove delegates that follow only notify.
    /// </summary>
    [ComVisible(false)]
    public delegate void SelectionsAddItemEventHandler(vdSelections sender, vdSelection item, ref bool cancel);

    [ComVisible(false)]
    public delegate void SelectionsRemoveAllItemsEventHandler(vdSelections sender);

    [ComVisible(false)]
    public delegate void SelectionsRemoveItemEventHandler(vdSelections sender, vdSelection item);

    [ComVisible(false)]
    public delegate void TimerEventHandler(object sender);

    [ComVisible(false)]
    public delegate void UnInitializeDocumentEventHandler(vdDocument document);

    /// <summary>
    /// The message is passed by ref, so a handler can change it before it is processed further.
    /// </summary>
    [ComVisible(false)]
    public delegate void WindowProcEventHandler(ref System.Windows.Forms.Message m);
 }
