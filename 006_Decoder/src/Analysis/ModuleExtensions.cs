/*
 * Extends PyModule with the pre-script every new module runs and with checked wrappers for running
 * code and reading values. The pre-script is the non-blank config strings from
 * ComplexPrimitiveExtensions in a fixed order, followed by API.py, which is loaded once from the
 * assembly's folder. Each wrapper turns a failed run or a null result into an ApplicationException
 * naming the script or variable, and TryDecoder turns that into false.
 */
using PythonWrapper;
using System;
using System.IO;
using System.Reflection;

namespace Analysis
{
    internal static class ModuleExtensions
    {
        private static readonly string _preScript;

        /// <summary>
        /// Runs once, on first use of this class. A missing API.py makes that first use fail with
        /// TypeInitializationException, and every later use fails the same way.
        /// </summary>
        static ModuleExtensions()
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "API.py");
            _preScript = File.ReadAllText(path);
        }

        internal static void ExecutePreScript(this PyModule module)
        {
            string expr = ComplexPrimitiveExtensions.ConfigLinlen;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigHoolen;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigHoorda;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigBardia;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigLaytck;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigRibwth;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigStiwth;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigPtewth;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigStage;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigSymbol;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }

            expr = ComplexPrimitiveExtensions.ConfigDimsty;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }


            // API.py runs after the config strings, so it sees whatever names they defined.
            module.Execute(_preScript);
        }

        internal static void Execute(this PyModule module, string expression)
        {
            if (!module.Run(expression))
            {
                // The message holds the whole script text, which for DecoderSub is the full
                // generated script of one level.
                throw new ApplicationException("Run:\r\n" + expression);
            }
        }

        internal static T DecodeImmediatelyValue<T>(this PyModule module, string expression)
        {
            object value = module.Evaluate(expression);
            if (value == null)
            {
                throw new ApplicationException("Evaluate:\r\n" + expression);
            }

            // The cast unboxes, so a value type must match T exactly: a boxed int read as double
            // throws InvalidCastException rather than converting.
            return (T)value;
        }

        internal static T GetVariable<T>(this PyModule module, string name)
        {
            var value = module.GetAttribute(name);
            if (value == null)
            {
                throw new ApplicationException("GetVariable: " + name);
            }

            // Same unboxing rule as above: the attribute's runtime type must match T.
            return (T)value;
        }

        internal static string GetVariableToString(this PyModule module, string name)
        {
            var value = module.GetAttributeString(name);
            if (value == null)
            {
                throw new ApplicationException("GetAttributeString: " + name);
            }

            return value;
        }
    }
}
