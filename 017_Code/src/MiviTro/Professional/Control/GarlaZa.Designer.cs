namespace MiviTro.Professional.Control
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MiviTro.Professional.Components;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.vdCollections;
    using System.Security.Permissions;

    public sealed partial class MiviTroBaseControl
    {
        #region InitializeComponent()

        private System.ComponentModel.IContainer components = null;
        private vdDocumentComponent vdDocumentComponent;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vdDocumentComponent = new MiviTro.Professional.Components.vdDocumentComponent(this.components);
            this.SuspendLayout();
            // 
            // MiviTroBaseControl
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AllowDrop = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "MiviTroBaseControl";
            this.Size = new System.Drawing.Size(163, 161);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events_Raise
        private void RaiseOnTimer()
        {
            if (OnTimer != null)
                OnTimer(this);
        }
        public void RaiseActionStart(object sender, string actionName, ref bool cancel)
        {
            if (ActionStart != null)
                ActionStart(sender, actionName, ref cancel);
            return;
        }
        public void RaiseActionEnd(object sender, string actionName)
        {
            if (ActionEnd != null)
                ActionEnd(sender, actionName);
            return;
        }
        public void RaiseActionError(object sender, string actionName)
        {
            if (ActionError != null) ActionError(sender, actionName);
            return;
        }
        public void RaiseGetDimensionText(object sender, ref string newText)
        {
            if (GetDimensionText != null) GetDimensionText(sender, ref newText);
            return;
        }
        public void RaiseFilterActionPoint(object sender, object action, ref MiviTro.Geometry.gPoint pt)
        {
            if (FilterActionPoint != null) FilterActionPoint(sender, action, ref pt);
            return;
        }
        public void RaiseGripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
        {
            if (GripSelectionModified != null) GripSelectionModified(sender, layout, gripSelection);
            return;
        }
        private void RaiseActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
        {
            if (ActionLayoutActivated != null) ActionLayoutActivated(sender, deactivated, activated);
            return;
        }
        private bool RaiseSelectionsAddItem(vdSelections sender, vdSelection item)
        {
            bool retVal = false;
            if (SelectionsAddItem != null)
                SelectionsAddItem(sender, item, ref retVal);
            return retVal;
        }
        private void RaiseSelectionsRemoveItem(vdSelections sender, vdSelection item)
        {
            if (SelectionsRemoveItem != null)
                SelectionsRemoveItem(sender, item);
            return;
        }
        private void RaiseSelectionsRemoveAllItems(vdSelections sender)
        {
            if (SelectionsRemoveAllItems != null)
                SelectionsRemoveAllItems(sender);
            return;
        }
        
        #region new added at 3.11 version for unknown file read/write plugged in

        private void RaiseControlCreated()
        {
            if (this.ControlCreated != null)
                this.ControlCreated();
        }
        private void RaiseInitializeDocument(vdDocument document)
        {
            if (this.InitializeDocument != null)
                this.InitializeDocument(document);
        }
        private void RaiseUnInitializeDocument(vdDocument document)
        {
            if (this.UnInitializeDocument != null)
                this.UnInitializeDocument(document);
        }
        private void RaiseGetPassWord(string drawingname, ref string password, ref bool cancel)
        {
            if (GetPassWord != null)
                GetPassWord(drawingname, ref password, ref cancel);
        }
        private void RaiseSaveUnknownFileName(object sender, string fileName, out bool success)
        {
            success = false;
            if (SaveUnknownFileName != null)
                SaveUnknownFileName(sender, fileName, out success);
        }

        private void RaiseLoadUnknownFileName(object sender, string fileName, out bool success)
        {
            success = false;
            if (LoadUnknownFileName != null)
            {
                vdDocument mDoc=sender as vdDocument;
                if (mDoc==null)return;
                mDoc.ClearAll();
                mDoc.UndoHistory.PushEnable(false);
                mDoc.FreezeActionsStack.Push(true);
                LoadUnknownFileName(sender, fileName, out success);
                mDoc.EnsureDefaults();
                mDoc.FreezeActionsStack.Pop();
                mDoc.UndoHistory.PopEnable();
            }
        }
        private void RaisePrompt(object sender, ref string promptstr)
        {
            if (Prompt != null)
                Prompt(sender, ref promptstr);
        }
        private void RaiseGetSaveFileFilterFormat(ref string saveFilter)
        {
            if (GetSaveFileFilterFormat != null)
                GetSaveFileFilterFormat(ref saveFilter);
        }
        private void RaiseGetOpenFileFilterFormat(ref string openFilter)
        {
            if (GetOpenFileFilterFormat != null)
                GetOpenFileFilterFormat(ref openFilter);

        }

        private void RaiseGetFileImagePreview(object sender, string Filename, out System.Drawing.Image img)
        {
            img = null;
            if (GetFileImagePreview != null)
                GetFileImagePreview(sender, Filename, out img);
        }
        private void RaiseIsValidOpenFormat(object sender, string extension, ref bool success)
        {
            if (IsValidOpenFormat != null)
                IsValidOpenFormat(sender, extension, ref success);
        }
        private void RaiseActionJobLoop(object sender, MiviTro.Actions.BaseAction action, MiviTro.WinMessages.MessageManager.MSG msg, ref bool cancel)
        {
            if (ActionJobLoopEx != null)
                ActionJobLoopEx(sender, action, msg, ref cancel);
            if (ActionJobLoop != null)
                ActionJobLoop(sender, action, ref cancel);
        }
        private void RaiseActionDraw(object sender, MiviTro.Actions.BaseAction action, bool isHideMode, ref bool cancel)
        {
            if (ActionDraw != null)
                ActionDraw(sender, action, isHideMode, ref cancel);

        }


        private void RaiseScroll(object sender, ref double cx, ref double cy, ref bool cancel)
        {
            if (vdScroll != null)
                vdScroll(sender, ref cx, ref cy, ref cancel);

        }
        private void RaiseResizeControlWindow(object sender, int cx, int cy, ref bool cancel)
        {
            if (ResizeControlWindow != null)
                ResizeControlWindow(sender, cx, cy, ref cancel);
        }
        private void RaiseActionDrawOsnap(object sender, MiviTro.Geometry.OsnapMode mode, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (ActionDrawOsnap != null)
                ActionDrawOsnap(sender, mode, render, ref cancel);
        }
        private void RaiseNoFileFind(object sender, ref string fileName, ref bool success)
        {
            if (NoFileFind != null)
                NoFileFind(sender, ref fileName, ref success);
        }
        private void RaiseOpenUrl(object sender, ref string urlname, ref bool cancel)
        {
            if (OpenUrl != null)
                OpenUrl(sender, ref urlname, ref cancel);
        }
        private void RaiseAfterNewDocument(object sender)
        {
            if (AfterNewDocument != null)
                AfterNewDocument(sender);
        }
        #region FigureDrawGrips,Background,Draw
        private void RaiseFigureDrawGrips(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (FigureDrawGrips != null)
                FigureDrawGrips(sender, render, ref cancel);
        }
        private void RaiseDrawBackground(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (DrawBackground != null)
                DrawBackground(sender, render, ref cancel);
        }
        private void RaiseDrawOverAll(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (DrawOverAll != null)
                DrawOverAll(sender, render, ref cancel);
        }
        private void RaiseDrawAfter(object sender, MiviTro.Render.vdRender render)
        {
            if (DrawAfter != null)
                DrawAfter(sender, render);
        }
        private void RaiseDraw(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (Draw != null)
                Draw(sender, render, ref cancel);
        }
        #endregion

        private void RaiseFilterFigure(object sender,VdConstFilterFig JobId, MiviTro.Professional.vdPrimaries.vdFigure fig, ref bool cancel)
        {
            if (FilterFigure != null)
                FilterFigure(sender, JobId, fig, ref cancel);
        }
        private void RaiseMoveGripPointsAt(object sender, MiviTro.Geometry.Int32Array Indexes, double dx, double dy, double dz, ref bool cancel)
        {
            if (MoveGripPointsAt != null)
                MoveGripPointsAt(sender, Indexes, dx, dy, dz, ref cancel);
        }
        private void RaiseGetGripPoints(object sender, MiviTro.Geometry.gPoints gripPoints, ref bool cancel)
        {
            if (GetGripPoints != null)
                GetGripPoints(sender, gripPoints, ref cancel);
        }
        private void RaiseEraseObject(object sender, ref bool cancel)
        {
            if (EraseObject != null)
                EraseObject(sender, ref cancel);
        }
        private void RaiseDrawAfterFigure(object sender, MiviTro.Render.vdRender render)
        {
            if (DrawAfterFigure != null)
                DrawAfterFigure(sender, render);
        }
        private void RaiseDrawFigure(object sender, MiviTro.Render.vdRender render, ref bool cancel)
        {
            if (DrawFigure != null)
                DrawFigure(sender, render, ref cancel);
        }

        private void RaiseBeforeOpenDocument(object sender)
        {
            if (BeforeOpenDocument != null)
                BeforeOpenDocument(sender);
        }
        private void RaiseBeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel)
        {
            if (BeforeModifyObject != null)
                BeforeModifyObject(sender, propertyname, newvalue, ref cancel);
        }

        private void RaiseAfterOpenDocument(object sender)
        {
            if (AfterOpenDocument != null)
                AfterOpenDocument(sender);
        }
        private void RaiseAfterModifyObject(object sender, string propertyname)
        {
            if (AfterModifyObject != null)
                AfterModifyObject(sender, propertyname);
        }
        private void RaiseAfterAddItem(object obj)
        {
            if (AfterAddItem != null)
                AfterAddItem(obj);
        }
        private void RaiseAddItem(object obj, ref bool Cancel)
        {
            if (AddItem != null)
                AddItem(obj, ref Cancel);
        }

        private void RaiseProgress(object sender , long percent, String jobDescription)
        {
            if (Progress != null)
                Progress(sender,percent, jobDescription);
        }
        private void RaiseInitBaseAction(object sender ,ref Object action)
        {
            if (InitBaseAction != null)
                InitBaseAction(sender, ref  action);
        }

        #endregion
        private void RaiseWindowProc(ref Message m)
        {
            if (this.WindowProc != null)
                this.WindowProc(ref m);
        }
        private void RaiseHandleDestroyed(EventArgs e)
        {
            if (vdHandleDestroyed != null) vdHandleDestroyed(e);
        }
        private void RaisePaint(PaintEventArgs e)
        {
            if (vdPaint != null) vdPaint(e);
        }
        private void RaiseInvalidated(InvalidateEventArgs e)
        {
            if (vdInvalidated != null) vdInvalidated(e);
        }
        private bool RaiseDragDrop(DragEventArgs drgevent)
        {
            bool m = false;
            if (vdDragDrop != null) vdDragDrop(drgevent, ref m);
            return m;
        }
        private bool RaiseDragEnter(DragEventArgs drgevent)
        {
            bool m = false;
            if (vdDragEnter != null) vdDragEnter(drgevent, ref m);
            return m;
        }
        private bool RaiseDragLeave(EventArgs e)
        {
            bool m = false;
            if (vdDragLeave != null) vdDragLeave(e, ref m);
            return m;
        }
        private bool RaiseDragOver(DragEventArgs drgevent)
        {
            bool m = false;
            if (vdDragOver != null) vdDragOver(drgevent, ref m);
            return m;
        }
        private void RaiseGotFocus(EventArgs e)
        {
            if (vdGotFocus != null) vdGotFocus(e);
        }
        private void RaiseLostFocus(EventArgs e)
        {
            if (vdLostFocus != null) vdLostFocus(e);
        }
        private bool RaiseKeyDown(KeyEventArgs e)
        {
            bool m = false;
            if (vdKeyDown != null) vdKeyDown(e, ref m);
            return m;
        }
        private bool RaiseKeyPress(KeyPressEventArgs e)
        {
            bool m = false;
            if (vdKeyPress != null) vdKeyPress(e, ref m);
            return m;
        }
        private bool RaiseKeyUp(KeyEventArgs e)
        {
            bool m = false;
            if (vdKeyUp != null) vdKeyUp(e, ref m);
            return m;
        }
        private bool RaiseMouseClick(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseClick != null) vdMouseClick(e, ref m);
            return m;
        }
        private bool RaiseMouseDoubleClick(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseDoubleClick != null) vdMouseDoubleClick(e, ref m);
            return m;
        }
        private bool RaiseMouseDown(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseDown != null) vdMouseDown(e, ref m);
            return m;
        }
        private bool RaiseMouseEnter(EventArgs e)
        {
            bool m = false;
            if (vdMouseEnter != null) vdMouseEnter(e, ref m);
            return m;
        }
        private bool RaiseMouseLeave(EventArgs e)
        {
            bool m = false;
            if (vdMouseLeave != null) vdMouseLeave(e, ref m);
            return m;
        }
        private bool RaiseMouseMove(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseMove != null) vdMouseMove(e, ref m);
            return m;
        }
        private void RaiseMouseMoveAfter(MouseEventArgs e)
        {
            if (MouseMoveAfter != null) MouseMoveAfter(e);
        }
        private bool RaiseMouseUp(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseUp != null) vdMouseUp(e, ref m);
            return m;
        }
        private bool RaiseMouseWheel(MouseEventArgs e)
        {
            bool m = false;
            if (vdMouseWheel != null) vdMouseWheel(e, ref m);
            return m;
        }
        private bool RaiseMouseHover(EventArgs e)
        {
            bool m = false;
            if (vdMouseHover != null) vdMouseHover(e, ref m);
            return m;
        }
        private bool RaiseResize(EventArgs e)
        {
            bool m = false;
            if (vdResize != null) vdResize(e, ref m);
            return m;
        }
        private bool RaiseDoubleClick(EventArgs e)
        {
            bool m = false;
            if (vdDoubleClick != null) vdDoubleClick(e, ref m);
            return m;
        }
        #endregion
    }
}
