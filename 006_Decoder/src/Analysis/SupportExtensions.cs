/*
 * Appends single Python assignment lines of the form name=expression, each followed by a newline,
 * to a script builder. The right-hand side is inserted verbatim, so a string value must already
 * carry its quotes. The string variants substitute 0 when the expression is null or empty.
 */
using System.Text;
using UIData;

namespace Analysis
{
    static class Tools
    {
        internal static void SetVariableInt(this StringBuilder builder, string name, int expression)
        {
            builder.AppendFormat("{0}={1}", name, expression);
            builder.AppendLine();
        }

        internal static void SetVariable(this StringBuilder builder, string name, string expression)
        {
            // Only null and the empty string fall back to 0; whitespace-only text is written as
            // given.
            if (expression != "" && expression != null)
            {
                builder.AppendFormat("{0}={1}", name, expression);
                builder.AppendLine();
            }
            else
            {
                builder.AppendFormat("{0}={1}", name, "0");
                builder.AppendLine();
            }         
        }

        internal static void SetVariablePoint(this StringBuilder builder, string name, string expression)
        {
            // A point coordinate is written as one ordinary assignment.
            builder.SetVariable(name, expression);
        }

        internal static void SetVariableStringWithConvert(this StringBuilder builder, string name, string expression)
        {
            // Forwards the expression unchanged to SetVariableString.
            builder.SetVariableString(name, expression);
        }

        internal static void SetVariableString(this StringBuilder builder, string name, string expression)
        {
            // Same body as SetVariable, with no quoting; an empty or null expression gives name=0.
            if (expression != "" && expression != null)
            {
                builder.AppendFormat("{0}={1}", name, expression);
                builder.AppendLine();
            }
            else
            {
                builder.AppendFormat("{0}={1}", name, "0");
                builder.AppendLine();
            }
        }

        internal static void SetVariableDouble(this StringBuilder builder, string name, string expression)
        {
            // Same rule again: the text is inserted verbatim, or as 0 when null or empty.
            if (expression != "" && expression != null)
            {
                builder.AppendFormat("{0}={1}", name, expression);
                builder.AppendLine();
            }
            else
            {
                builder.AppendFormat("{0}={1}", name, "0");
                builder.AppendLine();
            }
        }
    }
}
