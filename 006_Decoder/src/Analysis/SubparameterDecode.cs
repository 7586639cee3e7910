/*
 * Evaluates a subparameter's Content as a double in the module and stores the result's text in
 * Value.
 */
using PythonWrapper;
using UIData;

namespace Analysis
{
    internal static class SubparameterExtensions
    {
        public static void DecodeImmediatelyValue(this PyModule module, Subparameter para)
        {
            para.Value = module.DecodeImmediatelyValue<double>(para.Content).ToString();
        }
    }
}
