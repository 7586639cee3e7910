// Stand-in for DocWriterWrapper.Writer, the Word writer (a host program, reached on Windows) through which
// AWHelper.Document builds the calculation book. It writes what it is given (text, tables, equation fields,
// titles) in order to the plain text file FileName in the current folder; fonts and alignment have no place there.
using System.IO;

namespace DocWriterWrapper
{
    public class Writer
    {
        public const string FileName = "DocWriter.txt";

        private StreamWriter _file;

        // cells of the open table still to be filled, and its column count
        private int _cellsLeft;
        private int _cols;

        public Writer()
        {
            _file = new StreamWriter(FileName, false);
        }

        public void Close()
        {
            _file.Close();
            _file = null;
        }

        public void SetSize(double size)
        {
        }

        public void SetAlignment(int alignment)
        {
        }

        public void MakeCMTable(int rows, int cols, double[] widths)
        {
            _file.WriteLine();
            _cellsLeft = rows * cols;
            _cols = cols;
        }

        public void WriteText(string text)
        {
            _file.Write(text);
        }

        public void MoveRight()
        {
            if (_cellsLeft == 0)
                return;
            _cellsLeft--;
            _file.Write(_cellsLeft % _cols == 0 ? "\n" : "\t");
        }

        public void WriteEquation(string field)
        {
            _file.Write("{" + field + "}");
        }

        public void WriteSectionTitle(string title)
        {
            _file.WriteLine();
            _file.WriteLine(title);
        }

        public void WriteSubTitle(int index, string title)
        {
            _file.WriteLine();
            _file.WriteLine("{0} {1}", index + 1, title);
        }
    }
}
