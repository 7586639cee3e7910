/*
 * Bridges Expression objects and the embedded Python module. The SetVariable methods append
 * assignment lines to a shared script builder, and GetVariable reads a result back once that
 * script has run. The DecodeImmediately methods evaluate an expression's Content on the module at
 * once. A value is written raw as a number, as an escaped single-quoted literal for text, or as
 * unevaluated Content so that Python computes it. The builder must be executed on the module
 * before GetVariable can see the names it assigned.
 */
using System.Text;
using PythonWrapper;
using UIData;

namespace Analysis
{
    static class ExpressionExtensions
    {
        #region SetVariable

        /// <summary>
        /// 设置变量值
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="name"></param>
        /// <param name="expression"></param>
        public static void SetVariableByValue<T>(this StringBuilder builder, string name, Expression<T> expression)
        {
            // Writes the already evaluated Value, not Content. Through Tools.SetVariable, an empty
            // ToString result becomes name=0.
            builder.SetVariable(name, expression.Value.ToString());
        }

        public static void SetVariableStringByValue(this StringBuilder builder, string name, Expression<string> expression)
        {
            // A null Value escapes to empty text, so the line is name='' rather than the numeric
            // fallback name=0.
            builder.SetVariable(name, string.Format("'{0}'", EscapePythonString(expression.Value)));
        }

        public static string EscapePythonString(string value)
        {
            if (value == null) return string.Empty;
            // Backslashes are doubled first. Otherwise the backslash added before a quote would
            // itself be doubled and end the literal early. Example: C:\a'b becomes C:\\a\'b, and a
            // newline character becomes the two characters \n.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="expression"></param>
        /// <param name="name"></param>
        public static void SetVariable<T>(this StringBuilder builder, string name, Expression<T> expression)
        {
            // Emits the raw Content, so the script evaluates the expression itself instead of
            // receiving a precomputed value.
            builder.SetVariablePoint(name, expression.Content);
        }
        #endregion

        #region // GetVariable
        /// <summary>
        /// 获取变量的值
        /// </summary>
        /// <param name="module"></param>
        /// <param name="name"></param>
        /// <param name="expression"></param>
        public static void GetVariable<T>(this PyModule module, string name, Expression<T> expression)
        {
            // Only meaningful after the builder's script has been executed on this module.
            expression.Value = module.GetVariable<T>(name);
        }
        #endregion

        #region 立即解码表达式

        public static void DecodeImmediatelyDoubleValue(this PyModule module, Expression<string> expression)
        {
            expression.Value = module.DecodeImmediatelyValue<double>(expression.Content).ToString();
        }

        public static MethodType DecodeImmediatelyDoubleValueMethodType(this StringBuilder builder, string expression)
        {
            // Any text outside the six recognised names, including null, falls back to
            // TotalAndFillAngle.
            MethodType methodType = MethodType.TotalAndFillAngle;

            if (expression == "TotalAndFillAngle" || expression == "项目总数和填充角度")
            {
                methodType = MethodType.TotalAndFillAngle;
            }
            else if (expression == "TotalAndItemAngle" || expression == "项目总数和项目间角度")
            {
                methodType = MethodType.TotalAndItemAngle;
            }
            else if (expression == "FillAngleAndItemAngle" || expression == "填充角度和项目间角度")
            {
                methodType = MethodType.FillAngleAndItemAngle;
            }

            return methodType;
        }

        /// <summary>
        /// 立即解码值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="module"></param>
        /// <param name="expression"></param>
        public static void DecodeImmediatelyValue<T>(this PyModule module, Expression<T> expression)
        {
            if (typeof(T) == typeof(string))
            {
                // Blank or whitespace-only Content is replaced by the Python empty-string literal
                // ''.
                expression.Value = module.DecodeImmediatelyValue<T>(!string.IsNullOrWhiteSpace(expression.Content) ? expression.Content : "''");
                return;
            }
            string content = expression.Content; 
            expression.Value = module.DecodeImmediatelyValue<T>(!string.IsNullOrWhiteSpace(content) ? content : "''");
        }
        #endregion
    }
}
