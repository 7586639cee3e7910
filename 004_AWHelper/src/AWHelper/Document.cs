/*
 * Writes a calculation document through one DocWriterWrapper.Writer, built in the constructor and
 * released by Close. Close must be the last call, since it sets the writer to null. _index numbers
 * subtitles within the current section: TitleSection resets it and each TitleSub advances it
 * first.
 */
using System.Linq;

namespace AWHelper
{
    /// <summary>
    /// 计算书生成器
    /// </summary>
    public class Document
    {
        #region 字段

        DocWriterWrapper.Writer _writer;

        /// <summary>
        /// Starts at -1 so the first TitleSub after construction or a section title passes 0.
        /// </summary>
        int _index;

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化Document类的新实例
        /// </summary>
        public Document()
        {
            _writer = new DocWriterWrapper.Writer();
            _index = -1;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 关闭写入器
        /// </summary>
        public void Close()
        {
            _writer.Close();
            _writer = null;
        }


        /// <summary>
		/// 将数组以表格形式写入计算书
		/// </summary>
		/// <param name="table">内容</param>
		public void Table(object[,] table)
        {
            var nRow = table.GetLength(0);
            var nCol = table.GetLength(1);

            // 列宽
            var wc = 14.98 / nCol;

            _writer.SetSize(9);
            // The 14.98 total width is split evenly, e.g. 4 columns gives 3.745 each.
            _writer.MakeCMTable(nRow, nCol, Enumerable.Repeat(wc, nCol).ToArray());

            // A foreach over a 2-D array runs row by row, which matches MoveRight stepping across
            // the table's cells.
            foreach (var item in table)
            {
                _writer.WriteText(item.ToString());
                _writer.MoveRight();
            }

            // 恢复字号大小 对齐方式
            _writer.SetSize(10.5);
            // Resets the size and alignment so text written after the table uses the 10.5 default.
            _writer.SetAlignment(0);
        }

        /// <summary>
		/// 写文本
		/// </summary>
		/// <param name="contents">内容</param>
		public void Text(params object[] contents)
        {
            foreach (var item in contents)
            {
                // Equation items need the explicit cast: an element typed object would otherwise
                // bind to Text(object) and be written as plain text.
                if (item is Equation)
                    this.Text((Equation)item);
                else
                    this.Text(item);
            }
        }

        /// <summary>
        /// 写文本
        /// </summary>
        /// <param name="content">内容</param>
        public void Text(object content)
        {
            _writer.WriteText(content.ToString());
        }

        /// <summary>
		/// 写文本
		/// </summary>
		/// <param name="eq">内容</param>
		public void Text(Equation eq)
        {
            // Prefixes the content with "EQ " so the writer receives it as equation field code.
            _writer.WriteEquation($"EQ {eq}");
        }

        /// <summary>
		/// 以节标题格式写文本
		/// </summary>
		/// <param name="title">内容</param>
		public void TitleSection(string title)
        {
            _writer.WriteSectionTitle(title);
            _index = -1;
        }

        /// <summary>
		/// 以子标题格式写文本
		/// </summary>
		/// <param name="title">内容</param>
		public void TitleSub(string title)
        {
            // Pre-increment, so subtitles in a section are numbered 0, 1, 2 and so on.
            _writer.WriteSubTitle(++_index, title);
        }

        /// <summary>
		/// 段落缩进
		/// </summary>
		public void IndentParagraph()
        {
            _writer.WriteText("\t");
        }

        /// <summary>
		/// 分隔符
		/// </summary>
		public void Separator()
        {
            _writer.WriteText("\t");
        }

        /// <summary>
		/// 换行
		/// </summary>
		public void NewLine()
        {
            _writer.WriteText("\n");
        }

        /// <summary>
		/// 回到行首并换行
		/// </summary>
		public void NewParagraph()
        {
            // The line break comes first, so the tab lands at the start of the new paragraph.
            this.NewLine();
            this.IndentParagraph();
        }

        #endregion
    }
}
