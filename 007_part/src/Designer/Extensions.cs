/*
 * Connects the model library browser to the shared Status object. StatusExtensions loads and draws
 * the file-system entry that Status points at. For a folder it builds previews of its .qydb files;
 * for a single file it loads the file, and a header file yields a configuration whose selection
 * picks the model file beside it. NavigationPage shows the library folder as a tree whose folders
 * are filled only when expanded, and writes the selected entry into Status. Preview clicks come
 * back through Status.SelectFile, which the page maps to a tree item. Commands holds the routed
 * commands used by the pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CommonT;
using GUIT;
using DAL;
using UIData;
using SQL;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using Size = System.Windows.Size;

namespace Designer
{
    /// <summary>
    /// Extension methods over Status: each reads its inputs from the status and writes results back
    /// to it, so the order of property changes matters.
    /// </summary>
    static class StatusExtensions
    {
        /// <summary>
        /// Light load of a file for folder previews, as opposed to the full load in Open.
        /// </summary>
        private static ComplexPrimitive PreOpen(this FileSystemInfo file)
        {
            return file.FullName.PreSQLIteOpenData();
        }
        private static ComplexPrimitive Open(this FileSystemInfo file)
        {
            return file.FullName.SQLIteOpenData();
        }
        /// <summary>
        /// Only meaningful while Configuration holds a header file; the chosen model replaces
        /// status.Model.
        /// </summary>
        public static void RefreshModelFormConfig(this Status status)
        {
            var config = status.Configuration;
            // Without a second selection the sub-index is pinned to 0, so a stale Sel2 cannot pick
            // a wrong file.
            int indexSub = config.HasSecSelection ? status.Sel2 : 0;

            // The selected name is resolved against the header file's own folder: a header in
            // folder F whose selection returns "a.qydb" loads F\a.qydb.
            string pathFile = Path.Combine(Path.GetDirectoryName(status.FileSystemInfo.FullName), config.Selection(status.Sel1, indexSub));
            status.Model = pathFile.SQLIteOpenData();
        }
        /// <summary>
        /// Reloads the status from FileSystemInfo, so that property must be set first; a folder and
        /// a file clear each other's data.
        /// </summary>
        public static void Refresh(this Status status)
        {
            var info = status.FileSystemInfo;
            // Clearing Model and Configuration keeps Draw and later edits from acting on a file
            // from the previously selected entry.
            if (status.IsDirectory)
            {
                status.Model = null;
                status.Configuration = null;
                // Only .qydb files directly in the folder are previewed, with no subfolders and no
                // recursion; their position in this list is the index a preview click reports.
                var models = ((DirectoryInfo)info).EnumerateFiles("*.qydb")
                    .Select(file => Tuple.Create(file.Name, file.PreOpen()));
                status.ModelsPreview = new BusinessCollection<Tuple<string, ComplexPrimitive>>(models);
            }
            else
            {
                status.ModelsPreview = null;

                var file = (FileInfo)info;
                var complex = file.Open();
                // The callback update runs on the freshly opened data before the header test, so
                // it can affect which branch is taken.
                if (status.IsAcadCallback)
                    status.UpdateFromAcad(complex);

                // A header file becomes Configuration, and the model is whatever file its current
                // selection names.
                if (complex.IsHeaderFile)
                {
                    status.Configuration = complex;

                    status.RefreshModelFormConfig();

                }
                else
                {
                    // A plain model file is used directly, and Configuration is cleared so
                    // RefreshModelFormConfig has nothing stale to read.
                    status.Configuration = null;
                    status.Model = complex;
                }
            }
        }
        /// <summary>
        /// Redraws after a change; skipped while no drawing document is attached or while IsWorking
        /// is set.
        /// </summary>
        public static void Draw(this Status status)
        {
            if (status.VdDoc == null || status.IsWorking) return;

            // A folder draws its previews into the current Width and Height, so RefreshSize must
            // have run first.
            if (status.IsDirectory)
                status.ModelsPreview.Draw(status.VdDoc, status.Width, status.Height);
            else
                status.DrawModel();
        }
        /// <summary>
        /// 绘制当前图形：Invoker.Initialize 之后的第一次绘制先执行调用程序的脚本（在参数之后、PreScript 之前），以后以编辑为准
        /// </summary>
        static void DrawModel(this Status status)
        {
            // PreScript is saved so the caller's script only takes effect for this one draw and is
            // never kept in the model.
            var model = status.Model;
            var preScript = model.PreScript;
            if (status.IsFirstDraw)
                model.PreScript = status.ScriptComponent + "\r\n" + preScript;
            // The finally block restores the script and clears IsFirstDraw even if Draw throws, so
            // a failed first draw does not prepend the script again.
            try { model.Draw(status.VdDoc, status.View, model.ScaleModel.Value); }
            finally { model.PreScript = preScript; status.IsFirstDraw = false; }
        }
        /// <summary>
        /// Initial draw when the page loads; unlike Draw it does not check IsWorking.
        /// </summary>
        public static void DrawOpen(this Status status)
        {
            if (status.VdDoc == null)
                return;

            if (status.IsDirectory)
            {
                status.ModelsPreview.Draw(status.VdDoc, status.Width, status.Height);
            }
            else
            {
                // Only the invoked modes go through DrawModel, so only they get the caller's
                // ScriptComponent prepended.
                if (status.IsComponent || status.IsTankInvoke || status.IsAcadCallback || status.IsSaveFileInvoke)
                {
                    status.DrawModel();

                    if (status.IsSaveFileInvoke)
                    {
                        // The DXF2004 file is written only when licensed, but the application
                        // shuts down in either case once the drawing is done.
                        if (status.HasLicense)
                        {
                            status.VdDoc.SaveAs(status.SaveFileInvoke, null, "DXF2004");
                        }

                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    // Interactive browsing draws the model as is, with no caller script.
                    status.Model.Draw(status.VdDoc, status.View,
                        status.Model.ScaleModel.Value);
                }
            }


        }
        /// <summary>
        /// Grouping is refreshed before the view is initialized with the IsAdvanced flag.
        /// </summary>
        public static void GroupAndInitializeModelView(this Status status)
        {
            var model = status.Model;

            model.RefreshGroup();
            model.InitializeView(status.IsAdvanced);
        }
        public static void FilterModelView(this Status status)
        {
            status.Model.FilterView(status.IsAdvanced);
        }

        /// <summary>
        /// Saves the current drawing under a name and format picked in the document's save dialog.
        /// </summary>
        public static void ExportDwg(this Status status)
        {
            vdDocument document = status.VdDoc;

            string docType;
            var fileName = document.GetSaveFileNameDlg(document.FileName, out docType);
            // A null name means the dialog was cancelled, and nothing is saved.
            if (fileName != null)
            {
                document.SaveAs(fileName, null, docType);
            }
        }

        /// <summary>
        /// Copies the first eleven Steel entries into the analysis settings as key=value strings;
        /// for example a Steel[0] of "12" gives ConfigLinlen "zxgc=12". Steel must therefore hold
        /// at least 11 entries.
        /// </summary>
        public static void RefreshConfig()
        {
            string linlen = "zxgc=" + LayerDictRead.Steel[0];
            Analysis.ComplexPrimitiveExtensions.ConfigLinlen = linlen;
            string hoolen = "ygcd=" + LayerDictRead.Steel[1];
            Analysis.ComplexPrimitiveExtensions.ConfigHoolen = hoolen;
            string hoorda = "ygbj=" + LayerDictRead.Steel[2];
            Analysis.ComplexPrimitiveExtensions.ConfigHoorda = hoorda;
            string bardia = "djzj=" + LayerDictRead.Steel[3];
            Analysis.ComplexPrimitiveExtensions.ConfigBardia = bardia;
            string laytck = "bhch=" + LayerDictRead.Steel[4];
            Analysis.ComplexPrimitiveExtensions.ConfigLaytck = laytck;
            string ribwth = "zjkd=" + LayerDictRead.Steel[5];
            Analysis.ComplexPrimitiveExtensions.ConfigRibwth = ribwth;
            string stiwth = "gjkd=" + LayerDictRead.Steel[6];
            Analysis.ComplexPrimitiveExtensions.ConfigStiwth = stiwth;
            string ptewth = "bjkd=" + LayerDictRead.Steel[7];
            Analysis.ComplexPrimitiveExtensions.ConfigPtewth = ptewth;
            string stage = "ejwg=" + LayerDictRead.Steel[8];
            Analysis.ComplexPrimitiveExtensions.ConfigStage = stage;
            string symbol = "jjfh=" + LayerDictRead.Steel[9];
            Analysis.ComplexPrimitiveExtensions.ConfigSymbol = symbol;
            string dimsty = "bzys=" + LayerDictRead.Steel[10];
            Analysis.ComplexPrimitiveExtensions.ConfigDimsty = dimsty;
        }
    }

    public partial class NavigationPage
    {
        /// <summary>
        /// Library root: a folder beside the executing assembly, created on first load if absent,
        /// and the stop point for ExpandTo.
        /// </summary>
        string _rootPath;

        public NavigationPage()
        {
            _rootPath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "图库");
            InitializeComponent();
        }

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Status status = DataServer.Status;

                // This replaces any SelectFile delegate the status already held, so preview clicks
                // now select tree items instead of switching files directly.
                status.SelectFile = SelectFile;

                var rootDir = new DirectoryInfo(_rootPath);
                if (!rootDir.Exists)
                    rootDir.Create();

                var rootFileSystemInfos = GetFileSystemInfos(rootDir);

                Action<FileSystemInfo> func = info =>
                {
                    var node = new TreeViewItem();
                    node.Tag = info;

                    Initialize(node);

                    treeView.Items.Add(node);
                };
                rootFileSystemInfos.ForAll(func);

                // When started from AutoCAD, the tree is opened down to the requested entry and
                // that entry is selected, which sends it back into Status.FileSystemInfo.
                if (status.IsAcadInvoke)
                {
                    TreeViewItem node;
                    ExpandTo(status.FileSystemInfo, out node);

                    node.IsSelected = true;

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionExtensions.Message(ex, 2));
            }

        }

        /// <summary>
        /// Folders come before .qydb files; SelectFile relies on this order to turn a file index
        /// into an item index.
        /// </summary>
        static IEnumerable<FileSystemInfo> GetFileSystemInfos(DirectoryInfo dir)
        {
            return dir.EnumerateDirectories().Cast<FileSystemInfo>()
                .Concat(dir.EnumerateFiles("*.qydb"));
        }

        /// <summary>
        /// Builds a node's icon and label; the file label drops the extension.
        /// </summary>
        void Initialize(TreeViewItem node)
        {
            var file = (FileSystemInfo)node.Tag;
            var info = file as DirectoryInfo;
            string name = file.Name;

            string imageName;
            string label;

            if (info == null)
            {
                imageName = "imageFile";
                label = Path.GetFileNameWithoutExtension(name);
            }
            else
            {
                imageName = "imageDirectory";
                label = name;

                // A "*" placeholder gives a non-empty folder an expander without reading its
                // contents; Refresh replaces it on expand.
                if (GetFileSystemInfos(info).Any())
                    node.Items.Add("*");
            }

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            var children = panel.Children;

            var image = (Image)Application.Current.Resources[imageName];
            children.Add(image);

            var block = new TextBlock(new Run(label));
            children.Add(block);

            node.Header = panel;
        }
        /// <summary>
        /// Replaces a folder node's children, including the placeholder, with the folder's current
        /// contents; file nodes are left alone.
        /// </summary>
        void Refresh(TreeViewItem node)
        {
            var dir = node.Tag as DirectoryInfo;
            if (dir == null)
                return;

            var children = node.Items;
            children.Clear();

            GetFileSystemInfos(dir).ForAll(info =>
            {
                var child = new TreeViewItem();
                child.Tag = info;

                Initialize(child);

                children.Add(child);
            });
        }

        /// <summary>
        /// Walks up to the root recursively, then back down, matching child nodes by full path at
        /// each level. A null node stands for the tree's top level. For root\A\b.qydb: root gives
        /// null, A is found among the top items and expanded, and then b.qydb is found among A's
        /// children.
        /// </summary>
        void ExpandTo(FileSystemInfo info, out TreeViewItem node)
        {
            string pathFile = info.FullName;
            if (pathFile == _rootPath)
            {
                node = null;
                return;
            }

            var tuple = info is FileInfo;
            var dir = tuple ? ((FileInfo)info).Directory : ((DirectoryInfo)info).Parent;
            ExpandTo(dir, out node);

            var items = node == null ? treeView.Items : node.Items;
            foreach (TreeViewItem item in items)
            {
                var fileSystemInfo = (FileSystemInfo)item.Tag;

                if (fileSystemInfo.FullName == pathFile)
                {
                    node = item;

                    // Expanding a folder node makes the Expanded handler fill its children before
                    // the next level searches them; file nodes are not expanded.
                    if (!tuple)
                        node.IsExpanded = true;

                    return;
                }
            }

            // An entry not found at this level raises an exception, which the page handlers show
            // in a message box.
            throw new Exception();
        }
        /// <summary>
        /// Maps a preview index, which counts only files, to a tree item by skipping the folders
        /// listed first. With 3 subfolders, file index 2 becomes item 5. The selected item must be
        /// a folder node.
        /// </summary>
        void SelectFile(int indexFile)
        {
            var item = (TreeViewItem)treeView.SelectedItem;
            var dir = (DirectoryInfo)item.Tag;
            // Expanding first fills the children through the Expanded handler, so the item index
            // exists before it is used.
            item.IsExpanded = true;

            int index = indexFile + dir.EnumerateDirectories().Count();
            ((TreeViewItem)item.Items[index]).IsSelected = true;
        }

        /// <summary>
        /// Expanded bubbles up from nested items; OriginalSource is the node actually expanded, so
        /// only that node is rebuilt.
        /// </summary>
        void treeView_Expanded(object sender, RoutedEventArgs e)
        {
            try
            {
                var node = (TreeViewItem)e.OriginalSource;
                Refresh(node);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionExtensions.Message(ex, 2));
            }

        }
        /// <summary>
        /// Selecting a node hands its folder or file to Status; the node's Tag always holds a
        /// FileSystemInfo.
        /// </summary>
        void treeView_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                var node = (TreeViewItem)e.OriginalSource;
                DataServer.Status.FileSystemInfo = (FileSystemInfo)node.Tag;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionExtensions.Message(ex, 2));
            }
        }
    }

    /// <summary>
    /// Each routed command is created once, and the properties always hand out those same
    /// instances, so bindings and handlers refer to one object per command. Only Delete has a key
    /// gesture, the Delete key.
    /// </summary>
    static class Commands
    {
        static RoutedUICommand _insert;
        static RoutedUICommand _delete;
        static RoutedUICommand _moveUp;
        static RoutedUICommand _moveDown;
        static RoutedUICommand _addFigure;
        static RoutedUICommand _editColor;
        static RoutedUICommand _addBar;
        static RoutedUICommand _addBarLoad;
        static RoutedUICommand _goBack;
        static RoutedUICommand _addJointLoad;

        static Commands()
        {
            _insert = new RoutedUICommand("插入", "Insert", typeof(Commands));
            _delete = new RoutedUICommand("删除", "Delete", typeof(Commands),
                new InputGestureCollection { new KeyGesture(Key.Delete) });
            _moveUp = new RoutedUICommand("上移", "MoveUp", typeof(Commands));
            _moveDown = new RoutedUICommand("下移", "MoveDown", typeof(Commands));
            _addFigure = new RoutedUICommand("添加图形", "AddFigure", typeof(Commands));
            _editColor = new RoutedUICommand("编辑颜色", "EditColor", typeof(Commands));
            _addBar = new RoutedUICommand("添加杆件", "AddBar", typeof(Commands));
            _addBarLoad = new RoutedUICommand("添加杆件荷载", "AddBarLoad", typeof(Commands));
            _addJointLoad = new RoutedUICommand("添加节点荷载", "AddJointLoad", typeof(Commands));
            _goBack = new RoutedUICommand("返回上一级", "GoBack", typeof(Commands));
        }

        public static RoutedUICommand Insert { get { return _insert; } }
        public static RoutedUICommand Delete { get { return _delete; } }
        public static RoutedUICommand MoveUp { get { return _moveUp; } }
        public static RoutedUICommand MoveDown { get { return _moveDown; } }
        public static RoutedUICommand AddFigure { get { return _addFigure; } }
        public static RoutedUICommand EditColor { get { return _editColor; } }
        public static RoutedUICommand AddBar { get { return _addBar; } }
        public static RoutedUICommand AddBarLoad { get { return _addBarLoad; } }
        public static RoutedUICommand AddJointLoad { get { return _addJointLoad; } }
        public static RoutedUICommand GoBack { get { return _goBack; } }
    }
}
