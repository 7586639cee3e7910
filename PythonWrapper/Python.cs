/*
 * Starts the embedded interpreter once and records which modules were loaded at startup. Reset can
 * later drop every module imported afterwards, so the next import loads it fresh. Open must run
 * before Reset and before any PyModule is created.
 */
using System;
using System.Collections.Generic;
using Python.Runtime;

namespace PythonWrapper
{
    /// <summary>
    /// 嵌入的 Python 解释器
    /// </summary>
    public static class Python
    {
        private static HashSet<string> _baseModules;

        /// <summary>
        /// 启动解释器 (一次)
        /// </summary>
        public static void Open()
        {
            if (PythonEngine.IsInitialized)
            {
                return;
            }

            // The PYTHONNET_PYDLL environment variable overrides the default library name.
            Runtime.PythonDLL = Environment.GetEnvironmentVariable("PYTHONNET_PYDLL") ?? "libpython3.11.so.1";
            PythonEngine.Initialize();
            using (var modules = Modules())
            {
                // This snapshot is what Reset compares against, so it must be taken right after
                // Initialize and before any user imports.
                _baseModules = new HashSet<string>(modules.Keys().As<string[]>());
            }
            // Releases the GIL held by the initializing thread, so later Py.GIL calls from any
            // thread can acquire it.
            PythonEngine.BeginAllowThreads();
        }

        /// <summary>
        /// 清除解释器状态: 去掉 Open 之后导入的模块
        /// </summary>
        public static void Reset()
        {
            using (Py.GIL())
            using (var modules = Modules())
            {
                // Keys are copied into an array first, so deleting entries does not change the
                // sequence being iterated.
                foreach (var name in modules.Keys().As<string[]>())
                {
                    if (!_baseModules.Contains(name))
                    {
                        modules.DelItem(name);
                    }
                }
            }
        }

        private static PyDict Modules()
        {
            using (var sys = Py.Import("sys"))
            {
                // The sys handle is released, but the returned dictionary still refers to
                // sys.modules itself, so deletions affect the interpreter.
                return new PyDict(sys.GetAttr("modules"));
            }
        }
    }
}
