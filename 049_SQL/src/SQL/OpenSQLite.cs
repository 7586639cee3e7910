/*
 * Builds a ComplexPrimitive model from saved data held as text entries, where entry 1 is a version
 * number and later entries are read section by section. Each Convert* extension reads entries
 * starting at the current index and returns the index where the next section begins, so the
 * readers must run in exactly the order the data was written. SQLIteOpenData and PreSQLIteOpenData
 * read a gzip-compressed file through GetData, SQLIteOpenData3Old reads an uncompressed file, and
 * TryDecoderArr works on an array the caller already split. The parsers clear MarkCheck before
 * starting and record the version in the static _fileVersion; some also hand the raw entries to
 * LayerDictRead.DeleteCheck when they finish.
 */
using System;
using System.IO;
using System.Linq;
using Analysis;
using CommonT;
using GUIT;
using UIData;

namespace SQL
{
    /// <summary>
    ///     打开SQLite数据结构
    /// </summary>
    public static partial class OpenSQLite
    {
        /// <summary>
        /// Version of the most recently parsed data, written by SQLIteOpenData3, SQLIteOpenData4
        /// and SQLIteOpenData6 with Convert.ToInt32. Because it is static, every caller shares it
        /// and each parse overwrites it.
        /// </summary>
        private static int _fileVersion;

        /// <summary>
        /// Returns false if SQLIteOpenData4 throws anywhere while parsing, for example on a missing
        /// entry or a version that is not an integer. Otherwise it returns whatever TryDecoder
        /// reports for the parsed model's ScaleModel and ScalePaper.
        /// </summary>
        public static  bool TryDecoderArr(this string[] stringArr)
        {
            // This instance is replaced on success; on failure the method returns before it is
            // used.
            var complexPrimitive = new ComplexPrimitive();
            try
            {
                complexPrimitive = stringArr.SQLIteOpenData4();
            }
            catch (Exception)
            {
                return false;
            }
            // TryDecoder runs outside the try block, so an exception raised inside it reaches the
            // caller instead of becoming false.
            return complexPrimitive.TryDecoder(complexPrimitive.ScaleModel, complexPrimitive.ScalePaper);
        }
        

        /// <summary>
        /// Reads the gzip-compressed file through SQLIteOpenData3, which always applies the newest
        /// section layout.
        /// </summary>
        public static ComplexPrimitive SQLIteOpenData(this string databaseFileName)
        {
            return databaseFileName.SQLIteOpenData3();
        }

        /// <summary>
        /// Reads through SQLIteOpenData6, which may return a model that holds only the thumbnail
        /// section.
        /// </summary>
        public static ComplexPrimitive PreSQLIteOpenData(this string databaseFileName)
        {
            var complexPrimitive = new ComplexPrimitive();
            // The instance created on the line above is discarded here.
            complexPrimitive = SQLIteOpenData6(databaseFileName);
            return complexPrimitive;
        }

        /// <summary>
        /// Decompresses the whole gzip file and returns it as one string. A file that is not gzip
        /// data makes the GZipStream throw while it is being read.
        /// </summary>
        public static string GetData(this string filePath)
        {
            string text;
            using (var fileStream = File.OpenRead(filePath))
            {
                // The using blocks dispose the reader, the gzip stream and the file stream in that
                // order, even if reading throws.
                using (var gzipStream = new System.IO.Compression.GZipStream(fileStream,
                    System.IO.Compression.CompressionMode.Decompress))
                {
                    using (var streamReader = new StreamReader(gzipStream))
                    {
                        // StreamReader with no encoding argument decodes as UTF-8 unless a
                        // byte-order mark selects another encoding.
                        text = streamReader.ReadToEnd();
                    }
                }
            }
            return text;
        }


        /// <summary>
        ///     从文件导入数据
        /// </summary>
        public static ComplexPrimitive SQLIteOpenData3Old(this string filePath)
        {
            // Reads an uncompressed text file with the same section readers as the other parsers,
            // and chooses the layout by version range.
            MarkCheck.Clear();
            var index = 1;
            var basePrimitive = new ComplexPrimitive();
            var fileName = filePath;
            // Closing the StreamReader also closes this FileStream, so the file handle is released
            // before parsing starts.
            var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            var sr = new StreamReader(fs);
            var text = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            sr = null;
            // Entries are separated by CRLF; a lone LF stays inside an entry. Any '‡' already
            // present in the text also splits an entry, which moves every later index.
            var textArr = text.Replace("\r\n", "‡").Split('‡');
            var versionNumber = textArr[index];
            index++;

            // Any version below 30 ends the method with an exception. Only versions of 30 or above
            // go on to the branches.
            if (Convert.ToDouble(versionNumber) < 30)
            {
                throw new Exception("旧版本 < 30");
            }
            // Trace for version 30: it is not below 7, not between 7 and 12, not between 6 and 20,
            // and not between 19 and 25, so control reaches the final else.
            if (Convert.ToDouble(versionNumber) < 7)
            {
                if (Convert.ToDouble(versionNumber) < 2)
                {
                    index = basePrimitive.ConvertConfiguration0(textArr, index);
                    index = basePrimitive.ConvertModelOther(textArr, index);
                    index = basePrimitive.ConvertParameter(textArr, index);
                    index = basePrimitive.ConvertDouble(textArr, index);
                    index = basePrimitive.ConvertString(textArr, index);
                    index = basePrimitive.ConvertPoint(textArr, index);
                    index = basePrimitive.ConvertLayer(textArr, index);
                    index = basePrimitive.ConvertTextStyle(textArr, index);
                    index = basePrimitive.ConvertFigure(textArr, index);
                }
                else
                {
                    index = basePrimitive.ConvertConfiguration(textArr, index);
                    index = basePrimitive.ConvertModelOther(textArr, index);
                    index = basePrimitive.ConvertParameter(textArr, index);
                    index = basePrimitive.ConvertDouble(textArr, index);
                    index = basePrimitive.ConvertString(textArr, index);
                    index = basePrimitive.ConvertPoint(textArr, index);
                    index = basePrimitive.ConvertLayer(textArr, index);
                    index = basePrimitive.ConvertTextStyle(textArr, index);
                    index = basePrimitive.ConvertFigure(textArr, index);
                    if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                    {
                        index = basePrimitive.ConvertHatchPatterns(textArr, index);
                    }
                }
            }
            else if (Convert.ToDouble(versionNumber) > 7 && Convert.ToDouble(versionNumber) < 12)
            {
                index = basePrimitive.ConvertConfiguration1(textArr, index);
                index = basePrimitive.ConvertModelOther1(textArr, index);
                index = basePrimitive.ConvertParameter1(textArr, index);
                index = basePrimitive.ConvertDouble1(textArr, index);
                index = basePrimitive.ConvertString1(textArr, index);
                index = basePrimitive.ConvertPoint1(textArr, index);
                index = basePrimitive.ConvertLayer(textArr, index);
                index = basePrimitive.ConvertTextStyle(textArr, index);
                index = basePrimitive.ConvertFigure1(textArr, index);
                if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                {
                    index = basePrimitive.ConvertHatchPatterns1(textArr, index);
                }
                if (Convert.ToDouble(versionNumber) > 8)
                {
                    index = basePrimitive.ConvertpreScript(textArr, index);
                    index = basePrimitive.ConvertpostScript(textArr, index);
                }
            }
            else if (Convert.ToDouble(versionNumber) < 20 && Convert.ToDouble(versionNumber) > 6)
            {
                index = basePrimitive.ConvertConfiguration2(textArr, index);
                index = basePrimitive.ConvertModelOther2(textArr, index);
                index = basePrimitive.ConvertParameter2(textArr, index);
                index = basePrimitive.ConvertDouble2(textArr, index);
                index = basePrimitive.ConvertString2(textArr, index);
                index = basePrimitive.ConvertPoint2(textArr, index);
                basePrimitive.Layers.Clear();
                index = basePrimitive.ConvertLayer(textArr, index);
                index = basePrimitive.ConvertTextStyle(textArr, index);
                index = basePrimitive.ConvertFigure2(textArr, index);
                if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                {
                    index = basePrimitive.ConvertHatchPatterns1(textArr, index);
                }
                if (Convert.ToDouble(versionNumber) > 8)
                {
                    index = basePrimitive.ConvertpreScript(textArr, index);
                    index = basePrimitive.ConvertpostScript(textArr, index);
                    if (Convert.ToDouble(versionNumber) > 12)
                    {
                        index = basePrimitive.ConvertmapScript(textArr, index);
                    }
                }
                if (Convert.ToDouble(versionNumber) > 15)
                {
                    index = basePrimitive.ConvertScript2(textArr, index);
                    index = basePrimitive.ConvertScript6(textArr, index);
                    index = basePrimitive.ConvertScript8(textArr, index);
                    index = basePrimitive.ConvertScript10(textArr, index);
                }
                if (Convert.ToDouble(versionNumber) > 18)
                {
                    index = basePrimitive.ConvertThumbnail(textArr, index);
                    index = basePrimitive.ConvertParameterCheck(textArr, index);
                }
            }
            else if (Convert.ToDouble(versionNumber) > 19 && Convert.ToDouble(versionNumber) < 25)
            {
                index = basePrimitive.ConvertThumbnail(textArr, index);
                index = basePrimitive.ConvertConfiguration2(textArr, index);
                index = basePrimitive.ConvertModelOther2(textArr, index);
                index = basePrimitive.ConvertParameter2(textArr, index);
                index = basePrimitive.ConvertDouble2(textArr, index);
                index = basePrimitive.ConvertString2(textArr, index);
                index = basePrimitive.ConvertPoint2(textArr, index);
                basePrimitive.Layers.Clear();
                index = basePrimitive.ConvertLayer(textArr, index);
                index = basePrimitive.ConvertTextStyle(textArr, index);
                if (Convert.ToDouble(versionNumber) > 20)
                {
                    index = basePrimitive.ConvertFigure3(textArr, index);
                }
                else
                {
                    index = basePrimitive.ConvertFigure2(textArr, index);
                }
                index = basePrimitive.ConvertpreScript(textArr, index);
                index = basePrimitive.ConvertpostScript(textArr, index);
                index = basePrimitive.ConvertmapScript(textArr, index);
                index = basePrimitive.ConvertScript2(textArr, index);
                index = basePrimitive.ConvertScript6(textArr, index);
                index = basePrimitive.ConvertScript8(textArr, index);
                index = basePrimitive.ConvertScript10(textArr, index);
                index = basePrimitive.ConvertParameterCheck(textArr, index);
                if (Convert.ToDouble(versionNumber) > 22)
                {
                    index = basePrimitive.ConverDoubleTestExpressions(textArr, index);
                    index = basePrimitive.ConverNextNumberDoubleTestExpressions(textArr, index);
                }
            }
            else
            {
                // The final else reads the thumbnail first, then the configuration, model,
                // expression, point, layer and text-style sections. After those come the figures,
                // the scripts and the parameter checks.
                index = basePrimitive.ConvertThumbnail(textArr, index);
                index = basePrimitive.ConvertConfiguration2(textArr, index);
                index = basePrimitive.ConvertModelOther2(textArr, index);
                index = basePrimitive.ConvertParameter2(textArr, index);
                index = basePrimitive.ConvertDouble2(textArr, index);
                index = basePrimitive.ConvertString2(textArr, index);
                index = basePrimitive.ConvertPoint2(textArr, index);
                basePrimitive.Layers.Clear();
                index = basePrimitive.ConvertLayer(textArr, index);
                index = basePrimitive.ConvertTextStyle(textArr, index);
                if (Convert.ToDouble(versionNumber) > 20)
                {
                    index = basePrimitive.ConvertFigure3(textArr, index);
                }
                else
                {
                    index = basePrimitive.ConvertFigure2(textArr, index);
                }
                index = basePrimitive.ConvertpreScript(textArr, index);
                index = basePrimitive.ConvertpostScript(textArr, index);
                index = basePrimitive.ConvertmapScript(textArr, index);
                index = basePrimitive.ConvertScript2(textArr, index);
                index = basePrimitive.ConvertScript6(textArr, index);
                index = basePrimitive.ConvertScript8(textArr, index);
                index = basePrimitive.ConvertScript10(textArr, index);
                index = basePrimitive.ConvertParameterCheck(textArr, index);
            }
            // Passes the complete entry array, not only the unread part, to
            // LayerDictRead.DeleteCheck after every section has been read.
            LayerDictRead.DeleteCheck = textArr;
            // Re-reads entry 1 instead of reusing versionNumber. For versions below 11 it runs
            // ParameterConvertSome on the base point, then on double expressions, string
            // expressions and points in ascending Number order, and last on each figure's
            // primitive.
            if (Convert.ToDouble(textArr[1]) < 11)
            {
                basePrimitive.BasePoint.ParameterConvertSome();
                basePrimitive.DoubleExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.StringExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Points.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Figures.ForAll(item => item.Primitive.ParameterConvertSome());
            }
            return basePrimitive;
        }

        /// <summary>
        /// Parses a gzip file with one fixed layout whatever the version. The only
        /// version-dependent choice is the figure reader.
        /// </summary>
        public static ComplexPrimitive SQLIteOpenData3(this string filePath)
        {
            // Clears MarkCheck so that marks from a previous parse do not carry into this one.
            MarkCheck.Clear();
            var index = 1;
            var basePrimitive = new ComplexPrimitive();
            var text = GetData(filePath);

            var textArr = text.Replace("\r\n", "‡").Split('‡');
            var versionNumber = textArr[index];
            // Convert.ToInt32 throws a FormatException on a fractional or non-numeric version,
            // before any section is read.
            _fileVersion = Convert.ToInt32(versionNumber);
            index++;
            // Parsing starts at index 2 with the thumbnail section. Each reader's return value
            // becomes the start of the next section.
            index = basePrimitive.ConvertThumbnail(textArr, index);
            index = basePrimitive.ConvertConfiguration2(textArr, index);
            index = basePrimitive.ConvertModelOther2(textArr, index);
            // After the model section has been read and before the parameters are read, the scale
            // insert is set to content "1" and value 1.
            var scaleInsert = basePrimitive.ScaleInsert;
            scaleInsert.Content = "1";
            scaleInsert.Value = 1;
            index = basePrimitive.ConvertParameter2(textArr, index);
            index = basePrimitive.ConvertDouble2(textArr, index);
            index = basePrimitive.ConvertString2(textArr, index);
            index = basePrimitive.ConvertPoint2(textArr, index);
            // Empties Layers so that, after ConvertLayer, the list holds only the layers
            // ConvertLayer added from the entries.
            basePrimitive.Layers.Clear();
            index = basePrimitive.ConvertLayer(textArr, index);
            index = basePrimitive.ConvertTextStyle(textArr, index);
            // Version 21 is read with ConvertFigure3, while version 20 or lower uses
            // ConvertFigure2.
            if (Convert.ToDouble(versionNumber) > 20)
            {
                index = basePrimitive.ConvertFigure3(textArr, index);
            }
            else
            {
                index = basePrimitive.ConvertFigure2(textArr, index);
            }
            // Pre, post and map scripts are read, then Script2, Script6, Script8 and Script10, in
            // the order they follow the figures.
            index = basePrimitive.ConvertpreScript(textArr, index);
            index = basePrimitive.ConvertpostScript(textArr, index);
            index = basePrimitive.ConvertmapScript(textArr, index);
            index = basePrimitive.ConvertScript2(textArr, index);
            index = basePrimitive.ConvertScript6(textArr, index);
            index = basePrimitive.ConvertScript8(textArr, index);
            index = basePrimitive.ConvertScript10(textArr, index);
            index = basePrimitive.ConvertParameterCheck(textArr, index);
            // The whole entry array is handed to LayerDictRead.DeleteCheck once parsing is
            // complete.
            LayerDictRead.DeleteCheck = textArr;
            // For versions below 11, the same ParameterConvertSome pass runs as in the
            // uncompressed parser.
            if (Convert.ToDouble(textArr[1]) < 11)
            {
                basePrimitive.BasePoint.ParameterConvertSome();
                basePrimitive.DoubleExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.StringExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Points.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Figures.ForAll(item => item.Primitive.ParameterConvertSome());
            }
            return basePrimitive;
        }
        /// <summary>
        /// Parses an array the caller has already split. Unlike the file parsers, it picks the
        /// reader family by version range and does not set LayerDictRead.DeleteCheck.
        /// </summary>
        public static ComplexPrimitive SQLIteOpenData4(this string[] stringEmp)
        {
            MarkCheck.Clear();
            var index = 1;
            var basePrimitive = new ComplexPrimitive();
            var versionNumber =stringEmp[index];
            // A non-integer version throws here, before any branch is taken; TryDecoderArr turns
            // that into false.
            _fileVersion = Convert.ToInt32(versionNumber);
            index++;
            // Versions 0 and 1 use ConvertConfiguration0. Versions 2 to 6 use
            // ConvertConfiguration, and versions 4, 5 and 6 also read hatch patterns after the
            // figures.
            if (Convert.ToDouble(versionNumber) < 7)
            {
                if (Convert.ToDouble(versionNumber) < 2)
                {
                    index = basePrimitive.ConvertConfiguration0(stringEmp, index);
                    index = basePrimitive.ConvertModelOther(stringEmp, index);
                    index = basePrimitive.ConvertParameter(stringEmp, index);
                    index = basePrimitive.ConvertDouble(stringEmp, index);
                    index = basePrimitive.ConvertString(stringEmp, index);
                    index = basePrimitive.ConvertPoint(stringEmp, index);
                    index = basePrimitive.ConvertLayer(stringEmp, index);
                    index = basePrimitive.ConvertTextStyle(stringEmp, index);
                    index = basePrimitive.ConvertFigure(stringEmp, index);
                }
                else
                {
                    index = basePrimitive.ConvertConfiguration(stringEmp, index);
                    index = basePrimitive.ConvertModelOther(stringEmp, index);
                    index = basePrimitive.ConvertParameter(stringEmp, index);
                    index = basePrimitive.ConvertDouble(stringEmp, index);
                    index = basePrimitive.ConvertString(stringEmp, index);
                    index = basePrimitive.ConvertPoint(stringEmp, index);
                    index = basePrimitive.ConvertLayer(stringEmp, index);
                    index = basePrimitive.ConvertTextStyle(stringEmp, index);
                    index = basePrimitive.ConvertFigure(stringEmp, index);
                    if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                    {
                        index = basePrimitive.ConvertHatchPatterns(stringEmp, index);
                    }
                }
            }
            else if (Convert.ToDouble(versionNumber) > 7 && Convert.ToDouble(versionNumber) < 12)
            {
                index = basePrimitive.ConvertConfiguration1(stringEmp, index);
                index = basePrimitive.ConvertModelOther1(stringEmp, index);
                index = basePrimitive.ConvertParameter1(stringEmp, index);
                index = basePrimitive.ConvertDouble1(stringEmp, index);
                index = basePrimitive.ConvertString1(stringEmp, index);
                index = basePrimitive.ConvertPoint1(stringEmp, index);
                index = basePrimitive.ConvertLayer(stringEmp, index);
                index = basePrimitive.ConvertTextStyle(stringEmp, index);
                index = basePrimitive.ConvertFigure1(stringEmp, index);
                if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                {
                    index = basePrimitive.ConvertHatchPatterns1(stringEmp, index);
                }
                if (Convert.ToDouble(versionNumber) > 8)
                {
                    index = basePrimitive.ConvertpreScript(stringEmp, index);
                    index = basePrimitive.ConvertpostScript(stringEmp, index);
                }
            }
            else
            {
                // Version 7 and versions 12 and up land here, because 7 is neither below 7 nor
                // above 7. The thumbnail section comes first only for versions above 19.
                if (Convert.ToDouble(versionNumber) > 19)
                {
                    index = basePrimitive.ConvertThumbnail(stringEmp, index);
                }
                index = basePrimitive.ConvertConfiguration2(stringEmp, index);
                index = basePrimitive.ConvertModelOther2(stringEmp, index);
                index = basePrimitive.ConvertParameter2(stringEmp, index);
                index = basePrimitive.ConvertDouble2(stringEmp, index);
                index = basePrimitive.ConvertString2(stringEmp, index);
                index = basePrimitive.ConvertPoint2(stringEmp, index);
                index = basePrimitive.ConvertLayer(stringEmp, index);
                index = basePrimitive.ConvertTextStyle(stringEmp, index);
                // Version 21 and up use ConvertFigure3; versions 7 to 20 use ConvertFigure2.
                if (Convert.ToDouble(versionNumber) > 20)
                {
                    index = basePrimitive.ConvertFigure3(stringEmp, index);
                }
                else
                {
                    index = basePrimitive.ConvertFigure2(stringEmp, index);
                }
                if (Convert.ToDouble(versionNumber) > 3 && Convert.ToDouble(versionNumber) < 8)
                {
                    index = basePrimitive.ConvertHatchPatterns1(stringEmp, index);
                }
                // Version 7 skips the pre and post scripts, while versions 9 and up read them.
                if (Convert.ToDouble(versionNumber) > 8)
                {
                    index = basePrimitive.ConvertpreScript(stringEmp, index);
                    index = basePrimitive.ConvertpostScript(stringEmp, index);
                }
                // The map script, numbered scripts and parameter checks exist only above version
                // 19. For versions 12 to 19, the model ends after the pre and post scripts.
                if (Convert.ToDouble(versionNumber) > 19)
                {
                    index = basePrimitive.ConvertmapScript(stringEmp, index);
                    index = basePrimitive.ConvertScript2(stringEmp, index);
                    index = basePrimitive.ConvertScript6(stringEmp, index);
                    index = basePrimitive.ConvertScript8(stringEmp, index);
                    index = basePrimitive.ConvertScript10(stringEmp, index);
                    index = basePrimitive.ConvertParameterCheck(stringEmp, index);
                }
            }
            // Versions below 11 get the ParameterConvertSome pass, covering the base point,
            // expressions and points in Number order, then the figure primitives.
            if (Convert.ToDouble(stringEmp[1]) < 11)
            {
                basePrimitive.BasePoint.ParameterConvertSome();
                basePrimitive.DoubleExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.StringExpressions.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Points.OrderBy(item => item.Number).
                    ForAll(item => item.ParameterConvertSome());
                basePrimitive.Figures.ForAll(item => item.Primitive.ParameterConvertSome());
            }
            return basePrimitive;
        }

        /// <summary>
        ///     从文件导入数据
        /// </summary>
        public static ComplexPrimitive SQLIteOpenData6(this string filePath)
        {
            // Parses a gzip file, but first checks the entry after the version. When that entry
            // holds text, only the thumbnail is read.
            MarkCheck.Clear();
            var index = 1;
            var basePrimitive = new ComplexPrimitive();
            var text = GetData(filePath);

            var textArr = text.Replace("\r\n", "‡").Split('‡');
            var versionNumber = textArr[index];
            // As in the other parsers, the integer conversion throws before any section is read if
            // the version is not an integer.
            _fileVersion = Convert.ToInt32(versionNumber);
            index++;

            // This reads index 2, so a file with fewer than three entries throws an
            // IndexOutOfRangeException here.
            var minVersionNumber = textArr[index];
            if (!string.IsNullOrWhiteSpace(minVersionNumber))
            {
                // The reader's returned index is ignored. The model comes back with only what
                // ConvertThumbnail set, and LayerDictRead.DeleteCheck is not updated.
                basePrimitive.ConvertThumbnail(textArr, index);
                return basePrimitive;
            }
            // When entry 2 is empty or whitespace, the full parse starts at that same index 2 with
            // ConvertThumbnail.
            index = basePrimitive.ConvertThumbnail(textArr, index);
            index = basePrimitive.ConvertConfiguration2(textArr, index);
            index = basePrimitive.ConvertModelOther2(textArr, index);
            // The scale insert is set to content "1" and value 1 at the same point in the sequence
            // as in SQLIteOpenData3.
            var scaleInsert = basePrimitive.ScaleInsert;
            scaleInsert.Content = "1";
            scaleInsert.Value = 1;
            index = basePrimitive.ConvertParameter2(textArr, index);
            index = basePrimitive.ConvertDouble2(textArr, index);
            index = basePrimitive.ConvertString2(textArr, index);
            index = basePrimitive.ConvertPoint2(textArr, index);
            basePrimitive.Layers.Clear();
            index = basePrimitive.ConvertLayer(textArr, index);
            index = basePrimitive.ConvertTextStyle(textArr, index);
            // Here the figure reader is chosen with an integer comparison: version 21 and up use
            // ConvertFigure3.
            if (Convert.ToInt32(versionNumber) > 20)
            {
                index = basePrimitive.ConvertFigure3(textArr, index);
            }
            else
            {
                index = basePrimitive.ConvertFigure2(textArr, index);
            }
            index = basePrimitive.ConvertpreScript(textArr, index);
            index = basePrimitive.ConvertpostScript(textArr, index);
            index = basePrimitive.ConvertmapScript(textArr, index);
            index = basePrimitive.ConvertScript2(textArr, index);
            index = basePrimitive.ConvertScript6(textArr, index);
            index = basePrimitive.ConvertScript8(textArr, index);
            index = basePrimitive.ConvertScript10(textArr, index);
            index = basePrimitive.ConvertParameterCheck(textArr, index);
            // Only versions above 22 read the two double test-expression sections; SQLIteOpenData3
            // never reads them.
            if (Convert.ToDouble(versionNumber) > 22)
            {
                index = basePrimitive.ConverDoubleTestExpressions(textArr, index);
                index = basePrimitive.ConverNextNumberDoubleTestExpressions(textArr, index);
            }
            // This parser does not run the ParameterConvertSome pass for versions below 11. It
            // stores the entries in LayerDictRead.DeleteCheck and returns.
            LayerDictRead.DeleteCheck = textArr;
            return basePrimitive;
        }

    }
}
