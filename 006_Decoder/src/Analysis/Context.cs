/*
 * Holds the shared Python interpreter state: the static constructor opens it once, Reset clears it
 * between decodes, and CreateModule hands out modules named M0, M1 and so on, each already loaded
 * with the pre-script.
 */
using PythonWrapper;

namespace Analysis
{
    internal static class Context
    {
        private static int _moduleCount;
        private static bool _isRequireReset;

        static Context()
        {
            _moduleCount = 0;
            Python.Open();
        }

        /// <summary>
        /// Only a thumbnail following a thumbnail skips Python.Reset; every other call resets. The
        /// counter restarts at M0 either way.
        /// </summary>
        public static void Reset(bool isThumbnail)
        {
            _moduleCount = 0;

            var currentRequireReset = !isThumbnail;
            if (_isRequireReset != currentRequireReset)
            {
                Python.Reset();
                _isRequireReset = currentRequireReset;
            }
            else
            {
                if (_isRequireReset)
                {
                    Python.Reset();
                }
            }
        }

        internal static PyModule CreateModule()
        {
            var module = new PyModule(string.Format("M{0}", _moduleCount++));
            module.ExecutePreScript();
            return module;
        }
    }
}
