/*
 * Draws either one shape into a CAD document or a folder's shapes as a grid of thumbnails with
 * file names, and turns mouse positions over that grid into item indices. The folder Draw stores
 * the column count, item count and hover index in static fields that IndexAt and VdMouseMove read,
 * so it has to run before the mouse handlers give results; until then the count is zero and every
 * position maps to -1. VdMouseMove keeps at most one highlight frame in the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Analysis;
using CommonT;
using GUIT;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using NPyServer;
using Renderer;
using UIData;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace Designer
{
    /// <summary>
    /// 绘制图形、文件夹预览（缩略图网格）与预览的鼠标操作；另存为对话框
    /// </summary>
    public static class DrawExtensions
    {
        /// <summary>
        /// 预览格的边长（图形单位 = 像素）
        /// </summary>
        const double Cell = 200;
        const double TextHeight = 12;

        /// <summary>
        /// Grid state shared across calls: the folder Draw sets it and the mouse handlers read it;
        /// _hover is -1 when no cell is framed.
        /// </summary>
        static int _columns = 1;
        static int _count;
        static int _hover = -1;
        static vdPolyline _frame;

        /// <summary>
        /// 解码图形（参数、表达式、脚本）并绘制到文档，view：0 示意图，1 实际图
        /// </summary>
        public static void Draw(this ComplexPrimitive model, vdDocument doc, int view, double scaleModel)
        {
            // The document is cleared and set as the static drawing target before decoding, so the
            // decoding and rendering steps that follow draw into this document.
            doc.New();
            Drawing.VdDoc = doc;
            RenderObject.Doc = doc;
            model.Decoder(model.ScaleModel, model.ScalePaper, view);
            var root = model.ToRenderObject(scaleModel, model.ScalePaper.Value);
            root.HandleArrayParents();
            root.Initially(model, doc, view, scaleModel, false);
            doc.ZoomExtents();
            doc.Redraw(true);
        }

        /// <summary>
        /// 文件夹预览：各图形的缩略图脚本与文件名，按预览区宽度排成网格（从左上起）
        /// </summary>
        public static void Draw(this BusinessCollection<Tuple<string, ComplexPrimitive>> models, vdDocument doc, double width, double height)
        {
            doc.New();
            Drawing.VdDoc = doc;
            // Whole cells that fit across the width, never below 1: a width of 650 gives 3
            // columns.
            _columns = Math.Max(1, (int)(width / Cell));
            _count = models.Count;
            _hover = -1;
            models.ForAll((item, index) =>
            {
                // Offsets each thumbnail and its label into its cell. Rows run downward from y =
                // 0, and YDelta is the cell's lower edge. Item 4 with 3 columns lands in column 1,
                // row 1, so XDelta = 200 and YDelta = -400.
                Drawing.Infos = new List<Info> { new Info { XDelta = index % _columns * Cell, YDelta = -(index / _columns + 1) * Cell } };
                item.Item2.DecoderThumbnail();
                Drawing.DrawText(TextHeight, TextHeight, TextHeight, TextHeight, 0, Path.GetFileNameWithoutExtension(item.Item1),
                    "STANDARD", TextHeight, 0.7, 0, 0, "0", "CONTINUOUS", 1, -1, -1);
            });
            // Cleared so later drawing through Drawing is not shifted by the last offset.
            Drawing.Infos = null;
            // Centres the view so that its top-left is the origin. With ViewSize equal to height,
            // one drawing unit is one pixel when height is the control's pixel height, and IndexAt
            // depends on that mapping.
            doc.Model.ViewCenter = new gPoint(width / 2, -height / 2);
            doc.Model.ViewSize = height;
            doc.Redraw(true);
        }

        /// <summary>
        /// 鼠标所在的预览格，-1 表示没有
        /// </summary>
        static int IndexAt(MouseEventArgs e)
        {
            int column = (int)(e.X / Cell);
            int index = (int)(e.Y / Cell) * _columns + column;
            // Example: X = 450, Y = 250 with 3 columns gives column 2, row 1, index 5. Negative
            // coordinates are rejected explicitly because the int cast truncates toward zero, so X
            // = -50 would otherwise fall in column 0.
            return e.X < 0 || e.Y < 0 || column >= _columns || index >= _count ? -1 : index;
        }

        /// <summary>
        /// 框出鼠标所在的预览格
        /// </summary>
        public static void VdMouseMove(this MouseEventArgs e, vdDocument doc)
        {
            int index = IndexAt(e);
            // Only a change of cell replaces the frame and redraws.
            if (index == _hover) return;
            _hover = index;
            var entities = doc.Model.Entities;
            if (_frame != null) entities.RemoveItem(_frame);
            _frame = null;
            if (index >= 0)
            {
                // Top-left corner of the cell: index 5 with 3 columns gives x = 400, y = -200.
                double x = index % _columns * Cell, y = -(index / _columns) * Cell;
                _frame = new vdPolyline();
                _frame.SetUnRegisterDocument(doc);
                _frame.setDocumentDefaults();
                _frame.VertexList.Add(new gPoint(x, y));
                _frame.VertexList.Add(new gPoint(x + Cell, y));
                _frame.VertexList.Add(new gPoint(x + Cell, y - Cell));
                _frame.VertexList.Add(new gPoint(x, y - Cell));
                _frame.Flag = VdConstPlineFlag.VdPline_Closed;
                _frame.PenColor.ColorIndex = 1;
                entities.AddItem(_frame);
            }
            doc.Redraw(true);
        }

        /// <summary>
        /// 点中的预览格（文件序号），-1 表示没有
        /// </summary>
        public static int VdMouseClick(this MouseEventArgs e, vdDocument doc)
        {
            return IndexAt(e);
        }

        /// <summary>
        /// 另存为对话框，取消时为 null
        /// </summary>
        public static string GetPathSaveFileDialog(this ComplexPrimitive model, string currentPath, string ext, string comment)
        {
            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                InitialDirectory = Path.GetDirectoryName(currentPath),
                FileName = Path.GetFileName(currentPath),
                DefaultExt = ext,
                Filter = FileIOExtensions.SQLFileFilter(ext, comment)
            };
            return dlg.ShowDialog() == true ? dlg.FileName : null;
        }
    }
}
