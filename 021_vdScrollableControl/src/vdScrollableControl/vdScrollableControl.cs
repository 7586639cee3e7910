/*
 * Hosts a drawing base control together with a layout tab strip, horizontal and vertical scroll
 * bars and optional rulers along the top and left edges, and keeps them in step with the active
 * document. Handlers wired in OnLoad rebuild the tabs and reload the scroll ranges when documents
 * open, when layouts are added, renamed, deleted or activated, or when the displayed view moves.
 * Scroll bar events become pans of the active view, and selecting a tab activates that layout. Two
 * flags, freezescrollchange and FireTabLayouts_SelectedIndexChanged, stop these updates from
 * feeding back into each other. When the base control raises DrawOverAll, the nested vdRuler
 * renders both rulers into a cached bitmap, copies its top and left strips to the screen, and
 * mouse movement overlays cursor bands on them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.Components;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;

namespace vdScrollableControl
{
    /// <summary>
    /// Asserts FullTrust and unrestricted window UI permission, takes its toolbox icon from a
    /// resource type and makes construction subject to the license provider named below; the class
    /// itself is hidden from COM while the nested ruler is exposed.
    /// </summary>
    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    [UIPermission(SecurityAction.Assert, Window = UIPermissionWindow.AllWindows)]
    [ToolboxBitmap(typeof(MiviTro.Professional.Resources.toolboximage), "vdScrollableControl")]
    [LicenseProvider(typeof(MyLicFileLicenseProvider))]
    [ComVisible(false)]
    public class vdScrollableControl : UserControl
    {
        /// <summary>
        /// Result of license validation in the constructor; Dispose releases it whether or not
        /// disposing is true.
        /// </summary>
        License license = null;
        /// <summary>
        /// Cleared by ReFillTabs while it clears and re-adds tab pages, so the selection changes
        /// those steps cause do not activate layouts; set back to true at the end of the rebuild.
        /// </summary>
        private bool FireTabLayouts_SelectedIndexChanged = true;
        private bool mShowLayoutPopupMenu = true;
        /// <summary>
        /// Created with the control and linked back to it in OnLoad through SelectControl; until
        /// then its IsValid is false, so its setters only store values.
        /// </summary>
        private vdRuler mRuler = new vdScrollableControl.vdRuler();

        public vdScrollableControl()
        {
            // Static WinForms switch: turning it off disables cross-thread access checks for every
            // control in the process, not only this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so construction stops here before any child control is created.
            license = LicenseManager.Validate(typeof(vdScrollableControl), this);

            InitializeComponent();

            // Sets the StartUp flag to true on the Dump type of each referenced namespace.
            MiviTro.Actions.Dump.StartUp = true;
            MiviTro.Generics.Dump.StartUp = true;
            MiviTro.Geometry.Dump.StartUp = true;
            MiviTro.Render.Dump.StartUp = true;
            RenderFormats.Dump.StartUp = true;
            MiviTro.Serialize.Dump.StartUp = true;
            MiviTro.WinMessages.Dump.StartUp = true;
            MiviTro.Professional.Dump.StartUp = true;
            MiviTro.Professional.Control.Dump.StartUp = true;

        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With the Opaque style the control does not erase its own background before painting.
            this.SetStyle(ControlStyles.Opaque, true);
            // Sizes the base control to the space the bars and the ruler leave free, then loads
            // the scroll bar ranges from the active layout.
            ResizeBaseControl();
            UpdateScrollExtends();
            GlobalizecontextMenuStrip1();
            // Handlers are attached here rather than in the constructor, so they take effect only
            // once the control has loaded.
            TabLayouts.SelectedIndexChanged += new EventHandler(TabLayouts_SelectedIndexChanged);
            TabLayouts.MouseDown += new MouseEventHandler(TabLayouts_MouseDown);
            vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(vScrollBar_Scroll);
            hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(hScrollBar_Scroll);
            vDBaseControl.vdScroll += new MiviTro.Professional.Control.ScrollEventHandler(vDBaseControl_vdScroll);
            vDBaseControl.AfterNewDocument += new AfterNewDocumentEventHandler(vDBaseControl_AfterNewDocument);
            vDBaseControl.AfterOpenDocument += new AfterOpenDocumentEventHandler(vDBaseControl_AfterOpenDocument);
            vDBaseControl.ActionLayoutActivated += new ActionLayoutActivatedEventHandler(vDBaseControl_ActionLayoutActivated);
            vDBaseControl.AfterModifyObject += new AfterModifyObjectEventHandler(vDBaseControl_AfterModifyObject);
            vDBaseControl.AfterAddItem += new AfterAddItemEventHandler(vDBaseControl_AfterAddItem);

            // Links the ruler to this control; only after this can the ruler reach the base
            // control, resize it and ask it to redraw.
            if (mRuler != null)
            {
                mRuler.SelectControl(this);
            }
            // Mouse movement redraws the cursor bands on the ruler; the DrawOverAll handler
            // redraws the rulers themselves.
            vDBaseControl.MouseMove += new MouseEventHandler(vDBaseControl_MouseMove);
            vDBaseControl.DrawOverAll += new MiviTro.Professional.Control.DrawOverAllEventHandler(vDBaseControl_DrawOverAll);
            // Focus landing on the tab strip or on either scroll bar is passed on to the base
            // control, so keyboard input keeps going to the drawing.
            TabLayouts.GotFocus += new EventHandler(TabLayouts_GotFocus);
            vScrollBar.GotFocus += new EventHandler(vScrollBar_GotFocus);
            hScrollBar.GotFocus += new EventHandler(hScrollBar_GotFocus);
        }

        /// <summary>
        /// Replaces the texts of menu items 0, 1 and 3 with localized strings; index 2 is the
        /// separator, so these indices depend on the item order set in InitializeComponent.
        /// </summary>
        private void GlobalizecontextMenuStrip1()
        {
            contextMenuStrip1.Items[0].Text = GlobalizedDictionary.Dictionary["Add Layout"];
            contextMenuStrip1.Items[1].Text = GlobalizedDictionary.Dictionary["Delete Layout"];
            contextMenuStrip1.Items[3].Text = GlobalizedDictionary.Dictionary["Add Reference Viewport"];
        }

        private void hScrollBar_GotFocus(object sender, EventArgs e)
        {
            vDBaseControl.Focus();
        }

        private void vScrollBar_GotFocus(object sender, EventArgs e)
        {
            vDBaseControl.Focus();
        }

        private void TabLayouts_GotFocus(object sender, EventArgs e)
        {
            vDBaseControl.Focus();
        }



        public TabControl LayoutTab
        {
            get
            {
                return this.TabLayouts;
            }
        }
        public MiviTro.Professional.Control.MiviTroBaseControl BaseControl
        {
            get
            {
                return this.vDBaseControl;
            }
        }
        /// <summary>
        /// splitContainer1 holds the tab strip in Panel1 and the horizontal scroll bar in Panel2,
        /// and a hidden container stands for both being hidden; the tabs count as shown only when
        /// the container is visible and Panel1 is not collapsed.
        /// </summary>
        public bool GetShowLayoutTab()
        {
            if (!splitContainer1.Visible) return false;
            if (!splitContainer1.Panel1Collapsed) return true;
            return false;
        }
        /// <summary>
        /// Keeps the container state consistent with GetShowLayoutTab and GetShowHscroll. Showing
        /// tabs on a hidden container reveals it with only Panel1 open. Hiding tabs while Panel2 is
        /// collapsed hides the whole container instead of collapsing both panels. The tabs are
        /// rebuilt when shown, and the base control is resized either way.
        /// </summary>
        public void SetShowLayoutTab(bool value)
        {
            if (value)
            {
                if (!splitContainer1.Visible)
                {
                    splitContainer1.Visible = true;
                    splitContainer1.Panel2Collapsed = true;
                    splitContainer1.Panel1Collapsed = false;
                } else splitContainer1.Panel1Collapsed = false;
                ReFillTabs();
            }
            else
            {
                if (!splitContainer1.Visible) return;
                if (splitContainer1.Panel2Collapsed)
                {
                    splitContainer1.Visible = false;
                }
                else splitContainer1.Panel1Collapsed = true;
            }
			
			ResizeBaseControl();
        }


        public bool GetShowHscroll()
        {
            if (!splitContainer1.Visible) return false;
            if (!splitContainer1.Panel2Collapsed) return true;
            return false;
        }
        /// <summary>
        /// Counterpart of SetShowLayoutTab for Panel2 and the horizontal bar; it does not rebuild
        /// the tabs.
        /// </summary>
        public void SetShowHscroll(bool value)
        {
            if (value)
            {
                if (!splitContainer1.Visible)
                {
                    splitContainer1.Visible = true;
                    splitContainer1.Panel1Collapsed = true;
                    splitContainer1.Panel2Collapsed = false;
                }
                else splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                if (!splitContainer1.Visible) return;
                if (splitContainer1.Panel1Collapsed)
                {
                    splitContainer1.Visible = false;
                }
                else splitContainer1.Panel2Collapsed = true;
            }
			ResizeBaseControl();
        }

        public bool GetShowVscroll()
        {
            return vScrollBar.Visible;
        }
        /// <summary>
        /// The vertical bar is a separate docked control, so its visibility alone decides
        /// GetShowVscroll; resizing gives its width back to the base control or takes it away.
        /// </summary>
        public void SetShowVscroll(bool value)
        {
            vScrollBar.Visible = value;
            ResizeBaseControl();
        }



        /// <summary>
        /// Only an added vdLayout changes the tab list; any other added item is ignored.
        /// </summary>
        private void vDBaseControl_AfterAddItem(object obj)
        {
            if (obj == null) return;
            if (obj is vdLayout) ReFillTabs();
        }
        /// <summary>
        /// Dispatches on the changed property name. Deleting or renaming a vdLayout rebuilds the
        /// tabs. A ViewCenter or ViewSize change reloads the scroll bars only when the changed
        /// layout or viewport owns the document's active render, so views not on screen leave the
        /// bars alone. A change of ActiveLayOut does both.
        /// </summary>
        private void vDBaseControl_AfterModifyObject(object sender, string propertyname)
        {
            if (propertyname == "Deleted" || propertyname == "Name")
            {
                if (sender == null) return;
                if (sender is vdLayout)
                {
                    ReFillTabs();
                    return;
                }
            }
            else if (propertyname == "ViewCenter" || propertyname == "ViewSize")
            {
                if (sender == null) return;
                if (sender is vdLayout && ReferenceEquals(vDBaseControl.ActiveDocument.ActiveRender, ((vdLayout)sender).Render) || sender is vdViewport && ReferenceEquals(vDBaseControl.ActiveDocument.ActiveRender, ((vdViewport)sender).Render))
                {
                    UpdateScrollExtends();
                    return;
                }
            }
            else if (propertyname == "ActiveLayOut")
            {
                UpdateScrollExtends();
                ReFillTabs();
            }
        }


        private void vDBaseControl_ActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
        {
        }


        /// <summary>
        /// A new or opened document brings its own layouts and view, so both the tabs and the
        /// scroll ranges are rebuilt.
        /// </summary>
        private void vDBaseControl_AfterOpenDocument(object sender)
        {
            ReFillTabs();
            UpdateScrollExtends();
        }
        private void vDBaseControl_AfterNewDocument(object sender)
        {
            ReFillTabs();
            UpdateScrollExtends();
        }

        private void vDBaseControl_vdScroll(object sender, ref double cx, ref double cy, ref bool cancel)
        {

        }
        /// <summary>
        /// A right-click on the tab strip opens the layout menu, unless ShowLayoutPopupMenu is
        /// false.
        /// </summary>
        private void TabLayouts_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && mShowLayoutPopupMenu)
            {
                int i = 0;
                // Finds the first tab whose right edge lies past the click's X; only X is
                // compared. Example: tab rectangles ending at 50, 110 and 160 with a click at X 80
                // stop the loop at index 1; a click at X 200 leaves i equal to TabCount, and no
                // menu opens.
                for (i = 0; i < TabLayouts.TabCount; i++)
                {
                    if (TabLayouts.GetTabRect(i).Right > e.X)
                    {
                        break;
                    }
                }
                if (i < TabLayouts.TabCount)
                {
                    string text = TabLayouts.Controls[i].Text;
                    // The tab's text is kept in the menu's Tag; the Delete Layout branch of
                    // contextMenuStrip1_ItemClicked reads the layout name back from there.
                    contextMenuStrip1.Tag = text;
                    // Texts are localized again each time the menu opens.
                    GlobalizecontextMenuStrip1();
                    contextMenuStrip1.Show(TabLayouts.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Handles the three menu commands by item Name, so the names set in InitializeComponent
        /// must match these strings. Add Layout and Add Reference Viewport read user input through
        /// the document's prompt and action utility.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(System.Object sender, ToolStripItemClickedEventArgs e)
        {
            this.contextMenuStrip1.Hide();
            StatusCode status;
            if (e.ClickedItem.Name == "toolStripAddLayout")
            {
                // The prompt is set before reading and cleared with null afterwards, whether or
                // not any input was given.
                BaseControl.ActiveDocument.CommandAction.Prompt("Layout Name:");
                string s = BaseControl.ActiveDocument.ActionUtility.getUserString();
                BaseControl.ActiveDocument.CommandAction.Prompt(null);

                string sl = s;
                if (s != null) sl = s.ToLower();
                // Rejects a null or empty name, and any spelling of "model" (compared in lower
                // case), because that name belongs to the model tab.
                if (s != null && s != "" && sl != "model")
                {
                    vdLayout l = BaseControl.ActiveDocument.LayOuts.Add(s);
                    // The new layout is marked as not deleted before the rebuild, because
                    // ReFillTabs lists only layouts whose Deleted is false.
                    l.Deleted = false;
                    // With the model tab first and every layout listed, LayOuts.Count is the index
                    // the new layout's tab has once ReFillTabs has run.
                    TabLayouts.SelectedIndex = BaseControl.ActiveDocument.LayOuts.Count;
                    ReFillTabs();
                }
                return;
            }

            else if (e.ClickedItem.Name == "toolStripDeleteLayout")
            {
                // The target is the tab that was right-clicked rather than the active layout, so
                // any listed tab can be deleted.
                string s = this.contextMenuStrip1.Tag.ToString();
                string sl = s.ToLower();
                if (sl == "model")
                {
                    MessageBox.Show(GlobalizedDictionary.Dictionary["Cannot Delete Model Layout"]);
                    return;
                }
                vdLayout l = BaseControl.ActiveDocument.LayOuts.FindName(s);
                // Any exception from marking the layout deleted or rebuilding the tabs is caught
                // and shown as the localized dependencies message.
                try
                {
                    l.Deleted = true;
                    ReFillTabs();
                }
                catch
                {
                    MessageBox.Show(GlobalizedDictionary.Dictionary["Cannot Delete Layout.It has dependencies!!!"]);
                }

            }
            else if (e.ClickedItem.Name == "toolStripAddRefViewport")
            {
                // Reference viewports go on the active layout, which must not be the model; the
                // check compares the lower-cased name.
                string selLayOut = BaseControl.ActiveDocument.ActiveLayOut.Name;
                string selLayOutl = selLayOut.ToLower();
                if (selLayOutl == "model")
                {
                    MessageBox.Show(GlobalizedDictionary.Dictionary["Cannot Add Viewport in Model"]);
                    return;
                }
                BaseControl.ActiveDocument.CommandAction.Prompt("Select Reference Entity:");
                MiviTro.Professional.vdPrimaries.vdFigure entbase;
                gPoint clickpoint;
                // Picks an entity on any layer (LockLayerMethodEnum.All); any status other than
                // Success, or a picked figure that is not a vdCurve, adds nothing.
                status = BaseControl.ActiveDocument.ActionUtility.getUserEntity(out entbase, out clickpoint, MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.All);
                BaseControl.ActiveDocument.CommandAction.Prompt(null);
                if (status == MiviTro.Actions.StatusCode.Success)
                {
                    vdCurve viewclip = entbase as vdCurve;
                    if (viewclip == null) return;
                    // The new viewport gets the document through SetUnRegisterDocument and the
                    // document defaults. It is clipped by the picked curve and zoomed to its
                    // extents, then added to the active layout's entities and invalidated so it is
                    // drawn.
                    vdViewport vport = new vdViewport();
                    vport.SetUnRegisterDocument(BaseControl.ActiveDocument);
                    vport.setDocumentDefaults();
                    vport.ClipObj = viewclip;
                    vport.ZoomExtents();
                    BaseControl.ActiveDocument.ActiveLayOut.Entities.AddItem(vport);
                    vport.Invalidate();
                }

            }
        }

        /// <summary>
        /// Activates the layout named by the selected tab and redraws. It returns early while
        /// ReFillTabs is rebuilding, when there are no tabs, or when no tab is selected.
        /// </summary>
        private void TabLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FireTabLayouts_SelectedIndexChanged) return;
            if (TabLayouts.TabPages.Count == 0) return;
            if (TabLayouts.SelectedTab == null) return;
            // The layout is looked up by tab text through LayOuts.FindName, so tab texts must stay
            // equal to layout names.
            vDBaseControl.ActiveDocument.SelectActivelayout(vDBaseControl.ActiveDocument.LayOuts.FindName(TabLayouts.TabPages[TabLayouts.SelectedIndex].Text));
            vDBaseControl.Redraw();

            return;
        }
        /// <summary>
        /// Re-entry guard shared by scroll and UpdateScrollExtends. While UpdateScrollExtends
        /// assigns bar ranges and values it is true, so scroll events are ignored and nested
        /// refreshes return at once.
        /// </summary>
        private bool freezescrollchange = false;


        /// <summary>
        /// Turns a scroll bar event into a pan of the active view measured in pixels. Arrow and
        /// page steps use the bar's SmallChange and LargeChange, dragging uses how far the thumb
        /// moved, and every other event type only puts the thumb back.
        /// </summary>
        private void scroll(object sender, ScrollEventArgs e)
        {
            if (freezescrollchange) return;
            ScrollBar scroll = sender as ScrollBar;
            if (sender == null) return;
            vDBaseControl.Focus();
            int index = 0;

            switch (e.Type)
            {

                case ScrollEventType.LargeDecrement:
                    index = -scroll.LargeChange;
                    break;
                case ScrollEventType.SmallDecrement:
                    index = -scroll.SmallChange;
                    break;
                case ScrollEventType.LargeIncrement:
                    index = scroll.LargeChange;
                    break;
                case ScrollEventType.SmallIncrement:
                    index = scroll.SmallChange;
                    break;

                // Example: dragging the thumb from 40 to 55 gives index 15, a pan of 15 pixels.
                case ScrollEventType.ThumbTrack:
                    index = e.NewValue - e.OldValue;
                    break;
                // EndScroll, ThumbPosition, First and Last end up here: the thumb is reset to its
                // old value and the view does not move.
                default:
                    e.NewValue = e.OldValue;
                    return;
            }
            if (index == 0) return;
            // The current zoom is stored in the document's history before each pan.
            vDBaseControl.ActiveDocument.AddCurentZoomToHistory();
            // index is in pixels, and PixelSize converts it to drawing units. The vertical offset
            // is negated, so moving the thumb down gives a negative Y offset. Example: PixelSize
            // 0.5 and a SmallIncrement of 1 on the vertical bar passes dy = -0.5.
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) vDBaseControl.ActiveDocument.ScrollActiveActionRenderView(0, vDBaseControl.ActiveDocument.ActiveActionRender.PixelSize * index * -1, false);
            else vDBaseControl.ActiveDocument.ScrollActiveActionRenderView(vDBaseControl.ActiveDocument.ActiveActionRender.PixelSize * index, 0, false);
            // NewValue is set to the bar's current Value, so the thumb stays where it was; its
            // position changes only when UpdateScrollExtends reloads the values.
            e.NewValue = scroll.Value;
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            scroll(sender, e);
        }
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            scroll(sender, e);
        }

        /// <summary>
        /// Copies the active layout's scroll properties to both bars. It is skipped while already
        /// running, when neither bar is shown, or while the document's redraw is disabled.
        /// </summary>
        public void UpdateScrollExtends()
        {
            if (freezescrollchange) return;
            if (!GetShowHscroll() && !GetShowVscroll()) return;
            if (BaseControl.ActiveDocument.DisableRedraw) return;


            // Set for the whole update, so scroll events and nested calls raised while the bars
            // change are ignored. It is cleared at the end; each bar's assignments sit in their
            // own try block, so a failing assignment does not leave the flag set.
            freezescrollchange = true;

            MiviTro.Professional.vdPrimaries.vdLayout.ScrollPropereties verext = new vdLayout.ScrollPropereties();
            MiviTro.Professional.vdPrimaries.vdLayout.ScrollPropereties horext = new vdLayout.ScrollPropereties();
            // GetScrollingProperties fills both structures through out parameters, replacing the
            // instances created just above.
            vDBaseControl.ActiveDocument.ActiveLayOut.GetScrollingProperties(out horext, out verext);
            // A bar is loaded only when its range lies strictly inside the int limits and spans at
            // most 0x10000 pages of LargeChange. Example: Minimum -1000, Maximum 9000 and
            // LargeChange 100 give 100 pages, so the bar is loaded; a range needing more pages
            // leaves the bar as it was.
            if (horext.Minimum > int.MinValue && horext.Maximum < int.MaxValue && (horext.Maximum - horext.Minimum) / horext.LargeChange <= 0x10000)
            {
                // Minimum is set before Maximum and Value last. If an assignment throws, for
                // example a Value outside the new range, the empty catch keeps whatever was
                // assigned up to that point.
                try
                {
                    hScrollBar.Minimum = horext.Minimum;
                    hScrollBar.Maximum = horext.Maximum;
                    hScrollBar.LargeChange = horext.LargeChange;
                    hScrollBar.SmallChange = horext.SmallChange;
                    hScrollBar.Value = horext.Value;
                }
                catch { }
            }
            if (verext.Minimum > int.MinValue && verext.Maximum < int.MaxValue && (verext.Maximum - verext.Minimum) / verext.LargeChange <= 0x10000)
            {
                try
                {
                    vScrollBar.Minimum = verext.Minimum;
                    vScrollBar.Maximum = verext.Maximum;
                    vScrollBar.LargeChange = verext.LargeChange;
                    vScrollBar.SmallChange = verext.SmallChange;
                    vScrollBar.Value = verext.Value;
                }
                catch { }
            }

            freezescrollchange = false;
        }
        /// <summary>
        /// Rebuilds the tab strip from the active document: a Model tab when the model is visible
        /// on forms, then one tab per layout that is neither deleted nor hidden from forms, in
        /// collection order, with the active layout's tab selected. The strip is hidden and
        /// selection events are muted during the rebuild, so it does not activate layouts.
        /// </summary>
        public void ReFillTabs()
        {
            FireTabLayouts_SelectedIndexChanged = false;
            TabLayouts.Visible = false;
            int num = -1;
            int num2 = 0;
            TabLayouts.TabPages.Clear();
            // The name matches below ignore case.
            string name = vDBaseControl.ActiveDocument.ActiveLayOut.Name;
            if (vDBaseControl.ActiveDocument.Model.VisibleOnForms)
            {
                TabLayouts.TabPages.Add("Model");
                num2++;
                // this.Model is the tab page created in InitializeComponent with the Name Model,
                // so the model tab counts as active when the active layout is named model in any
                // case.
                if (string.Compare(name, this.Model.Name, true) == 0) num = 0;
            }
            foreach (vdLayout l in vDBaseControl.ActiveDocument.LayOuts)
            {
                if (l.Deleted == false && l.VisibleOnForms)
                {
                    this.TabLayouts.TabPages.Add(l.Name);
                    // num2 is the index the next tab will get. Example: with the model visible,
                    // layouts A (deleted) and B, and B active, the tabs are Model and B, and num
                    // becomes 1.
                    if (string.Compare(name, l.Name, true) == 0) num = num2;
                    num2++;
                }
            }
            // When no tab matches the active layout, no tab is selected.
            if (num != -1) this.TabLayouts.SelectedIndex = num;
            else this.TabLayouts.SelectedTab = null;
            TabLayouts.Visible = true;
            FireTabLayouts_SelectedIndexChanged = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool result = base.ProcessCmdKey(ref msg, keyData);

            return result;
        }

        /// <summary>
        /// Focus given to this control goes on to the base control.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            BaseControl.Focus();

        }
        public bool ShowLayoutPopupMenu
        {
            get
            {
                return this.mShowLayoutPopupMenu;
            }
            set
            {
                this.mShowLayoutPopupMenu = value;
            }
        }
        public vdRuler RulerObject
        {
            get
            {
                return this.mRuler;
            }
        }

        /// <summary>
        /// Off-screen image of the rulers, as large as this control, and a Graphics on it. They are
        /// created or replaced in vDBaseControl_DrawOverAll when missing or resized, and
        /// DrawRulerMousePos reads them to restore the ruler under an old cursor band.
        /// </summary>
        private Bitmap mRullerBitmap = null;
        private Graphics mRullerGraphics = null;
        /// <summary>
        /// Disposes the Graphics before the Bitmap it draws on and clears both references, so later
        /// size checks see them as missing.
        /// </summary>
        private void DisposeRulerResources()
        {
            if (mRullerGraphics != null)
                mRullerGraphics.Dispose();
            mRullerGraphics = null;
            if (mRullerBitmap != null)
                mRullerBitmap.Dispose();
            mRullerBitmap = null;
        }

        /// <summary>
        /// Fits the base control into what the scroll bars, the bottom strip and the ruler leave
        /// free. The ruler takes a strip of its Width along both the top and the left edge, so size
        /// and location both shift by it. Example: a 514 by 402 client area, a 17-pixel vertical
        /// bar, a 20-pixel bottom strip and a 25-pixel ruler give a 472 by 357 base control at (25,
        /// 25).
        /// </summary>
        internal void ResizeBaseControl()
        {
            int BaseControlWidth = this.ClientSize.Width;
            int BaseControlHeight = this.ClientSize.Height;
            if (this.GetShowVscroll()) BaseControlWidth -= this.vScrollBar.Width;
            // The bottom strip's height is subtracted when either the tabs or the horizontal bar
            // is shown, since both live in splitContainer1.
            if (this.GetShowLayoutTab() || this.GetShowHscroll()) BaseControlHeight -= this.splitContainer1.Height;

            int RulerVisiableWidth = 0;
            if (mRuler != null && mRuler.Visible)
            {
                RulerVisiableWidth = mRuler.Width;
            }
            vDBaseControl.Width = BaseControlWidth - RulerVisiableWidth;
            vDBaseControl.Height = BaseControlHeight - RulerVisiableWidth;
            vDBaseControl.Location = new Point(RulerVisiableWidth, RulerVisiableWidth);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeBaseControl();
        }

        /// <summary>
        /// Draws the cursor marker: a translucent band on the left ruler at the cursor's Y and one
        /// on the top ruler at its X, each PanelWidth thick and outlined in the text color. With
        /// graph null it draws on a new Graphics of this control and disposes it afterwards.
        /// refreshruler first copies the cached ruler strips back, which erases the previous bands.
        /// </summary>
        private void DrawRulerMousePos(Graphics graph, bool refreshruler)
        {
            if (mRuler == null || !mRuler.Visible || mRuler.Width == 0) return;
            if (BaseControl.ActiveDocument == null) return;
            // Needs the cached ruler bitmap at this control's current size; before the first
            // DrawOverAll, or after a resize, nothing is drawn.
            if (mRullerBitmap == null || mRullerGraphics == null || mRullerBitmap.Width != this.Width || mRullerBitmap.Height != this.Height)
            {
                return;
            }
            // No marker is drawn when the cursor color is empty, transparent or equal to the ruler
            // background.
            if (mRuler.CursorColor == Color.Empty || mRuler.CursorColor == Color.Transparent || mRuler.CursorColor.ToArgb() == mRuler.BackColor.ToArgb()) return;

            Graphics g = graph;
            if (graph == null)
            {
                g = this.CreateGraphics();
                vdRender.PrepareGraphicsHighSpeed(g);
            }
            if (refreshruler)
                mRuler.Refresh(g, mRullerBitmap);

            // The cursor is converted to this control's client coordinates, the same space as the
            // ruler bitmap. Example: PanelWidth 6, ruler Width 25 and the cursor at (100, 80) give
            // the bands (0, 77, 25, 6) and (97, 0, 6, 25).
            Point p = this.PointToClient(Cursor.Position);
            Point hp = new Point(0, p.Y - mRuler.PanelWidth / 2);
            Point vp = new Point(p.X - mRuler.PanelWidth / 2, 0);

            Rectangle hr = new Rectangle(hp, new Size(mRuler.Width, mRuler.PanelWidth));
            Rectangle vr = new Rectangle(vp, new Size(mRuler.PanelWidth, mRuler.Width));
            // The outline uses the text color at full alpha; the fill keeps the cursor color's RGB
            // at alpha 128.
            Pen pen = new Pen(Color.FromArgb(255, mRuler.TextColor));
            Brush brush = new SolidBrush(Color.FromArgb(128, mRuler.CursorColor));

            g.FillRectangle(brush, hr);
            g.FillRectangle(brush, vr);
            g.DrawRectangle(pen, hr);
            g.DrawRectangle(pen, vr);
            if (graph == null)
                g.Dispose();
        }

        /// <summary>
        /// Updates the cursor marker depending on the mouse logic: with Dynamic only while no
        /// button is pressed, with Standard only while the left button is pressed, and with any
        /// other logic on every move.
        /// </summary>
        private void vDBaseControl_MouseMove(object sender, MouseEventArgs e)
        {
            if ((BaseAction.MouseLogic == MouseLogicActionEnum.Dynamic && e.Button != MouseButtons.None) || (BaseAction.MouseLogic == MouseLogicActionEnum.Standard && e.Button != MouseButtons.Left)) return;

            DrawRulerMousePos(null, true);

        }

        /// <summary>
        /// Runs when the base control raises DrawOverAll. It rebuilds the ruler bitmap at this
        /// control's size when needed, draws both rulers into it, copies the top and left strips to
        /// the screen and then adds the cursor marker. The marker call passes refreshruler false
        /// because the strips were just copied.
        /// </summary>
        private void vDBaseControl_DrawOverAll(object sender, vdRender render, ref bool cancel)
        {
            if (mRuler == null || !mRuler.Visible || mRuler.Width == 0) return;
            if (mRullerBitmap == null || mRullerGraphics == null || mRullerBitmap.Width != this.Width || mRullerBitmap.Height != this.Height)
            {
                this.DisposeRulerResources();
                mRullerBitmap = new Bitmap(this.Width, this.Height);
                mRullerGraphics = Graphics.FromImage(mRullerBitmap);
                vdRender.PrepareGraphicsHighSpeed(mRullerGraphics);
            }

            mRuler.DrawRuler(mRullerGraphics);
            Graphics g = this.CreateGraphics();
            vdRender.PrepareGraphicsHighSpeed(g);
            mRuler.Refresh(g, mRullerBitmap);
            DrawRulerMousePos(g, false);
            g.Dispose();
        }








        /// <summary>
        /// The license is released whether or not disposing is true; components is disposed only on
        /// explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (license != null)
            {
                license.Dispose();
                license = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl TabLayouts;
        /// <summary>
        /// ReFillTabs clears this page from the strip but still reads its Name when matching the
        /// active layout.
        /// </summary>
        private System.Windows.Forms.TabPage Model;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddLayout;
        private System.Windows.Forms.ToolStripMenuItem toolStripDeleteLayout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddRefViewport;
        private MiviTro.Professional.Control.MiviTroBaseControl vDBaseControl;

        /// <summary>
        /// Builds the child controls: the bottom-docked splitContainer1 with the tab strip in
        /// Panel1 and the horizontal bar in Panel2, the right-docked vertical bar, the four-item
        /// layout menu with its ItemClicked handler, and the base control, which ResizeBaseControl
        /// later sizes and places.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TabLayouts = new System.Windows.Forms.TabControl();
            this.Model = new System.Windows.Forms.TabPage();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripAddLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddRefViewport = new System.Windows.Forms.ToolStripMenuItem();
            this.vDBaseControl = new MiviTro.Professional.Control.MiviTroBaseControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TabLayouts.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer1.Location = new System.Drawing.Point(0, 382);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.TabLayouts);
            this.splitContainer1.Panel2.Controls.Add(this.hScrollBar);
            this.splitContainer1.Size = new System.Drawing.Size(514, 20);
            this.splitContainer1.SplitterDistance = 323;
            this.splitContainer1.TabIndex = 0;
            // 
            // TabLayouts
            // 
            this.TabLayouts.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.TabLayouts.Controls.Add(this.Model);
            this.TabLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabLayouts.Location = new System.Drawing.Point(0, 0);
            this.TabLayouts.Name = "TabLayouts";
            this.TabLayouts.SelectedIndex = 0;
            this.TabLayouts.Size = new System.Drawing.Size(323, 20);
            this.TabLayouts.TabIndex = 0;
            // 
            // Model
            // 
            this.Model.Location = new System.Drawing.Point(4, 25);
            this.Model.Name = "Model";
            this.Model.Padding = new System.Windows.Forms.Padding(3);
            this.Model.Size = new System.Drawing.Size(315, 0);
            this.Model.TabIndex = 0;
            this.Model.Text = "Model";
            this.Model.UseVisualStyleBackColor = true;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(187, 20);
            this.hScrollBar.TabIndex = 0;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(497, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 382);
            this.vScrollBar.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAddLayout,
            this.toolStripDeleteLayout,
            this.toolStripSeparator2,
            this.toolStripAddRefViewport});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(203, 76);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripAddLayout
            // 
            this.toolStripAddLayout.Name = "toolStripAddLayout";
            this.toolStripAddLayout.Size = new System.Drawing.Size(202, 22);
            this.toolStripAddLayout.Text = "Add Layout";
            // 
            // toolStripDeleteLayout
            // 
            this.toolStripDeleteLayout.Name = "toolStripDeleteLayout";
            this.toolStripDeleteLayout.Size = new System.Drawing.Size(202, 22);
            this.toolStripDeleteLayout.Text = "Delete Layout";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(199, 6);
            // 
            // toolStripAddRefViewport
            // 
            this.toolStripAddRefViewport.Name = "toolStripAddRefViewport";
            this.toolStripAddRefViewport.Size = new System.Drawing.Size(202, 22);
            this.toolStripAddRefViewport.Text = "Add Reference Viewport";
            // 
            // vDBaseControl
            // 
            this.vDBaseControl.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.vDBaseControl.AllowDrop = true;
            this.vDBaseControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.vDBaseControl.DisableFenberelDxf = false;
            this.vDBaseControl.EnableAutoGripOn = true;
            this.vDBaseControl.Location = new System.Drawing.Point(40, 37);
            this.vDBaseControl.Name = "vDBaseControl";
            this.vDBaseControl.Size = new System.Drawing.Size(457, 345);
            this.vDBaseControl.TabIndex = 5;
            // 
            // vdScrollableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vDBaseControl);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.splitContainer1);
            this.Name = "vdScrollableControl";
            this.Size = new System.Drawing.Size(514, 402);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.TabLayouts.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Ruler object for BaseControl
        /// <summary>
        /// Draws a top and a left ruler for the control that owns it and exposes its settings to
        /// COM through IvdRuler. DrawRuler renders both rulers using the active layout's view, and
        /// FormatLength turns positions into labels using the precision DrawRuler last computed.
        /// Setters that change the ruler's appearance ask the base control to redraw.
        /// </summary>
        [ComVisible(true)]
        [ClassInterface(ClassInterfaceType.None)]
        [Guid("2BB79DCA-8CA4-432b-A94E-B48C2C138C52")]
        [ComDefaultInterface(typeof(IvdRuler))]
        [DefaultProperty("Visible")]
        public class vdRuler : IvdRuler
        {
            /// <summary>
            /// Maps a percentage of the maximum text height to a SizePercentage, with thresholds
            /// lying roughly between neighbouring members. Example: 72 is below 82 and gives Medium
            /// (75).
            /// </summary>
            internal static SizePercentage PercentageFromValue(double value)
            {
                if (value < 55) return SizePercentage.Small;
                if (value < 67) return SizePercentage.SmallMedium;
                if (value < 82) return SizePercentage.Medium;
                if (value < 95) return SizePercentage.MediumLarge;
                return SizePercentage.Large;
            }
            /// <summary>
            /// Default ruler thickness in pixels.
            /// </summary>
            const int mDefaultWidth = 25;
            /// <summary>
            /// Largest denominator allowed for fractional labels; FormatLength checks it only when
            /// it is above 0, so 0 means no limit.
            /// </summary>
            int mFractionalLimit = 0;
            /// <summary>
            /// Number of decimal digits, or of divider steps for fractions, used by FormatLength.
            /// DrawRuler sets it from the current tick spacing, so labels formatted before any draw
            /// use 0.
            /// </summary>
            int mCurrentFractionalPrecision = 0;
            vdScrollableControl mcontrol = null;
            bool mVisible = false;
            /// <summary>
            /// Text height and tick lengths are fractions of the ruler Width: with Width 25, text
            /// is 10 pixels high, main ticks are 10, half ticks 7.5 and small ticks 3.75 pixels
            /// long.
            /// </summary>
            double mTextHeight = 0.4;
            double mLineBase = 0.4;
            double mLineHalf = 0.3;
            double mLineSmall = 0.15;
            bool mIsModelInPrinterPaper = false;
            /// <summary>
            /// Thickness in pixels of the cursor bands drawn by DrawRulerMousePos.
            /// </summary>
            int mPanelWidth = 6;
            MiviTro.Render.grTextStyle mTextstyle = new MiviTro.Render.grTextStyle();
            int mWidth = mDefaultWidth;
            Color mColor = Color.LightGoldenrodYellow;
            Color mPanelColor = Color.DeepSkyBlue;
            Color mTextColor = Color.Black;
            DisplayType mDecimalDisplayType;

            private MiviTro.Render.grTextStyle Textstyle
            {
                get
                {
                    return this.mTextstyle;
                }
            }

            /// <summary>
            /// TextSize reports and sets mTextHeight as a percentage of this value.
            /// </summary>
            const double mMaxTextHeight = 0.4;

            double mScale = 1.0;
            int mTickMarks = 10;
            int mFractionalTickMarks = 10;
            int mExponentialLimit = 100000;



            /// <summary>
            /// The ruler starts with the millimetre preset.
            /// </summary>
            public vdRuler()
            {
                SetToMillimiter();
            }

            /// <summary>
            /// Millimetre preset: one drawing unit per ruler unit, ten ticks per step and per
            /// fraction, and decimal labels. IsMillimeters is true only while all four values match
            /// this preset.
            /// </summary>
            private void SetToMillimiter()
            {
                mScale = 1.0;
                mTickMarks = 10;
                mFractionalTickMarks = 10;
                mDecimalDisplayType = DisplayType.Decimal;
            }

            /// <summary>
            /// Inch preset: 25.4 drawing units per ruler unit, 12 tick marks per step, 16
            /// fractional ticks and fractional labels; because FractionalTickMarks is not 10,
            /// fractions then use powers of 2.
            /// </summary>
            private void SetToInches()
            {
                mScale = 25.4;
                mTickMarks = 12;
                mFractionalTickMarks = 16;
                mDecimalDisplayType = DisplayType.Fractional;
            }
            internal void SelectControl(vdScrollableControl ctrl)
            {
                this.mcontrol = ctrl;
            }
            internal int PanelWidth
            {
                get
                {
                    return this.mPanelWidth;
                }
            }
            /// <summary>
            /// Base of the fraction precision: 10 when FractionalTickMarks is 10, otherwise 2.
            /// Example: with the inch preset, precision 4 means sixteenths.
            /// </summary>
            uint FractionalDivider
            {
                get
                {
                    if (this.FractionalTickMarks != 10) return 2;
                    return 10;
                }
            }

            /// <summary>
            /// Size of the area the rulers are drawn for: the base control plus one ruler width in
            /// each direction. It is empty until the ruler is linked to a control with an active
            /// document.
            /// </summary>
            private Size RulerBitmapSize
            {
                get
                {
                    if (!IsValid) return new Size();
                    return new Size(mcontrol.BaseControl.Width + this.Width, mcontrol.BaseControl.Height + this.Width);
                }
            }

            private bool IsValid
            {
                get
                {
                    return mcontrol != null && mcontrol.BaseControl != null && mcontrol.BaseControl.ActiveDocument != null;
                }
            }

            /// <summary>
            /// Setting the font file redraws; a property grid offers the installed font family
            /// names through FontFileTypeConverter.
            /// </summary>
            [Category("Size"), Description("Get/Set the TrueTypeFont Name used to draw the text.")]
            [TypeConverter(typeof(FontFileTypeConverter))]
            public string TextFontFile
            {
                get
                {
                    return this.mTextstyle.FontFile;
                }
                set
                {
                    mTextstyle.FontFile = value;
                    Refresh();
                }
            }

            /// <summary>
            /// The getter converts mTextHeight to a percentage of mMaxTextHeight and maps it to the
            /// nearest member.
            /// </summary>
            [Category("Size"), Description("Get/Set the size of the text.")]
            public SizePercentage TextSize
            {
                get
                {
                    return PercentageFromValue((100 * this.mTextHeight / mMaxTextHeight));
                }
                set
                {
                    // For these int-backed enum values GetHashCode yields the underlying number,
                    // the percentage. Example: Medium (75) gives 0.4 × 75 / 100 = 0.3, and the
                    // getter maps 100 × 0.3 / 0.4 = 75 back to Medium.
                    mTextHeight = mMaxTextHeight * value.GetHashCode() / 100.0;
                    Refresh();
                }
            }

            /// <summary>
            /// Changing the width re-fits the base control, because ResizeBaseControl reserves this
            /// many pixels at the top and the left.
            /// </summary>
            [Category("Size"), Description("Get/Set the width of the horizontal and vertical ruler in pixels.")]
            public int Width
            {
                get
                {
                    return mWidth;
                }
                set
                {
                    mWidth = value;
                    if (IsValid)
                    {
                        mcontrol.ResizeBaseControl();
                    }
                }
            }


            /// <summary>
            /// Redraw request that does nothing until the ruler is linked to a control with an
            /// active document.
            /// </summary>
            public void Refresh()
            {
                if (!IsValid) return;
                mcontrol.BaseControl.ReFresh();
            }

            [Description("Get/Set the the maximum value of fractional denumerator.")]
            public int FractionalLimit
            {
                get
                {
                    return mFractionalLimit;
                }
                set
                {
                    mFractionalLimit = value;
                }
            }
            /// <summary>
            /// Showing or hiding the ruler resizes the base control, which gives back or takes away
            /// the ruler strips.
            /// </summary>
            [Description("Show/Hide the ruler object.")]
            public bool Visible
            {
                get
                {
                    return mVisible;
                }
                set
                {
                    mVisible = value;
                    if (IsValid)
                    {
                        mcontrol.ResizeBaseControl();
                    }
                }
            }

            /// <summary>
            /// The getter is true only when the scale, both tick counts and the display type all
            /// equal the millimetre preset, so changing any one of them makes it false. Setting
            /// false applies the inch preset.
            /// </summary>
            [Description("Get/Set if the selected unit is Millimiter or Inches.")]
            public bool IsMillimeters
            {
                get
                {
                    return (this.mScale == 1.0 && this.mTickMarks == 10 && this.mFractionalTickMarks == 10 && this.mDecimalDisplayType == DisplayType.Decimal);
                }
                set
                {
                    if (value)
                        SetToMillimiter();
                    else
                        SetToInches();
                    Refresh();
                }
            }

            [Description("Get/Set the background color of the ruler.")]
            [Category("Colors")]
            public Color BackColor
            {
                get
                {
                    return this.mColor;
                }
                set
                {
                    mColor = value;
                    Refresh();
                }
            }
            [Category("Colors")]
            [Description("Get/Set the color of ruler cursor.")]
            public Color CursorColor
            {
                get
                {
                    return this.mPanelColor;
                }
                set
                {
                    mPanelColor = value;
                    Refresh();
                }
            }

            [Category("Colors")]
            [Description("Get/Set the color of the ruler text.")]
            public Color TextColor
            {
                get
                {
                    return this.mTextColor;
                }
                set
                {
                    mTextColor = value;
                    Refresh();
                }
            }


            [Description("Get/Set the ruler display type for the decimal part of values. Default value is Decimal.")]
            public DisplayType DecimalDisplayType
            {
                get
                {
                    return this.mDecimalDisplayType;
                }
                set
                {
                    mDecimalDisplayType = value;
                    Refresh();
                }
            }

            /// <summary>
            /// FormatLength divides positions by this value, and DrawRuler starts its tick search
            /// from it.
            /// </summary>
            [Description("Get/Set the number of drawing units for one ruler unit. Default value is 1.")]
            public double Scale
            {
                get
                {
                    return this.mScale;
                }
                set
                {
                    this.mScale = value;
                    Refresh();
                }
            }

            /// <summary>
            /// Alias of Scale used by IvdRuler, hidden from the property grid.
            /// </summary>
            [Description("Get/Set the number of drawing units for one ruler unit. Default value is 1."), Browsable(false)]
            public double UnitScale
            {
                get
                {
                    return this.Scale;
                }
                set
                {
                    this.Scale = value;
                }
            }
            /// <summary>
            /// Factor by which DrawRuler shrinks or grows the labelled tick spacing while searching
            /// for a readable size.
            /// </summary>
            [Description("Get/Set the number of tick marks between whole integer values. Default value is 10.")]
            public int TickMarks
            {
                get
                {
                    return this.mTickMarks;
                }
                set
                {
                    mTickMarks = value;
                    Refresh();
                }
            }

            [Description("Get/Set the number of tick marks between fractional values. Default value is 10.")]
            public int FractionalTickMarks
            {
                get
                {
                    return this.mFractionalTickMarks;
                }
                set
                {
                    this.mFractionalTickMarks = value;
                    Refresh();
                }
            }

            /// <summary>
            /// When true, the model layout uses the paper placement, print scale and flipped Y
            /// labels that paper layouts use.
            /// </summary>
            [Browsable(false)]
            public bool IsModelInPrinterPaper
            {
                get
                {
                    return this.mIsModelInPrinterPaper;
                }
                set
                {
                    this.mIsModelInPrinterPaper = value;
                    Refresh();
                }
            }

            /// <summary>
            /// Labels above this absolute value use exponential notation; -1 turns that off.
            /// </summary>
            [Description("Get/Set the minimum coordinate value for non exponential dispaly.")]
            public int ExponentialLimit
            {
                get
                {
                    return this.mExponentialLimit;
                }
                set
                {
                    this.mExponentialLimit = value;
                    Refresh();
                }
            }

            /// <summary>
            /// Turns a position in drawing units into a ruler label. The value is divided by Scale,
            /// shown as 0 when within half of the smallest shown step, and otherwise written as a
            /// decimal or as a whole part plus a fraction, with a leading minus for negatives.
            /// </summary>
            private string FormatLength(double value)
            {
                // num is the smallest shown step. Example: divider 10 and precision 2 give 0.01,
                // so values within 0.005 of zero print as 0.
                double num = 1.0 / Math.Pow(FractionalDivider, mCurrentFractionalPrecision);
                double num2 = value / this.Scale;
                if (Globals.AreEqual(num2, 0, num * 0.5))
                {
                    return "0";
                }
                string text = "";
                string format = "";
                bool flag = num2 < 0.0;
                num2 = Math.Abs(num2);
                switch (this.DecimalDisplayType)
                {
                    case DisplayType.Decimal:
                        // One zero per precision digit: precision 2 gives the custom format 0.00.
                        format = string.Format("0.{0}", new string('0', this.mCurrentFractionalPrecision));
                        // Beyond ExponentialLimit the standard e format with the same precision,
                        // such as e2, is used instead.
                        if (this.ExponentialLimit != -1 && num2 > this.ExponentialLimit)
                        {
                            format = string.Format("e{0}", (int)this.mCurrentFractionalPrecision);
                        }
                        text = num2.ToString(format, MiviTro.Serialize.Activator.GetNumberFormat());
                        // Leading zeros are removed, so 0.5 at precision 2 prints as .5; after a
                        // decimal point, trailing zeros and a bare trailing point go too, so 12.50
                        // becomes 12.5 and 3.00 becomes 3.
                        text = text.TrimStart(new char[]
                        {
                            '0'
                        });
                        if (text.IndexOf(".", StringComparison.Ordinal) >= 0)
                        {
                            text = text.TrimEnd(new char[]
                            {
                                '0'
                            });
                        }
                        if (text.EndsWith("."))
                        {
                            text = text.TrimEnd(new char[]
                            {
                                '.'
                            });
                        }
                        break;
                    // Fractional labels: a whole part, a space and a numerator/denominator pair.
                    case DisplayType.Fractional:
                        {
                            // num3 is the denominator (the divider raised to the precision), num4
                            // the whole part and num5 the numerator, scaled from the fractional
                            // part with a 0.5/num3 bias and truncated. Example: 2.75 with divider
                            // 2 and precision 2 gives num3 4, num4 2 and num5 3 (from 3.125),
                            // printed as 2 3/4.
                            uint num3 = (uint)Math.Pow(FractionalDivider, this.mCurrentFractionalPrecision);
                            uint num4 = (uint)num2;
                            uint num5 = (uint)((num2 - (double)num4) * (double)num3 + 0.5 / num3);
                            // A numerator that reaches the denominator carries into the whole
                            // part.
                            if (num5 == num3)
                            {
                                num4++;
                                num5 = 0;
                            }
                            uint num6 = num4;
                            // With a positive FractionalLimit below the denominator, the fraction
                            // is reduced by the divider while both parts divide evenly; if the
                            // denominator still exceeds the limit, the empty string means no
                            // label. Example with limit 8: 4/16 reduces to 1/4 and is shown, while
                            // 3/16 cannot be reduced and gives no label.
                            if (this.FractionalLimit > 0 && num5 > 0u && num3 > 0u && (long)num3 > this.FractionalLimit)
                            {
                                while (num5 >= FractionalDivider && (double)(num5 % FractionalDivider) == 0.0 && num3 >= FractionalDivider && (double)(num3 % FractionalDivider) == 0.0)
                                {
                                    num5 /= FractionalDivider;
                                    num3 /= FractionalDivider;
                                }
                                if ((long)num3 > this.FractionalLimit)
                                {
                                    return "";
                                }
                            }
                            string text2 = num5 + "/" + num3;
                            // A zero numerator drops the fraction and a zero whole part drops the
                            // integer with its space, so 0.5 prints as 1/2 and 3 as "3 " with a
                            // trailing space; when both parts are empty the label is 0.
                            if (num5 == 0u)
                            {
                                text2 = "";
                            }
                            string text3 = num6.ToString();
                            // Past ExponentialLimit the whole part switches to e format, using the
                            // precision as its digit count.
                            if (this.ExponentialLimit != -1 && num6 > this.ExponentialLimit)
                            {
                                text3 = num6.ToString(string.Format("e{0}", this.mCurrentFractionalPrecision), MiviTro.Serialize.Activator.GetNumberFormat());
                            }
                            text3 += " ";
                            if (num6 == 0u)
                            {
                                text3 = "";
                            }
                            text = text3 + text2;
                            if (text == "")
                            {
                                text = "0";
                            }
                            break;
                        }
                }
                if (flag)
                {
                    text = "-" + text;
                }
                return text;
            }

            /// <summary>
            /// TestFit only measures a label against the spacing, Draw measures it and draws it,
            /// and None draws just the tick.
            /// </summary>
            enum DrawTextMod
            {
                None = 0,
                TestFit = 1,
                Draw = 2,
            }

            /// <summary>
            /// Values are percentages of the maximum text height.
            /// </summary>
            [ComVisible(true)]
            public enum SizePercentage
            {
                Small = 50,
                SmallMedium = 60,
                Medium = 75,
                MediumLarge = 90,
                Large = 100
            }

            [ComVisible(true)]
            public enum DisplayType
            {
                Decimal,
                Fractional,
            }

            /// <summary>
            /// Copies the top strip (full bitmap width, ruler Width high) and the left strip (ruler
            /// Width wide, full bitmap height) from the ruler bitmap to the same positions on
            /// graphics; the rest of the bitmap is not copied.
            /// </summary>
            internal void Refresh(Graphics graphics, Bitmap rulerBitmap)
            {
                if (graphics == null || rulerBitmap == null) return;
                System.Drawing.Rectangle target = new Rectangle(0, 0, rulerBitmap.Width, this.Width);
                graphics.DrawImage(rulerBitmap, target, target, GraphicsUnit.Pixel);
                target = new Rectangle(0, 0, this.Width, rulerBitmap.Height);
                graphics.DrawImage(rulerBitmap, target, target, GraphicsUnit.Pixel);
            }

            /// <summary>
            /// Renders both rulers into graph. It builds a view-to-user matrix from the active
            /// layout's render and removes any view rotation. It then sets up a separate GDI+
            /// render that covers the base control plus the ruler strips at the drawing's pixel
            /// size, picks tick spacings of 4 to 12 pixels, sets the label spacing by test-fitting
            /// labels, and draws labelled, half and small ticks for X and then for Y. If the view
            /// is still not a plan view, only the background is cleared.
            /// </summary>
            internal void DrawRuler(Graphics graph)
            {
                if (!IsValid) return;
                if (!this.Visible || this.Width == 0) return;
                if (graph == null) return;
                Size size = RulerBitmapSize;
                MiviTro.Professional.vdObjects.vdDocument doc = mcontrol.BaseControl.ActiveDocument;
                vdLayout layout = doc.ActiveLayOut;
                vdRender render = layout.Render;
                // Maps view coordinates to user coordinates; its offset supplies the user-space
                // translation used by the model rulers.
                MiviTro.Geometry.Matrix matr = render.View2Worldmatrix * doc.World2UserMatrix;
                double angleDegrees;
                double scale;
                double num3;
                Vector direction;
                matr.GetWorldToViewProperties(out direction, out angleDegrees, out scale, out num3);
                // A view direction other than 0,0,1, or a non-zero twist, is removed by
                // multiplying with the inverse of a matrix set to that direction, and the
                // properties are read again.
                if (!direction.Is001() || !Globals.AreEqualAngle(num3, 0.0))
                {
                    MiviTro.Geometry.Matrix rotationMatrix = new MiviTro.Geometry.Matrix();
                    rotationMatrix.SetToViewDirection(direction, num3);
                    matr.Multiply(rotationMatrix.GetInvertion());
                    matr.GetWorldToViewProperties(out direction, out angleDegrees, out scale, out num3);
                }
                gPoint hmtrx = matr.Offset;
                double userSpaceTranslationX = hmtrx.x;
                double userSpaceTranslationY = hmtrx.y;
                // Separate renderer drawing onto graph at the ruler area's size; at the end its
                // graphics reference is cleared before it is destroyed.
                GDIPlusRender grender = new GDIPlusRender(null);
                grender.graphics = graph;
                grender.Width = size.Width;
                grender.Height = size.Height;
                grender.BkColor = Color.Empty;
                grender.Init();
                grender.StartDraw(true);
                grender.Clear(this.BackColor);
                if (direction.Is001() && Globals.AreEqualAngle(num3, 0.0))
                {
                    double zscale = matr.Properties.Scales.x;
                    double z2scale = matr.Properties.Scales.y;
                    MiviTro.Geometry.Matrix matrxs = new MiviTro.Geometry.Matrix();
                    matrxs.ScaleMatrix(zscale, z2scale, 1);
                    // Uses the drawing's pixel size: the view height in drawing units is this
                    // render's pixel height times the base render's PixelSize.
                    grender.ViewSize = grender.Height * render.PixelSize;
                    // Shifts the centre half a ruler width left and up, in drawing units, so this
                    // render's drawing area lines up with the base control, which sits one ruler
                    // width right of and below the top-left corner.
                    grender.ViewCenter = render.ViewCenter + new gPoint(-this.Width * grender.PixelSize / 2, +this.Width * grender.PixelSize / 2);
                    // Paper layouts, and the model when IsModelInPrinterPaper is set, measure from
                    // the printable paper area's upper-left corner in print-scale units; otherwise
                    // the model measures in user coordinates by adding the user translation.
                    if (!doc.ActiveLayOut.IsModel || IsModelInPrinterPaper)
                    {
                        // Print scale as a ratio: for example 1/2 gives 0.5, which scales both the
                        // centre and the size.
                        double PaperScale = doc.ActiveLayOut.Printer.PrintScale.Numerator / doc.ActiveLayOut.Printer.PrintScale.Denumerator;
                        Box drawingarea = doc.ActiveLayOut.Printer.WhitePaperDU();
                        grender.ViewCenter -= new gPoint(drawingarea.UpperLeft.x, drawingarea.UpperLeft.y);
                        grender.ViewCenter = grender.ViewCenter * PaperScale;
                        grender.ViewSize *= PaperScale;
                    }
                    else
                    {
                        grender.ViewCenter += new gPoint(userSpaceTranslationX, userSpaceTranslationY);
                    }
                    // Searches for a tick spacing num8 of 4 to 12 pixels. tickValue, the labelled
                    // step, starts at Scale and is divided or multiplied by TickMarks; at or below
                    // Scale num8 is tickValue over FractionalTickMarks, above it tickValue over
                    // TickMarks. Example: Scale 1, both counts 10 and pixel size 0.001: num8 0.1
                    // is 100 pixels, so tickValue becomes 0.1 and num8 0.01, which is 10 pixels
                    // and ends the search.
                    double pixelHeightTargetMin = 4.0;
                    double pixelHeightTargetMax = 12.0;
                    double tickValue = Scale;
                    double num8 = tickValue / FractionalTickMarks;
                    while ((num8 / grender.PixelSize) > pixelHeightTargetMax)
                    {
                        tickValue /= TickMarks;
                        if (Globals.AreEqual(tickValue, Scale, Globals.DefaultLinearEquality) || tickValue < Scale)
                        {
                            num8 = tickValue / FractionalTickMarks;
                        }
                        else
                        {
                            num8 = tickValue / TickMarks;
                        }
                    }
                    while ((num8 / grender.PixelSize) < pixelHeightTargetMin)
                    {
                        tickValue *= TickMarks;
                        if (Globals.AreEqual(tickValue, Scale, Globals.DefaultLinearEquality) || tickValue < Scale)
                        {
                            num8 = tickValue / FractionalTickMarks;
                        }
                        else
                        {
                            num8 = tickValue / TickMarks;
                        }
                    }
                    // The precision is the number of divider steps from Scale down to num8.
                    // Example: Scale 1, num8 0.01 and divider 10 give 100, then 10, then 1, so
                    // precision 2 and FormatLength shows two digits.
                    mCurrentFractionalPrecision = 0;
                    double num9 = Scale / num8;
                    while (num9 > 1)
                    {
                        num9 /= FractionalDivider;
                        mCurrentFractionalPrecision++;
                    }

                    // The text-color pen stays pushed for all ruler lines and is popped after the
                    // try block.
                    grender.PushPenstyle(TextColor, 0);
                    gPoint vertThickTL = new gPoint(grender.ClipBounds.Xmin, grender.ClipBounds.Ymax);
                    gPoint vertThickBR = vertThickTL + new gPoint(this.Width * grender.PixelSize, -this.Width * grender.PixelSize);
                    grender.PushPenstyle(BackColor, 0);
                    Box backgroundBox = new Box(vertThickTL, vertThickBR);
                    grender.DrawSolidBoundBox(this, backgroundBox);
                    grender.PopPenstyle();
                    gPoint subPoint = vertThickTL + new gPoint(4 * grender.PixelSize, -4 * grender.PixelSize);
                    vertThickBR -= new gPoint(4 * grender.PixelSize, -4 * grender.PixelSize);
                    grender.DrawLine(this, vertThickTL, vertThickBR);
                    grender.DrawLine(this, new gPoint(subPoint.x, vertThickTL.y), new gPoint(subPoint.x, vertThickBR.y));
                    grender.DrawLine(this, new gPoint(vertThickTL.x, subPoint.y), new gPoint(vertThickBR.x, subPoint.y));
                    double textsize;
                    // The visible bounds are scaled by the X and Y scales into user values, so the
                    // tick positions below are user values; the draw helpers divide by the same
                    // scales to place them.
                    Box drawbox = grender.ClipBounds.ToBox();
                    drawbox.TransformBy(matrxs);
                    try
                    {
                        uint counter = 0;
                        uint itemconter = 0;
                        double tempp = 0;
                        double pt = 0;
                        double maxtextsize = 0;
                        // For positive edges this starts at the largest multiple of tickValue not
                        // above the right edge, and it steps left until reaching the corner
                        // square. This first pass only test-fits labels: it counts the ticks in
                        // view and the labels that fit, and keeps the widest label.
                        tempp = drawbox.Max.x - (drawbox.Max.x % tickValue);
                        for (double Calculatedp = tempp; Calculatedp > drawbox.Min.x + this.Width * grender.PixelSize; Calculatedp -= tickValue)
                        {
                            if (DrawRulerXvalue(scaleValue: zscale, value: Calculatedp, render: grender, therulermanager: this, drawtext: DrawTextMod.TestFit, testTextsize: tickValue, drawline: true, lineheightPercent: this.mLineBase, textsize: out textsize)) itemconter++;
                            maxtextsize = Math.Max(maxtextsize, textsize);
                            counter++;
                        }
                        grender.PushPenstyle(TextColor, grender.PixelSize * 2);
                        double dr = tickValue;
                        // When some label did not fit, the label step grows to a whole multiple of
                        // tickValue wide enough for the widest label. Example: tickValue 0.1 and a
                        // widest label of 0.25 give (int)(2.5 + 1.5) = 4, so every fourth tick, at
                        // 0.4 spacing, is labelled.
                        if (counter != itemconter) dr *= (int)(maxtextsize / tickValue + 1.5);
                        // The origin label is drawn on its own, without a tick line, when 0 lies
                        // in view and its label fits the label step.
                        DrawRulerXvalue(zscale, 0, grender, this, DrawTextMod.Draw, dr, false, this.mLineBase, out textsize);
                        tempp = drawbox.Max.x - (drawbox.Max.x % tickValue);
                        // Labelled ticks use a 2-pixel pen; after the pop, half ticks and small
                        // ticks follow with the base pen, each pass starting from a multiple of
                        // its own step.
                        for (double Calculatedp = tempp; Calculatedp > drawbox.Min.x + this.Width * grender.PixelSize; Calculatedp -= dr)
                        {
                            DrawRulerXvalue(zscale, Calculatedp, grender, this, DrawTextMod.Draw, dr, true, this.mLineBase, out textsize);
                        }
                        grender.PopPenstyle();
                        tempp = drawbox.Max.x - (drawbox.Max.x % (tickValue / 2));
                        for (double Calculatedp = tempp; Calculatedp > drawbox.Min.x + this.Width * grender.PixelSize; Calculatedp -= tickValue / 2)
                        {
                            DrawRulerXvalue(zscale, Calculatedp, grender, this, DrawTextMod.None, tickValue / 2, true, this.mLineHalf, out textsize);
                        }
                        if (num8 > 0)
                        {
                            tempp = drawbox.Max.x - (drawbox.Max.x % num8);
                            for (double Calculatedp = tempp; Calculatedp > drawbox.Min.x + this.Width * grender.PixelSize; Calculatedp -= num8)
                            {
                                DrawRulerXvalue(zscale, Calculatedp, grender, this, DrawTextMod.None, num8, true, this.mLineSmall, out textsize);
                            }
                        }
                        // Y 
                        counter = 0; itemconter = 0;
                        tempp = 0; pt = 0;
                        maxtextsize = 0;
                        // Y works the same way but starts at the bottom edge and steps upward
                        // until the corner square at the top.
                        pt = drawbox.Min.y - (drawbox.Min.y % tickValue);
                        for (double Calculatedr = pt; Calculatedr < drawbox.Max.y - this.Width * grender.PixelSize; Calculatedr += tickValue)
                        {
                            if (DrawRulerYvalue(z2scale, Calculatedr, grender, this, DrawTextMod.TestFit, tickValue, true, this.mLineBase, out textsize)) itemconter++;
                            maxtextsize = Math.Max(maxtextsize, textsize);
                            counter++;
                        }
                        grender.PushPenstyle(TextColor, grender.PixelSize * 2);
                        dr = tickValue;
                        if (counter != itemconter) dr *= (int)(maxtextsize / tickValue + 1.5);
                        DrawRulerYvalue(z2scale, 0, grender, this, DrawTextMod.Draw, dr, false, this.mLineBase, out textsize);
                        pt = drawbox.Min.y - (drawbox.Min.y % tickValue);
                        for (double Calculatedr = pt; Calculatedr < drawbox.Max.y - this.Width * grender.PixelSize; Calculatedr += dr)
                        {
                            DrawRulerYvalue(z2scale, Calculatedr, grender, this, DrawTextMod.Draw, dr, true, this.mLineBase, out textsize);
                        }
                        grender.PopPenstyle();
                        pt = drawbox.Min.y - (drawbox.Min.y % (tickValue / 2));
                        for (double Calculatedr = pt; Calculatedr < drawbox.Max.y - this.Width * grender.PixelSize; Calculatedr += tickValue / 2)
                        {
                            DrawRulerYvalue(z2scale, Calculatedr, grender, this, DrawTextMod.None, tickValue / 2, true, this.mLineHalf, out textsize);
                        }
                        if (num8 > 0)
                        {
                            pt = drawbox.Min.y - (drawbox.Min.y % num8);
                            for (double Calculatedr = pt; Calculatedr < drawbox.Max.y - this.Width * grender.PixelSize; Calculatedr += num8)
                            {
                                DrawRulerYvalue(z2scale, Calculatedr, grender, this, DrawTextMod.None, num8, true, this.mLineSmall, out textsize);
                            }
                        }
                    }
                    catch { }
                    // Pops the text-color pen pushed before the corner square.
                    grender.PopPenstyle();
                }
                // Ends drawing, pushes the result to graph and flushes it.
                grender.EndDraw();
                grender.Refresh();
                grender.graphics.Flush(System.Drawing.Drawing2D.FlushIntention.Flush);
                grender.graphics = null;
                grender.Destroy(false);
            }



            /// <summary>
            /// Draws one X tick, and optionally its label, on the top strip. value is in user units
            /// and is divided by scaleValue to get the render's X; outside the clip bounds it
            /// returns false. With DrawTextMod.None it returns true after the tick. Otherwise the
            /// label's width plus 10% goes into textsize, and the method returns whether that width
            /// fits within testTextsize.
            /// </summary>
            bool DrawRulerXvalue(double scaleValue,double value, vdRender render, vdRuler therulermanager, DrawTextMod drawtext, double testTextsize, bool drawline, double lineheightPercent, out double textsize)
            {
                double inkvalue = value / scaleValue;
                textsize = 0;
                if (!render.ClipBounds.Contains(new gPoint(inkvalue, render.ClipBounds.Ymax))) return false;
                if (drawline)
                {
                    // The tick rises from the strip's bottom edge by lineheightPercent of the
                    // ruler width. Example: Width 25 and mLineBase 0.4 give a line from 15 to 25
                    // pixels below the top.
                    gPoint pt1 = new gPoint(inkvalue, render.ClipBounds.Ymax - therulermanager.Width * render.PixelSize * (1 - lineheightPercent));
                    gPoint pt2 = new gPoint(inkvalue, render.ClipBounds.Ymax - therulermanager.Width * render.PixelSize);
                    render.DrawLine(therulermanager, pt1, pt2);
                }
                if (drawtext == DrawTextMod.None) return true;
                string strValue = therulermanager.FormatLength(value);
                // Label height is mTextHeight of the ruler width in drawing units; ratio scales
                // the font's ascent to that height.
                double TextHeight = therulermanager.Width * render.PixelSize * therulermanager.mTextHeight;
                double ratio = TextHeight / therulermanager.Textstyle.Ascent;
                Box textbox = therulermanager.Textstyle.GetBaseTextBox(strValue, null);
                textsize = 1.1 * textbox.Width * ratio;
                bool rv = (textsize <= testTextsize);
                if (!rv) return false;
                if (rv && drawtext == DrawTextMod.TestFit) return rv;

                Matrix mr = new Matrix();

                double translatey = therulermanager.Textstyle.TopLeftOffsetY;
                double translatex = -textbox.Left - textbox.Width / 2;
                // posy is the label's distance from the top edge: half of what the text and the
                // main tick leave free. Example: Width 25 with both fractions 0.4 gives 0.5 × 25 ×
                // 0.2 = 2.5 pixels.
                double posy = 0.5 * this.Width * render.PixelSize * (1 - (therulermanager.mTextHeight + therulermanager.mLineBase));


                // Transform order: scale the glyphs, centre the text box horizontally and align
                // its top, then move it to the tick's X just below the top edge.
                mr.ScaleMatrix(ratio, ratio, 1);
                mr.TranslateMatrix(translatex * ratio, translatey * ratio, 0);
                mr.RotateZMatrix(0);
                mr.TranslateMatrix(inkvalue, render.ClipBounds.Ymax - posy, 0);

                render.PushMatrix(mr);
                render.DrawString(therulermanager, therulermanager.Textstyle, null, strValue, textbox);
                render.PopMatrix();
                return true;
            }
            /// <summary>
            /// Y counterpart on the left strip: the tick grows inward from the strip's right edge,
            /// and the label is turned a quarter turn and placed posy from the left edge.
            /// </summary>
            bool DrawRulerYvalue(double scaleValue,double value, vdRender render, vdRuler therulermanager, DrawTextMod drawtext, double testTextsize, bool drawline, double lineheightPercent, out double textsize)
            {
                double inkvalue = value / scaleValue;
                textsize = 0;
                if (!render.ClipBounds.Contains(new gPoint(render.ClipBounds.Xmin, inkvalue))) return false;
                if (drawline)
                {
                    gPoint pt1 = new gPoint(render.ClipBounds.Xmin + therulermanager.Width * render.PixelSize * (1 - lineheightPercent), inkvalue);
                    gPoint pt2 = new gPoint(render.ClipBounds.Xmin + therulermanager.Width * render.PixelSize, inkvalue);
                    render.DrawLine(therulermanager, pt1, pt2);
                }
                if (drawtext == DrawTextMod.None) return true;
                // On paper layouts, and on the model with IsModelInPrinterPaper, Y labels show the
                // value with its sign flipped, so points below the paper's upper-left corner read
                // as positive.
                string strValue = therulermanager.FormatLength(value * (!mcontrol.BaseControl.ActiveDocument.ActiveLayOut.IsModel || IsModelInPrinterPaper ? -1.0 : 1.0));

                double TextHeight = therulermanager.Width * render.PixelSize * therulermanager.mTextHeight;
                double ratio = TextHeight / therulermanager.Textstyle.Ascent;
                Box textbox = therulermanager.Textstyle.GetBaseTextBox(strValue, null);

                textsize = 1.1 * textbox.Width * ratio;
                bool rv = (textsize <= testTextsize);
                if (!rv) return false;
                if (rv && drawtext == DrawTextMod.TestFit) return rv;

                Matrix mr = new Matrix();

                double translatey = therulermanager.Textstyle.TopLeftOffsetY;
                double translatex = -textbox.Left - textbox.Width / 2;
                double posy = 0.5 * this.Width * render.PixelSize * (1 - (therulermanager.mTextHeight + therulermanager.mLineBase));


                mr.ScaleMatrix(ratio, ratio, 1);
                mr.TranslateMatrix(translatex * ratio, translatey * ratio, 0);
                // 1.5707963267948 radians is a quarter turn, so Y labels run along the left strip.
                mr.RotateZMatrix(1.5707963267948);
                mr.TranslateMatrix(render.ClipBounds.Xmin + posy, inkvalue, 0);


                render.PushMatrix(mr);
                render.DrawString(therulermanager, therulermanager.Textstyle, null, strValue, textbox);
                render.PopMatrix();
                return true;
            }



            /// <summary>
            /// Supplies the names of all installed font families as the drop-down list for
            /// TextFontFile in a property grid.
            /// </summary>
            internal class FontFileTypeConverter : TypeConverter
            {
                // Set the GetStandardValuesSupported property to true.
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    ArrayList list = new ArrayList();
                    foreach (System.Drawing.FontFamily f in System.Drawing.FontFamily.Families)
                    {
                        list.Add(f.Name);
                    }
                    return new StandardValuesCollection(list);
                }
            }
        }




        /// <summary>
        /// COM interface that vdRuler declares as its default; it exposes UnitScale rather than
        /// Scale and has no ExponentialLimit.
        /// </summary>
        [Guid("B853C20B-CE12-4536-AFF7-9256ADF77640"), ComVisible(true)]
        public interface IvdRuler
        {
            string TextFontFile { get; set; }
            vdRuler.SizePercentage TextSize { get; set; }
            int Width { get; set; }
            void Refresh();
            int FractionalLimit { get; set; }
            bool Visible { get; set; }
            bool IsMillimeters { get; set; }
            Color BackColor { get; set; }
            Color CursorColor { get; set; }
            Color TextColor { get; set; }
            vdRuler.DisplayType DecimalDisplayType { get; set; }
            double UnitScale { get; set; }
            int TickMarks { get; set; }
            int FractionalTickMarks { get; set; }
            bool IsModelInPrinterPaper { get; set; }
        }


        #endregion
    }
}
