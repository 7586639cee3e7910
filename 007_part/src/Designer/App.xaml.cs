/*
 * Handles application startup by reading the command-line arguments into the shared
 * DataServer.Status object. In the callback mode it also stores UpdateFromAcad in Status, so later
 * code can refresh a ComplexPrimitive from values read by ParametersReader. The first argument
 * picks the mode, and the remaining arguments supply a path, an invoke target, or a file whose
 * text is passed to Invoker.Initialize. UpdateFromAcad walks the read parameters, sets the two
 * scale entries directly, skips path and version entries, and hands each other entry to Judge.
 * Judge dispatches on the parameter's Type string to a helper that writes the value into the
 * matching model parameter.
 */
using CommonT;
using NPyServer;
using CYNEVIK.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using UIData;


namespace Designer
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Subscribes in the constructor so the domain-wide handler is in place before any startup
        /// code runs.
        /// </summary>
        private App()
            : base()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }
        /// <summary>
        /// Shows the exception message and sets Handled to true so the dispatcher keeps running
        /// instead of ending the application; if showing the box itself throws, a second box
        /// reports that failure.
        /// </summary>
        void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                MessageBox.Show(e.Exception.Message, "UI线程全局异常");
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "不可恢复的UI线程全局异常");
            }
        }

        /// <summary>
        /// Only reports the error: AppDomain.UnhandledException cannot mark an exception handled,
        /// so the process may still terminate after the box. ExceptionObject is typed as object and
        /// need not be an Exception, hence the as-cast and null check.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception exc = e.ExceptionObject as Exception;
                if (exc != null)
                    MessageBox.Show(exc.Message, "非UI线程全局异常");
              
            }
            catch (Exception en)
            {
                 MessageBox.Show(en.Message, "不可恢复的非UI线程全局异常");
            }
        }
        /// <summary>
        /// Holds the block reference handle, as text, read by copyPath during callback startup; it
        /// stays empty in every other mode.
        /// </summary>
        public static string tempCopyPath = string.Empty;
        /// <summary>
        /// Any exception while parsing arguments is shown and the handler returns, leaving Status
        /// with whatever fields were set before the failure.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                var args = e.Args;
                // With no arguments Status is left untouched.
                if (args.Any())
                {
                    var status = DataServer.Status;
                    var first = args.First();
                    //通过ACAD回调上载数据
                    if (first == "AcadCallback")
                    {
                        // Callback mode: the file path comes from the last parameter of the
                        // CopyEntities source, and UpdateFromAcad is kept in Status as a delegate
                        // for other code to call.
                        status.IsAcadCallback = true;
                        status.UpdateFromAcad = UpdateFromAcad;
                        string path = UpdatePath();
                        tempCopyPath = copyPath();
                        status.FileSystemInfo = new System.IO.FileInfo(path);
                    }
                    else if (first == "TankInvoke")
                    {
                        status.IsTankInvoke = true;
                        // args[1] and the text of the file named by args[2] go to
                        // Invoker.Initialize; fewer than three arguments throws
                        // IndexOutOfRangeException, which the catch below reports.
                        Invoker.Initialize(args[1], System.IO.File.ReadAllText(args[2]));
                    }
                    else if (first == "SaveFileInvoke")
                    {
                        status.IsSaveFileInvoke = true;
                        // Here args[1] is kept as SaveFileInvoke, so the invoke target and the
                        // file shift to args[2] and args[3].
                        status.SaveFileInvoke = args[1];
                        Invoker.Initialize(args[2], System.IO.File.ReadAllText(args[3]));
                    }
                    else if (first == "CYNEVIK-PAAD")
                    {
                        status.IsAcadInvoke = true;
                        var path = args[1];
                        // A path with an extension is treated as a file, otherwise as a directory;
                        // for example "a.txt" yields a FileInfo, while a folder name without a dot
                        // yields a DirectoryInfo.
                        status.FileSystemInfo = System.IO.Path.HasExtension(path) ?
                                                (System.IO.FileSystemInfo)new System.IO.FileInfo(path) :
                                                (System.IO.FileSystemInfo)new System.IO.DirectoryInfo(path);
                    }
                    else
                    {
                        // Any other first argument is itself taken as the path, so passing just a
                        // file or folder behaves like the keyword form that reads args[1].
                        status.IsAcadInvoke = true;
                        var path = args[0];
                        status.FileSystemInfo = System.IO.Path.HasExtension(path) ?
                                                (System.IO.FileSystemInfo)new System.IO.FileInfo(path) :
                                                (System.IO.FileSystemInfo)new System.IO.DirectoryInfo(path);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }


        }

        /// <summary>
        /// 读取acad信息
        /// </summary>
        private static string UpdatePath()
        {
            string path = string.Empty;
            ParametersReader reader = new ParametersReader(ACADVersion.CopyEntities);
            UIData.Parameter para = new UIData.Parameter();
            // Last() throws on an empty parameter set, and the catch in Application_Startup
            // reports that.
            path= reader.Parameters.Last().Value.Value;
            return path;
            
        }
        public static string copyPath() {
            string path=string.Empty;
            ParametersReader reader;
            reader = new ParametersReader(ACADVersion.CopyEntities);
            // Builds its own ParametersReader over the CopyEntities source and returns its
            // BlockReferenceHandle as text.
            path = reader.BlockReferenceHandle.ToString();
            return path;
        }
        /// <summary>
        /// Overwrites parts of model in place from the Vector parameter source. Entries are
        /// recognised by both Name and DisplayName. Each other entry updates only the first model
        /// parameter whose Number equals the entry's key, and an entry with no match is ignored.
        /// </summary>
        static void UpdateFromAcad(ComplexPrimitive model)
        {
            var status = DataServer.Status;
            var path = string.Empty;

            ParametersReader reader = new ParametersReader(ACADVersion.Vector);

            UIData.Parameter para = new UIData.Parameter();
            foreach (var p in reader.Parameters)
            {
                var item = p.Value;
                if (item.Name == "ScaleModel"
                    && item.DisplayName == "绘图比例")
                {
                    // Convert.ToInt32 throws on non-numeric text; Content mirrors Value as text,
                    // e.g. "100" sets Value to 100 and Content to "100".
                    model.ScaleModel.Value = Convert.ToInt32(item.Value);
                    model.ScaleModel.Content = model.ScaleModel.Value.ToString();
                    continue;
                }
                if (item.Name == "ScalePaper"
                    && item.DisplayName == "出图比例")
                {
                    model.ScalePaper.Value = Convert.ToInt32(item.Value);
                    model.ScalePaper.Content = model.ScalePaper.Value.ToString();
                    continue;
                }
                
                // Path and version entries are skipped so they never reach the numbered-parameter
                // loop below.
                if (item.Name == "Path"
                    && item.DisplayName == "路径")
                {
                   
                    continue;
                }

                if (item.Name == "version"
                    && item.DisplayName == "版本")
                {
                    
                    continue;
                }
                UIData.Parameter Myitem;
                for (int i = 0; i < model.Parameters.Count; i++)
                {
                    if (model.Parameters[i].Number == p.Key)
                    {
                        Myitem = model.Parameters[i];
                        Myitem = Judge(Myitem, item);
                        model.Parameters[i] = Myitem;
                        break;
                    }
                    
                }
                

            }
        }
        /// <summary>
        /// Selects the update helper by the parameter's Type; a Type not listed leaves para
        /// unchanged. The numeric, text, grade, diameter, symbol and direction types all just copy
        /// dict.Name into Value.
        /// </summary>
        private static Parameter Judge(Parameter para,ParameterValue dict)
        {
            switch (para.Type)
            {
                case "数值":
                    para = JudgeNumOrChar(para, dict); break;
                case "字符":
                    para = JudgeNumOrChar(para, dict); break;
                case "单选":
                    // Single- and multi-choice values arrive as one '$'-separated string in
                    // dict.Name and are decoded from index 0.
                    string[] stringEmp = dict.Name.Split('$');
                    int count = 0;
                    para = ConvertParameterTemp(para, stringEmp, count);break;
                case "复选":
                    string[] stringTemp = dict.Name.Split('$');
                    int count2 = 0;
                    para = ConvertParameterTemp(para, stringTemp, count2);break;
                case "钢截面库":
                    para = JudgeSteel(para, dict);break;
                case "间距配筋":
                    para = JudgeReinforcement(para, dict);break;
                case "根数配筋":
                    para = JudgeReinforcement(para, dict);break;
                case "钢筋等级":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "钢材等级":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "钢筋直径":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "螺栓直径":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "锚栓直径":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "焊缝补充符号":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "焊缝符号":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "围焊符号":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
                case "剖视方向":
                    para = JudgeDiameterOrGradeOrSymbol(para, dict);break;
            }
            return para;
        }

        /// <summary>
        /// Decodes '$'-separated tokens into Item in order: an advanced flag ("T" means true),
        /// Value, Content, then a flag where "1" means subparameters follow. If so, the next token
        /// is their count, and each reads a checked flag, Name, Value, Content and its own flag;
        /// "1" is followed by a count and that many Paras entries, anything else sets Paras to
        /// null. Example: "T$5$Five$0" gives IsAdvanced true, Value "5", Content "Five",
        /// Subparameters null. Too few tokens throws IndexOutOfRangeException.
        /// </summary>
        public static Parameter ConvertParameterTemp(Parameter Item, string[] stringEmp, int count)
        {
            
            if (stringEmp[count] == "T")
            {
                Item.IsAdvanced = true;
            }
            else
                Item.IsAdvanced = false;
            count++;
            Item.Value = stringEmp[count];
            count++;
            Item.Content = stringEmp[count];
            count++;
            // Existing subparameters are cleared so the decoded list replaces them rather than
            // extending them.
            if (Item.Subparameters != null)
                Item.Subparameters.Clear();
            if (stringEmp[count] == "1")
            {
                count++;
                int subpCount = Convert.ToInt32(stringEmp[count]);
                count++;
                for (int subpIndex = 0; subpIndex < subpCount; subpIndex++)
                {
                    Subparameter Subp = new Subparameter();
                    if (stringEmp[count] == "T")
                    {
                        Subp.IsChecked = true;
                    }
                    else
                        Subp.IsChecked = false;
                    count++;
                    Subp.Name = stringEmp[count];
                    count++;
                    Subp.Value = stringEmp[count];
                    count++;
                    Subp.Content = stringEmp[count];
                    count++;
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int subvCount = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int subvIndex = 0; subvIndex < subvCount; subvIndex++)
                        {
                            Subp.Paras.Add(stringEmp[count]);
                            count++;
                        }
                    }
                    else
                    {
                        count++;
                        Subp.Paras = null;
                    }
                    Item.Subparameters.Add(Subp);
                }
            }
            else
            {
                Item.Subparameters = null;
                count++;
            }
            return Item;
        }

        private static Parameter JudgeNumOrChar(Parameter para,ParameterValue dict)
        {
            para.Value = dict.Name;
            return para;
        }

        /// <summary>
        /// Fills the first three subparameters from dict's Name, DisplayName and Value in that
        /// order, copying each into Content; the parameter must already hold at least three
        /// subparameters.
        /// </summary>
        private static Parameter JudgeReinforcement(Parameter para, ParameterValue dict)
        {
            para.Subparameters[0].Value = dict.Name;
            para.Subparameters[0].Content = para.Subparameters[0].Value;
            para.Subparameters[1].Value = dict.DisplayName;
            para.Subparameters[1].Content = para.Subparameters[1].Value;
            para.Subparameters[2].Value = dict.Value;
            para.Subparameters[2].Content = para.Subparameters[2].Value;
            return para;
        }

        private static Parameter JudgeDiameterOrGradeOrSymbol(Parameter para, ParameterValue dict)
        {
            
            para.Value = dict.Name;
            return para;
        }

        /// <summary>
        /// Sets Value from dict.Name, then decodes dict.DisplayName as a leading count followed by
        /// Name, Boolean text and Value for each subparameter, overwriting existing ones by
        /// position. Example: "1$A$True$x" makes subparameter 0 Name "A", checked, with Value and
        /// Content "x".
        /// </summary>
        private static Parameter JudgeCheck(Parameter para, ParameterValue dict)
        {
            para.Value = dict.Name;
            string[] stringTemp = dict.DisplayName.Split('$');
            int subpCount = Convert.ToInt32(stringTemp[0]);
            int count = 1;
            for(int subpIndex = 0; subpIndex < subpCount; subpIndex++)
            {
                para.Subparameters[subpIndex].Name = stringTemp[count];
                count++;
                para.Subparameters[subpIndex].IsChecked = Convert.ToBoolean(stringTemp[count]);
                count++;
                para.Subparameters[subpIndex].Value = stringTemp[count];
                count++;
                para.Subparameters[subpIndex].Content = para.Subparameters[subpIndex].Value;
            }
            return para;
        }

        /// <summary>
        /// Stores dict.DisplayName in the first SubValues slot, which must already exist.
        /// </summary>
        private static Parameter JudgeSteel(Parameter para, ParameterValue dict)
        {
            para.Value = dict.Name;
            para.SubValues[0]= dict.DisplayName;
            return para;
        }
        
    }
}
