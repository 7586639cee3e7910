/*
 * Builds a user control that docks a drawing view, a property grid with a splitter, a command line
 * and a status bar around the drawing control's document. The drawing control's events are wired
 * to these parts. Document initialization hands the document to the command line, mouse moves
 * rewrite the coordinate label, and progress reports drive the status bar's progress bar. Public
 * members show or hide parts, size the command line and grid, and load commands and the main menu
 * from the resources folder.
 */
namespace vdControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using MiviTro.Geometry;
    using MiviTro.Professional.Control;
    using MiviTro.Professional.vdCommandLine;
    using MiviTro.Professional.vdObjects;

    /// <summary>
    /// Raised when the status bar is about to show the cursor coordinates; the handler may change the text.
    /// </summary>
    public delegate void ChangeCoordEventHandler(short stype, double x, double y, double z, ref string NewString);

    /// <summary>
    /// The framed drawing control: the scrollable drawing control (with its base control), the command line,
    /// the property grid, a main menu and a status bar, joined around one document.
    /// </summary>
    public class vdFramedControl : UserControl
    {
        public enum LayoutStyle
        {
            PopUpMenu,
            CommandLine,
            HScrollBar,
            VScrollBar,
            LayoutTab,
            PropertyGrid,
            StatusBarDisp
        }

        /// <summary>
        /// Each option is a single bit, so callers can combine options; All is 127, the sum of the
        /// seven bits.
        /// </summary>
        [Flags]
        public enum StatusBarOptions
        {
            None = 0,
            ProgressBar = 1,
            Grid = 2,
            Ortho = 4,
            Osnap = 8,
            Snap = 16,
            Menu = 32,
            Paper = 64,
            All = 127
        }

        private vdScrollableControl.vdScrollableControl mScrollableControl;
        private vdCommandLine mCommandLine;
        private vdPropertyGrid.vdPropertyGrid mGrid;
        private Splitter mGridSplitter;
        private StatusStrip mStatusBar;
        private ToolStripStatusLabel mCoords;
        /// <summary>
        /// Maps each option to its status bar item, so SetStatusBarOption and the progress handler
        /// can find items by flag. Each of the seven single-bit options has exactly one entry.
        /// </summary>
        private readonly Dictionary<StatusBarOptions, ToolStripItem> mOptionItems = new Dictionary<StatusBarOptions, ToolStripItem>();
        private MenuStrip mMainMenu;
        private bool mDisplayPolarCoord;
        private uint mHistoryLines = 3;

        public event ChangeCoordEventHandler ChangeCoord;

        public vdFramedControl()
        {
            mScrollableControl = new vdScrollableControl.vdScrollableControl();
            mCommandLine = new vdCommandLine();
            mGrid = new vdPropertyGrid.vdPropertyGrid();
            mGridSplitter = new Splitter();
            mStatusBar = new StatusStrip();
            mCoords = new ToolStripStatusLabel("0.0000,0.0000,0.0000");
            mStatusBar.Items.Add(mCoords);
            // Labels show the upper-cased option name, such as SNAP, and appear after the
            // coordinate label in this order. The progress bar is added last.
            foreach (StatusBarOptions option in new[] { StatusBarOptions.Snap, StatusBarOptions.Grid, StatusBarOptions.Ortho, StatusBarOptions.Osnap, StatusBarOptions.Paper, StatusBarOptions.Menu })
            {
                ToolStripStatusLabel item = new ToolStripStatusLabel(option.ToString().ToUpper());
                mOptionItems.Add(option, item);
                mStatusBar.Items.Add(item);
            }
            ToolStripProgressBar progress = new ToolStripProgressBar();
            mOptionItems.Add(StatusBarOptions.ProgressBar, progress);
            mStatusBar.Items.Add(progress);

            SuspendLayout();
            mScrollableControl.Dock = DockStyle.Fill;
            mGrid.Dock = DockStyle.Right;
            mGrid.Width = 300;
            mGridSplitter.Dock = DockStyle.Right;
            mCommandLine.Dock = DockStyle.Bottom;
            mStatusBar.Dock = DockStyle.Bottom;
            // Docked controls are laid out in reverse order of addition. The status bar docks
            // first at the very bottom, with the command line above it. The grid and then the
            // splitter take the right edge, and the drawing view, added first, fills what remains.
            Controls.Add(mScrollableControl);
            Controls.Add(mGridSplitter);
            Controls.Add(mGrid);
            Controls.Add(mCommandLine);
            Controls.Add(mStatusBar);
            Name = "vdFramedControl";
            ResumeLayout(false);
            // Runs the HistoryLines setter so the command line height matches the default of three
            // lines.
            HistoryLines = mHistoryLines;

            // BaseControl comes from the scrollable control created above, so its events can
            // already be subscribed in the constructor.
            BaseControl.InitializeDocument += new InitializeDocumentEventHandler(BaseControl_InitializeDocument);
            BaseControl.vdMouseMove += new MouseMoveEventHandler(BaseControl_MouseMove);
            BaseControl.Progress += new ProgressEventHandler(BaseControl_Progress);
        }

        /// <summary>The drawing control that holds the document.</summary>
        public MiviTroBaseControl BaseControl
        {
            get { return mScrollableControl.BaseControl; }
        }

        public vdScrollableControl.vdScrollableControl ScrollableControl
        {
            get { return mScrollableControl; }
        }

        public vdCommandLine CommandLine
        {
            get { return mCommandLine; }
        }

        public vdPropertyGrid.vdPropertyGrid vdGrid
        {
            get { return mGrid; }
        }

        /// <summary>Whether the status bar shows the cursor in polar coordinates (distance and angle) rather than x, y, z.</summary>
        public bool DisplayPolarCoord
        {
            get { return mDisplayPolarCoord; }
            set { mDisplayPolarCoord = value; }
        }

        /// <summary>The number of history lines the command line shows.</summary>
        public uint HistoryLines
        {
            get { return mHistoryLines; }
            set
            {
                mHistoryLines = value;
                // Height = lines × history font height + input box height + 8. For 3 lines, a font
                // height of 13 and an input height of 20, that is 67.
                mCommandLine.Height = (int)value * mCommandLine.History.Font.Height + mCommandLine.UserText.Height + 8;
            }
        }

        public uint PropertyGridWidth
        {
            get { return (uint)mGrid.Width; }
            set { mGrid.Width = (int)value; }
        }

        /// <summary>Shows or hides one part of the frame.</summary>
        public void SetLayoutStyle(LayoutStyle style, bool visible)
        {
            switch (style)
            {
                case LayoutStyle.PopUpMenu: mScrollableControl.ShowLayoutPopupMenu = visible; break;
                case LayoutStyle.CommandLine: mCommandLine.Visible = visible; break;
                case LayoutStyle.HScrollBar: mScrollableControl.SetShowHscroll(visible); break;
                case LayoutStyle.VScrollBar: mScrollableControl.SetShowVscroll(visible); break;
                case LayoutStyle.LayoutTab: mScrollableControl.SetShowLayoutTab(visible); break;
                // The splitter is shown and hidden together with the grid, so no splitter stays
                // visible on its own.
                case LayoutStyle.PropertyGrid: mGrid.Visible = visible; mGridSplitter.Visible = visible; break;
                case LayoutStyle.StatusBarDisp: mStatusBar.Visible = visible; break;
            }
        }

        /// <summary>Shows or hides the status bar items named by the options.</summary>
        public void SetStatusBarOption(StatusBarOptions options, bool visible)
        {
            foreach (KeyValuePair<StatusBarOptions, ToolStripItem> item in mOptionItems)
            {
                // An item changes only when all bits of its flag are in options: Grid | Snap (18)
                // changes GRID and SNAP, All changes every item, and None changes nothing.
                if ((options & item.Key) == item.Key) item.Value.Visible = visible;
            }
        }

        /// <summary>Loads the command line's commands from Commands.txt in the resources folder.</summary>
        public bool LoadCommands()
        {
            return mCommandLine.LoadCommands(MiviTro.Serialize.Activator.GetResourcesDirectory(), "Commands.txt");
        }

        /// <summary>Builds the main menu from Menu.txt in the resources folder; the frame keeps no menu when there is none.</summary>
        public bool LoadMainMenu()
        {
            vdMenuStrip menu = new vdMenuStrip();
            // The new menu is built before the old one is touched, so a failed load returns false
            // and keeps any current menu.
            if (!menu.CreateMenu(MiviTro.Serialize.Activator.GetResourcesDirectory(), "Menu.txt", ToolStripItemAlignment.Left)) return false;
            if (mMainMenu != null)
            {
                Controls.Remove(mMainMenu);
                mMainMenu.Dispose();
            }
            mMainMenu = menu.GetMenuStrip();
            // Added last, the menu docks first and takes the full width at the top.
            mMainMenu.Dock = DockStyle.Top;
            Controls.Add(mMainMenu);
            return true;
        }

        private void BaseControl_InitializeDocument(vdDocument document)
        {
            mCommandLine.SelectDocument(document);
        }

        private void BaseControl_MouseMove(MouseEventArgs e, ref bool cancel)
        {
            vdDocument document = BaseControl.ActiveDocument;
            // With no active document, the label keeps its last text.
            if (document == null) return;
            gPoint p = document.CursorPos(e.Location);
            // stype tells a ChangeCoord handler which format the text uses: 0 for x,y,z and 1 for
            // polar.
            short stype = (short)(mDisplayPolarCoord ? 1 : 0);
            // The polar form is the distance from the origin in the XY plane and the angle in
            // degrees, ignoring z: (3,4) shows 5.0000<53.1301.
            string text = mDisplayPolarCoord
                ? string.Format("{0:0.0000}<{1:0.0000}", Math.Sqrt(p.x * p.x + p.y * p.y), Math.Atan2(p.y, p.x) * 180 / Math.PI)
                : string.Format("{0:0.0000},{1:0.0000},{2:0.0000}", p.x, p.y, p.z);
            // The handler gets the raw coordinates and may replace the text through ref; whatever
            // text it leaves is what the label shows.
            if (ChangeCoord != null) ChangeCoord(stype, p.x, p.y, p.z, ref text);
            mCoords.Text = text;
        }

        private void BaseControl_Progress(object sender, long percent, string jobDescription)
        {
            ToolStripProgressBar progress = (ToolStripProgressBar)mOptionItems[StatusBarOptions.ProgressBar];
            // Clamping to 0–100 keeps Value inside the progress bar's default range, where a value
            // outside it throws. It also brings the long into int range before the cast.
            progress.Value = (int)Math.Max(0, Math.Min(100, percent));
        }
    }
}
