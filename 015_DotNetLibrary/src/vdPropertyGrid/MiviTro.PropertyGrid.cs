/*
 * Wraps a WinForms PropertyGrid in a COM-visible user control that shows either one object or the
 * figures of a vdSelection. A combo box above the grid lists the assigned object, optional
 * same-type groups and each entity, so the user can narrow what the grid edits. Assigning
 * SelectedObject fills the combo, feeds the grid and picks a combo entry while combo change
 * handling is frozen; picking another entry later feeds the grid again. Grid edits repaint the
 * edited figures, call MakeGroup on the undo history for multi-object edits, raise
 * PropertyValueChanged, and may redraw or refresh the owning document. Cancelable events let the
 * host veto object and grid-item changes, and two static methods write and remove the COM control
 * registry keys.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.Components;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Generics;
using MiviTro.Professional.vdObjects;


namespace vdPropertyGrid
{
    /// <summary>
    /// ClassInterfaceType.None with ComDefaultInterface exposes only IvdPropertyGrid to COM
    /// clients, and ComSourceInterfaces lets them sink IvdPropertyGridEvents through the public
    /// events below, which are matched by name.
    /// </summary>
    [Guid("4C3E53E8-3B71-44EB-A4D8-4C9D95A4CB27")]
    [ProgId("vdPropertyGrid.6")]
    [ToolboxBitmap(typeof(MiviTro.Professional.Resources.toolboximage), "vdPropertyGrid")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    [ComSourceInterfaces(typeof(IvdPropertyGridEvents))]
    [ComDefaultInterface(typeof(IvdPropertyGrid))]
    [UIPermission(SecurityAction.Assert, Window = UIPermissionWindow.AllWindows)]
    [UIPermission(SecurityAction.Assert, Clipboard = UIPermissionClipboard.AllClipboard)]
    [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
    public class vdPropertyGrid : System.Windows.Forms.UserControl, IvdPropertyGrid
    {
        /// <summary>
        /// Designer container, released and set to null in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// After a non-null assignment this holds the assigned object first, then, for a selection,
        /// any type groups followed by every entity.
        /// </summary>
        private ComboBox SelectedItems;
        private PropertyGrid pg;
        #region . fields ..
        /// <summary>
        /// Only stored and applied by the ShowSelectedItemComboBox setter; the combo starts out
        /// visible.
        /// </summary>
        private bool mShowSelectedItemComboBox = true;
        /// <summary>
        /// Backing delegates for the public events; each one is invoked only after a null check, so
        /// with no subscriber the event is skipped and its ref flag keeps its default.
        /// </summary>
        private PropertyValueChangedDelegate mPropertyValueChanged;
        private MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate mFilterVisibilityProperty;
        private MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate mFilterReadOnlyProperty;
        private SelectedGridItemChangedDelegate mSelectedGridItemChanged;
        private SelectedObjectChangeDelegate mSelectedObjectChange;
        /// <summary>
        /// Copied into the converter's static read-only flag only while an object is being
        /// assigned, so a change reaches the grid on the next assignment.
        /// </summary>
        bool misreadonly;
        /// <summary>
        /// Read only when a vdSelection is assigned, to choose between GetSelectionArray2, which
        /// builds type groups, and the flat GetSelectionArray.
        /// </summary>
        private bool mUseGroupItems = true;
        #endregion
        /// <summary>
        ///  Internal placeholders for <see cref = "PropertyValueChanged" />.
        /// </summary>
        public event PropertyValueChangedDelegate PropertyValueChanged
        {
            // Synchronized makes add and remove lock the instance, so concurrent subscriptions
            // cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.mPropertyValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.mPropertyValueChanged -= value; }
        }
        /// <summary>
        ///  Internal placeholders for <see cref = "FilterVisibilityProperty" />.
        /// </summary>
        public event MiviTro.Serialize.PropertyDescriptorEvents.FilterVisibilityPropertyDelegate FilterVisibilityProperty
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.mFilterVisibilityProperty += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.mFilterVisibilityProperty -= value; }
        }
        /// <summary>
        ///  Internal placeholders for <see cref = "FilterReadOnlyProperty" />.
        /// </summary>
        public event MiviTro.Serialize.PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate FilterReadOnlyProperty
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.mFilterReadOnlyProperty += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.mFilterReadOnlyProperty -= value; }
        }
        /// <summary>
        ///  Internal placeholders for <see cref = "SelectedGridItemChanged" />.
        /// </summary>
        public event SelectedGridItemChangedDelegate SelectedGridItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.mSelectedGridItemChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.mSelectedGridItemChanged -= value; }
        }
        /// <summary>
        ///  Internal placeholders for <see cref = "SelectedObjectChange" />.
        /// </summary>
        public event SelectedObjectChangeDelegate SelectedObjectChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.mSelectedObjectChange += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.mSelectedObjectChange -= value; }
        }
        #region .ctor..
        /// <summary>
        ///  Initilize Class <see cref="vdPropertyGrid" />
        /// </summary>
        public vdPropertyGrid()
        {
            // Control.CheckForIllegalCrossThreadCalls is static, so this turns off cross-thread
            // checks for every control in the process, not only this one.
            CheckForIllegalCrossThreadCalls = false;
            this.InitializeComponent();
#pragma warning disable
            MiviTro.Geometry.Dump.StartUp = true;
            MiviTro.Serialize.Dump.StartUp = true;
            MiviTro.WinMessages.Dump.StartUp = true;
            MiviTro.Professional.Dump.StartUp = true;
            MiviTro.Professional.Dump.StartUp = true;
#pragma warning restore
            // Sets the default 8 point size; the Font setter keeps this size and changes only the
            // family.
            this.pg.Font = new Font("Tahoma", 8);
            // Forwards the process-wide descriptor filter events to this control's own
            // FilterReadOnlyProperty and FilterVisibilityProperty subscribers; each instance adds
            // its own subscription.
            PropertyDescriptorEvents.GlobalPropertyDescriptorEvents.FilterReadOnlyProperty += new PropertyDescriptorEvents.FilterReadOnlyPropertyDelegate(this.GlobalPropertyDescriptorEvents_FilterReadOnlyProperty);
            PropertyDescriptorEvents.GlobalPropertyDescriptorEvents.FilterVisibilityProperty += new PropertyDescriptorEvents.FilterVisibilityPropertyDelegate(this.GlobalPropertyDescriptorEvents_FilterVisibilityProperty);

        }
        #endregion
        #region .methods..
        /// <summary>
        /// Set while the SelectedObject setter changes the combo index, so
        /// SelectedItems_SelectedIndexChanged neither feeds the grid a second time nor raises
        /// SelectedObjectChange again.
        /// </summary>
        bool mfreezeItemChangeEvent = false;
        /// <summary>
        /// Returns false only when a handler sets cancel. A missing selection or a row without a
        /// PropertyDescriptor, such as a category row, is reported as empty strings. While
        /// FreezeGridEvents is set, no event is raised and the change is allowed.
        /// </summary>
        bool IsValidSelectedGridItemChanged(System.Windows.Forms.SelectedGridItemChangedEventArgs args)
        {
            if (GlobalizedDictionary.FreezeGridEvents)
                return true;

            bool cancel = false;
            if (this.mSelectedGridItemChanged != null)
            {
                this.mSelectedGridItemChanged(
                       (args.OldSelection != null && args.OldSelection.PropertyDescriptor != null) ? args.OldSelection.PropertyDescriptor.ComponentType.Name : "",
                       (args.OldSelection != null && args.OldSelection.PropertyDescriptor != null) ? args.OldSelection.PropertyDescriptor.Name : "",
                       (args.NewSelection != null && args.NewSelection.PropertyDescriptor != null) ? args.NewSelection.PropertyDescriptor.ComponentType.Name : "",
                       (args.NewSelection != null && args.NewSelection.PropertyDescriptor != null) ? args.NewSelection.PropertyDescriptor.Name : "", ref cancel);
            }
            if (cancel)
                return false;

            return true;
        }
        /// <summary>
        /// Same contract as IsValidSelectedGridItemChanged, but for a new object; newObject may be
        /// null when clearing or a group or entity picked from the combo.
        /// </summary>
        bool IsValidSelectedObjectChange(object newObject)
        {
            if (GlobalizedDictionary.FreezeGridEvents)
                return true;

            bool cancel = false;
            if (this.mSelectedObjectChange != null)
            {
                this.mSelectedObjectChange(newObject, ref cancel);
            }
            if (cancel)
                return false;

            return true;
        }
        /// <summary>
        /// Passes isvisible through by reference, so the last subscriber to write it decides; with
        /// no subscriber the caller's value is left unchanged.
        /// </summary>
        void GlobalPropertyDescriptorEvents_FilterVisibilityProperty(string ComponentTypeName, string PropertyName, ref bool isvisible)
        {
            if (this.mFilterVisibilityProperty != null)
                this.mFilterVisibilityProperty(ComponentTypeName, PropertyName, ref isvisible);
        }
        void GlobalPropertyDescriptorEvents_FilterReadOnlyProperty(string ComponentTypeName, string PropertyName, ref bool isreadonly)
        {
            if (this.mFilterReadOnlyProperty != null)
                this.mFilterReadOnlyProperty(ComponentTypeName, PropertyName, ref isreadonly);
        }
        /// <summary>
        /// Clear runs inside try/catch, so a failure while clearing cannot stop components and the
        /// base control from being disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Clear();
                }
                catch
                {
                }
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SelectedItems = new System.Windows.Forms.ComboBox();
            this.pg = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // SelectedItems
            // 
            this.SelectedItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectedItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectedItems.FormattingEnabled = true;
            this.SelectedItems.Location = new System.Drawing.Point(0, 0);
            this.SelectedItems.Name = "SelectedItems";
            this.SelectedItems.Size = new System.Drawing.Size(304, 21);
            this.SelectedItems.TabIndex = 1;
            this.SelectedItems.SelectedIndexChanged += new System.EventHandler(this.SelectedItems_SelectedIndexChanged);
            this.SelectedItems.DropDown += new System.EventHandler(this.SelectedItems_DropDown);
            // 
            // pg
            // 
            this.pg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pg.Location = new System.Drawing.Point(0, 27);
            this.pg.Name = "pg";
            this.pg.Size = new System.Drawing.Size(304, 288);
            this.pg.TabIndex = 0;
            this.pg.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.pg_SelectedGridItemChanged);
            this.pg.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pg_PropertyValueChanged);
            // 
            // vdPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectedItems);
            this.Controls.Add(this.pg);
            this.Name = "vdPropertyGrid";
            this.Size = new System.Drawing.Size(304, 315);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// vdPropertyGrid Resize Event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Places the grid right under the combo and gives it the rest of the height; for
            // example, a 315 pixel control with a 21 pixel combo gives a grid at y=21 that is 294
            // pixels high.
            base.OnResize(e);
            this.pg.Location = new Point(0, SelectedItems.Bottom);
            this.pg.Size = new Size(this.Width, this.Height - this.SelectedItems.Height);
        }
        /// <summary>
        /// Clear SelectedObject and updates global DescriptorEvent
        /// </summary>
        public void Clear()
        {
            // Goes through the SelectedObject setter, so a SelectedObjectChange handler can cancel
            // the clearing; the descriptor update still runs afterwards.
            SelectedObject = null;
            GlobalizedDictionary.Dictionary.UpdateGridPropertyDescriptors();
        }

        /// <summary>
        /// Refreshes the PropertyGrid
        /// </summary>
        public void RefreshGrid()
        {
            this.pg.Refresh();
        }
        /// <summary>
        /// Global Grouping items 
        /// </summary>
        public bool UseGroupItems { get { return mUseGroupItems; } set { mUseGroupItems = value; } }
        /// <summary>
        /// Gets the PropertyGrid Object
        /// </summary>
        public PropertyGrid Grid
        {
            get
            {
                // Exposes the inner grid directly; changing its selection here bypasses the combo
                // and the cancelable events.
                return pg;
            }
        }
        /// <summary>
        /// Gets or Sets ReadOnly Properties of the PropertyGrid
        /// </summary>
        public bool ReadOnly
        {
            get { return misreadonly; }
            set
            {
                // Refresh alone does not set the converter flag; see the SelectedObject setter.
                misreadonly = value;
                RefreshGrid();
            }
        }
        /// <summary>
        /// Gets or Sets Grid Font
        /// </summary>
        public string Font
        {
            // Returns only the family name; size and style are not part of this string property.
            get { return pg.Font.FontFamily.Name; }
            set
            {
                // Builds a new font with the given family and the current point size; an unknown
                // family name falls back as Font construction does.
                pg.Font = new Font(value, pg.Font.SizeInPoints);
            }
        }

        /// <summary>
        /// Gets or Sets if ShowSelectedItemComboBox
        /// ShowSelectedItemComboBox In cabable of showing multi selected Objects
        /// </summary>
        public bool ShowSelectedItemComboBox
        {
            get { return this.mShowSelectedItemComboBox; }
            set
            {
                // Hiding the combo switches the grid to Fill so it takes the freed space; showing
                // it docks the grid at the bottom again, below the combo.
                this.mShowSelectedItemComboBox = value;
                if (value)
                {
                    this.SelectedItems.Visible = true;
                    this.pg.Dock = DockStyle.Bottom;
                }
                else
                {
                    this.SelectedItems.Visible = false;
                    this.pg.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// Builds a flat array of every entity in the selection and adds each entity to the combo
        /// after the whole-selection entry. Callers pass only a vdSelection, and each item is cast
        /// to vdFigure.
        /// </summary>
        private Object[] GetSelectionArray(object obj)
        {
            vdSelection sel = obj as vdSelection;
            Object[] objects = new Object[sel.Count];
            uint l = 0;
            foreach (vdFigure entity in sel)
            {
                unchecked
                {
                    objects.SetValue(entity, (int)l);
                }
                this.SelectedItems.Items.Add(entity);
                l++;
            }
            return objects;
        }

        /// <summary>
        /// Groups entities by their localized type name. For example, three lines and one circle
        /// give two groups; only the line group, with three items, is added to the combo, followed
        /// by all four entities. The returned array is always the flat entity list, as in
        /// GetSelectionArray.
        /// </summary>
        private Object[] GetSelectionArray2(object obj)
        {
            int counter = 0;
            int last_counter = 0;
            System.Collections.Generic.Dictionary<string, int> names =
                new System.Collections.Generic.Dictionary<string, int>(30);

            vdSelection sel = obj as vdSelection;
            vdArray<vdSelection> arr = new vdArray<vdSelection>();
            foreach (vdFigure entity in sel)
            {
                // The key is the dictionary's display name, not the raw type name, so two types
                // mapped to the same display name share one group.
                string gridName = GlobalizedDictionary.Dictionary[entity._TypeName];
                if (names.ContainsKey(gridName))
                {
                    // The stored value is the index of the group in arr, because groups are added
                    // in the same order the counter grows.
                    last_counter = names[gridName];
                    ((vdSelection)arr[last_counter]).AddItem(entity, false, vdSelection.AddItemCheck.Object);
                }
                else
                {
                    names.Add(gridName, counter);
                    last_counter = counter;
                    // The group is named after the display name, so each distinct type gets its
                    // own name.
                    vdSelection st = new vdSelection("vdSameObjects" + gridName);

                    st.AddItem(entity, false, vdSelection.AddItemCheck.Object);
                    arr.AddItem(st);

                    counter++;
                }
            }
            // Groups are offered only when the selection mixes more than one type, and single-item
            // groups are skipped because that entity is listed on its own below.
            if (arr.Count > 1)
            {
                foreach (vdSelection sell in arr)
                {
                    if (sell.Count != 1)
                        this.SelectedItems.Items.Add(sell);
                }
            }
            {
                // Whether or not groups were added, the grid receives every entity, and each one
                // also gets its own combo entry.
                Object[] objects = new Object[sel.Count];
                uint l = 0;
                foreach (vdFigure entity in sel)
                {
                    unchecked
                    {
                        objects.SetValue(entity, (int)l);
                    }
                    this.SelectedItems.Items.Add(entity);
                    l++;
                }
                return objects;
            }
        }
        /// <summary>
        /// Gets or Sets Selected Object to the PropertyGrid
        /// </summary>
        public object SelectedObject
        {
            // Returns the grid's SelectedObjects array, so even a single assigned object comes
            // back wrapped in an object array.
            get { return pg.SelectedObjects; }
            set
            {
                // The veto happens before anything is changed, so a cancelled assignment leaves
                // both the grid and the combo as they were.
                if (!IsValidSelectedObjectChange(value))
                    return;

                if (value == null)
                {
                    // The null path clears the grid and the combo and ignores any exception from
                    // either.
                    try
                    {
                        this.pg.SelectedObject = null;
                        this.SelectedItems.Items.Clear();
                    }
                    catch
                    {
                    }
                    return;
                }

                // Makes descriptors built during this assignment honour ReadOnly; the flag is
                // reset to false at the end of the setter.
                vdBaseObjectExpandableObjectConverter.IsPropertiesReadOnly = this.ReadOnly;

                this.SelectedItems.Items.Clear();
                object obj1 = value;
                if (obj1 is IWrapperObjectPtr)
                {
                    // objectptr is read as a raw COM interface pointer: one reference is released,
                    // and the pointer is then wrapped as a managed object for the grid.
                    IntPtr ptr1 = new IntPtr(((IWrapperObjectPtr)value).objectptr);
                    Marshal.Release(ptr1);
                    obj1 = Marshal.GetObjectForIUnknown(ptr1);
                }
                if (obj1 != null)
                    this.SelectedItems.Items.Add(obj1);


                if (obj1 is vdSelection)
                {
                    object[] arr;
                    // Both helpers also fill the combo with entities, and the first one also adds
                    // type groups.
                    if (mUseGroupItems)
                        arr = this.GetSelectionArray2(obj1);
                    else
                        arr = this.GetSelectionArray(obj1);

                    obj1 = arr;
                    // The grid edits all entities together; obj1 itself is no longer read after
                    // this.
                    this.pg.SelectedObjects = arr;
                }
                else
                {
                    try
                    {
                        // Exceptions from the grid are ignored, so the combo still lists the
                        // object even if the grid rejected it.
                        this.pg.SelectedObject = obj1;
                    }
                    catch
                    {
                    }
                }
                mfreezeItemChangeEvent = true;
                // Two entries mean a selection with one entity, so that entity is chosen:
                // [selection, figure] selects index 1. Otherwise the first entry, which is the
                // whole selection or the single object, is chosen.
                if (this.SelectedItems.Items.Count == 2)
                    this.SelectedItems.SelectedIndex = 1;
                else if (this.SelectedItems.Items.Count > 0)
                    this.SelectedItems.SelectedIndex = 0;
                mfreezeItemChangeEvent = false;

                // Resetting the static flag keeps later grids and descriptors editable unless they
                // set it themselves.
                vdBaseObjectExpandableObjectConverter.IsPropertiesReadOnly = false;
            }
        }
        private void SelectedItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mfreezeItemChangeEvent)
                return;

            // A veto here returns before the grid changes, but the combo keeps showing the entry
            // the user picked.
            if (!IsValidSelectedObjectChange(SelectedItems.SelectedItem))
                return;

            var obj2 = SelectedItems.SelectedItem;

            vdBaseObjectExpandableObjectConverter.IsPropertiesReadOnly = this.ReadOnly;

            // A group or whole-selection entry puts all of its entities in the grid; any other
            // entry is shown alone.
            if (obj2 is vdSelection)
            {
                vdSelection ss = obj2 as vdSelection;
                Object[] objects = new Object[ss.Count];
                uint l = 0;
                foreach (vdFigure entity in ss)
                {
                    unchecked
                    {
                        objects.SetValue(entity, (int)l);
                    }
                    l++;
                }

                this.pg.SelectedObjects = objects;
            }
            else
            {
                try
                {
                    this.pg.SelectedObject = obj2;
                }
                catch
                {
                }
            }

            vdBaseObjectExpandableObjectConverter.IsPropertiesReadOnly = false;
        }
        [System.Runtime.InteropServices.ComRegisterFunction]
        static private void ComRegister(Type t)
        {
            // Builds the registry path CLSID\{guid} for this class from its Guid attribute.
            string clsid = @"CLSID\" + t.GUID.ToString("B");
            // Opens the CLSID key written by the standard COM registration, which runs before this
            // ComRegisterFunction.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsid, true))
            {
                // The empty Control subkey marks the class as a control for hosts that list
                // controls.
                key.CreateSubKey("Control").Close();
                using (Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("MiscStatus"))
                {
                    // MiscStatus gets a default string value and a DWORD under subkey 1 that is
                    // written as shown.
                    subkey.SetValue("", "131473");
                    Microsoft.Win32.RegistryKey oleMisc = subkey.CreateSubKey("1");
                    int z = 131457; //OLEMISC_RECOMPOSEONRESIZE|OLEMISC_INSIDEOUT|OLEMISC_ACTIVATEWHENVISIBLE|OLEMISC_SETCLIENTSITEFIRST
                    oleMisc.SetValue("", z, Microsoft.Win32.RegistryValueKind.DWord);
                    subkey.Close();
                    oleMisc.Close();
                }
                using (Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("InprocServer32"))
                {
                    // Points the in-process server at the runtime shim in the system directory,
                    // which loads the managed assembly.
                    subkey.SetValue("", System.Environment.SystemDirectory + @"\mscoree.dll");
                    subkey.Close();
                }
                using (Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("TypeLib"))
                {
                    // Uses the type library GUID computed from the assembly, so it matches the
                    // library exported from the same assembly.
                    Guid g = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    subkey.SetValue("", g.ToString("B"));
                    subkey.Close();
                }
                using (Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("Version"))
                {
                    Version v = t.Assembly.GetName().Version;
                    string ver = string.Format("{0}.{1}", v.Major, v.Minor);
                    subkey.SetValue("", ver);
                    subkey.Close();
                }
                using (Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("Implemented Categories"))
                {
                    // Registers the class under three component categories as fixed GUID subkeys.
                    subkey.CreateSubKey("{40FC6ED4-2438-11CF-A3DB-080036F12502}").Close();
                    subkey.CreateSubKey("{7DD95801-9882-11CF-9FA9-00AA006C42C4}").Close();
                    subkey.CreateSubKey("{7DD95802-9882-11CF-9FA9-00AA006C42C4}").Close();
                    subkey.Close();
                }
                key.Close();
            }
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        static private void ComUnregister(Type t)
        {
            // Returns quietly when the class key is missing; otherwise it deletes the keys
            // ComRegister added except InprocServer32, using the same paths.
            string clsid = @"CLSID\" + t.GUID.ToString("B");
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsid, true);
            if (key == null)
                return;
            key.DeleteSubKeyTree("Control");
            key.DeleteSubKeyTree("MiscStatus");
            key.DeleteSubKeyTree("TypeLib");
            key.DeleteSubKeyTree("Version");
            key.DeleteSubKeyTree(@"Implemented Categories\{40FC6ED4-2438-11CF-A3DB-080036F12502}");
            key.DeleteSubKeyTree(@"Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
            key.DeleteSubKeyTree(@"Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
        }

        private void pg_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Invalidate, Update and Invalidate again are called on each edited vdFigure; items
            // that are not figures are skipped.
            foreach (object item in pg.SelectedObjects)
            {
                vdFigure fig = item as vdFigure;
                if (fig == null)
                    continue;
                else
                {
                    fig.Invalidate();
                    fig.Update();
                    fig.Invalidate();
                }
            }

            // For a multi-object edit, the number of selected objects is passed to MakeGroup on
            // the first object's undo history; for example, three edited figures pass 3.
            if (pg.SelectedObjects.Length > 1)
            {
                MiviTro.Professional.UndoRedo.ISupportUndoStream iss = pg.SelectedObjects[0] as MiviTro.Professional.UndoRedo.ISupportUndoStream;
                if (iss != null && iss.UndoHistory != null)
                    iss.UndoHistory.MakeGroup(pg.SelectedObjects.Length);
            }

            if (this.mPropertyValueChanged != null)
            {
                // Handlers get null as OldValue, and anything they write back is ignored, as are
                // exceptions they throw.
                object oldValue = null;
                try
                {
                    this.mPropertyValueChanged(e.ChangedItem.PropertyDescriptor.Name, ref oldValue);
                }
                catch
                {
                }
            }
            // NeedRedraw takes priority over NeedRefresh, and both act only on the document of the
            // first selected object when it is a vdBaseObject.
            if (e.ChangedItem.PropertyDescriptor.Attributes.Contains(new NeedRedrawAttribute()))
            {
                vdBaseObject baseObject = null;
                if (pg.SelectedObjects[0] != null)
                {
                    baseObject = pg.SelectedObjects[0] as MiviTro.Professional.vdObjects.vdBaseObject;
                }
                if (baseObject != null && baseObject.Document != null)
                {
                    baseObject.Document.Redraw(false);
                }
            }
            else if (e.ChangedItem.PropertyDescriptor.Attributes.Contains(new NeedRefreshAttribute()))
            {
                vdBaseObject baseObject = null;
                if (pg.SelectedObjects[0] != null)
                {
                    baseObject = pg.SelectedObjects[0] as MiviTro.Professional.vdObjects.vdBaseObject;
                }
                if (baseObject != null && baseObject.Document != null)
                {
                    baseObject.Document.ActiveLayOut.RefreshGraphicsControl(baseObject.Document.ActionControl);
                }
            }

        }
        bool isInsideGridItemChangedEvent = false;
        /// <summary>
        /// Setting SelectedGridItem below raises this event again, and this flag makes that nested
        /// call return at once.
        /// </summary>
        private void pg_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (isInsideGridItemChangedEvent)
                return;

            // When the change is allowed nothing else happens; only a cancelled change continues
            // below.
            if (this.IsValidSelectedGridItemChanged(e))
                return;

            isInsideGridItemChangedEvent = true;
            // Restores the previous row to undo the cancelled selection; if there was no previous
            // row, the new one stays selected.
            if (e.OldSelection != null)
                this.pg.SelectedGridItem = e.OldSelection;
            isInsideGridItemChangedEvent = false;

        }


        #endregion

        private void SelectedItems_DropDown(object sender, EventArgs e)
        {
            // Widens the drop-down list to the measured width of the current text; with empty text
            // the width is left unchanged.
            string longestString = SelectedItems.Text;
            if (longestString == "")
                return;
            System.Drawing.Graphics g = SelectedItems.CreateGraphics();
            Font f = SelectedItems.Font;
            int hzSize = (int)g.MeasureString(longestString, f).Width;

            if (hzSize > 0)
                SelectedItems.DropDownWidth = hzSize;
        }
    }
}
