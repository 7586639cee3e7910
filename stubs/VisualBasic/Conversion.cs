// Stands in for Microsoft.VisualBasic.Conversion (Visual Basic runtime): Hex, which the binary DXF reader calls for
// each byte of a binary chunk (group 310).
namespace Microsoft.VisualBasic
{
    public sealed class Conversion
    {
        /// <summary>The byte in upper-case hexadecimal, without leading zeros.</summary>
        public static string Hex(byte Number)
        {
            return Number.ToString("X");
        }
    }
}
