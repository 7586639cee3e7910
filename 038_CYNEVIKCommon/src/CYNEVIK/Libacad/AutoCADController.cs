/*
 * Drives a running AutoCAD instance through COM late binding. A controller attaches to the running
 * instance of one version, and each operation is written to disk by an OperationsCacher or
 * ParametersWriter before a named command is sent to the active document. Outside batch mode, each
 * Draw, Add or Remove call builds its own cacher, records one operation, saves it and sends the
 * single-operation command. Between StartDrawing and EndDrawing, calls instead collect in one
 * shared static cacher, which EndDrawing saves and sends as a single batch command. Drawing
 * insertion and update go through a parameters file and the INSERT command instead.
 */
using CYNEVIK.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CYNEVIK.Libacad
{
    public class AutoCADController
    {
        /// <summary>
        /// Static, so one pending batch is shared by every controller instance in the process. It
        /// is non-null only between StartDrawing and EndDrawing, and each Draw, Add and Remove
        /// method falls back to a fresh cacher when it is null.
        /// </summary>
        private static OperationsCacher _operationsCacher;

        /// <summary>
        /// Set once by the factory and passed to ParametersWriter whenever drawing parameters are
        /// saved.
        /// </summary>
        private readonly CYNEVIK.Common.ACADVersion _acadVersion;
        private readonly string _progId;
        /// <summary>
        /// Runtime type of the COM application object, used with InvokeMember to reach members such
        /// as ActiveDocument and HWND by name.
        /// </summary>
        private readonly Type _appComType;
        private readonly object _appComObject;

        /// <summary>
        /// Per-instance flag. StartDrawing and EndDrawing check it to enforce strict pairing, and
        /// each operation checks it to decide whether to send its command now or leave it in the
        /// batch.
        /// </summary>
        private bool _inBatchMode;

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);//隐藏或显示窗口
        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);//显示窗体置顶

        //获取已经运行的指定版本acad的控制器
        public static AutoCADController GetAutoCADController(ACADVersion acadVersion)
        {
            // Any failure yields null rather than an exception, so callers must check for null. A
            // version missing from Constants.DictProgId throws KeyNotFoundException, and
            // Marshal.GetActiveObject throws when no object with that ProgID is registered as
            // running.
            try
            {
                string progId = Constants.DictProgId[acadVersion];
                object appComObject = Marshal.GetActiveObject(progId);
                Type appComType = appComObject.GetType();
                return new AutoCADController(acadVersion, progId, appComType, appComObject);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Tries each version whose enum value runs from 0 through ACADVersion.v2004, in ascending
        /// order. It returns the controller for the first one found running, or null when none is;
        /// enum members with larger values are never tried.
        /// </summary>
        public static AutoCADController GetDefaultAutoCADController()
        {
            for (int a = 0; a <= (int)ACADVersion.v2004; a++)
            {
                AutoCADController controller = GetAutoCADController((ACADVersion)a);
                if (controller != null)
                    return controller;
            }
            return null;
        }

        /// <summary>
        /// Private, so instances exist only through GetAutoCADController, which has already
        /// resolved the ProgID and attached to the running COM object.
        /// </summary>
        private AutoCADController(CYNEVIK.Common.ACADVersion acadVersion, string progId, Type appComType, object appComObject)
        {
            this._acadVersion = acadVersion;
            this._progId = progId;
            this._appComType = appComType;
            this._appComObject = appComObject;
        }

        public ACADVersion Version
        {
            get
            {
                return _acadVersion;
            }
        }

        /// <summary>
        /// Saves the path and parameters with block reference handle 0, copies the file to the temp
        /// folder under a new name, brings the AutoCAD window forward and sends an INSERT of the
        /// copy. If saving fails or no window handle is available, it returns without doing
        /// anything and without an exception.
        /// </summary>
        public void InsertDrawing(string drawingFullPath, Dictionary<int, ParameterValue> parameters)
        {
            // Throws ArgumentException when the path does not name an existing file, so the later
            // File.Copy starts from an existing source.
            Checker.Check<ArgumentException>(File.Exists(drawingFullPath), "drawingFulePath");
            Checker.Check<ArgumentNullException>(parameters != null, "parameters");

            bool succeeded = WriteDrawingPathAndParamsToTempFile(drawingFullPath, parameters, 0);
            if (succeeded)
            {
                IntPtr acadHandle = GetCurrentAcadHandle();
                if (acadHandle != IntPtr.Zero)
                {
                    // DateTime.Now.ToFileTime() counts 100-nanosecond intervals since 1601 UTC, so
                    // the copy is named with a long digit string plus ".dwg". File.Copy does not
                    // overwrite, so a name that is already taken makes it throw IOException.
                    string tempCopyFileName = DateTime.Now.ToFileTime().ToString() + ".dwg";
                    string tempCopyFilePath = Path.Combine(Path.GetTempPath(), tempCopyFileName);
                    File.Copy(drawingFullPath, tempCopyFilePath);
                    SetForegroundWindow(acadHandle);
                    ShowWindowAsync(acadHandle, 3);
                    // The path is wrapped in double quotes so that spaces in the temp folder path
                    // stay part of one command argument.
                    string command = "-INSERT \"" + tempCopyFilePath + "\"";
                    CallAutoCADCommand(command);
                    // Both files are deleted once the command call returns, whether or not the
                    // command was accepted. The caller's drawing is removed along with the copy.
                    File.Delete(drawingFullPath);
                    File.Delete(tempCopyFilePath);
                }
            }
        }

        /// <summary>
        /// Sends an INSERT of the given drawing itself, not a copy. It then saves the path, the
        /// parameters and the given block reference handle, and sends CYNEVIKUpdateDrawingCommand
        /// only if that save succeeds.
        /// </summary>
        public void UpdateDrawing(string drawingFullPath, long blockReferenceHandle, Dictionary<int, ParameterValue> parameters)
        {
            Checker.Check<ArgumentException>(File.Exists(drawingFullPath), "drawingFulePath");
            Checker.Check<ArgumentNullException>(parameters != null, "parameters");
            string command = "-INSERT \"" + drawingFullPath + "\"";
            CallAutoCADCommand(command);

            bool succeeded = WriteDrawingPathAndParamsToTempFile(drawingFullPath, parameters, blockReferenceHandle);
            if (succeeded)
            {
                CallAutoCADCommand("CYNEVIKUpdateDrawingCommand");
            }
        }

        /// <summary>
        /// Returns false instead of throwing when building or saving the ParametersWriter fails,
        /// which lets InsertDrawing and UpdateDrawing skip their follow-up commands. InsertDrawing
        /// passes a handle of 0 because it has no existing block reference.
        /// </summary>
        private bool WriteDrawingPathAndParamsToTempFile(string drawingFullPath, Dictionary<int, ParameterValue> parameters, long blockReferenceHandle)
        {
            try
            {
                ParametersWriter writer = new ParametersWriter(this._acadVersion)
                {
                    DrawingPath = drawingFullPath,
                    BlockReferenceHandle = blockReferenceHandle,
                    Parameters = parameters
                };
                writer.Save();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends text to the active document's SendCommand through late-bound reflection. Any
        /// failure, such as the ActiveDocument lookup throwing when no document is open, returns
        /// false; the callers in this class ignore that result.
        /// </summary>
        private bool CallAutoCADCommand(string commandName)
        {
            object objDoc;
            Type docType;
            object[] args;
            try
            {
                objDoc = this._appComType.InvokeMember("ActiveDocument", BindingFlags.GetProperty, null, this._appComObject, null);
                // Equivalent to objDoc.GetType(). The document's runtime COM type is needed to
                // look up SendCommand by name.
                docType = Type.GetTypeFromHandle(Type.GetTypeHandle(objDoc));
                // Every command, including the custom CYNEVIK ones, is followed by the same fixed
                // sequence of newline-separated responses. Each newline acts as Enter at the
                // command line, so changing this string changes which answers the command's
                // prompts receive.
                args = new object[] { commandName + "\nX\n1\nY\n1\nZ\n1\nR\n0\n" };
                docType.InvokeMember("SendCommand", BindingFlags.InvokeMethod, null, objDoc, args);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the application's HWND property and converts it to a window handle. It returns
        /// IntPtr.Zero on any failure, so callers test for zero instead of catching.
        /// </summary>
        public IntPtr GetCurrentAcadHandle()
        {
            try
            {
                object result = this._appComType.InvokeMember("HWND", BindingFlags.GetProperty, null, this._appComObject, null);
                // Convert.ToInt64 accepts whatever numeric type the COM property returns. In a
                // 32-bit process, a value above int.MaxValue makes the IntPtr conversion throw
                // OverflowException, which also ends in IntPtr.Zero.
                return (IntPtr)Convert.ToInt64(result);
            }
            catch
            {
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Opens a batch: later operations are only recorded, not sent. Calling it again before
        /// EndDrawing throws, so batches cannot nest.
        /// </summary>
        public void StartDrawing()
        {
            if (!_inBatchMode)
            {
                _inBatchMode = true;
                _operationsCacher = new OperationsCacher();
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Closes the batch in a fixed order: the flag is cleared, the shared cacher is saved and
        /// released, and only then is CYNEVIKBatchOperationCommand sent, so it goes out after the
        /// file is written. Calling it without a matching StartDrawing throws.
        /// </summary>
        public void EndDrawing()
        {
            if (_inBatchMode)
            {
                _inBatchMode = false;
                _operationsCacher.Save();
                _operationsCacher = null;
                CallAutoCADCommand("CYNEVIKBatchOperationCommand");
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Used outside a batch: saves a cacher holding one operation and sends the
        /// single-operation command.
        /// </summary>
        private void CallSingleOpenrationCommand(OperationsCacher cacher)
        {
            cacher.Save();
            CallAutoCADCommand("CYNEVIKSingleOperationCommand");
        }

        /// <summary>
        /// Records a line on the given layer, defaulting to "0". Outside a batch, a cacher holding
        /// only this line is saved and sent at once; inside a batch, the line just joins the shared
        /// cacher. Each Draw, Add and Remove method below follows the same pattern.
        /// </summary>
        public void DrawLine(Point2d startPoint, Point2d endPoint, string layerName = "0")
        {
            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawLine(startPoint, endPoint, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Rejects a null list or one with fewer than two vertices. For example, two points give a
        /// single segment, while one point throws ArgumentException; the elevation is passed
        /// through unchecked.
        /// </summary>
        public void DrawPolyline(List<Point2d> vertices, double elevation, string layerName = "0")
        {
            if (vertices == null)
            {
                throw new ArgumentException("vertices should not be null.");
            }

            if (vertices.Count < 2)
            {
                throw new ArgumentException("vertices should contain at least two items.");
            }

            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawPolyline(vertices, elevation, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Requires at least three vertices whose first and last are equal under Point2d's !=
        /// operator, so a triangle ABC must be passed as A, B, C, A. predefinePattern is passed on
        /// without checks.
        /// </summary>
        public void DrawHatch(List<Point2d> vertices, string predefinePattern, string layerName = "0")
        {
            if (vertices == null)
            {
                throw new ArgumentException("vertices should not be null.");
            }

            if (vertices.Count < 3)
            {
                throw new ArgumentException("vertices should contain at least three items.");
            }

            if (vertices[0] != vertices[vertices.Count - 1])
            {
                throw new ArgumentException("vertices should describe a closed area.");
            }

            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawHatch(vertices, predefinePattern, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Only a negative radius throws, so a radius of 0 is accepted and recorded.
        /// </summary>
        public void DrawCircle(Point2d centerPoint, double radius, string layerName = "0")
        {
            if (radius < 0)
            {
                throw new ArgumentException("radius should be a positive value");
            }

            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawCircle(centerPoint, radius, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// As in DrawCircle, a zero radius passes, and the start and end angles are passed through
        /// without range checks.
        /// </summary>
        public void DrawArc(Point2d centerPoint, double radius, double startAngle, double endAngle, string layerName = "0")
        {
            if (radius < 0)
            {
                throw new ArgumentException("radius should be a positive value");
            }

            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawArc(centerPoint, radius, startAngle, endAngle, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// textStyleName may be empty, which is its default, but not null. The text, height and
        /// rotation are not checked.
        /// </summary>
        public void DrawText(Point2d positionPoint, string text, double height, double rotation, string layerName = "0", string textStyleName = "")
        {
            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            if (textStyleName == null)
            {
                throw new ArgumentException("textStyleName should not be null");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawText(positionPoint, text, height, rotation, layerName, textStyleName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        public void DrawDimension(Point2d xLine1Point, Point2d xLine2Point, Point2d dimPoint, string dimText = "", string layerName = "0", string dimensionStyleName = "Standard")
        {
            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            // Only the empty string is rejected here: a null string is not equal to "" and so
            // passes this check.
            if (dimensionStyleName == "")
            {
                throw new ArgumentException("dimensionStyleName should not be null");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawDimension(xLine1Point, xLine2Point, dimPoint, dimText, layerName, dimensionStyleName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Enforces 0 &lt;= innerRadius &lt;= outerRadius and outerRadius &gt; 0. For example,
        /// inner 0 with outer 5 passes, while inner 6 with outer 5 throws.
        /// </summary>
        public void DrawDonut(double innerRadius, double outerRadius, Point2d centerPoint, String layerName = "0")
        {
            if (innerRadius < 0)
            {
                throw new ArgumentException("innerRadius should be greater than or equal to 0.");
            }

            if (outerRadius <= 0)
            {
                throw new ArgumentException("outerRadius should be greater than 0.");
            }

            if (innerRadius > outerRadius)
            {
                throw new ArgumentException("innerRadius should be less than or equal to outerRadius.");
            }

            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.DrawDonut(innerRadius, outerRadius, centerPoint, layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// colorIndex and the on, frozen and locked flags reach the cacher without range checks.
        /// </summary>
        public void AddLayer(string layerName, bool on, bool freezen, bool locked, int colorIndex)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                throw new ArgumentException("layerName should not be null or empty");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.AddLayer(layerName, on, freezen, locked, colorIndex);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Unlike AddLayer, a null or empty name is ignored silently instead of throwing, and
        /// nothing is recorded or sent.
        /// </summary>
        public void RemoveLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return ;
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.RemoveLayer(layerName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Overload for Windows fonts: it rejects any name containing ".shx". Contains is ordinal
        /// and case-sensitive, so "simplex.shx" throws but "txt.SHX" passes this check.
        /// </summary>
        public void AddTextStyle(string styleName, string windowsFontName, bool bold, bool italic, bool upsideDown, bool backwards, double obliquingAngle, double widthFactor, double height)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentException("StyleName should not be null or empty");
            }

            if (string.IsNullOrEmpty(windowsFontName))
            {
                throw new ArgumentException("windowsFontName should not be null or empty");
            }

            if (windowsFontName.Contains(".shx"))
            {
                throw new ArgumentException("windowsFontName should not be Autocad Font");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.AddTextStyle(styleName, windowsFontName, bold, italic, upsideDown, backwards, obliquingAngle, widthFactor, height);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }
        /// <summary>
        /// Overload for shape fonts without a big font: the file name must contain ".shx". It
        /// forwards to the big-font overload with an empty big font name, which that overload
        /// accepts.
        /// </summary>
        public void AddTextStyle(string styleName, string fontFileName, bool upsideDown, bool backwards, bool vertical, double obliquingAngle, double widthFactor, double height)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentException("StyleName should not be null or empty");
            }

            if (string.IsNullOrEmpty(fontFileName))
            {
                throw new ArgumentException("fontFileName should not be null or empty");
            }

            if (!fontFileName.Contains(".shx"))
            {
                throw new ArgumentException("fontFileName should be Autocad Font");
            }

            AddTextStyle(styleName, fontFileName, string.Empty, upsideDown, backwards, vertical, obliquingAngle, widthFactor, height);
        }

        /// <summary>
        /// The big font name may be empty, meaning no big font, but not null. The font file checks
        /// are repeated here because this overload is also public.
        /// </summary>
        public void AddTextStyle(string styleName, string fontFileName, string bigFontFileName, bool upsideDown, bool backwards, bool vertical, double obliquingAngle, double widthFactor, double height)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentException("StyleName should not be null or empty");
            }

            if (string.IsNullOrEmpty(fontFileName))
            {
                throw new ArgumentException("fontFileName should not be null or empty");
            }

            if (bigFontFileName == null)
            {
                throw new ArgumentException("bigFontFileName should not be null");
            }

            if (!fontFileName.Contains(".shx"))
            {
                throw new ArgumentException("autocadFontFileName should be a shx file");
            }

            // For example, "" passes, "big.shx" passes and "big.ttf" throws.
            if (bigFontFileName != string.Empty && !bigFontFileName.Contains(".shx"))
            {
                throw new ArgumentException("bigFontFileName should be a shx file");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.AddTextStyle(styleName, fontFileName, bigFontFileName, upsideDown, backwards, vertical, obliquingAngle, widthFactor, height);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Returns silently on a null or empty name, the same as RemoveLayer.
        /// </summary>
        public void RemoveTextStyle(string textStyleName)
        {
            if (string.IsNullOrEmpty(textStyleName))
            {
                return;
            }

            var cacher = _operationsCacher ?? new OperationsCacher();
            cacher.RemoveTextStyle(textStyleName);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Null data throws ArgumentException rather than ArgumentNullException, and the data
        /// object reaches the cacher unchanged.
        /// </summary>
        public void AddDimStyle(string styleName, DimStyleCreationData data)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentException("StyleName should not be null or empty");
            }

            if (data == null)
            {
                throw new ArgumentException("data should not be null");
            }

            var cacher = _operationsCacher ?? new OperationsCacher();

            cacher.AddDimStyle(styleName, data);
            if (!_inBatchMode)
            {
                CallSingleOpenrationCommand(cacher);
            }
        }

        /// <summary>
        /// Lists each version whose ProgID has a running instance reporting a Version string that
        /// is not tied here to another ProgID. Each entry is tried on its own: any exception, such
        /// as no running instance, just leaves that version out.
        /// </summary>
        public static List<ACADVersion> GetAvailableAutoCADs()
        {
            List<ACADVersion> result = new List<ACADVersion>();
            foreach (KeyValuePair<ACADVersion, string> pair in Constants.DictProgId)
            {
                var v = pair.Key;
                var progId = pair.Value;
                try
                {
                    var appComType = Type.GetTypeFromProgID(progId);
                    var appComObject = Marshal.GetActiveObject(progId);
                    // The as cast yields null for a non-string value, and the Contains call below
                    // then throws NullReferenceException, which the catch absorbs so the version
                    // is skipped.
                    string safeVersion = appComObject.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, appComObject, null) as string;

                    // Skips the entry when the reported version string contains a fragment that is
                    // paired here with a different ProgID. For example, "21.0" reached through the
                    // v2016 ProgID is skipped, because "21.0" is paired with v2017. Strings that
                    // match none of the listed fragments are not skipped here.
                    if ((safeVersion.Contains("22") && progId != Constants.DictProgId[ACADVersion.v2018])
                        || (safeVersion.Contains("21.0") && progId != Constants.DictProgId[ACADVersion.v2017])
                        || (safeVersion.Contains("20.1") && progId != Constants.DictProgId[ACADVersion.v2016])
                        || (safeVersion.Contains("19.1") && progId != Constants.DictProgId[ACADVersion.v2014])
                        || (safeVersion.Contains("18.2") && progId != Constants.DictProgId[ACADVersion.v2012])
                        || (safeVersion.Contains("18.1") && progId != Constants.DictProgId[ACADVersion.v2011])
                        || (safeVersion.Contains("17.2") && progId != Constants.DictProgId[ACADVersion.v2009])
                        || (safeVersion.Contains("17.1") && progId != Constants.DictProgId[ACADVersion.v2008])
                        || ((safeVersion.Contains("16.2") && progId != Constants.DictProgId[ACADVersion.v2006])
                            || ((safeVersion.Contains("16.1") && progId != Constants.DictProgId[ACADVersion.v2005])))
                        )
                    {
                        continue;
                    }

                    // GetTypeFromProgID returns null rather than throwing for an unregistered
                    // ProgID, so this check keeps such entries out of the result.
                    if (appComType != null && appComObject != null)
                    {
                        result.Add(v);
                    }
                }
                catch
                {

                }
            }
            return result;
        }
    }
}
