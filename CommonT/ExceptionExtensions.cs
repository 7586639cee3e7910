/*
 * Helpers for error messages and file dialogs, plus reusable regex fragments for integers and real
 * numbers.
 */
using System;

namespace CommonT
{
    public static class ExceptionExtensions
    {
        /// <summary>异常及其内部异常（共 depth 层）的消息</summary>
        public static string Message(Exception ex, int depth)
        {
            string message = ex.Message;
            // The pre-decrement counts the outer exception as one level. Depth 3 adds at most two
            // inner messages, and depth 1 or less gives the outer message only.
            for (var inner = ex.InnerException; inner != null && --depth > 0; inner = inner.InnerException)
            {
                message += Environment.NewLine + inner.Message;
            }
            return message;
        }
    }

    public static class FileIOExtensions
    {
        /// <summary>文件对话框的过滤字符串</summary>
        public static string SQLFileFilter(string ext, string comment)
        {
            // For example, ext "sql" with comment "Script" gives "Script(*.sql)|*.sql".
            return string.Format("{0}(*.{1})|*.{1}", comment, ext);
        }
    }

    /// <summary>正则表达式片段</summary>
    public static class Pattern
    {
        /// <summary>整数</summary>
        public static readonly string Integer = @"[-+]?\d+";

        /// <summary>实数（小数或科学计数法）</summary>
        public static readonly string Scientific = @"[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?";
    }
}
