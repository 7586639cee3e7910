/*
 * Keeps a set of on/off options as bits in one ActionFlags value and exposes each bit to COM as a
 * boolean property of the vdActions interface. Each property setter rewrites only its own bit,
 * raises ActionFlagChanged with that bit, and then calls UpdateDocumentProperties with the same
 * bit so the matching setting of the wrapped vdDocument follows it. UpdateDocumentProperties reads
 * the new values back through the boolean getters, so a bit must be stored before the update runs.
 * Clear resets every bit and pushes all of them to the document in one pass.
 */
using System;
using System.Windows.Forms;

using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Actions;
using System.Runtime.InteropServices;

using VDrawI5;

namespace IxreNia
{
    /// <summary>
    /// Handlers receive the cvdActions that changed and a mask of only the bits touched by that
    /// change, not the full new flag set; sender.actionFlags gives the whole value.
    /// </summary>
    public delegate void ActionFlagChangedEventHandler(cvdActions sender, cvdActions.ActionFlags flags);

    /// <summary>
    /// ClassInterfaceType.None means COM clients see this class only through the vdActions
    /// interface named as its default.
    /// </summary>
    [Guid("B784DDE6-1D32-45b5-AE57-DA2736829ED0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdActions))]
    [ComVisible(true)]
    public class cvdActions : VDrawI5.vdActions
    {
        /// <summary>
        /// Each named member is a single bit, so values combine with | and are tested with &amp;
        /// against the same member.
        /// </summary>
        [System.Flags]
        public enum ActionFlags
        {
            DisableRedraw = 0x002,
            DisableOsnapDialog = 0x20,
            DisableUndoWrite = 0x80,
            IgnoreLockLayers = 0x200,
            EnableAutoFocus =0x400,
            DisableXrefToolTips = 0x2000,
            DisableSavePreview = 0x400000,
            EnableFullCircleArc = 0x2000000,
            DisableVdrawDxf = 0x4000000,
            DisableShowPrinterPaper = 0x40000000,
            DisableZoomOnResize = 0x8000000,
            /// <summary>
            /// All is exactly the OR of the eleven single-bit members above
            /// (0x2|0x20|0x80|0x200|0x400|0x2000|0x400000|0x2000000|0x4000000|0x8000000|0x40000000
            /// = 0x4E4026A2), which is why Clear can pass it as a mask meaning every option; a new
            /// bit must be added here too. Default is another name for the same value, not the
            /// starting state of a new cvdActions.
            /// </summary>
            All = 0x4E4026A2,
            Default = All,
        }

        /// <summary>
        /// Raised by every setter and by Clear before the document is written, even when the
        /// assigned value equals the old one.
        /// </summary>
        public event ActionFlagChangedEventHandler ActionFlagChanged;

        /// <summary>
        /// Does nothing when no handler is attached; the flags argument is the changed mask, not
        /// the whole state.
        /// </summary>
        private void OnActionFlagChanged(ActionFlags flags)
        {
            //an einai != null kalei to event
            if (ActionFlagChanged != null)
                ActionFlagChanged(this, flags);
        }


        //allazei kai timi stin katallili metavliti kai diavazei kai timi stin public property
        public void UpdateDocumentProperties(ActionFlags flags)
        {
            // flags acts as a mask: only the document settings whose bits are set in it are
            // written, and their values come from the stored bits through the property getters.
            // With no document attached the stored bits still change but nothing is written.
            if (mDocument == null) return;
            if ((flags & ActionFlags.DisableOsnapDialog) == ActionFlags.DisableOsnapDialog)
            {
                // When the dialog is disabled no key opens it (Keys.None); otherwise it is bound
                // to Control.
                mDocument.OsnapDialogKey = ((DisableOsnapDialog == true) ? Keys.None : Keys.Control);
            }

            if ((flags & ActionFlags.DisableSavePreview) == ActionFlags.DisableSavePreview)
            {
                // Inverted: the preview image is saved only while the DisableSavePreview bit is
                // clear.
                mDocument.FileProperties.SaveImagePreview = ((mActionsFlags & ActionFlags.DisableSavePreview) == ActionFlags.DisableSavePreview) ? false : true;
            }

            // Undo history is enabled exactly when DisableUndoWrite is false; PushEnable is called
            // only when the current Enable differs, so setting the same value twice pushes once.
            if ((flags & ActionFlags.DisableUndoWrite) == ActionFlags.DisableUndoWrite)
                if (mDocument.UndoHistory.Enable != !DisableUndoWrite) mDocument.UndoHistory.PushEnable(!DisableUndoWrite);

            // This and the next five branches copy the boolean straight into the document property
            // of the same name.
            if ((flags & ActionFlags.DisableRedraw) == ActionFlags.DisableRedraw)
            {
                mDocument.DisableRedraw = DisableRedraw;
            }

            if ((flags & ActionFlags.EnableAutoFocus) == ActionFlags.EnableAutoFocus)
            {
                mDocument.EnableAutoFocus = EnableAutoFocus;
            }

            if ((flags & ActionFlags.DisableXrefToolTips) == ActionFlags.DisableXrefToolTips)
            {
                mDocument.DisableXrefToolTips = DisableXrefToolTips;
            }

            if ((flags & ActionFlags.DisableShowPrinterPaper) == ActionFlags.DisableShowPrinterPaper)
            {
                mDocument.DisableShowPrinterPaper = DisableShowPrinterPaper;
            }

            if ((flags & ActionFlags.EnableFullCircleArc) == ActionFlags.EnableFullCircleArc)
            {
                mDocument.EnableFullCircleArc = EnableFullCircleArc;
            }

            if ((flags & ActionFlags.DisableZoomOnResize) == ActionFlags.DisableZoomOnResize)
            {
                mDocument.DisableZoomOnResize = DisableZoomOnResize;
            }

            if ((flags & ActionFlags.IgnoreLockLayers) == ActionFlags.IgnoreLockLayers)
            {
                // True: each of the four values is first ORed in and then XORed out, which leaves
                // its bits cleared whatever they were before, provided the values do not share
                // bits; lmDocOff is left as it was.
                if (IgnoreLockLayers == true)
                {
                    mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocOffNoFade;
                    mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocFade;
                    mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocNoSelect;
                    mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocSnap;
                    mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocOffNoFade;
                    mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocFade;
                    mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocNoSelect;
                    mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocSnap;
                }
                else
                {
                    // False: all five values, lmDocOff included, are ORed in; bits already set
                    // stay set.
                    mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocOff | MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocOffNoFade | MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocSnap | MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocNoSelect | MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.lmDocFade;
                }
            }
        }

        public override string ToString()
        {
            // Flags-enum formatting lists the set members by name, such as "DisableRedraw,
            // IgnoreLockLayers"; with no bits set it gives "0", because the enum has no zero
            // member.
            return ((ActionFlags)(mActionsFlags)).ToString();
        }

        //mia flags pou krataei kathe flag kai epanelambanetai san value stin kathe public property na 
        //diatireitai to concept mias tetoias metavlitis.
        public ActionFlags actionFlags
        {
            // Read-only view of the raw bits; change them only through the boolean properties or
            // Clear so that the event and the document update run.
            get { return mActionsFlags; }
        }

        /// <summary>
        /// May be null, in which case UpdateDocumentProperties returns at once.
        /// </summary>
        private MiviTro.Professional.vdObjects.vdDocument mDocument;

        /// <summary>
        /// Starts at zero, so every option reads false until it is set.
        /// </summary>
        private ActionFlags mActionsFlags;

        /// <summary>
        /// Only stores the document and does not push the zeroed flags into it, so the document
        /// keeps its own settings until a property is set or Clear is called.
        /// </summary>
        public cvdActions(MiviTro.Professional.vdObjects.vdDocument document)
        {
            mDocument = document;
        }

        public bool DisableUndoWrite
        {
            get { return (mActionsFlags & ActionFlags.DisableUndoWrite) == ActionFlags.DisableUndoWrite; }
            set
            {
                // The |= then ^= pair clears this bit whatever it was, and the next line sets it
                // again only for true. Example: flags 0x82, value false: 0x82|0x80 = 0x82, then
                // ^0x80 = 0x02, and the other bits are kept.
                mActionsFlags |= ActionFlags.DisableUndoWrite;
                mActionsFlags ^= ActionFlags.DisableUndoWrite;
                if (value == true) mActionsFlags |= ActionFlags.DisableUndoWrite;
                // The event fires before the document is written, so a handler sees the new bit
                // while the document still holds the old setting.
                OnActionFlagChanged(ActionFlags.DisableUndoWrite);
                this.UpdateDocumentProperties(ActionFlags.DisableUndoWrite);
            }
        }

        /// <summary>
        /// Stored bit is read inverted by UpdateDocumentProperties: true stops the save preview.
        /// </summary>
        public bool DisableSavePreview
        {
            get { return (mActionsFlags & ActionFlags.DisableSavePreview) == ActionFlags.DisableSavePreview; }
            set
            {
                mActionsFlags |= ActionFlags.DisableSavePreview;
                mActionsFlags ^= ActionFlags.DisableSavePreview;
                if (value == true) mActionsFlags |= ActionFlags.DisableSavePreview;
                OnActionFlagChanged(ActionFlags.DisableSavePreview);
                this.UpdateDocumentProperties(ActionFlags.DisableSavePreview);
            }
        }

        public bool DisableRedraw
        {
            get { return (mActionsFlags & ActionFlags.DisableRedraw) == ActionFlags.DisableRedraw; }
            set
            {
                mActionsFlags |= ActionFlags.DisableRedraw;
                mActionsFlags ^= ActionFlags.DisableRedraw;
                if (value == true) mActionsFlags |= ActionFlags.DisableRedraw;
                OnActionFlagChanged(ActionFlags.DisableRedraw);
                this.UpdateDocumentProperties(ActionFlags.DisableRedraw);
            }
        }

         

        public bool EnableAutoFocus
        {
            get { return (mActionsFlags & ActionFlags.EnableAutoFocus) == ActionFlags.EnableAutoFocus; }
            set
            {
                mActionsFlags |= ActionFlags.EnableAutoFocus;
                mActionsFlags ^= ActionFlags.EnableAutoFocus;
                if (value == true) mActionsFlags |= ActionFlags.EnableAutoFocus;
                OnActionFlagChanged(ActionFlags.EnableAutoFocus);
                this.UpdateDocumentProperties(ActionFlags.EnableAutoFocus);
            }
        }

        public bool DisableXrefToolTips
        {
            get { return (mActionsFlags & ActionFlags.DisableXrefToolTips) == ActionFlags.DisableXrefToolTips; }
            set
            {
                mActionsFlags |= ActionFlags.DisableXrefToolTips;
                mActionsFlags ^= ActionFlags.DisableXrefToolTips;
                if (value == true) mActionsFlags |= ActionFlags.DisableXrefToolTips;
                OnActionFlagChanged(ActionFlags.DisableXrefToolTips);
                this.UpdateDocumentProperties(ActionFlags.DisableXrefToolTips);
            }
        }

        /// <summary>
        /// Decides which lock-layer values UpdateDocumentProperties clears or sets on the document.
        /// </summary>
        public bool IgnoreLockLayers
        {
            get { return (mActionsFlags & ActionFlags.IgnoreLockLayers) == ActionFlags.IgnoreLockLayers; }
            set
            {
                mActionsFlags |= ActionFlags.IgnoreLockLayers;
                mActionsFlags ^= ActionFlags.IgnoreLockLayers;
                if (value == true) mActionsFlags |= ActionFlags.IgnoreLockLayers;
                OnActionFlagChanged(ActionFlags.IgnoreLockLayers);
                this.UpdateDocumentProperties(ActionFlags.IgnoreLockLayers);
            }
        }

        public bool DisableVdrawDxf
        {
            get { return (mActionsFlags & ActionFlags.DisableVdrawDxf) == ActionFlags.DisableVdrawDxf; }
            set
            {
                mActionsFlags |= ActionFlags.DisableVdrawDxf;
                mActionsFlags ^= ActionFlags.DisableVdrawDxf;
                if (value == true) mActionsFlags |= ActionFlags.DisableVdrawDxf;
                OnActionFlagChanged(ActionFlags.DisableVdrawDxf);
                this.UpdateDocumentProperties(ActionFlags.DisableVdrawDxf);
            }
        }

        public bool DisableShowPrinterPaper
        {
            get { return (mActionsFlags & ActionFlags.DisableShowPrinterPaper) == ActionFlags.DisableShowPrinterPaper; }
            set
            {
                mActionsFlags |= ActionFlags.DisableShowPrinterPaper;
                mActionsFlags ^= ActionFlags.DisableShowPrinterPaper;
                if (value == true) mActionsFlags |= ActionFlags.DisableShowPrinterPaper;
                OnActionFlagChanged(ActionFlags.DisableShowPrinterPaper);
                this.UpdateDocumentProperties(ActionFlags.DisableShowPrinterPaper);
            }
        }

        public bool EnableFullCircleArc
        {
            get { return (mActionsFlags & ActionFlags.EnableFullCircleArc) == ActionFlags.EnableFullCircleArc; }
            set
            {
                mActionsFlags |= ActionFlags.EnableFullCircleArc;
                mActionsFlags ^= ActionFlags.EnableFullCircleArc;
                if (value == true) mActionsFlags |= ActionFlags.EnableFullCircleArc;
                OnActionFlagChanged(ActionFlags.EnableFullCircleArc);
                this.UpdateDocumentProperties(ActionFlags.EnableFullCircleArc);
            }
        }


        public void Clear()
        {
            // Zeroes every bit, then reports and pushes the All mask, so each document setting is
            // rewritten from the cleared state: the osnap dialog returns to Control, previews are
            // saved, undo writing is enabled and the five lock-layer values are ORed in.
            mActionsFlags = (ActionFlags)0;
            OnActionFlagChanged(ActionFlags.All);
            this.UpdateDocumentProperties(ActionFlags.All);
        }

        /// <summary>
        /// Drives the document's OsnapDialogKey, not a boolean on the document.
        /// </summary>
        public bool DisableOsnapDialog
        {
            get { return (mActionsFlags & ActionFlags.DisableOsnapDialog) == ActionFlags.DisableOsnapDialog; }
            set
            {
                mActionsFlags |= ActionFlags.DisableOsnapDialog;
                mActionsFlags ^= ActionFlags.DisableOsnapDialog;
                if (value == true) mActionsFlags |= ActionFlags.DisableOsnapDialog;
                OnActionFlagChanged(ActionFlags.DisableOsnapDialog);
                this.UpdateDocumentProperties(ActionFlags.DisableOsnapDialog);
            }
        }

        public bool DisableZoomOnResize
        {
            get { return (mActionsFlags & ActionFlags.DisableZoomOnResize) == ActionFlags.DisableZoomOnResize; }
            set
            {
                mActionsFlags |= ActionFlags.DisableZoomOnResize;
                mActionsFlags ^= ActionFlags.DisableZoomOnResize;
                if (value == true) mActionsFlags |= ActionFlags.DisableZoomOnResize;
                OnActionFlagChanged(ActionFlags.DisableZoomOnResize);
                this.UpdateDocumentProperties(ActionFlags.DisableZoomOnResize);
            }
        }


    }
}
