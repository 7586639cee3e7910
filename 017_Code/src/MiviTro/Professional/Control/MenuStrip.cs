/*
 * Builds a menu bar and optional toolbars from a line-oriented text file. CreateMenu reads the
 * file and turns each MainMenu= line into a split button whose drop-down collects the SubButton=
 * items, the SubButtonMenu= submenus and their SubMenuButton= entries. ImagesFolder= and
 * ImagesDll= lines decide where item images are loaded from. ReadButtonItem parses each item line
 * and looks for its image first in a resource assembly through GetImage and otherwise on disk.
 * GetMenuStrip and CreateToolbars work from the strip stored by CreateMenu, so until it has run
 * they see an empty strip. OnFileFind lets a subscriber redirect file paths, and OnAddMenuButton
 * reports each created menu item and toolbar button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Resources;



using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.ICtranslators;


using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using MiviTro.Serialize;
using MiviTro.Generics;
using MiviTro.Render;
using MiviTro.Professional.ImageObjects;

namespace MiviTro.Professional.Control
{
    public class vdMenuStrip : IDisposable
    {
        public delegate void AddMenuButtonDelegate(object sender, ToolStripItem item);
        /// <summary>
        /// An event that notify when a button is added to the menus.
        /// </summary>
        public event AddMenuButtonDelegate OnAddMenuButton;

        /// <summary>
        /// RaiseOnFileFind starts success at false, so with no subscriber every lookup reports not
        /// found, even when the file exists.
        /// </summary>
        public delegate void FileFindEventHandler(object sender, ref string fileName, ref bool success);
        /// <summary>
        /// An event that notify when a file must be located.
        /// The handler may change the file name and reports whether the file was found.
        /// </summary>
        public event FileFindEventHandler OnFileFind;

        /// <summary>
        /// Becomes true only after LoadImageDll obtains an assembly; while it is true,
        /// ReadButtonItem skips the disk lookup for images.
        /// </summary>
        private bool mIsImageResourceAssemply = false;
        private Assembly mImageResourceAssemply = null;
        /// <summary>
        /// Replaced by a new strip on each CreateMenu call, so the result of an earlier call is
        /// dropped.
        /// </summary>
        ToolStrip mMenusStrip = new ToolStrip();
        /// <summary>
        /// Names of items whose fourth field is false; CreateToolstrip checks them
        /// case-insensitively and makes no toolbar button for them.
        /// </summary>
        MiviTro.Professional.vdCollections.StringArray ExcludedFromToolbars = new MiviTro.Professional.vdCollections.StringArray();

        public vdMenuStrip()
        {
        }

        /// <summary>
        /// The assembly is loaded only when an OnFileFind handler reports success, so without a
        /// subscriber no image assembly is ever loaded. Any exception while loading is swallowed,
        /// which leaves the previous null assembly in place.
        /// </summary>
        void LoadImageDll(string imageAssemplyPath)
        {
            try
            {
                if (RaiseOnFileFind(ref imageAssemplyPath))
                    mImageResourceAssemply = Assembly.Load(AssemblyName.GetAssemblyName(imageAssemplyPath));
                mIsImageResourceAssemply = mImageResourceAssemply != null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Matches the first manifest resource whose lowercased name ends with the lowercased
        /// request, so open.ico finds a resource named App.Images.Open.ico. If nothing matches, the
        /// lowercased request itself is tried. Returns null when there is no assembly, no stream,
        /// or any exception.
        /// </summary>
        Image GetImage(string ResourceName)
        {
            Image image = null;
            if (mImageResourceAssemply == null)
                return null;

            try
            {

                string resource = ResourceName.ToLower();
                string[] resList = mImageResourceAssemply.GetManifestResourceNames();
                foreach (string s in resList)
                {
                    if (s.ToLower().EndsWith(resource))
                    {
                        resource = s;
                        break;
                    }
                }

                Stream stream = mImageResourceAssemply.GetManifestResourceStream(resource);
                if (stream == null) return null;
                if (resource.ToLower().EndsWith(".ico"))
                {
                    Icon icon = new Icon(stream);
                    image = icon.ToBitmap();
                    icon.Dispose();
                }
                else
                {
                    // The image is copied into a new Bitmap because an Image created from a stream
                    // needs that stream for its whole life; the copy lets the stream be disposed
                    // below.
                    using (Image tmp = Image.FromStream(stream))
                        image = new Bitmap(tmp);
                }

                stream.Dispose();

            }
            catch
            {
                return null;
            }

            return image;
        }

        bool RaiseOnFileFind(ref string filename)
        {
            bool success = false;
            if (OnFileFind != null)
                OnFileFind(this, ref filename, ref success);

            return success;
        }
        /// <summary>
        /// Splits the line on commas. Field 1 (the text after '=') becomes Text and Name, field 2
        /// the Tag, field 3 the image, and field 4 equal to false adds the item to the toolbar
        /// exclusions. For example, SubButton = Open, OpenCmd, open.ico, false gives Name Open and
        /// Tag OpenCmd, and excludes the item. Missing fields leave the defaults and extra fields
        /// are ignored.
        /// </summary>
        ToolStripMenuItem ReadButtonItem(string ln, string imagesfolder)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();

            string line = ln;
            string[] lines = line.Split(',');

            int k = 1;
            foreach (string lntoken in lines)
            {
                switch (k)
                {
                    case 1:
                        string chkResult = lntoken.Substring(lntoken.IndexOf('=') + 1).Trim();
                        // A name of - marks a separator. The caller adds a ToolStripSeparator, and
                        // OnAddMenuButton is not raised for it.
                        if (chkResult == "-")
                            return null;

                        item.Text = item.Name = chkResult;
                        break;
                    case 2:
                        item.Tag = lntoken.Trim();
                        break;
                    case 3:
                        Image img = null;
                        string icon = lntoken.Trim();
                        img = GetImage(icon);
                        // The disk lookup runs only when no resource assembly is loaded. If an
                        // assembly is loaded but lacks the icon, the item ends up with no image.
                        if (!mIsImageResourceAssemply && img == null)
                        {

                            // imagesfolder already ends with a backslash when an ImagesFolder line
                            // came first; otherwise it is empty and the icon name is used as a
                            // relative path. Existence is checked directly, whatever the handler
                            // reports.
                            string imgName = imagesfolder.Trim() + icon;
                            RaiseOnFileFind(ref imgName);
                            if (!File.Exists(imgName))
                                break;

                            try
                            {
                                // Only .ico, .bmp and .jpg endings are loaded; any other extension
                                // leaves img null.
                                if (imgName.ToLower().EndsWith(".ico"))
                                {
                                    Icon icn = new Icon(imgName);
                                    img = icn.ToBitmap();
                                }
                                else if (imgName.ToLower().EndsWith(".bmp"))
                                    img = Image.FromFile(imgName);
                                else if (imgName.ToLower().EndsWith(".jpg"))
                                    img = Image.FromFile(imgName);
                            }
                            catch
                            {
                                img = null;
                            }
                        }
                        item.Image = img;
                        break;
                    case 4:
                        if (lntoken.ToLower().Trim() == "false")
                            ExcludedFromToolbars.AddItem(item.Name);
                        break;
                }
                k++;
            }
            if (OnAddMenuButton != null)
                OnAddMenuButton(this, item);

            return item;
        }
        /// <summary>
        /// Works recursively. A menu item with more than one drop-down entry becomes a toolbar of
        /// its own, added to toolbars before its parent is returned, instead of a button. An item
        /// with zero or one entries becomes an image button unless excluded. Every non-menu item
        /// becomes a separator.
        /// </summary>
        ToolStrip CreateToolstrip(string name, ToolStripItemCollection col, vdArray<ToolStrip> toolbars)
        {
            ToolStrip tbar = new ToolStrip();
            tbar.Name = name;
            foreach (ToolStripItem item in col)
            {
                ToolStripMenuItem mitem = item as ToolStripMenuItem;
                if (mitem != null)
                {
                    if (mitem.DropDown.Items.Count > 1)
                    {
                        ToolStrip tmpbar = CreateToolstrip(mitem.Name, mitem.DropDown.Items, toolbars);
                        if (tmpbar.Items.Count > 0)
                        {
                            // Strips trailing separators from the end. The loop stops at index 1,
                            // so the first item stays even if it is a separator.
                            for (int k = tmpbar.Items.Count - 1; k > 0; k--)
                            {
                                ToolStripSeparator vitem = tmpbar.Items[k] as ToolStripSeparator;
                                if (vitem == null)
                                    break;
                                tmpbar.Items.Remove(vitem);
                            }
                            toolbars.AddItem(tmpbar);
                        }

                    }
                    else
                    {
                        if (!ExcludedFromToolbars.Contains(mitem.Name, true))
                        {
                            ToolStripButton tbutton = new ToolStripButton();
                            tbutton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            tbutton.Text = tbutton.Name = mitem.Name;
                            tbutton.Tag = mitem.Tag;
                            if (mitem.Image != null)
                                tbutton.Image = mitem.Image.Clone() as Image;

                            if (OnAddMenuButton != null)
                                OnAddMenuButton(this, tbutton);

                            tbar.Items.Add(tbutton);
                        }
                    }
                }
                else
                {
                    tbar.Items.Add(new ToolStripSeparator());
                }
            }

            return tbar;
        }



        /// <summary>
        /// Gets the menu bar created by CreateMenu.
        /// </summary>
        public ToolStrip Menu
        {
            get { return mMenusStrip; }
        }

        /// <summary>
        /// Creates the menu for jobs (tools, view e.t.c.) from a file
        /// </summary>
        /// <param name="path">The path of the staging folder</param>
        /// <param name="filename">The menu filename</param>
        /// <param name="Aligment">The position alignment</param>
        /// <returns>true if menu was created else false</returns>
        public bool CreateMenu(string path, string filename, ToolStripItemAlignment Aligment)
        {
            mMenusStrip = new ToolStrip();

            string realPath = filename;
            StreamReader sr = null;
            // An empty path falls back to the application base directory. path is joined to the
            // file name by plain concatenation, so it must end with a separator.
            if (path == "")
                path = Thread.GetDomain().SetupInformation.ApplicationBase;

            // Only the file-name part of filename is combined with path, and OnFileFind may
            // rewrite the result. If that file does not exist, filename is opened as given, and a
            // failure there returns false.
            realPath = path + Path.GetFileName(filename);
            RaiseOnFileFind(ref realPath);
            if (File.Exists(realPath))
                sr = new StreamReader(File.Open(realPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            else
            {
                try
                {
                    sr = new StreamReader(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                }
                catch
                {

                    return false;
                }
            }
            string ln = "";
            ToolStripSplitButton currentSubMenu = null;
            ContextMenuStrip currentSubButton = null;
            ToolStripMenuItem currentContextMenu = null;
            string imagesfolder = "";
            while (!sr.EndOfStream)
            {
                ln = sr.ReadLine().Trim();
                if (ln == "" || ln.StartsWith("//"))
                    continue;
                // Keys are compared with spaces removed, so Main Menu = File also matches.
                // SubButtonMenu= and SubMenuButton= do not match SubButton=, because the character
                // after SubButton is not '='.
                if (ln.Replace(" ", "").StartsWith("MainMenu="))
                {
                    // A new MainMenu line first adds the previous split button to the strip and
                    // attaches its collected drop-down.
                    if (currentSubMenu != null)
                        mMenusStrip.Items.Add(currentSubMenu);
                    if (currentSubButton != null)
                        currentSubMenu.DropDown = currentSubButton;

                    string name = ln.Substring(ln.IndexOf('=') + 1).Trim();
                    currentSubMenu = new ToolStripSplitButton(name);
                    currentSubMenu.Name = name;
                    currentSubMenu.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    currentSubMenu.Alignment = Aligment;
                    currentSubButton = new ContextMenuStrip();
                    currentContextMenu = null;
                }
                else if (ln.Replace(" ", "").StartsWith("SubButton="))
                {
                    ToolStripMenuItem item = ReadButtonItem(ln, imagesfolder);
                    if (item == null)
                        currentSubButton.Items.Add(new ToolStripSeparator());
                    else currentSubButton.Items.Add(item);
                }
                else if (ln.Replace(" ", "").StartsWith("ImagesDll="))
                {
                    // Only the first ImagesDll line that loads an assembly takes effect. The DLL
                    // name is prefixed with the current images folder, so an ImagesFolder line
                    // must come before it.
                    if (mImageResourceAssemply == null)
                    {
                        if (ln.IndexOf('=') != -1)
                        {
                            string imageAssemblyName = ln.Substring(ln.IndexOf('=') + 1).Trim(); ;
                            if (imageAssemblyName != "")
                            {
                                string imageAssemplyPath = imagesfolder.Trim() + ln.Substring(ln.IndexOf('=') + 1).Trim();
                                LoadImageDll(imageAssemplyPath);
                            }
                        }
                    }
                }
                else if (ln.Replace(" ", "").StartsWith("ImagesFolder="))
                {
                    // A leading ..\ is replaced by path; for example, base\ with ..\icons gives
                    // base\icons\. A trailing backslash is always ensured.
                    imagesfolder = ln.Substring(ln.IndexOf('=') + 1).Trim();
                    if (imagesfolder.StartsWith("..\\"))
                    {
                        imagesfolder = path + imagesfolder.Substring(3);
                    }
                    if (!imagesfolder.EndsWith("\\"))
                        imagesfolder += "\\";
                }
                else if (ln.Replace(" ", "").StartsWith("SubButtonMenu="))
                {
                    // Later SubMenuButton lines go into this nested item until the next
                    // SubButtonMenu or MainMenu line.
                    string chkResult = ln.Substring(ln.IndexOf('=') + 1).Trim();

                    currentContextMenu = new ToolStripMenuItem(chkResult);
                    currentContextMenu.Name = chkResult;
                    currentSubButton.Items.Add(currentContextMenu);
                }
                else if (ln.Replace(" ", "").StartsWith("SubMenuButton="))
                {
                    ToolStripMenuItem item = ReadButtonItem(ln, imagesfolder);
                    if (item == null)
                        currentContextMenu.DropDownItems.Add(new ToolStripSeparator());
                    else currentContextMenu.DropDownItems.Add(item);
                }
            }
            sr.Close();

            // The last main menu has no following MainMenu line to add it, so it is added here
            // after the file is read.
            if (currentSubMenu != null)
                mMenusStrip.Items.Add(currentSubMenu);
            if (currentSubButton != null)
                currentSubMenu.DropDown = currentSubButton;

            // Each Add re-appends an item the strip already owns, which moves it to the end. Going
            // last to first turns A, B, C into C, B, A, reversing the order for left alignment.
            if (Aligment == ToolStripItemAlignment.Left)
            {
                int count = mMenusStrip.Items.Count;
                ToolStripItem[] items = new ToolStripItem[mMenusStrip.Items.Count];
                mMenusStrip.Items.CopyTo(items, 0);
                for (int k = count - 1; k > -1; k--)
                {
                    mMenusStrip.Items.Add(items[k]);
                }

            }

            return true;
        }

        /// <summary>
        /// Each split button is assumed to be a ToolStripDropDownItem. Its drop-down is assigned,
        /// not copied, to the new menu item, so both share one drop-down. The items are copied to
        /// an array first so the collection is not enumerated while it is used.
        /// </summary>
        public MenuStrip GetMenuStrip()
        {
            MenuStrip menuStrip = new MenuStrip();
            ToolStripItem[] items = new ToolStripItem[mMenusStrip.Items.Count];
            mMenusStrip.Items.CopyTo(items, 0);

            foreach (ToolStripItem item in items)
            {
                ToolStripDropDownItem dd= item as ToolStripDropDownItem;
                
                ToolStripMenuItem menItem = new ToolStripMenuItem();
                menItem.Text = menItem.Name = dd.Text;
                menItem.DropDown = dd.DropDown;
                menuStrip.Items.Add(menItem);
            }

            return menuStrip;
        }

        /// <summary>
        /// Returns null when there are no menus. Otherwise each main menu gives one toolbar, placed
        /// after any nested toolbars that CreateToolstrip added for its submenus.
        /// </summary>
        public vdArray<ToolStrip> CreateToolbars()
        {
            if (mMenusStrip.Items.Count == 0)
                return null;

            vdArray<ToolStrip> toolbars = new vdArray<ToolStrip>(10);
            foreach (ToolStripSplitButton menu in mMenusStrip.Items)
            {
                ToolStrip tbar = CreateToolstrip(menu.Name, menu.DropDown.Items, toolbars);
                if (tbar.Items.Count > 0)
                {
                    for (int k = tbar.Items.Count - 1; k > 0; k--)
                    {
                        ToolStripSeparator item = tbar.Items[k] as ToolStripSeparator;
                        if (item == null)
                            break;
                        tbar.Items.Remove(item);
                    }
                    toolbars.AddItem(tbar);
                }
            }

            return toolbars;
        }

        /// <summary>
        /// Clears the references only; after this call Menu returns null.
        /// </summary>
        public void Dispose()
        {
            mIsImageResourceAssemply = false;
            mImageResourceAssemply = null;
            mMenusStrip = null;
            ExcludedFromToolbars = null;
        }
    }
}
