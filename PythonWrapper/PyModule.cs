/*
 * Wraps one named Python scope, with its own globals, for running statements, evaluating
 * expressions and reading variables. Every call, including Dispose, takes the GIL itself, so
 * callers need not hold it; Python.Open must have run first. Python errors become false or null
 * instead of exceptions, and results pass through ToObject, so numbers arrive as double.
 */
using System;
using Python.Runtime;

namespace PythonWrapper
{
    /// <summary>
    /// 一个独立的 Python 模块 (全局变量空间)
    /// </summary>
    public class PyModule : IDisposable
    {
        private readonly global::Python.Runtime.PyModule _scope;

        public PyModule(string name)
        {
            using (Py.GIL())
            {
                // The scope outlives the using block, so it is disposed later under the GIL in
                // Dispose.
                _scope = Py.CreateScope(name);
            }
        }

        /// <summary>
        /// 执行语句, 出错返回 false
        /// </summary>
        public bool Run(string code)
        {
            using (Py.GIL())
            {
                try
                {
                    _scope.Exec(code);
                    return true;
                }
                catch (PythonException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 计算表达式, 出错返回 null
        /// </summary>
        public object Evaluate(string expression)
        {
            using (Py.GIL())
            {
                try
                {
                    // The Python result is converted to a .NET value before the handle is released
                    // at the end of the using block.
                    using (var value = _scope.Eval(expression))
                    {
                        return ToObject(value);
                    }
                }
                catch (PythonException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 模块变量的值, 不存在返回 null
        /// </summary>
        public object GetAttribute(string name)
        {
            using (Py.GIL())
            {
                PyObject value;
                if (!_scope.TryGet(name, out value))
                {
                    return null;
                }
                // TryGet hands over a new handle, which is released here after conversion.
                using (value)
                {
                    return ToObject(value);
                }
            }
        }

        /// <summary>
        /// 模块变量的 str(), 不存在返回 null
        /// </summary>
        public string GetAttributeString(string name)
        {
            using (Py.GIL())
            {
                PyObject value;
                if (!_scope.TryGet(name, out value))
                {
                    return null;
                }
                using (value)
                {
                    // Uses Python's str(), so a missing name gives null while a Python None gives
                    // its text.
                    return value.ToString();
                }
            }
        }

        /// <summary>
        /// 数值一律返回 Double, 文字返回 String
        /// </summary>
        private static object ToObject(PyObject value)
        {
            // Python ints are also converted to double. For example, 3 comes back as 3.0.
            if (PyFloat.IsFloatType(value) || PyInt.IsIntType(value))
            {
                return value.As<double>();
            }
            return value.As<object>();
        }

        public void Dispose()
        {
            using (Py.GIL())
            {
                _scope.Dispose();
            }
        }
    }
}
