/*
 * Holds the designer's shared state in one instance, DataServer.Status, and raises PropertyChanged
 * for bound pages. Setting FileSystemInfo calls Refresh and then Draw. Changing Sel1 or Sel2 to a
 * non-negative value while a header file is loaded calls RefreshModelFormConfig and then Draw. A
 * parameter change on the current Model calls Draw, guarded against re-entry. HasLicense asks the
 * license provider named in the class attribute on every read. The remaining flags, sizes and
 * callbacks are plain slots that other code fills.
 */
using System;
using System.ComponentModel;
using System.IO;
using GUIT;
using MiviTro.Professional.vdObjects;
using UIData;

namespace Designer
{
    /// <summary>
    /// 设计器的状态：当前文件或文件夹、模型、表头文件的选择、视图与启动方式（各页面的 DataContext）
    /// </summary>
    [LicenseProvider(typeof(MiviTro.Professional.Components.MyLicFileLicenseProvider))]
    public class Status : INotifyPropertyChanged
    {
        FileSystemInfo _fileSystemInfo;
        ComplexPrimitive _model;
        ComplexPrimitive _configuration;
        BusinessCollection<Tuple<string, ComplexPrimitive>> _modelsPreview;
        int _sel1;
        int _sel2;
        int _view;
        /// <summary>
        /// True while a parameter-triggered Draw runs, so parameter changes raised during that draw
        /// do not start a nested one.
        /// </summary>
        bool _redrawing;

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string name)
        {
            // Local copy so that the null check and the call see the same handler list.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 当前文件（图形或表头文件）或文件夹（预览）：设置后重新读取并绘制
        /// </summary>
        public FileSystemInfo FileSystemInfo
        {
            get { return _fileSystemInfo; }
            set
            {
                _fileSystemInfo = value;
                // Refresh runs before Draw, so drawing works from what was loaded for the new
                // path.
                this.Refresh();
                this.Draw();
                OnPropertyChanged("FileSystemInfo");
            }
        }

        public bool IsDirectory
        {
            get { return _fileSystemInfo is DirectoryInfo; }
        }

        /// <summary>
        /// 当前图形：参数值改变后重新绘制
        /// </summary>
        public ComplexPrimitive Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // Each set adds a handler and none is ever removed. A handler for a model that has
                // since been replaced finds _model != value and does nothing.
                if (value != null)
                    value.ParameterValueChanged += () =>
                    {
                        if (_model != value || _redrawing) return;
                        _redrawing = true;
                        try { this.Draw(); }
                        finally { _redrawing = false; }
                    };
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// 表头文件（选择项对应的图形文件）
        /// </summary>
        public ComplexPrimitive Configuration
        {
            get { return _configuration; }
            set
            {
                _configuration = value;
                OnPropertyChanged("Configuration");
                // The callback runs after the binding notification.
                if (ConfigurationChanged != null)
                    ConfigurationChanged();
            }
        }

        public BusinessCollection<Tuple<string, ComplexPrimitive>> ModelsPreview
        {
            get { return _modelsPreview; }
            set
            {
                _modelsPreview = value;
                OnPropertyChanged("ModelsPreview");
            }
        }

        /// <summary>
        /// 表头文件的第一选择：改变后打开对应的图形并绘制
        /// </summary>
        public int Sel1
        {
            get { return _sel1; }
            set { SetSelection(ref _sel1, value, "Sel1"); }
        }

        /// <summary>
        /// 表头文件的第二选择
        /// </summary>
        public int Sel2
        {
            get { return _sel2; }
            set { SetSelection(ref _sel2, value, "Sel2"); }
        }

        void SetSelection(ref int field, int value, string name)
        {
            // An unchanged value does nothing, so repeated binding writes do not reload.
            if (field == value) return;
            field = value;
            OnPropertyChanged(name);
            // A negative selection, for example -1, or no loaded header file only notifies. Sel2
            // takes the same path as Sel1, so it also reloads and redraws.
            if (value < 0 || _configuration == null) return;
            this.RefreshModelFormConfig();
            this.Draw();
        }

        /// <summary>
        /// 视图：0 示意图，1 实际图
        /// </summary>
        public int View
        {
            get { return _view; }
            set
            {
                // Does not redraw by itself.
                _view = value;
                OnPropertyChanged("View");
            }
        }

        public bool IsAdvanced { get; set; }

        public vdDocument VdDoc { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public bool IsAcadCallback { get; set; }

        public bool IsAcadInvoke { get; set; }

        public bool IsTankInvoke { get; set; }

        public bool IsSaveFileInvoke { get; set; }

        public bool IsComponent { get; set; }

        public bool IsFirstDraw { get; set; }

        public bool IsWorking { get; set; }

        /// <summary>
        /// 授权：没有授权时为学习版（不能导出、插入到AutoCAD、按脚本保存）
        /// </summary>
        public bool HasLicense
        {
            get { return LicenseManager.IsValid(typeof(Status)); }
        }

        public string SaveFileInvoke { get; set; }

        public string ScriptComponent { get; set; }

        public Action<ComplexPrimitive> UpdateFromAcad { get; set; }

        public Action<int> SelectFile { get; set; }

        public Action ConfigurationChanged { get; set; }
    }

    public static class DataServer
    {
        /// <summary>
        /// Created once, before the first use of DataServer; every page shares this instance.
        /// </summary>
        static readonly Status _status = new Status();

        public static Status Status
        {
            get { return _status; }
        }
    }
}
