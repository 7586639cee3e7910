/*
 * Prepares a per-user folder under ApplicationData with databases, images and a docking layout
 * copied from the program folder, picks a layout file by launch mode, and sets the window state
 * before InitializeComponent. On load it reads the layer dictionary, restores the AvalonDock
 * layout and binds the shared DataServer.Status; on close it writes the layout back. The insert
 * handler saves the drawing to a temporary DWG and collects the parameters that differ from those
 * stored in the opened file. It passes both to AutoCAD through the controller or, when there is
 * none, through a parameters file and Inserter.exe.
 */
using CommonT;
using SQL;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using LibAcadHelper;
using CYNEVIK.Libacad;
using CYNEVIK.Common;
using UIData;
using Renderer;
using Microsoft.Win32;

#pragma warning disable 1591

namespace Designer
{
	public partial class MainWindow
	{
		readonly string _userDir;  // 用户文件夹
		readonly string _assyDir;  // 程序文件夹
		readonly string _defaultFile;  // 默认
		/// <summary>
		/// Set in the constructor: the component-settings name when any of the four invoke flags is
		/// set, otherwise the normal settings name, so layouts saved in those modes are kept apart
		/// from the normal one.
		/// </summary>
		readonly string _userFile;  // 用户.

		public MainWindow()
		{
			// Despite its name, this is the shared status object; its flags drive the layout file
			// choice and the window state below.
			var dict = DataServer.Status;
			_userDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CYNEVIK", "Designer");
			_assyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			_defaultFile = "default.designersettings";
			_userFile = dict.IsComponent || dict.IsTankInvoke || dict.IsSaveFileInvoke || dict.IsAcadCallback ? "user.designercomponentsettings" : "user.designersettings";
			if (!Directory.Exists(_userDir))
				Directory.CreateDirectory(_userDir);
			// Each of these copies only when the target is missing from the user folder, so files
			// the user has changed survive restarts.
			CopyUserData("Para.mdb");
			CopyUserData("CynevikDatabase.mdb");
			// Unlike the calls around it, this overwrites the user copy on every start, but only
			// when the file exists in the program folder.
			CopyUserDataifExists("CynevikDatabaseCYNEVIK.mdb");
			CopyUserData("default.qydb");
			// Seeds conf.qydb from the same default.qydb, so both start out identical.
			CopyUserData("default.qydb", "conf.qydb");
			CopyUserData("1.png");
			CopyUserData("2.png");
			CopyUserData("3.png");
			CopyUserData("4.png");
			CopyUserData("5.png");
			CopyUserData("6.png");
			CopyUserData("7.png");
			CopyUserData("8.png");
			// The layout file is seeded from the default layout under the mode-specific name
			// chosen above.
			CopyUserData(_defaultFile, _userFile);
			// Runs only after all copies, so the seeded files are in place when the configuration
			// is refreshed.
			StatusExtensions.RefreshConfig();
			// In save-file mode the window is kept minimized and out of the taskbar; every other
			// mode opens maximized.
			if (dict.IsSaveFileInvoke)
			{
				ShowInTaskbar = false;
				WindowState = WindowState.Minimized;
			}
			else
				WindowState = WindowState.Maximized;
			InitializeComponent();
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				try
				{
					// If reading the layer dictionary throws, both qydb files are restored from
					// the program folder and the read is tried once more; a second failure falls
					// through to the outer handler.
					LayerDictRead.LayerDictReadNew();
				}
				catch (Exception)
				{
					// These targets are relative paths, so they resolve against the current
					// working directory, not the user folder.
					File.Copy(GetAssyPath("default.qydb"), "default.qydb", true);
					File.Copy(GetAssyPath("default.qydb"), "conf.qydb", true);
					LayerDictRead.LayerDictReadNew();
				}
				var dict = DataServer.Status;
				// The same four invoke flags that chose the layout file also close the navigation
				// pane.
				if (dict.IsComponent || dict.IsTankInvoke || dict.IsSaveFileInvoke || dict.IsAcadCallback) layoutAnchorableNavigation.Close();
				DeserializeDockingManager(GetUserPath(_userFile));
				// Bound last, after the layout is restored, so bindings resolve against the shared
				// status.
				DataContext = dict;
			}
			catch (Exception ex)
			{
				MessageBox.Show(CommonT.ExceptionExtensions.Message(ex, 2));
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				var xmlLayoutSerializer = new XmlLayoutSerializer(dockingManager);
				// Writes to the same mode-specific file that Window_Loaded reads, so the next
				// start restores this layout.
				xmlLayoutSerializer.Serialize(GetUserPath(_userFile));
				// Runs only after the layout was written; if serializing throws, the message is
				// shown and base.OnClosing is skipped.
				base.OnClosing(e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(CommonT.ExceptionExtensions.Message(ex, 2));
			}
		}

		string GetUserPath(string file) { return Path.Combine(_userDir, file); }

		string GetAssyPath(string file) { return Path.Combine(_assyDir, file); }

		/// <summary>
		/// Uses the same name for source and target.
		/// </summary>
		void CopyUserData(string file) { CopyUserData(file, file); }

		void CopyUserDataifExists(string file) { CopyUserDataifExists(file, file); }

		/// <summary>
		/// Overwrites the target whenever the source exists; does nothing when it does not.
		/// </summary>
		void CopyUserDataifExists(string source, string dest)
		{
			var fileName = GetUserPath(dest);
			if (File.Exists(GetAssyPath(source))) System.IO.File.Copy(GetAssyPath(source), fileName, true);
		}

		/// <summary>
		/// Copies only if the user file is absent, and File.Copy without overwrite throws if the
		/// source is missing.
		/// </summary>
		void CopyUserData(string source, string dest)
		{
			var fileName = GetUserPath(dest);
			if (!File.Exists(fileName)) File.Copy(GetAssyPath(source), fileName);
		}

		void DeserializeDockingManager(string file)
		{
			var xmlLayoutSerializer = new XmlLayoutSerializer(dockingManager);
			xmlLayoutSerializer.Deserialize(file);
		}

		void buttonResetLayout_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Loads the shipped default from the program folder, not the user copy; the user
				// file is replaced only when the window closes.
				DeserializeDockingManager(GetAssyPath(_defaultFile));
			}
			catch (Exception ex)
			{
				MessageBox.Show(CommonT.ExceptionExtensions.Message(ex, 2));
			}
		}

		/// <summary>
		/// Reads the Path value under the given key of the 64-bit HKEY_CURRENT_USER view; path is
		/// null when the key is missing or the value is empty.
		/// </summary>
		private static void returnPath(string LocationString, out string path)
		{
			var key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64);
			using (var registryKey = key.OpenSubKey(LocationString, false))
			{
				if (registryKey != null)
				{
					var path1 = registryKey.GetValue("Path").ToString();
					if (!string.IsNullOrEmpty(path1))
					{
						path = path1;
						return;
					}
				}
			}
			path = null;
		}

		void buttonInsert_Click(object sender, RoutedEventArgs e)
		{
			// Moves focus away from any control being edited, so LostFocus bindings commit their
			// values before the status is read.
			FinishEdit();
			if (!DataServer.Status.HasLicense)
			{
				MessageBox.Show("学习版，不能另存为！");
				return;
			}
			if (DataServer.Status.IsDirectory) return;
			DataServer.Status.ExportDwg();
		}

		void buttonInsert2_Click(object sender, RoutedEventArgs e)
		{
			FinishEdit();
			if (!DataServer.Status.HasLicense)
			{
				MessageBox.Show("学习版，不能插入图形到AutoCAD！");
				return;
			}
			if (DataServer.Status.IsDirectory) return;
			var fliesysinfo = DataServer.Status.FileSystemInfo;
			//图形
			var poutData = SQL.OpenSQLite.SQLIteOpenData(fliesysinfo.FullName);

			// View 0 prompts to switch to view 1 and redraw before saving; either answer, like any
			// other view, then runs the same save, collect and insert sequence.
			if (DataServer.Status.View == 0)
			{
				if (MessageBox.Show("当前是示意图，是否切换到实际图？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					DataServer.Status.View = 1;
					DataServer.Status.Draw();
					var controller = CYNEVIK.Libacad.AutoCADController.GetDefaultAutoCADController();
					// The drawing goes to a fixed name in the temp folder, overwriting any earlier
					// export.
					var fileName = Path.Combine(Path.GetTempPath(), "InsertCYNEVIK.dwg");
					var verNmuString = GetVerName((controller == null ? ACADVersion.v2004 : controller.Version).ToString());
					DataServer.Status.VdDoc.Document.SaveAs(fileName, null, verNmuString);
					var model = DataServer.Status.Model;
					Dictionary<int, ParameterValue> dict = new Dictionary<int, ParameterValue>();
					// Key 9999 is always present; no parameter number or appended key may equal
					// it, because Dictionary.Add throws on a duplicate key.
					dict.Add(9999, new ParameterValue("version", "版本", "0"));
					int maxNumer = 0;
					foreach (var item in model.Parameters)
					{
						ParameterValue value = default(ParameterValue);
						foreach (var tempPara in poutData.Parameters)
						{
							if (item.Number == tempPara.Number)
							{
								//判断值是否有变化
								value = Judge(item, tempPara, value);
								// Judge returns the default value when nothing changed, so
								// unchanged parameters are left out of the dictionary.
								if (value.Name == null && value.DisplayName == null && value.Value == null)
									break;
								dict.Add(item.Number, value);
								break;
							}
						}
						// The highest number is tracked over all parameters, changed or not, so
						// the appended keys never collide with a model parameter.
						if (item.Number > maxNumer)
						{
							maxNumer = item.Number;
						}
					}
					// For example, with parameter numbers 1, 2 and 5, the scales and path go to
					// keys 6, 7 and 8; with no parameters, to 1, 2 and 3.
					int insert = maxNumer + 1;
					dict.Add(insert, new ParameterValue("ScaleModel", "绘图比例", model.ScaleModel.Value.ToString()));
					dict.Add(insert + 1, new ParameterValue("ScalePaper", "出图比例", model.ScalePaper.Value.ToString()));
					dict.Add(insert + 2, new ParameterValue("Path", "路径", DataServer.Status.FileSystemInfo.FullName));

					bool callApi = true;
					// Without a controller the dictionary is written to CYNEVIKParameters.txt in
					// the temp folder for Inserter.exe, which is started below.
					if (controller == null)
					{
						callApi = false;
						var fileTempName = Path.Combine(Path.GetTempPath(), "CYNEVIKParameters.txt");
						ParametersHelper.Save(dict, fileTempName);
					}
					// An empty App.tempCopyPath means a new insertion; otherwise it is parsed as a
					// long, which throws if it is not numeric, and the existing drawing is
					// updated.
					if (App.tempCopyPath == "")
					{
						if (callApi)
							controller.InsertDrawing(fileName, dict);
						else
							Insert(true);
					}
					else //复制
					{
						if (callApi)
							controller.UpdateDrawing(fileName, long.Parse(App.tempCopyPath), dict);
						else
							Insert(false);
					}
					// When the designer was started from another program, it closes once the
					// drawing is handed over.
					if (DataServer.Status.IsAcadInvoke || DataServer.Status.IsAcadCallback
						|| DataServer.Status.IsComponent || DataServer.Status.IsTankInvoke
						|| DataServer.Status.IsSaveFileInvoke)
						Close();
				}
				else
				{
					var controller = CYNEVIK.Libacad.AutoCADController.GetDefaultAutoCADController();
					var fileName = Path.Combine(Path.GetTempPath(), "InsertCYNEVIK.dwg");
					var verNmuString = GetVerName((controller == null ? ACADVersion.v2004 : controller.Version).ToString());
					DataServer.Status.VdDoc.Document.SaveAs(fileName, null, verNmuString);
					var model = DataServer.Status.Model;
					Dictionary<int, ParameterValue> dict = new Dictionary<int, ParameterValue>();
					dict.Add(9999, new ParameterValue("version", "版本", "0"));
					int maxNumer = 0;
					foreach (var item in model.Parameters)
					{
						ParameterValue value = default(ParameterValue);
						foreach (var tempPara in poutData.Parameters)
						{
							if (item.Number == tempPara.Number)
							{
								//判断值是否有变化
								value = Judge(item, tempPara, value);
								if (value.Name == null && value.DisplayName == null && value.Value == null)
									break;
								dict.Add(item.Number, value);
								break;
							}
						}
						if (item.Number > maxNumer)
						{
							maxNumer = item.Number;
						}
					}
					int insert = maxNumer + 1;
					dict.Add(insert, new ParameterValue("ScaleModel", "绘图比例", model.ScaleModel.Value.ToString()));
					dict.Add(insert + 1, new ParameterValue("ScalePaper", "出图比例", model.ScalePaper.Value.ToString()));
					dict.Add(insert + 2, new ParameterValue("Path", "路径", DataServer.Status.FileSystemInfo.FullName));

					bool callApi = true;
					if (controller == null)
					{
						callApi = false;
						var fileTempName = Path.Combine(Path.GetTempPath(), "CYNEVIKParameters.txt");
						ParametersHelper.Save(dict, fileTempName);
					}
					if (App.tempCopyPath == "")
					{
						if (callApi)
							controller.InsertDrawing(fileName, dict);
						else
							Insert(true);
					}
					else //复制
					{
						if (callApi)
							controller.UpdateDrawing(fileName, long.Parse(App.tempCopyPath), dict);
						else
							Insert(false);
					}
					if (DataServer.Status.IsAcadInvoke || DataServer.Status.IsAcadCallback
						|| DataServer.Status.IsComponent || DataServer.Status.IsTankInvoke
						|| DataServer.Status.IsSaveFileInvoke)
						Close();
				}
			}
			else
			{
				var controller = CYNEVIK.Libacad.AutoCADController.GetDefaultAutoCADController();
				var fileName = Path.Combine(Path.GetTempPath(), "InsertCYNEVIK.dwg");
				var verNmuString = GetVerName((controller == null ? ACADVersion.v2004 : controller.Version).ToString());
				DataServer.Status.VdDoc.Document.SaveAs(fileName, null, verNmuString);
				var model = DataServer.Status.Model;
				Dictionary<int, ParameterValue> dict = new Dictionary<int, ParameterValue>();
				dict.Add(9999, new ParameterValue("version", "版本", "0"));
				int maxNumer = 0;
				foreach (var item in model.Parameters)
				{
					ParameterValue value = default(ParameterValue);
					foreach (var tempPara in poutData.Parameters)
					{
						if (item.Number == tempPara.Number)
						{
							//判断值是否有变化
							value = Judge(item, tempPara, value);
							if (value.Name == null && value.DisplayName == null && value.Value == null)
								break;
							dict.Add(item.Number, value);
							break;
						}
					}
					if (item.Number > maxNumer)
					{
						maxNumer = item.Number;
					}
				}
				int insert = maxNumer + 1;
				dict.Add(insert, new ParameterValue("ScaleModel", "绘图比例", model.ScaleModel.Value.ToString()));
				dict.Add(insert + 1, new ParameterValue("ScalePaper", "出图比例", model.ScalePaper.Value.ToString()));
				dict.Add(insert + 2, new ParameterValue("Path", "路径", DataServer.Status.FileSystemInfo.FullName));

				bool callApi = true;
				if (controller == null)
				{
					callApi = false;
					var fileTempName = Path.Combine(Path.GetTempPath(), "CYNEVIKParameters.txt");
					ParametersHelper.Save(dict, fileTempName);
				}
				if (App.tempCopyPath == "")
				{
					if (callApi)
						controller.InsertDrawing(fileName, dict);
					else
						Insert(true);
				}
				else //复制
				{
					if (callApi)
						controller.UpdateDrawing(fileName, long.Parse(App.tempCopyPath), dict);
					else
						Insert(false);
				}
				if (DataServer.Status.IsAcadInvoke || DataServer.Status.IsAcadCallback
					|| DataServer.Status.IsComponent || DataServer.Status.IsTankInvoke
					|| DataServer.Status.IsSaveFileInvoke)
					Close();
			}
		}

		/// <summary>
		/// Drops the first character and reads the rest as a year, for example "v2004" becomes 2004
		/// and maps to "DXF2004", and 2012 maps to "DXF2010"; throws if the rest is not an integer.
		/// </summary>
		private string GetVerName(string strVersion)
		{
			var verName = string.Empty;
			strVersion = strVersion.Substring(1, strVersion.Length - 1);
			var iRelease = Convert.ToInt32(strVersion);
			if (iRelease < 2000)
				verName = "DXF12";
			else if (iRelease >= 2000 && iRelease < 2004)
				verName = "DXF2000";
			else if (iRelease >= 2004 && iRelease < 2010)
				verName = "DXF2004";
			else if (iRelease >= 2010 && iRelease < 2013)
				verName = "DXF2010";
			else if (iRelease >= 2013)
				verName = "DXF2013";
			return verName;
		}

		#region 判断是否有参数变化
		/// <summary>
		/// Returns the incoming value unchanged when nothing differs, else a new value carrying the
		/// model's data; in the branches that compare lists, both parameters must hold enough
		/// entries.
		/// </summary>
		private static ParameterValue Judge(Parameter para, Parameter tempPara, ParameterValue dict)
		{
			switch (para.Type)
			{
				case "数值":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "字符":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				// Radio and checkbox parameters are never compared: they are always encoded in
				// full by ArrParameterTemp, so they always count as changed.
				case "单选":
					var arrParaRadio = string.Empty;
					dict = new ParameterValue(ArrParameterTemp(para, arrParaRadio), "", "");
					break;
				case "复选":
					var arrParaCheckBox = string.Empty;
					dict = new ParameterValue(ArrParameterTemp(para, arrParaCheckBox), "", "");
					break;
				case "钢截面库":
				    // Needs at least one entry in SubValues on both parameters.
				    if (para.Value != tempPara.Value || para.SubValues[0] != tempPara.SubValues[0])
				        dict = new ParameterValue(para.Value, para.SubValues[0], "");
				    break;
				case "间距配筋":
				    // Needs at least three subparameters on both sides; the three values form the
				    // new entry.
				    if (para.Subparameters[0].Value != tempPara.Subparameters[0].Value
				        || para.Subparameters[1].Value != tempPara.Subparameters[1].Value
				        || para.Subparameters[2].Value != tempPara.Subparameters[2].Value)
				        dict = new ParameterValue(para.Subparameters[0].Value, para.Subparameters[1].Value, para.Subparameters[2].Value);
				    break;
				case "根数配筋":
				    if (para.Subparameters[0].Value != tempPara.Subparameters[0].Value
				        || para.Subparameters[1].Value != tempPara.Subparameters[1].Value
				        || para.Subparameters[2].Value != tempPara.Subparameters[2].Value)
				        dict = new ParameterValue(para.Subparameters[0].Value, para.Subparameters[1].Value, para.Subparameters[2].Value);
				    break;
				case "钢筋等级":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
                case "钢材等级":
                    if (para.Value != tempPara.Value)
                        dict = new ParameterValue(para.Value, "", "");
                    break;
                case "钢筋直径"://直径计算不一样，全都赋值
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "螺栓直径":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "锚栓直径":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "焊缝补充符号":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "焊缝符号":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "围焊符号":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				case "剖视方向":
				    if (para.Value != tempPara.Value)
				        dict = new ParameterValue(para.Value, "", "");
				    break;
				// Types not listed above get the same single-value comparison.
				default:
					if (para.Value != tempPara.Value)
						dict = new ParameterValue(para.Value, "", "");
					break;
			}
			return dict;
		}
		#endregion

		#region
		/// <summary>
		/// Builds a '$'-separated string after the given prefix: for example, with prefix "",
		/// IsAdvanced false, Value "A", Content "x" and one checked subparameter named "n" with
		/// value "v", content "c" and no Paras, the result is "F$A$x$1$1$T$n$v$c$0".
		/// </summary>
		public static String ArrParameterTemp(Parameter Item, String newArr)
		{
			if (Item.IsAdvanced) newArr += "T"; else newArr += "F";
			newArr = newArr + "$" + Item.Value;
			newArr = newArr + "$" + Item.Content;
			if (Item.Subparameters != null)
			{
				// A 1 followed by a count marks a present list; a lone 0 marks a null one, on both
				// levels.
				newArr = newArr + "$" + "1";
				newArr = newArr + "$" + (Item.Subparameters).Count;
				for (int intL = 0; intL < (Item.Subparameters).Count; intL++)
				{

					if ((Item.Subparameters)[intL].IsChecked) newArr += "$T"; else newArr += "$F";
					newArr = newArr + "$" + (Item.Subparameters)[intL].Name;
					newArr = newArr + "$" + (Item.Subparameters)[intL].Value;
					newArr = newArr + "$" + (Item.Subparameters)[intL].Content;
					if ((Item.Subparameters)[intL].Paras != null)
					{
						newArr = newArr + "$" + "1";

						newArr = newArr + "$" + ((Item.Subparameters)[intL].Paras).Count;
						for (int intA = 0; intA < ((Item.Subparameters)[intL].Paras).Count; intA++)
						{
							var aa1 = ((Item.Subparameters)[intL].Paras)[intA];
							newArr = newArr + "$" + aa1;
						}
					}
					else
					{
						newArr = newArr + "$" + "0";
					}
				}
			}
			else
				newArr = newArr + "$" + "0";
			return newArr;
		}
		#endregion

		/// <summary>
		/// Starts Inserter.exe from the program folder elevated and hidden, with "insert" or the
		/// value of App.tempCopyPath, and does not wait for it to finish.
		/// </summary>
		static void Insert(bool isInsert)
		{
			var current = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			var insertertool = Path.Combine(current, "Inserter.exe");
			var process = new ProcessStartInfo(insertertool)
			{
				Arguments = isInsert ? "insert" : App.tempCopyPath,
				UseShellExecute = true,
				Verb = "runas",
				WindowStyle = ProcessWindowStyle.Hidden
			};
			Process.Start(process);
		}

		private void buttonSection_Click(object sender, RoutedEventArgs e)
		{
			SectionSteelLibWrapper.SectionSteelLib.ShowDialog();
		}

		private void button初始设置_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var dir = Directory.GetCurrentDirectory();
			// Setup runs with the user folder as working directory, so relative files it uses
			// resolve there; the old directory is restored at the end.
			Directory.SetCurrentDirectory(_userDir);
			CynevikConfig.CynevikLayerConfig.CynevikSetup();
			LayerDictRead.LayerDictReadNew();
			StatusExtensions.RefreshConfig();
			var complex = DataServer.Status.Model;
			// The renderer's document is reset before redrawing, and only if a model is loaded.
			RenderObject.Doc = DataServer.Status.VdDoc;
			if (complex != null) DataServer.Status.Draw();
			Directory.SetCurrentDirectory(dir);
		}

		private void button帮助_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var fileName = "Designer.pdf";
			// A relative name, resolved against the current working directory.
			Process.Start(fileName);
		}
		private void buttonOpen_Click(object sender, RoutedEventArgs e)
		{
			// A cancelled dialog gives null, which leaves the current file untouched.
			var file = SQLOpenFileDialog("qydb", "图形文件");
			if (string.IsNullOrEmpty(file)) return;
			DataServer.Status.FileSystemInfo = new FileInfo(file);
		}
		private void buttonSave_Click(object sender, RoutedEventArgs e)
		{
			FinishEdit();
			// SQLSaveAs reads the model and the current file path, so both must be set before it
			// is called.
			if (DataServer.Status.Model == null) return;
			var file = SQLSaveAs();
			if (string.IsNullOrEmpty(file)) return;
			DataServer.Status.Model.SQLIteSaveData(file);
		}
		/// <summary>
		/// Returns the chosen path, or null when the dialog is cancelled.
		/// </summary>
		public static String SQLOpenFileDialog(string ext, string comment)
		{
			var dlg = new OpenFileDialog();
			string fileName = null;
			dlg.Filter = CommonT.FileIOExtensions.SQLFileFilter(ext, comment);
			if (dlg.ShowDialog() == true)
				fileName = dlg.FileName;
			return fileName;
		}
		public static String SQLSaveAs()
		{
			var status = DataServer.Status;
			var fileName = status.Model.GetPathSaveFileDialog(status.FileSystemInfo.FullName, "qydb", "图形文件");
			// Turns a blank result into null, so callers only need to check for null or empty.
			if (string.IsNullOrWhiteSpace(fileName)) return null;
			return fileName;
		}
		void FinishEdit()
		{
			// Moving focus here makes the control being edited lose focus and commit its binding.
			buttonFocus.Focus();
		}
	}
}
