/*
 * Opens a drawing file, taken from the first argument or else Sample.qydb beside the program, and
 * prints what it yields. First it makes sure the user data folder holds default.qydb and
 * conf.qydb, then reads the layer settings. One new vdDocument is shared through two static
 * holders and passed to Initially. The file is read, decoded at its model and paper scales, turned
 * into a render tree and initialized into that document, which is then listed.
 */
using System;
using System.IO;
using System.Linq;
using Analysis;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using Renderer;
using SQL;
using UIData;

namespace OpenDrawing
{
    /// <summary>
    /// Opens a .qydb drawing, decodes it, renders it into a CAD document and prints what the document holds.
    /// Usage: OpenDrawing.exe [drawing.qydb]   (default: Sample.qydb beside the program)
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.qydb");

            // 设置: 首次运行时把随程序发布的 default.qydb 放入数据目录, conf.qydb 是它的副本 (as the Designer's MainWindow
            // does at start); then the layers and text styles of conf.qydb
            string userDir = ReadDataFromSQLite.path();
            Directory.CreateDirectory(userDir);
            foreach (string name in new[] { "default.qydb", "conf.qydb" })
            {
                // Only missing files are copied, so existing copies are never overwritten; both
                // start as the shipped default.qydb.
                if (!File.Exists(Path.Combine(userDir, name)))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "default.qydb"), Path.Combine(userDir, name));
            }
            LayerDictRead.LayerDictReadNew();

            var doc = new vdDocument();
            NPyServer.Drawing.VdDoc = doc;
            RenderObject.Doc = doc;

            ComplexPrimitive model = path.SQLIteOpenData();
            model.Decoder(model.ScaleModel, model.ScalePaper, 0);
            RenderObject root = model.ToRenderObject(model.ScaleModel.Value, model.ScalePaper.Value);
            root.HandleArrayParents();
            root.Initially(model, doc, 0, model.ScaleModel.Value, false);

            Console.WriteLine("{0}: {1} parameters, {2} expressions, {3} figures", Path.GetFileName(path),
                model.Parameters.Count, model.DoubleExpressions.Count, model.Figures.Count);
            // Each expression prints its name, its source content and its evaluated value.
            foreach (var e in model.DoubleExpressions)
            {
                Console.WriteLine("  {0} = {1} = {2}", e.Name, e.Content, e.Value);
            }
            // Distinct collapses repeated names, so each name appears once however many entries
            // carry it.
            Console.WriteLine("Layers: {0}", string.Join(", ", doc.Layers.Select(l => l.Name).Distinct()));
            Console.WriteLine("Text styles: {0}", string.Join(", ", doc.TextStyles.Select(s => s.Name).Distinct()));
            Console.WriteLine("Entities: {0}", doc.Model.Entities.Count);
            foreach (var entity in doc.Model.Entities)
            {
                // as gives null for other types, so each entity prints once: as a line, as a text,
                // or by its type name alone.
                var line = entity as vdLine;
                var text = entity as vdText;
                if (line != null)
                {
                    Console.WriteLine("  line ({0}, {1}) - ({2}, {3}) on {4}", line.StartPoint.x, line.StartPoint.y, line.EndPoint.x, line.EndPoint.y, line.Layer.Name);
                }
                else if (text != null)
                {
                    Console.WriteLine("  text \"{0}\" at ({1}, {2}) style {3} on {4}", text.TextString, text.InsertionPoint.x, text.InsertionPoint.y, text.Style.Name, text.Layer.Name);
                }
                else
                {
                    Console.WriteLine("  {0}", entity.GetType().Name);
                }
            }
        }
    }
}
