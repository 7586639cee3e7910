/*
 * Decodes a ComplexPrimitive tree by building one Python script per nesting level, running it in a
 * fresh module and reading results back into the model. Decoder resets the interpreter. DecoderSub
 * then builds the script from config strings, view flags, scales, parameters, expressions and
 * points, executes it and walks the figures, recursing into nested complex primitives and array
 * contents with a compounded scale and a growing stack of placement frames. The static
 * NPyServer.Drawing fields Infos, sModel and sPaper carry the current frame stack and scales while
 * figures decode. DecoderThumbnail only runs the thumbnail script, with both scales set to 1.
 */
using GUIT;
using UIData;
using DAL;
using NPyServer;
using CommonT;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Analysis
{
    public static class ComplexPrimitiveExtensions
    {
        /// <summary>
        /// Runs Decoder in sketch view mode (sView 0) and turns any exception, such as a failed
        /// script run or a null evaluation, into false. The model may already be partly updated
        /// when false comes back, since ScalePaper is assigned before any script runs.
        /// </summary>
        public static bool TryDecoder(this ComplexPrimitive model, Expression<double> ScaleModel,Expression<double> ScalePaper)
        {
            try
            {
                model.Decoder(ScaleModel, ScalePaper,0);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns without touching the interpreter when the thumbnail script is blank. Otherwise
        /// Reset(true) skips the interpreter reset if the previous reset was also for a thumbnail.
        /// The script runs in one module after the config strings and API.py, and sees sc1 and sc2
        /// as 1.
        /// </summary>
        public static void DecoderThumbnail(this ComplexPrimitive model)
        {
            var expr = model.Thumbnail;
            if (string.IsNullOrWhiteSpace(expr))
            {
                return;
            }

            Context.Reset(true);

            using (var module = Context.CreateModule())
            {
                module.Execute("sc1 = 1");
                module.Execute("sc2 = 1");
                module.Execute(expr);
            }
        }

        /// <summary>
        /// Reset(false) always resets the interpreter and restarts module numbering, so nothing
        /// from an earlier decode survives. sPaper is set before the recursion, and the root starts
        /// with an empty frame stack.
        /// </summary>
        public static void Decoder(this ComplexPrimitive model, Expression<double> ScaleModel, Expression<double> ScalePaper,int sview)
        {
            Context.Reset(false);
            Drawing.sPaper = ScalePaper.Value;
            DecoderSub(model, ScaleModel, ScalePaper, new List<Info>(), isRoot: true,sView: sview);
        }

        /// <summary>
        /// Decodes one level of the tree. The script is assembled and executed before points and
        /// the base point are read back. This level's variables exist in its module before its
        /// figures are decoded, because figure properties are evaluated as expressions in that same
        /// module.
        /// </summary>
        private static void DecoderSub(this ComplexPrimitive model, Expression<double> ScaleModel, Expression<double> ScalePaper, List<Info> parentStack, 
                                       bool isRoot,int sView)
        {
            // The root frame has zero offset and is centred on its own base point with its own
            // rotation angle. A nested frame is offset by InsertingPoint minus BasePoint and uses
            // the insertion rotation. For example, a child with BasePoint (10, 5) inserted at (40,
            // 25) gets XDelta 30 and YDelta 20, centred at (40, 25).
            Info info = new Info
            {
                XDelta = isRoot ? 0 : model.InsertingPoint.X.Value - model.BasePoint.X.Value,
                YDelta = isRoot ? 0 : model.InsertingPoint.Y.Value - model.BasePoint.Y.Value,
                Ratation = isRoot ? model.rotationAngle.Value : model.InsertRotationAngle.Value,
                XCenter = isRoot ? model.BasePoint.X.Value : model.InsertingPoint.X.Value,
                YCenter = isRoot ? model.BasePoint.Y.Value : model.InsertingPoint.Y.Value,
            };

            // Copying the parent list means each level appends only to its own stack, so sibling
            // subtrees never see each other's frames and the parent's list stays as it was.
            List<Info> infoStack = new List<Info>(parentStack);
            infoStack.Add(info);

            NPyServer.Drawing.Infos = infoStack;
            // Scale compounds down the tree because ScaleModel2 is what the recursion passes on.
            // With ScaleModel 2 and ScaleInsert 0.5 this level uses 1, and a child with
            // ScaleInsert 3 then gets 1 × 3 = 3.
            NPyServer.Drawing.sModel = ScaleModel.Value * model.ScaleInsert.Value;
            var sc1 = ScaleModel.Value * model.ScaleInsert.Value;
            var ScaleModel2 = new Expression<double>
            {
               Value = sc1,
               ResultState = ExpressionResultState.Valid,
               Content = sc1.ToString(),
            };

            model.ScalePaper = ScalePaper;

            using (var module = Context.CreateModule())
            {
                StringBuilder builder = new StringBuilder();

                // These config strings were already run by ExecutePreScript when the module was
                // created; here they are appended again at the start of the generated script,
                // before anything the model adds.
                if (!string.IsNullOrWhiteSpace(_configLinlen))
                {
                    builder.AppendLine(_configLinlen);
                }

                if (!string.IsNullOrWhiteSpace(_configHoolen))
                {
                    builder.AppendLine(_configHoolen);
                }

                if (!string.IsNullOrWhiteSpace(_configHoorda))
                {
                    builder.AppendLine(_configHoorda);
                }

                if (!string.IsNullOrWhiteSpace(_configBardia))
                {
                    builder.AppendLine(_configBardia);
                }

                if (!string.IsNullOrWhiteSpace(_configLaytck))
                {
                    builder.AppendLine(_configLaytck);
                }

                if (!string.IsNullOrWhiteSpace(_configRibwth))
                {
                    builder.AppendLine(_configRibwth);
                }

                if (!string.IsNullOrWhiteSpace(_configStiwth))
                {
                    builder.AppendLine(_configStiwth);
                }

                if (!string.IsNullOrWhiteSpace(_configPtewth))
                {
                    builder.AppendLine(_configPtewth);
                }
                if (!string.IsNullOrWhiteSpace(_configStage))
                {
                    builder.AppendLine(_configStage);
                }

                if (!string.IsNullOrWhiteSpace(_configSymbol))
                {
                    builder.AppendLine(_configSymbol);
                }

                if (!string.IsNullOrWhiteSpace(_configDimsty))
                {
                    builder.AppendLine(_configDimsty);
                }

                // isView carries the view mode into the script. Mode 0 defines a sketchView
                // variable for each entry of the first view group, and mode 1 an actualView
                // variable for each entry of the second; any other mode defines neither. For
                // example, entry 3 in mode 0 gives sketchView3 set from "3".
                Tools.SetVariableInt(builder, "isView",sView);
                if (sView == 0)
                {
                    foreach (var item in model.ViewGroups[0])
                    {
                        Tools.SetVariable(builder, "sketchView" + item, item.ToString());
                    }
                }
                else if (sView == 1)
                {
                    foreach (var item in model.ViewGroups[1])
                    {
                        Tools.SetVariable(builder, "actualView" + item, item.ToString());
                    }
                }
                // sc1 is this level's compounded model scale and sc2 the shared paper scale; both
                // are defined before Script2 and everything after it.
                builder.SetVariableByValue("sc1", ScaleModel2);
                builder.SetVariableByValue("sc2", model.ScalePaper);
                builder.AppendLine(model.Script2);

                // These are four separate passes, so every parameter goes through Fill before any
                // goes through FirstFill, and so on through ThirdFill.
                model.Parameters.Select(item => item).ForAll(item => item.Fill());
                model.Parameters.Select(item => item).ForAll(item => item.FirstFill());
                model.Parameters.Select(item => item).ForAll(item => item.SecondFill());
                model.Parameters.Select(item => item).ForAll(item => item.ThirdFill());

                // Parameter variables are emitted after the fill passes, so they carry the filled
                // values, and ahead of PreScript.
                model.Parameters.ForAll(item => module.SetVariable(builder, item.Name, item));
                builder.AppendLine(model.PreScript);

                // Sorting by Number fixes definition order within each group, so a later
                // definition can use an earlier one. The model's scripts sit between the groups
                // and can use every group above them.
                model.DoubleExpressions.OrderBy(item => item.Number).ForAll(item => builder.SetVariableDouble(item.Name, item.Content));
                builder.AppendLine(model.Script6);

                model.StringExpressions.OrderBy(item => item.Number).ForAll(item => builder.SetVariableStringWithConvert(item.Name, item.Content));
                builder.AppendLine(model.Script8);

                model.Points.OrderBy(item => item.Number).ForAll(item => builder.SetVariablePoint(item.Name, item));
                builder.AppendLine(model.Script10);

                // Test expressions come last, after Script10. The whole text then runs as one
                // script, so any failure throws ApplicationException carrying the full script.
                model.DoubleTestExpressions.OrderBy(item => item.Number).ForAll(item => builder.SetVariableDouble(item.Name, item.Content));
                module.Execute(builder.ToString());

                // Reading back happens only after execution: each point is refreshed from the
                // variable of the same name, then the base point is evaluated in the module.
                model.Points.ForAll(item => module.GetVariablePoint(item.Name, item));
                module.DecodeImmediatelyValue(model.BasePoint);

                // Only the root reads its double, string and test expression results back into the
                // model in this code; nested levels are executed and drawn but not queried.
                if (isRoot)
                {
                    module.Query(model);
                }

                model.Figures.ForAll(item =>
                {
                    IPrimitive primitive = item.Primitive;

                    // Only root-level script and complex figures collect handles.
                    bool isBegin = isRoot && (primitive is ScriptPrimitive || primitive is ComplexPrimitive);

                    if (isBegin)
                    {
                        Drawing.OpenHandles();
                    }

                    // Restored before each figure because the recursive call for the previous
                    // figure left Drawing.Infos pointing at that child's longer stack.
                    NPyServer.Drawing.Infos = infoStack;
                    module.Decode(primitive);

                    // The nested model is either the figure itself or, for an array, the primitive
                    // it repeats. It is then decoded in its own module with the compounded scale
                    // and this level's frame stack.
                    ComplexPrimitive submodel = null;
                    if (primitive is ComplexPrimitive)
                    {
                        submodel = primitive as ComplexPrimitive;
                    }
                    else if (primitive is IRPArray)
                    {
                        submodel = (primitive as IRPArray).Primitive;
                    }

                    if (submodel != null)
                    {
                        DecoderSub(submodel, ScaleModel2, ScalePaper, infoStack, isRoot: false,sView:sView);
                    }

                    if (isBegin)
                    {
                        // Handles are taken after the recursive decode, not right after this
                        // figure's own decode, and the set is then closed before the next figure.
                        item.Handles = Drawing.Handles;
                        Drawing.CloseHandles();
                    }
                });
            }
        }

        /// <summary>
        /// Called only for the root after its script has run, reading each double, string and test
        /// expression back by its Name.
        /// </summary>
        private static void Query(this PythonWrapper.PyModule module, ComplexPrimitive model)
        {
            model.DoubleExpressions.ForAll(item => module.GetVariable(item.Name, item));
            model.StringExpressions.ForAll(item => module.GetVariable(item.Name, item));
            model.DoubleTestExpressions.ForAll(item => module.GetVariable(item.Name, item));
        }

        #region config
        /// <summary>
        /// These config strings are static, so values set here apply to every later decode and
        /// thumbnail in the process. Each non-blank one runs whenever a module is created and, in
        /// DecoderSub, is appended again to the generated script.
        /// </summary>
        private static string _configLinlen;
        public static string ConfigLinlen
        {
            get { return _configLinlen; }
            set { _configLinlen = value; }
        }

        private static string _configHoolen;
        public static string ConfigHoolen
        {
            get { return _configHoolen; }
            set { _configHoolen = value; }
        }

        private static string _configHoorda;
        public static string ConfigHoorda
        {
            get { return _configHoorda; }
            set { _configHoorda = value; }
        }

        private static string _configBardia;
        public static string ConfigBardia
        {
            get { return _configBardia; }
            set { _configBardia = value; }
        }

        private static string _configLaytck;
        public static string ConfigLaytck
        {
            get { return _configLaytck; }
            set { _configLaytck = value; }
        }

        private static string _configRibwth;
        public static string ConfigRibwth
        {
            get { return _configRibwth; }
            set { _configRibwth = value; }
        }

        private static string _configStiwth;
        public static string ConfigStiwth
        {
            get { return _configStiwth; }
            set { _configStiwth = value; }
        }

        private static string _configPtewth;
        public static string ConfigPtewth
        {
            get { return _configPtewth; }
            set { _configPtewth = value; }
        }

        private static string _configStage;
        public static string ConfigStage
        {
            get { return _configStage; }
            set { _configStage = value; }
        }

        private static string _configSymbol;
        public static string ConfigSymbol
        {
            get { return _configSymbol; }
            set { _configSymbol = value; }
        }

        private static string _configDimsty;
        public static string ConfigDimsty
        {
            get { return _configDimsty; }
            set { _configDimsty = value; }
        }
        #endregion
    }
}
