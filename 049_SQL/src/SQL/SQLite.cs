/*
 * Flattens a ComplexPrimitive drawing model into a plain sequence of values. The values go either
 * to text lines in a GZip-compressed file or to one-value rows inserted through a SQLite command.
 * The Arr extension methods append to a shared ArrayList in a fixed order, and SQLIteSaveData runs
 * them and then writes each element on its own CRLF-terminated line. The SQL methods follow a
 * similar order, but each value becomes a row of the Test table, inserted either through
 * InsertValue or by a literal flag statement. Collections are written as a count followed by their
 * items, and optional members as a "1" or "0" presence flag, so a value's position is the only
 * thing that identifies it. Figures dispatch on primitive type and recurse into nested
 * ComplexPrimitive models, so output grows depth-first.
 */
using System.Collections;
using System.Data.SQLite;
using UIData;
using GUIT;
using Analysis;
using System.IO.Compression;
using System;
using System.IO;
namespace SQL
{
    /// <summary>
    /// 普通基本图元的序列化
    /// </summary>
    public static class SQLite
    {
        /// <summary>
        /// Builds the whole value list in memory before the file is touched. A
        /// NullReferenceException from any Arr call, for example a null script string reaching
        /// Replace, therefore leaves no file created or truncated by this call. A null filePath
        /// makes the method return without writing anything. The list opens with two header values,
        /// an empty string and the literal "41", and the sections then follow in the call order
        /// below.
        /// </summary>
        public static void SQLIteSaveData(this ComplexPrimitive model, string filePath)
        {
            if (filePath != null)
            {
                // Holds boxed values of mixed types (strings, ints, doubles, enums and bools).
                // Each element later gets one WriteLine call, so the element count decides how
                // many lines the file has.
                ArrayList newArr = new ArrayList();
                string tempPandM;
                // An empty string written with WriteLine yields a bare CRLF, so the file's first
                // line is blank.
                string tempMapScript = string.Empty;
                tempPandM = "41";
                // These two header values come before every section, so the thumbnail text that
                // follows is always the third value in the list.
                newArr.Add(tempMapScript);
                newArr.Add(tempPandM);
                #region 各个序列化方法的调用
                // The order of these calls is the layout of the file. The thumbnail, the parameter
                // check and the two test-expression sections appear only at this top level; nested
                // primitives written by ArrFigure start with the configuration and stop after
                // Script10.
                ArrThumbnail(model, newArr);
                // ArrConfiguration has no variable-length part and adds nine values. With the two
                // header values and the thumbnail before it, the configuration always occupies the
                // fourth through twelfth values of the list.
                ArrConfiguration(model, newArr);
                // From here on the lengths vary: ArrModelOther writes one or three values per
                // optional member, depending on presence flags, plus a variable number of view
                // group entries.
                ArrModelOther(model, newArr);
                // Each parameter contributes at least seventeen values even when all of its
                // sub-collections are null, so this section's size depends mainly on the parameter
                // count.
                ArrParameter(model, newArr);
                ArrDouble(model, newArr);
                ArrString(model, newArr);
                ArrPoint(model, newArr);
                ArrLayer(model, newArr);
                ArrTextStyle(model, newArr);
                // ArrFigure recurses through nested ComplexPrimitive figures, so this section's
                // length depends on nesting depth as well as on the figure count.
                ArrFigure(model, newArr);
                // The script sections come after the figures, in the order pre, post, map, then
                // Script2, Script6, Script8 and Script10. Each one is one value because CRLF pairs
                // are replaced with "§".
                ArrpreScript(model, newArr);
                ArrpostScript(model, newArr);
                ArrmapScript(model, newArr);
                ArrScript2(model, newArr);
                ArrScript6(model, newArr);
                ArrScript8(model, newArr);
                ArrScript10(model, newArr);
                // The parameter check is the last text section before the test expression data,
                // and it appears only at the top level.
                ArrParameterCheck(model, newArr);
                //保存表达式测试数据
                ArrDoubleTestExpressions(model, newArr);
                // The test-expression counter is appended after the entries themselves, which
                // makes it the final value in the list.
                ArrNextNumberDoubleTestExpressions(model, newArr);
                #endregion
                // File.Create replaces any existing file at filePath. The nested using blocks
                // dispose the writer first, which flushes buffered text into the GZip stream, and
                // only then finish the compressed stream and close the file. Writing in the
                // reverse order would lose buffered lines.
                using (System.IO.FileStream fs = System.IO.File.Create(filePath))
                {
                    using (GZipStream zip = new GZipStream(fs, CompressionMode.Compress))
                    {
                        // A StreamWriter built on a stream without an explicit encoding writes
                        // UTF-8 without a byte-order mark. Non-ASCII text, such as the
                        // nested-primitive marker and the "§" separator, is stored as UTF-8.
                        using (StreamWriter file = new StreamWriter(zip))
                        {
                            // Fixing the terminator to CRLF makes output independent of the
                            // platform's default newline. It is the same two-character sequence
                            // that the script methods replace with "§", so each script value stays
                            // on one line.
                            file.NewLine = "\r\n";
                            for (int index = 0; index < newArr.Count; index++)
                            {
                                // WriteLine(object) writes the element's text form. A null element
                                // gives an empty line, a bool gives "True" or "False", an enum
                                // normally gives its member name, and a double is formatted with
                                // the writer's format provider, which follows the current culture
                                // unless set otherwise.
                                file.WriteLine(newArr[index]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the entry count, then five values per entry in the order Content, Note, Number,
        /// Value, Name. This differs from ArrDouble's Name, Number, Content, Note, Value, and Value
        /// is written without the three-digit truncation ArrDouble applies. An empty collection
        /// contributes just the count 0.
        /// </summary>
        public static void ArrDoubleTestExpressions(this ComplexPrimitive model, ArrayList newArr)
        {
            BusinessCollection<ExpressionEntry<double>> tempDoubleTestExpressions = model.DoubleTestExpressions;
            newArr.Add(tempDoubleTestExpressions.Count);
            foreach (ExpressionEntry<double> tempItem in tempDoubleTestExpressions)
            {
                newArr.Add(tempItem.Content);
                newArr.Add(tempItem.Note);
                newArr.Add(tempItem.Number);
                newArr.Add(tempItem.Value);
                newArr.Add(tempItem.Name);
            }
        }

        public static void ArrNextNumberDoubleTestExpressions(this ComplexPrimitive model, ArrayList newArr)
        {
            // A single value, the counter stored on the model. Because SQLIteSaveData calls this
            // last, it ends up as the last line of the file.
            newArr.Add(model.NextNumberDoubleTestExpressions);
        }

        /// <summary>
        /// 对cs中的字符串处理，转换为moveXB喜欢的格式，然后字符串数组传给SQL保存到数据文件中
        /// </summary>
        public static string ConstFill(this string tempResultState)
        {
            // Compares against exact, case-sensitive member names and maps the thirteen known fill
            // modes to the strings "1" through "13". Any other input, including null, falls
            // through every branch and is returned unchanged. For example, "FillModeHatchCross"
            // becomes "4", while "Solid" stays "Solid".
            if (tempResultState == "FillModeNone")
            {
                tempResultState = "1";
            }
            else if (tempResultState == "FillModeSolid")
            {
                tempResultState = "2";
            }
            else if (tempResultState == "FillModeHatchBDiagonal")
            {
                tempResultState = "3";
            }
            else if (tempResultState == "FillModeHatchCross")
            {
                tempResultState = "4";
            }
            else if (tempResultState == "FillModeHatchDiagCross")
            {
                tempResultState = "5";
            }
            else if (tempResultState == "FillModeHatchFDiagonal")
            {
                tempResultState = "6";
            }
            else if (tempResultState == "FillModeHatchHorizontal")
            {
                tempResultState = "7";
            }
            else if (tempResultState == "FillModeHatchVertical")
            {
                tempResultState = "8";
            }
            else if (tempResultState == "FillModeImage")
            {
                tempResultState = "9";
            }
            else if (tempResultState == "FillModeSingleHatch")
            {
                tempResultState = "10";
            }
            else if (tempResultState == "FillModeDoubleHatch")
            {
                tempResultState = "11";
            }
            else if (tempResultState == "FillModeHatchBlock")
            {
                tempResultState = "12";
            }
            else if (tempResultState == "FillModePattern")
            {
                tempResultState = "13";
            }
            // Returning the parameter unchanged for unmatched names means the caller writes the
            // original text. A fill mode outside the thirteen listed appears in the output as its
            // name instead of a number.
            return tempResultState;
        }

        /// <summary>
        /// 以参数方式插入一行数据
        /// </summary>
        private static void InsertValue(SQLiteCommand command, object value)
        {
            // Each call inserts exactly one row, so the table holds values in insertion order,
            // matching the call sequence. CommandText is set again every time because the literal
            // flag statements used elsewhere overwrite it on the same shared command.
            command.CommandText = "INSERT INTO Test VALUES(@value)";
            // Convert.ToString formats with the current culture. Bools are therefore stored as
            // "True" or "False" rather than the "T"/"F" used by the list path, and a null value is
            // stored as an empty string.
            SQLiteParameter parameter = command.Parameters.AddWithValue("@value", Convert.ToString(value));
            // The finally block removes the parameter even when ExecuteNonQuery throws. That keeps
            // the shared command free of a leftover @value, so the next call can add the parameter
            // again without a duplicate.
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Parameters.Remove(parameter);
            }
        }

        #region 各个属性的序列化
        /// <summary>
        /// The map script is inserted as one row with its line breaks intact; only the list path
        /// replaces CRLF pairs with "§".
        /// </summary>
        public static void SQLmapScript(this ComplexPrimitive model, SQLiteCommand command)
        {
            InsertValue(command, model.MapScript);
        }

        public static void ArrmapScript(this ComplexPrimitive model, ArrayList newArr)
        {
            // Replacing each CRLF pair with "§" turns a multi-line script into a single value, so
            // it takes one output line after WriteLine. MapScript must not be null, or Replace
            // throws a NullReferenceException and SQLIteSaveData writes no file.
            string tempMapScript = model.MapScript.Replace("\r\n", "§");
            newArr.Add(tempMapScript);
        }

        public static void SQLpreScript(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Same single-row insertion as SQLmapScript, applied to PreScript.
            InsertValue(command, model.PreScript);
        }

        public static void ArrpreScript(this ComplexPrimitive model, ArrayList newArr)
        {
            // Among the scripts, PreScript is written first both at the top level and for nested
            // primitives. PostScript and MapScript follow it.
            string tempMapScript = model.PreScript.Replace("\r\n", "§");
            newArr.Add(tempMapScript);
        }

        public static void ArrScript2(this ComplexPrimitive model, ArrayList newArr)
        {
            // Script2, Script6, Script8 and Script10 come after the three named scripts in this
            // fixed order. Each uses the same CRLF-to-"§" substitution and throws if its script is
            // null.
            string tempScript2 = model.Script2.Replace("\r\n", "§");
            newArr.Add(tempScript2);
        }

        public static void ArrScript6(this ComplexPrimitive model, ArrayList newArr)
        {
            string tempScript6 = model.Script6.Replace("\r\n", "§");
            newArr.Add(tempScript6);
        }

        public static void ArrScript8(this ComplexPrimitive model, ArrayList newArr)
        {
            string tempScript8 = model.Script8.Replace("\r\n", "§");
            newArr.Add(tempScript8);
        }

        public static void ArrScript10(this ComplexPrimitive model, ArrayList newArr)
        {
            string tempScript10 = model.Script10.Replace("\r\n", "§");
            newArr.Add(tempScript10);
        }

        public static void ArrThumbnail(this ComplexPrimitive model, ArrayList newArr)
        {
            // The thumbnail text goes through the same single-line substitution. It is written
            // only for the top-level model, as the third value of the file, and ArrFigure never
            // writes it for nested primitives.
            string tempThumbnail = model.Thumbnail.Replace("\r\n", "§");
            newArr.Add(tempThumbnail);
        }

        public static void ArrParameterCheck(this ComplexPrimitive model, ArrayList newArr)
        {
            // Written only at the top level, after Script10 and before the test expressions. A
            // null ParameterCheck aborts the save with a NullReferenceException.
            string tempParameterCheck = model.ParameterCheck.Replace("\r\n", "§");
            newArr.Add(tempParameterCheck);
        }

        public static void SQLpostScript(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts PostScript as a single row without any substitution.
            InsertValue(command, model.PostScript);
        }

        public static void ArrpostScript(this ComplexPrimitive model, ArrayList newArr)
        {
            string tempMapScript = model.PostScript.Replace("\r\n", "§");
            newArr.Add(tempMapScript);
        }

        public static void SQLConfiguration(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts the same nine values in the same order as ArrConfiguration. The only
            // difference is that IsRotate passes through Convert.ToString and is stored as "True"
            // or "False".
            InsertValue(command, model.ScaleModel.Value);
            InsertValue(command, model.ScalePaper.Value);
            InsertValue(command, model.BasePoint.X.Value);
            InsertValue(command, model.BasePoint.X.Content);
            InsertValue(command, model.BasePoint.Y.Value);
            InsertValue(command, model.BasePoint.Y.Content);
            InsertValue(command, model.IsRotate);
            InsertValue(command, model.rotationAngle.Value);
            InsertValue(command, model.rotationAngle.Content);
        }

        public static void ArrConfiguration(this ComplexPrimitive model, ArrayList newArr)
        {
            // The scale factors contribute only their Value, while the base point coordinates and
            // the rotation angle contribute both Value and Content. The block is nine values
            // whatever the model holds.
            newArr.Add(model.ScaleModel.Value);
            newArr.Add(model.ScalePaper.Value);
            newArr.Add(model.BasePoint.X.Value);
            newArr.Add(model.BasePoint.X.Content);
            newArr.Add(model.BasePoint.Y.Value);
            newArr.Add(model.BasePoint.Y.Content);
            // In the list path, booleans are reduced to one letter: "T" for true, "F" for false.
            // Most other methods in this class use the same convention when they write a flag of
            // their own.
            if (model.IsRotate)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            newArr.Add(model.rotationAngle.Value);
            newArr.Add(model.rotationAngle.Content);
        }

        public static void SQLModelOther(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Mirrors ArrModelOther field for field. Presence flags are literal "1"/"0" rows, and
            // booleans go through InsertValue, so they arrive as "True" or "False".
            InsertValue(command, model.InsertingPoint.IsAutoScale);
            InsertValue(command, model.InsertingPoint.X.Content);
            InsertValue(command, model.InsertingPoint.X.Value);
            InsertValue(command, model.InsertingPoint.Y.Content);
            InsertValue(command, model.InsertingPoint.Y.Value);
            //插入的图层判断
            if (model.InsertLayer != null)
            {
                // A literal statement carries no parameter. It overwrites CommandText, which the
                // next InsertValue call sets back before executing.
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                // A layer adds a second flag. "1" is followed by the layer name when the name is
                // set; "0" is written when the name is null, and then no name row follows.
                if (model.InsertLayer.Name != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    model.InsertLayer.SQLInsertLayer(command);
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            //插入的角度
            if (model.InsertRotationAngle != null)
            {
                // Optional expressions are written as "1" followed by Content and Value, or as a
                // single "0". The same three-or-one pattern repeats below for ScaleInsert, View
                // and ViewFiltered.
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, model.InsertRotationAngle.Content);
                InsertValue(command, model.InsertRotationAngle.Value);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, model.IsHeaderFile);
            InsertValue(command, model.IsInsertRotate);
            InsertValue(command, model.IsRetainView);
            // The five NextNumber counters are inserted in the order DoubleExpressions, Figures,
            // Parameters, Points, StringExpressions, the same order ArrModelOther uses.
            InsertValue(command, model.NextNumberDoubleExpressions);
            InsertValue(command, model.NextNumberFigures);
            InsertValue(command, model.NextNumberParameters);
            InsertValue(command, model.NextNumberPoints);
            InsertValue(command, model.NextNumberStringExpressions);
            InsertValue(command, model.Note);
            InsertValue(command, model.PrimitiveType);
            //插入的比例
            if (model.ScaleInsert != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, model.ScaleInsert.Content);
                InsertValue(command, model.ScaleInsert.Value);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            //插入裁减
            if (model.View != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, model.View.Content);
                InsertValue(command, model.View.Value);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            //显示全部按钮
            if (model.ViewFiltered != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, model.ViewFiltered.Content);
                InsertValue(command, model.ViewFiltered.Value);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            // View groups use two flag levels. The outer flag is followed by the group count; each
            // group then gets its own flag and, if present, its size and integer members.
            if (model.ViewGroups != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, model.ViewGroups.Count);
                for (int i = 0; i < model.ViewGroups.Count; i++)
                {
                    BusinessCollection<int> temp = model.ViewGroups[i];
                    if (temp != null)
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                        command.ExecuteNonQuery();
                        InsertValue(command, temp.Count);
                        for (int j = 0; j < temp.Count; j++)
                        {
                            InsertValue(command, temp[j]);
                        }
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                        command.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 保存的属性
        /// </summary>
        public static void ArrModelOther(this ComplexPrimitive model, ArrayList newArr)
        {
            // The inserting point is written as an auto-scale letter followed by Content and Value
            // of X and then of Y. Content comes first here, the reverse of the configuration
            // block's base point.
            if (model.InsertingPoint.IsAutoScale)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            newArr.Add(model.InsertingPoint.X.Content);
            newArr.Add(model.InsertingPoint.X.Value);
            newArr.Add(model.InsertingPoint.Y.Content);
            newArr.Add(model.InsertingPoint.Y.Value);
            //插入的图层
            if (model.InsertLayer != null)
            {
                newArr.Add("1");
                if (model.InsertLayer.Name != null)
                {
                    newArr.Add("1");
                    model.InsertLayer.ArrInsertLayer(newArr);
                }
                else
                {
                    newArr.Add("0");
                }
            }
            else
            {
                newArr.Add("0");
            }
            // An absent rotation angle is a single "0". A present one is "1" followed by its
            // Content and Value, so later positions shift by two depending on presence.
            if (model.InsertRotationAngle != null)
            {
                newArr.Add("1");
                newArr.Add(model.InsertRotationAngle.Content);
                newArr.Add(model.InsertRotationAngle.Value);
            }
            else
            {
                newArr.Add("0");
            }
            // Three separate T/F letters follow, for the header-file, insert-rotate and
            // retain-view settings, in that order.
            if (model.IsHeaderFile)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            if (model.IsInsertRotate)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            if (model.IsRetainView)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            // The counters are added as boxed numbers and written with their plain text form. Five
            // values always appear here regardless of the model's contents.
            newArr.Add(model.NextNumberDoubleExpressions);
            newArr.Add(model.NextNumberFigures);
            newArr.Add(model.NextNumberParameters);
            newArr.Add(model.NextNumberPoints);
            newArr.Add(model.NextNumberStringExpressions);
            // Note and PrimitiveType are added as they are. A null Note becomes an empty line when
            // the list is written.
            newArr.Add(model.Note);
            newArr.Add(model.PrimitiveType);
            // ScaleInsert, View and ViewFiltered each write "1" plus Content and Value, or "0"
            // alone. With all three absent, the block is three values long.
            if (model.ScaleInsert != null)
            {
                newArr.Add("1");
                newArr.Add(model.ScaleInsert.Content);
                newArr.Add(model.ScaleInsert.Value);
            }
            else
            {
                newArr.Add("0");
            }
            if (model.View != null)
            {
                newArr.Add("1");
                newArr.Add(model.View.Content);
                newArr.Add(model.View.Value);
            }
            else
            {
                newArr.Add("0");
            }
            if (model.ViewFiltered != null)
            {
                newArr.Add("1");
                newArr.Add(model.ViewFiltered.Content);
                newArr.Add(model.ViewFiltered.Value);
            }
            else
            {
                newArr.Add("0");
            }
            // Example: groups [[4, 7], null] give "1", "2", then "1", "2", "4", "7" for the first
            // group and "0" for the second. A null ViewGroups writes only "0", and an empty one
            // writes "1", "0".
            if (model.ViewGroups != null)
            {
                newArr.Add("1");
                newArr.Add(model.ViewGroups.Count);
                for (int i = 0; i < model.ViewGroups.Count; i++)
                {
                    BusinessCollection<int> temp = model.ViewGroups[i];
                    if (temp != null)
                    {
                        newArr.Add("1");
                        newArr.Add(temp.Count);
                        for (int j = 0; j < temp.Count; j++)
                        {
                            newArr.Add(temp[j]);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }
                }
            }
            else
            {
                newArr.Add("0");
            }
        }

        public static void SQLParameter(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Writes the same per-parameter fields as ArrParameter up to and including the
            // Subparameters block. It has no blocks for SubparametersOne through SubparametersSix,
            // so the table layout is shorter than the list layout for every parameter.
            BusinessCollection<Parameter> temp = model.Parameters;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                Parameter tempParameter = temp[i];
                // IsAdvanced is inserted through Convert.ToString, so it is stored as "True" or
                // "False" rather than a single letter.
                InsertValue(command, tempParameter.Type);
                InsertValue(command, tempParameter.IsAdvanced);
                InsertValue(command, tempParameter.Group);
                InsertValue(command, tempParameter.CountCol);
                InsertValue(command, tempParameter.Name);
                InsertValue(command, tempParameter.Number);
                InsertValue(command, tempParameter.Note);
                InsertValue(command, tempParameter.Value);
                InsertValue(command, tempParameter.Content);
                // SubValues is written as "1", its count and its items, or as "0" when it is null.
                // An empty but non-null list gives "1" followed by a count of 0.
                if (tempParameter.SubValues != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    InsertValue(command, tempParameter.SubValues.Count);
                    for (int j = 0; j < tempParameter.SubValues.Count; j++)
                    {
                        InsertValue(command, tempParameter.SubValues[j]);
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (tempParameter.Subparameters != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    InsertValue(command, tempParameter.Subparameters.Count);
                    // Each sub-parameter contributes IsChecked, Name, Value, Content and a Paras
                    // block, which has its own flag and count.
                    for (int j = 0; j < tempParameter.Subparameters.Count; j++)
                    {
                        InsertValue(command, tempParameter.Subparameters[j].IsChecked);
                        InsertValue(command, tempParameter.Subparameters[j].Name);
                        InsertValue(command, tempParameter.Subparameters[j].Value);
                        InsertValue(command, tempParameter.Subparameters[j].Content);
                        // Paras forms a third nesting level. It is written as "1", its count and
                        // each string, or as "0" when null.
                        if (tempParameter.Subparameters[j].Paras != null)
                        {
                            command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                            command.ExecuteNonQuery();
                            InsertValue(command, tempParameter.Subparameters[j].Paras.Count);
                            for (int k = 0; k < tempParameter.Subparameters[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.Subparameters[j].Paras[k];
                                InsertValue(command, new4);
                            }
                        }
                        else
                        {
                            command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                            command.ExecuteNonQuery();
                        }

                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// 保存的参数
        /// </summary>
        public static void ArrParameter(this ComplexPrimitive model, ArrayList newArr)
        {
            BusinessCollection<Parameter> temp = model.Parameters;
            // Each parameter writes nine scalar values, a SubValues block and seven sub-parameter
            // blocks in fixed order. Even a parameter whose collections are all null therefore
            // takes 9 + 1 + 7 = 17 values, and an empty Parameters collection writes only 0.
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                Parameter tempParameter = temp[i];
                newArr.Add(tempParameter.Type);
                if (tempParameter.IsAdvanced)
                {
                    newArr.Add("T");
                }
                else
                {
                    newArr.Add("F");
                }
                newArr.Add(tempParameter.Group);
                newArr.Add(tempParameter.CountCol);
                newArr.Add(tempParameter.Name);
                newArr.Add(tempParameter.Number);
                newArr.Add(tempParameter.Note);
                newArr.Add(tempParameter.Value);
                newArr.Add(tempParameter.Content);
                // Example: SubValues holding two items gives "1", "2" and both items; null gives
                // "0". The item values are added as they are, without conversion.
                if (tempParameter.SubValues != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubValues.Count);
                    for (int j = 0; j < tempParameter.SubValues.Count; j++)
                    {
                        newArr.Add(tempParameter.SubValues[j]);
                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // Each sub-parameter entry is a T/F letter, Name, Value, Content and a Paras
                // block. An entry whose Paras is null takes five values; one with three Paras
                // takes 4 + 2 + 3 = 9.
                if (tempParameter.Subparameters != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.Subparameters.Count);

                    for (int j = 0; j < tempParameter.Subparameters.Count; j++)
                    {
                        if (tempParameter.Subparameters[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.Subparameters[j].Name);
                        newArr.Add(tempParameter.Subparameters[j].Value);
                        newArr.Add(tempParameter.Subparameters[j].Content);
                        if (tempParameter.Subparameters[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.Subparameters[j].Paras.Count);
                            for (int k = 0; k < tempParameter.Subparameters[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.Subparameters[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // SubparametersOne through SubparametersSix repeat the Subparameters layout
                // exactly. Their order, One to Six after the plain Subparameters, is part of the
                // layout, and swapping two blocks would misplace every later value.
                if (tempParameter.SubparametersOne != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersOne.Count);

                    for (int j = 0; j < tempParameter.SubparametersOne.Count; j++)
                    {
                        if (tempParameter.SubparametersOne[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersOne[j].Name);
                        newArr.Add(tempParameter.SubparametersOne[j].Value);
                        newArr.Add(tempParameter.SubparametersOne[j].Content);
                        if (tempParameter.SubparametersOne[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersOne[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersOne[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersOne[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // Second extra block, laid out like the first. A null list writes "0"; otherwise
                // "1", the count, and five or more values per entry.
                if (tempParameter.SubparametersTwo != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersTwo.Count);

                    for (int j = 0; j < tempParameter.SubparametersTwo.Count; j++)
                    {
                        if (tempParameter.SubparametersTwo[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersTwo[j].Name);
                        newArr.Add(tempParameter.SubparametersTwo[j].Value);
                        newArr.Add(tempParameter.SubparametersTwo[j].Content);
                        if (tempParameter.SubparametersTwo[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersTwo[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersTwo[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersTwo[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // Third extra block, identical in shape to the previous ones.
                if (tempParameter.SubparametersThree != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersThree.Count);

                    for (int j = 0; j < tempParameter.SubparametersThree.Count; j++)
                    {
                        if (tempParameter.SubparametersThree[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersThree[j].Name);
                        newArr.Add(tempParameter.SubparametersThree[j].Value);
                        newArr.Add(tempParameter.SubparametersThree[j].Content);
                        if (tempParameter.SubparametersThree[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersThree[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersThree[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersThree[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // Fourth extra block, identical in shape to the previous ones.
                if (tempParameter.SubparametersFour != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersFour.Count);

                    for (int j = 0; j < tempParameter.SubparametersFour.Count; j++)
                    {
                        if (tempParameter.SubparametersFour[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersFour[j].Name);
                        newArr.Add(tempParameter.SubparametersFour[j].Value);
                        newArr.Add(tempParameter.SubparametersFour[j].Content);
                        if (tempParameter.SubparametersFour[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersFour[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersFour[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersFour[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // Fifth extra block, identical in shape to the previous ones.
                if (tempParameter.SubparametersFive != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersFive.Count);

                    for (int j = 0; j < tempParameter.SubparametersFive.Count; j++)
                    {
                        if (tempParameter.SubparametersFive[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersFive[j].Name);
                        newArr.Add(tempParameter.SubparametersFive[j].Value);
                        newArr.Add(tempParameter.SubparametersFive[j].Content);
                        if (tempParameter.SubparametersFive[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersFive[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersFive[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersFive[j].Paras[k];
                                newArr.Add(new4);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }

                    }
                }
                else
                {
                    newArr.Add("0");
                }
                // The sixth extra block closes the parameter record. The next value is the
                // following parameter's Type, or the DoubleExpressions count once the last
                // parameter is done.
                if (tempParameter.SubparametersSix != null)
                {
                    newArr.Add("1");
                    newArr.Add(tempParameter.SubparametersSix.Count);

                    for (int j = 0; j < tempParameter.SubparametersSix.Count; j++)
                    {
                        if (tempParameter.SubparametersSix[j].IsChecked)
                        {
                            newArr.Add("T");
                        }
                        else
                        {
                            newArr.Add("F");
                        }
                        newArr.Add(tempParameter.SubparametersSix[j].Name);
                        newArr.Add(tempParameter.SubparametersSix[j].Value);
                        newArr.Add(tempParameter.SubparametersSix[j].Content);
                        if (tempParameter.SubparametersSix[j].Paras != null)
                        {
                            newArr.Add("1");
                            newArr.Add(tempParameter.SubparametersSix[j].Paras.Count);
                            for (int k = 0; k < tempParameter.SubparametersSix[j].Paras.Count; k++)
                            {
                                string new4 = tempParameter.SubparametersSix[j].Paras[k];
                                newArr.Add(new4);
                            }

                        }
                        else
                        {
                            newArr.Add("0");
                        }
                    }
                }
                else
                {
                    newArr.Add("0");
                }
            }
        }

        /// <summary>
        /// 保存的参数
        /// </summary>
        public static void ArrParameterTemp(this Parameter Item, ArrayList newArr)
        {
            // Writes one parameter in the ArrParameter layout but leaves out Name, Number and
            // Note. It writes Type, the advanced letter, Group, CountCol, Value and Content, then
            // the same SubValues block and seven sub-parameter blocks. A record from this method
            // is three values shorter than the same parameter written by ArrParameter.
            newArr.Add(Item.Type);
            if (Item.IsAdvanced)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            newArr.Add(Item.Group);
            newArr.Add(Item.CountCol);
            newArr.Add(Item.Value);
            newArr.Add(Item.Content);
            if (Item.SubValues != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubValues.Count);
                for (int j = 0; j < Item.SubValues.Count; j++)
                {
                    newArr.Add(Item.SubValues[j]);
                }
            }
            else
            {
                newArr.Add("0");
            }
            // From here the method writes the same seven sub-parameter blocks, in the same order,
            // as the loop body of ArrParameter.
            if (Item.Subparameters != null)
            {
                newArr.Add("1");
                newArr.Add(Item.Subparameters.Count);

                for (int j = 0; j < Item.Subparameters.Count; j++)
                {
                    if (Item.Subparameters[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.Subparameters[j].Name);
                    newArr.Add(Item.Subparameters[j].Value);
                    newArr.Add(Item.Subparameters[j].Content);
                    if (Item.Subparameters[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.Subparameters[j].Paras.Count);
                        for (int k = 0; k < Item.Subparameters[j].Paras.Count; k++)
                        {
                            string new4 = Item.Subparameters[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            // Same block shape as Subparameters above, applied to SubparametersOne.
            if (Item.SubparametersOne != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersOne.Count);

                for (int j = 0; j < Item.SubparametersOne.Count; j++)
                {
                    if (Item.SubparametersOne[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersOne[j].Name);
                    newArr.Add(Item.SubparametersOne[j].Value);
                    newArr.Add(Item.SubparametersOne[j].Content);
                    if (Item.SubparametersOne[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersOne[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersOne[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersOne[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            if (Item.SubparametersTwo != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersTwo.Count);

                for (int j = 0; j < Item.SubparametersTwo.Count; j++)
                {
                    if (Item.SubparametersTwo[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersTwo[j].Name);
                    newArr.Add(Item.SubparametersTwo[j].Value);
                    newArr.Add(Item.SubparametersTwo[j].Content);
                    if (Item.SubparametersTwo[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersTwo[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersTwo[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersTwo[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            if (Item.SubparametersThree != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersThree.Count);

                for (int j = 0; j < Item.SubparametersThree.Count; j++)
                {
                    if (Item.SubparametersThree[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersThree[j].Name);
                    newArr.Add(Item.SubparametersThree[j].Value);
                    newArr.Add(Item.SubparametersThree[j].Content);
                    if (Item.SubparametersThree[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersThree[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersThree[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersThree[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            if (Item.SubparametersFour != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersFour.Count);

                for (int j = 0; j < Item.SubparametersFour.Count; j++)
                {
                    if (Item.SubparametersFour[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersFour[j].Name);
                    newArr.Add(Item.SubparametersFour[j].Value);
                    newArr.Add(Item.SubparametersFour[j].Content);
                    if (Item.SubparametersFour[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersFour[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersFour[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersFour[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            if (Item.SubparametersFive != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersFive.Count);

                for (int j = 0; j < Item.SubparametersFive.Count; j++)
                {
                    if (Item.SubparametersFive[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersFive[j].Name);
                    newArr.Add(Item.SubparametersFive[j].Value);
                    newArr.Add(Item.SubparametersFive[j].Content);
                    if (Item.SubparametersFive[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersFive[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersFive[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersFive[j].Paras[k];
                            newArr.Add(new4);
                        }
                    }
                    else
                    {
                        newArr.Add("0");
                    }

                }
            }
            else
            {
                newArr.Add("0");
            }
            // The last block, for SubparametersSix, ends the record; a null list still writes one
            // "0".
            if (Item.SubparametersSix != null)
            {
                newArr.Add("1");
                newArr.Add(Item.SubparametersSix.Count);

                for (int j = 0; j < Item.SubparametersSix.Count; j++)
                {
                    if (Item.SubparametersSix[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(Item.SubparametersSix[j].Name);
                    newArr.Add(Item.SubparametersSix[j].Value);
                    newArr.Add(Item.SubparametersSix[j].Content);
                    if (Item.SubparametersSix[j].Paras != null)
                    {
                        newArr.Add("1");
                        newArr.Add(Item.SubparametersSix[j].Paras.Count);
                        for (int k = 0; k < Item.SubparametersSix[j].Paras.Count; k++)
                        {
                            string new4 = Item.SubparametersSix[j].Paras[k];
                            newArr.Add(new4);
                        }

                    }
                    else
                    {
                        newArr.Add("0");
                    }
                }
            }
            else
            {
                newArr.Add("0");
            }
        }

        public static void SQLDouble(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts Name, Number, Content, Note and Value per entry, the same order as
            // ArrDouble. Value is stored in full through Convert.ToString, without the three-digit
            // truncation used by the list path.
            BusinessCollection<ExpressionEntry<double>> temp = model.DoubleExpressions;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Name);
                InsertValue(command, temp[i].Number);
                InsertValue(command, temp[i].Content);
                InsertValue(command, temp[i].Note);
                InsertValue(command, temp[i].Value);
            }
        }
        /// <summary>
        /// 普通尺寸变量保存
        /// </summary>
        public static void ArrDouble(this ComplexPrimitive model, ArrayList newArr)
        {
            // Writes the count, then Name, Number, Content, Note and a truncated Value for each
            // expression. An empty collection writes just 0.
            BusinessCollection<ExpressionEntry<double>> temp = model.DoubleExpressions;
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Name);
                newArr.Add(temp[i].Number);
                newArr.Add(temp[i].Content);
                newArr.Add(temp[i].Note);
                string[] str;
                double tempValue = temp[i].Value;
                // Truncates the fraction to three digits, without rounding, by editing the
                // formatted text. For 1.23456 the parts are "1" and "23456"; the fraction is cut
                // to "234", giving 1.234. Likewise 2.9999 becomes 2.999 and -0.56789 becomes
                // -0.567. Values without ".", such as 5 or any value in a culture with a comma
                // separator, pass unchanged, as do exponent forms such as 1E-05.
                if (tempValue.ToString().Contains(".") && !tempValue.ToString().Contains("E"))
                {
                    str = tempValue.ToString().Split('.');
                    // A fraction of three digits or fewer is left intact, so 1.5 and 1.125 come
                    // through unchanged.
                    if (str[1].Length > 3)
                    {
                        str[1] = str[1].Remove(3);
                    }
                    // Parsing with the current culture, the same culture ToString used above,
                    // reads the rebuilt text back as the truncated number.
                    tempValue = Convert.ToDouble(str[0] + "." + str[1]);
                }
                // The result is added as a double, so WriteLine formats it again. Short values
                // such as 1.5 are not padded to three decimal places.
                newArr.Add(tempValue);
            }
        }

        public static void SQLString(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts Number, Name, Note, Content and Value per entry, matching ArrString's order,
            // after the count.
            BusinessCollection<ExpressionEntry<string>> temp = model.StringExpressions;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {

                InsertValue(command, temp[i].Number);
                InsertValue(command, temp[i].Name);
                InsertValue(command, temp[i].Note);
                InsertValue(command, temp[i].Content);
                InsertValue(command, temp[i].Value);
            }
        }

        public static void ArrString(this ComplexPrimitive model, ArrayList newArr)
        {
            // Writes the count, then five values per string expression in the order Number, Name,
            // Note, Content, Value. The values are written as they are, since these are strings
            // and need no truncation.
            BusinessCollection<ExpressionEntry<string>> temp = model.StringExpressions;
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Number);
                newArr.Add(temp[i].Name);
                newArr.Add(temp[i].Note);
                newArr.Add(temp[i].Content);
                newArr.Add(temp[i].Value);
            }
        }

        public static void SQLPoint(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts the same eight values per point as ArrPoint. IsAutoScale is stored as
            // "True"/"False", and the coordinate values are stored in full.
            BusinessCollection<PointEntry> temp = model.Points;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Number);
                InsertValue(command, temp[i].Name);
                InsertValue(command, temp[i].Note);
                InsertValue(command, temp[i].IsAutoScale);
                InsertValue(command, temp[i].X.Content);
                InsertValue(command, temp[i].X.Value);
                InsertValue(command, temp[i].Y.Content);
                InsertValue(command, temp[i].Y.Value);
            }
        }

        public static void ArrPoint(this ComplexPrimitive model, ArrayList newArr)
        {
            // Each point takes eight values: Number, Name, Note, an auto-scale letter, then
            // Content and truncated Value for X and for Y. Three points therefore give 1 + 3 × 8 =
            // 25 values including the count.
            BusinessCollection<PointEntry> temp = model.Points;
            //保存点集合的数量
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Number);
                newArr.Add(temp[i].Name);
                newArr.Add(temp[i].Note);
                if (temp[i].IsAutoScale)
                {
                    newArr.Add("T");
                }
                else
                {
                    newArr.Add("F");
                }
                newArr.Add(temp[i].X.Content);
                string[] str;
                double tempX = temp[i].X.Value;
                // X gets the same three-digit text truncation as ArrDouble. For example, 10.98765
                // is written as 10.987, while 10 and exponent forms are left as they are.
                if (tempX.ToString().Contains(".") && !tempX.ToString().Contains("E"))
                {
                    str = tempX.ToString().Split('.');
                    if (str[1].Length > 3)
                    {
                        str[1] = str[1].Remove(3);
                    }
                    tempX = Convert.ToDouble(str[0] + "." + str[1]);
                }
                newArr.Add(tempX);
                newArr.Add(temp[i].Y.Content);
                string[] str1;
                double tempY = temp[i].Y.Value;
                // Y is truncated the same way as X, using its own split array.
                if (tempY.ToString().Contains(".") && !tempY.ToString().Contains("E"))
                {
                    str1 = tempY.ToString().Split('.');
                    if (str1[1].Length > 3)
                    {
                        str1[1] = str1[1].Remove(3);
                    }
                    tempY = Convert.ToDouble(str1[0] + "." + str1[1]);
                }
                newArr.Add(tempY);
            }
        }

        public static void SQLFigure(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Dispatches on the figure's primitive type. There are no branches for Ellipse or
            // ScriptPrimitive here, so unless such a primitive matches one of the tested types,
            // the figure writes only its number, name and the trailing View and Note rows.
            BusinessCollection<Figure> temp = model.Figures;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Number);
                InsertValue(command, temp[i].Name);
                IPrimitive new1 = temp[i].Primitive;
                // Each branch inserts PrimitiveType before the type's own fields. The is tests run
                // top to bottom, and the first matching type decides which writer is used.
                if (new1 is Line)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Line tempLine = (Line)new1;
                    tempLine.SQLLine(command);
                }
                else if (new1 is Circle)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Circle tempLine = (Circle)new1;
                    tempLine.SQLCircle(command);
                }
                else if (new1 is Arc)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Arc tempLine = (Arc)new1;
                    tempLine.SQLArc(command);
                }
                else if (new1 is Polyline)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Polyline tempLine = (Polyline)new1;
                    tempLine.SQLPolyline(command);
                }
                else if (new1 is Text)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Text tempLine = (Text)new1;
                    tempLine.SQLText(command);
                }
                else if (new1 is Dimension)
                {
                    InsertValue(command, new1.PrimitiveType);
                    Dimension tempLine = (Dimension)new1;
                    tempLine.SQLDimension(command);
                }
                else if (new1 is RectArray)
                {
                    InsertValue(command, new1.PrimitiveType);
                    RectArray tempLine = (RectArray)new1;
                    tempLine.SQLRectArray(command);
                }
                else if (new1 is PolarArray)
                {
                    InsertValue(command, new1.PrimitiveType);
                    PolarArray tempLine = (PolarArray)new1;
                    tempLine.SQLPolarArray(command);
                }
                else if (new1 is ComplexPrimitive)
                {
                    // A nested primitive is tagged with a fixed marker string instead of its
                    // PrimitiveType. It is then written section by section; the SQL path has no
                    // script or thumbnail sections, so none are inserted here.
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "子图元" + "\")";
                    command.ExecuteNonQuery();
                    ComplexPrimitive tempLine = (ComplexPrimitive)new1;
                    tempLine.SQLConfiguration(command);
                    tempLine.SQLModelOther(command);
                    tempLine.SQLParameter(command);
                    tempLine.SQLDouble(command);
                    tempLine.SQLString(command);
                    tempLine.SQLPoint(command);
                    tempLine.SQLLayer(command);
                    tempLine.SQLTextStyle(command);
                    // SQLFigure calls itself for the nested model. Nested figures are therefore
                    // inserted depth-first, before the outer figure's View and Note rows, and a
                    // model that contained itself would recurse until the stack overflows.
                    tempLine.SQLFigure(command);
                }
                // A null Primitive fails every is test without throwing, but then causes a
                // NullReferenceException here, when its View is read.
                InsertValue(command, new1.View.Content);
                InsertValue(command, new1.View.Value);
                InsertValue(command, temp[i].Note);
            }
        }

        public static void ArrFigure(this ComplexPrimitive model, ArrayList newArr)
        {
            BusinessCollection<Figure> temp = model.Figures;
            // Each figure is Number, Name, a type-specific part and three trailing values. A Line
            // gives Number, Name, PrimitiveType, ArrLine's seven values, then View.Content,
            // View.Value and Note, 13 values in all.
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Number);
                newArr.Add(temp[i].Name);
                IPrimitive new1 = temp[i].Primitive;
                if (new1 is Line)
                {
                    newArr.Add(new1.PrimitiveType);
                    Line tempLine = (Line)new1;
                    tempLine.ArrLine(newArr);
                }
                else if (new1 is Circle)
                {
                    newArr.Add(new1.PrimitiveType);
                    Circle tempLine = (Circle)new1;
                    tempLine.ArrCircle(newArr);
                }
                else if (new1 is Ellipse)
                {
                    // The ellipse branch comes before Arc. Because the first matching is test
                    // wins, the position of a branch matters whenever one type derives from
                    // another.
                    newArr.Add(new1.PrimitiveType);
                    Ellipse tempLine = (Ellipse)new1;
                    tempLine.ArrEllipse(newArr);
                }
                else if (new1 is Arc)
                {
                    newArr.Add(new1.PrimitiveType);
                    Arc tempLine = (Arc)new1;
                    tempLine.ArrArc(newArr);
                }
                else if (new1 is Polyline)
                {
                    newArr.Add(new1.PrimitiveType);
                    Polyline tempLine = (Polyline)new1;
                    tempLine.ArrPolyline(newArr);
                }
                else if (new1 is Text)
                {
                    newArr.Add(new1.PrimitiveType);
                    Text tempLine = (Text)new1;
                    tempLine.ArrText(newArr);
                }
                else if (new1 is ScriptPrimitive)
                {
                    // A script primitive contributes its tag and one script value, with CRLF pairs
                    // replaced by "§".
                    newArr.Add(new1.PrimitiveType);
                    ScriptPrimitive tempLine = (ScriptPrimitive)new1;
                    tempLine.ArrScript(newArr);
                }
                else if (new1 is Dimension)
                {
                    newArr.Add(new1.PrimitiveType);
                    Dimension tempLine = (Dimension)new1;
                    tempLine.ArrDimension(newArr);
                }
                else if (new1 is RectArray)
                {
                    newArr.Add(new1.PrimitiveType);
                    RectArray tempLine = (RectArray)new1;
                    tempLine.ArrRectArray(newArr);
                }
                else if (new1 is PolarArray)
                {
                    newArr.Add(new1.PrimitiveType);
                    PolarArray tempLine = (PolarArray)new1;
                    tempLine.ArrPolarArray(newArr);
                }
                else if (new1 is ComplexPrimitive)
                {
                    // The marker string takes the place of PrimitiveType for nested models.
                    // Sixteen sections follow, from configuration to Script10; the thumbnail, the
                    // parameter check and the test expressions are not written for nested
                    // primitives.
                    newArr.Add("子图元");
                    ComplexPrimitive tempLine = (ComplexPrimitive)new1;
                    tempLine.ArrConfiguration(newArr);
                    tempLine.ArrModelOther(newArr);
                    tempLine.ArrParameter(newArr);
                    tempLine.ArrDouble(newArr);
                    tempLine.ArrString(newArr);
                    tempLine.ArrPoint(newArr);
                    tempLine.ArrLayer(newArr);
                    tempLine.ArrTextStyle(newArr);
                    // The recursive call writes every nested figure before this primitive's
                    // scripts. The nested model's script values therefore come after all of its
                    // sub-figures.
                    tempLine.ArrFigure(newArr);
                    tempLine.ArrpreScript(newArr);
                    tempLine.ArrpostScript(newArr);
                    tempLine.ArrmapScript(newArr);
                    tempLine.ArrScript2(newArr);
                    tempLine.ArrScript6(newArr);
                    tempLine.ArrScript8(newArr);
                    tempLine.ArrScript10(newArr);
                }
                // The View values and the figure Note are written for every figure, whichever
                // branch matched, including a figure whose type matched no branch.
                newArr.Add(new1.View.Content);
                newArr.Add(new1.View.Value);
                newArr.Add(temp[i].Note);
            }
        }

        public static void SQLLayer(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Inserts the layer count followed by each layer's name; no other layer property is
            // stored.
            BusinessCollection<Layer> temp = model.Layers;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Name);
            }
        }

        public static void ArrLayer(this ComplexPrimitive model, ArrayList newArr)
        {
            BusinessCollection<Layer> temp = model.Layers;
            // Only the names of layers are written, count first. An empty collection writes just
            // 0.
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Name);
            }
        }

        public static void SQLTextStyle(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Text styles are inserted as a count followed by names, the same shape as layers.
            BusinessCollection<TextStyle> temp = model.TextStyles;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Name);
            }
        }

        public static void ArrTextStyle(this ComplexPrimitive model, ArrayList newArr)
        {
            BusinessCollection<TextStyle> temp = model.TextStyles;
            // Text styles are listed by name only, after their count.
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Name);
            }
        }

        public static void SQLDimStyle(this ComplexPrimitive model, SQLiteCommand command)
        {
            // Dimension styles use the same count-then-names shape as layers.
            BusinessCollection<DimStyle> temp = model.DimStyles;
            InsertValue(command, temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                InsertValue(command, temp[i].Name);
            }
        }

        public static void ArrDimStyle(this ComplexPrimitive model, ArrayList newArr)
        {
            // Writes the DimStyles count followed by each style's name.
            BusinessCollection<DimStyle> temp = model.DimStyles;
            newArr.Add(temp.Count);
            for (int i = 0; i < temp.Count; i++)
            {
                newArr.Add(temp[i].Name);
            }
        }

        public static void SQLInsertLineType(this LineType lineType, SQLiteCommand command)
        {
            // A line type reference is a single row holding its name.
            InsertValue(command, lineType.Name);
        }

        public static void ArrInsertLineType(this LineType lineType, ArrayList newArr)
        {
            // Adds only the line type's name; a null lineType throws a NullReferenceException.
            newArr.Add(lineType.Name);
        }

        public static void SQLInsertLayer(this Layer layer, SQLiteCommand command)
        {
            // A layer reference is its name alone, with no presence flag, so the layer must not be
            // null.
            InsertValue(command, layer.Name);
        }

        public static void ArrInsertLayer(this Layer layer, ArrayList newArr)
        {
            // Primitives refer to their layer by name only. A null Layer throws a
            // NullReferenceException, and a null Name writes an empty line.
            newArr.Add(layer.Name);
        }

        public static void SQLInsertDimStyle(this DimStyle dimStyle, SQLiteCommand command)
        {
            // A dimension style reference is a single name row.
            InsertValue(command, dimStyle.Name);
        }

        public static void ArrInsertDimStyle(this DimStyle dimStyle, ArrayList newArr)
        {
            // A dimension style is referenced by name only, with no presence flag before it.
            newArr.Add(dimStyle.Name);
        }

        public static void SQLInsertPoint(this PointEntry point, SQLiteCommand command)
        {
            // A PointEntry reference takes two rows here, Name then Number, but only one value in
            // the list path.
            InsertValue(command, point.Name);
            InsertValue(command, point.Number);
        }

        public static void ArrInsertPoint(this PointEntry point, ArrayList newArr)
        {
            // In the list path primitives refer to points by name alone. Coordinates appear only
            // in the Points section written by ArrPoint, not at the place where the point is
            // referenced.
            newArr.Add(point.Name);
        }

        public static void SQLInsertPointEntry(this Point point, SQLiteCommand command)
        {
            // A Point, unlike a PointEntry reference, is written in full: the auto-scale flag,
            // then Content and Value for X and for Y, five rows.
            InsertValue(command, point.IsAutoScale);
            InsertValue(command, point.X.Content);
            InsertValue(command, point.X.Value);
            InsertValue(command, point.Y.Content);
            InsertValue(command, point.Y.Value);
        }

        public static void ArrInsertPointEntry(this Point point, ArrayList newArr)
        {
            // Writes five values: the auto-scale letter and Content and Value for X and then for
            // Y. Values are not truncated here, unlike in ArrPoint.
            if (point.IsAutoScale)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            newArr.Add(point.X.Content);
            newArr.Add(point.X.Value);
            newArr.Add(point.Y.Content);
            newArr.Add(point.Y.Value);
        }
        public static void SQLInsertDouble(this Expression<double> put, SQLiteCommand command)
        {
            // A double expression is two rows, Content before Value.
            InsertValue(command, put.Content);
            InsertValue(command, put.Value);
        }

        public static void ArrInsertDouble(this Expression<double> put, ArrayList newArr)
        {
            // Two values, Content then Value. The double is added untruncated, unlike the Value
            // written by ArrDouble.
            newArr.Add(put.Content);
            newArr.Add(put.Value);
        }

        public static void SQLInsertString(this Expression<string> put, SQLiteCommand command)
        {
            // A string expression is two rows, Content before Value.
            InsertValue(command, put.Content);
            InsertValue(command, put.Value);
        }

        public static void ArrInsertString(this Expression<string> put, ArrayList newArr)
        {
            // Two values, Content then Value, for string expressions such as text content or
            // dimension text.
            newArr.Add(put.Content);
            newArr.Add(put.Value);
        }

        public static void SQLInsertStringEntry(this ExpressionEntry<string> put, SQLiteCommand command)
        {
            // Inserts Content, Name, Note, Number and Value. This order differs from SQLString's
            // Number, Name, Note, Content, Value for the same entry type.
            InsertValue(command, put.Content);
            InsertValue(command, put.Name);
            InsertValue(command, put.Note);
            InsertValue(command, put.Number);
            InsertValue(command, put.Value);
        }

        public static void ArrInsertStringEntry(this ExpressionEntry<string> put, ArrayList newArr)
        {
            // Five values in the order Content, Name, Note, Number, Value. ArrString writes the
            // same fields as Number, Name, Note, Content, Value, so the two layouts are not
            // interchangeable.
            newArr.Add(put.Content);
            newArr.Add(put.Name);
            newArr.Add(put.Note);
            newArr.Add(put.Number);
            newArr.Add(put.Value);
        }

        public static void SQLInsertTextStyle(this TextStyle textStyle, SQLiteCommand command)
        {
            // A text style reference is a single name row.
            InsertValue(command, textStyle.Name);
        }

        public static void ArrInsertTextStyle(this TextStyle textStyle, ArrayList newArr)
        {
            // A text style reference is a name only, with no flag before it, so the style must be
            // non-null.
            newArr.Add(textStyle.Name);
        }

        public static void SQLInsertParameter(this Parameter parameter, SQLiteCommand command)
        {
            // A shortened parameter record: Type, IsAdvanced, Group, CountCol and Name, then a
            // Subparameters block whose entries carry only IsChecked, Name and Value. Number,
            // Note, Value, Content, SubValues and Paras are not written.
            InsertValue(command, parameter.Type);
            InsertValue(command, parameter.IsAdvanced);
            InsertValue(command, parameter.Group);
            InsertValue(command, parameter.CountCol);
            InsertValue(command, parameter.Name);
            if (parameter.Subparameters != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, parameter.Subparameters.Count);
                for (int j = 0; j < parameter.Subparameters.Count; j++)
                {
                    InsertValue(command, parameter.Subparameters[j].IsChecked);
                    InsertValue(command, parameter.Subparameters[j].Name);
                    InsertValue(command, parameter.Subparameters[j].Value);
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
        }

        public static void ArrInsertParameter(this Parameter parameter, ArrayList newArr)
        {
            // Same reduced layout as SQLInsertParameter, with the advanced and checked flags as
            // T/F letters. A parameter with three sub-parameters gives 5 + 2 + 3 × 3 = 16 values.
            newArr.Add(parameter.Type);
            if (parameter.IsAdvanced)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            newArr.Add(parameter.Group);
            newArr.Add(parameter.CountCol);
            newArr.Add(parameter.Name);
            if (parameter.Subparameters != null)
            {
                newArr.Add("1");
                newArr.Add(parameter.Subparameters.Count);
                for (int j = 0; j < parameter.Subparameters.Count; j++)
                {
                    if (parameter.Subparameters[j].IsChecked)
                    {
                        newArr.Add("T");
                    }
                    else
                    {
                        newArr.Add("F");
                    }
                    newArr.Add(parameter.Subparameters[j].Name);
                    newArr.Add(parameter.Subparameters[j].Value);
                }
            }
            else
            {
                newArr.Add("0");
            }

        }

        public static void SQLColor(this Color color, SQLiteCommand command)
        {
            // Channels are inserted in the order A, B, G, R, then Type; the order is alpha, blue,
            // green, red, not A, R, G, B.
            InsertValue(command, color.A);
            InsertValue(command, color.B);
            InsertValue(command, color.G);
            InsertValue(command, color.R);
            InsertValue(command, color.Type);
        }

        public static void ArrColor(this Color color, ArrayList newArr)
        {
            // Writes the channels in A, B, G, R order.
            newArr.Add(color.A);
            newArr.Add(color.B);
            newArr.Add(color.G);
            newArr.Add(color.R);
            // Only the first three characters of Type's text form are kept. A name shorter than
            // three characters makes Substring throw ArgumentOutOfRangeException.
            newArr.Add(color.Type.ToString().Substring(0, 3));
        }

        public static void SQLLine(this Line line, SQLiteCommand command)
        {
            // Inserts End before Start. Each point reference is Name and Number, and LineType and
            // LineWeight are included, unlike in ArrLine.
            line.End.SQLInsertPoint(command);
            line.Layer.SQLInsertLayer(command);
            line.LineType.SQLInsertLineType(command);
            line.LineTypeScale.SQLInsertDouble(command);
            InsertValue(command, line.LineWeight);
            line.Start.SQLInsertPoint(command);
            line.View.SQLInsertDouble(command);
        }


        public static void ArrLine(this Line line, ArrayList newArr)
        {
            // Writes the end point name, the layer name, LineTypeScale (two values), the start
            // point name and View (two values), seven values in all. Line type and line weight are
            // not written in the list path.
            line.End.ArrInsertPoint(newArr);
            line.Layer.ArrInsertLayer(newArr);
            line.LineTypeScale.ArrInsertDouble(newArr);
            line.Start.ArrInsertPoint(newArr);
            line.View.ArrInsertDouble(newArr);
        }

        public static void SQLCircle(this Circle circle, SQLiteCommand command)
        {
            circle.Center.SQLInsertPoint(command);
            circle.Layer.SQLInsertLayer(command);
            circle.LineType.SQLInsertLineType(command);
            // A hatched circle gets a "1" followed by presence flags for HatchBlock, HatchPattern
            // (with the pattern line count when that list exists) and HatchOrigin.
            // SQLHantchPropertise then writes the full record, which repeats those flags. A circle
            // without hatch gets a single "0".
            if (circle.HantchPropertise != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                if (circle.HantchPropertise.HatchBlock != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (circle.HantchPropertise.HatchPattern != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    if (circle.HantchPropertise.HatchPattern.grPatternLines != null)
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                        command.ExecuteNonQuery();
                        InsertValue(command, circle.HantchPropertise.HatchPattern.grPatternLines.Count);
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (circle.HantchPropertise.HatchOrigin != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                circle.HantchPropertise.SQLHantchPropertise(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            // The remaining circle rows are LineTypeScale, LineWeight, Radius and View, in that
            // order, after the hatch data.
            circle.LineTypeScale.SQLInsertDouble(command);
            InsertValue(command, circle.LineWeight);
            circle.Radius.SQLInsertDouble(command);
            circle.View.SQLInsertDouble(command);
        }

        public static void ArrCircle(this Circle circle, ArrayList newArr)
        {
            // Writes the center point name, the layer name, then LineTypeScale, Radius and View as
            // Content/Value pairs, eight values. No hatch data or line type is written in the list
            // path.
            circle.Center.ArrInsertPoint(newArr);
            circle.Layer.ArrInsertLayer(newArr);
            circle.LineTypeScale.ArrInsertDouble(newArr);
            circle.Radius.ArrInsertDouble(newArr);
            circle.View.ArrInsertDouble(newArr);
        }

        public static void ArrScript(this ScriptPrimitive script, ArrayList newArr)
        {
            // Stores the script as one value, with every CRLF pair replaced by "§". A null Script
            // throws a NullReferenceException.
            string scriptedit = script.Script.Replace("\r\n", "§");
            newArr.Add(scriptedit);
        }

        public static void ArrEllipse(this Ellipse ellipse, ArrayList newArr)
        {
            // Writes the center name, the layer name and seven expressions (LineTypeScale,
            // StartAngle, EndAngle, MajorAngle, MajorLength, MijorLength, View) as Content/Value
            // pairs, sixteen values in all.
            ellipse.Center.ArrInsertPoint(newArr);
            ellipse.Layer.ArrInsertLayer(newArr);
            ellipse.LineTypeScale.ArrInsertDouble(newArr);
            ellipse.StartAngle.ArrInsertDouble(newArr);
            ellipse.EndAngle.ArrInsertDouble(newArr);
            ellipse.MajorAngle.ArrInsertDouble(newArr);
            ellipse.MajorLength.ArrInsertDouble(newArr);
            ellipse.MijorLength.ArrInsertDouble(newArr);
            ellipse.View.ArrInsertDouble(newArr);
        }

        public static void SQLArc(this Arc arc, SQLiteCommand command)
        {
            // EndAngle is inserted before the hatch block, while Radius and StartAngle come after
            // it. The hatch part has the same flag layout as in SQLCircle.
            arc.Center.SQLInsertPoint(command);
            arc.Layer.SQLInsertLayer(command);
            arc.LineType.SQLInsertLineType(command);
            arc.EndAngle.SQLInsertDouble(command);
            if (arc.HantchPropertise != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                if (arc.HantchPropertise.HatchBlock != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (arc.HantchPropertise.HatchPattern != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    if (arc.HantchPropertise.HatchPattern.grPatternLines != null)
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                        command.ExecuteNonQuery();
                        InsertValue(command, arc.HantchPropertise.HatchPattern.grPatternLines.Count);
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (arc.HantchPropertise.HatchOrigin != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                arc.HantchPropertise.SQLHantchPropertise(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            // After the hatch data come LineWeight, Radius, StartAngle and View; StartAngle is
            // inserted well after EndAngle.
            InsertValue(command, arc.LineWeight);
            arc.Radius.SQLInsertDouble(command);
            arc.StartAngle.SQLInsertDouble(command);
            arc.View.SQLInsertDouble(command);
        }

        public static void ArrArc(this Arc arc, ArrayList newArr)
        {
            // Writes the center name, the layer name, then EndAngle, Radius, StartAngle and View
            // as Content/Value pairs, ten values. EndAngle precedes StartAngle in this layout.
            arc.Center.ArrInsertPoint(newArr);
            arc.Layer.ArrInsertLayer(newArr);
            arc.EndAngle.ArrInsertDouble(newArr);
            arc.Radius.ArrInsertDouble(newArr);
            arc.StartAngle.ArrInsertDouble(newArr);
            arc.View.ArrInsertDouble(newArr);
        }

        public static void SQLPolyline(this Polyline polyline, SQLiteCommand command)
        {
            // The polyline starts with the hatch data, using the same flag layout as SQLCircle and
            // SQLArc, before any of its geometry.
            if (polyline.HantchPropertise != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                if (polyline.HantchPropertise.HatchBlock != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (polyline.HantchPropertise.HatchPattern != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    if (polyline.HantchPropertise.HatchPattern.grPatternLines != null)
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                        command.ExecuteNonQuery();
                        InsertValue(command, polyline.HantchPropertise.HatchPattern.grPatternLines.Count);
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                if (polyline.HantchPropertise.HatchOrigin != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                polyline.HantchPropertise.SQLHantchPropertise(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, polyline.IsClosed);
            // Knots are written as "1", the count and each knot when the list exists, or as a
            // single "0".
            if (polyline.Knots != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, polyline.Knots.Count);
                for (int i = 0; i < polyline.Knots.Count; i++)
                {
                    InsertValue(command, polyline.Knots[i]);
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            polyline.Layer.SQLInsertLayer(command);
            polyline.LineType.SQLInsertLineType(command);
            polyline.LineTypeScale.SQLInsertDouble(command);
            polyline.PenWidth.SQLInsertDouble(command);
            InsertValue(command, polyline.SplineFlag);
            // Each vertex contributes its Bulge as Content and Value, then its point reference as
            // Name and Number, four rows per vertex.
            if (polyline.Vertexes != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, polyline.Vertexes.Count);
                for (int i = 0; i < polyline.Vertexes.Count; i++)
                {
                    polyline.Vertexes[i].Bulge.SQLInsertDouble(command);
                    polyline.Vertexes[i].Point.SQLInsertPoint(command);
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            polyline.View.SQLInsertDouble(command);
            // Fillmode is inserted through Convert.ToString as the enum's text, not converted by
            // ConstFill as in the list path.
            InsertValue(command, polyline.Fillmode);
            // A separate pattern on the polyline itself is flagged and written as its name only;
            // this pattern is separate from the HatchPattern inside HantchPropertise.
            if (polyline.HatchPattern != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                polyline.HatchPattern.SQLInsertHatchPattern(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            polyline.HatchScale.SQLInsertDouble(command);
            polyline.HatchAngle.SQLInsertDouble(command);
            InsertValue(command, polyline.DrawBoundary);
            // Both fill colors are optional and flagged. When present, each adds five rows through
            // SQLColor.
            if (polyline.FillBkColor != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                polyline.FillBkColor.SQLColor(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            if (polyline.FillColor != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                polyline.FillColor.SQLColor(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, polyline.IsSelect);
        }

        public static void ArrPolyline(this Polyline polyline, ArrayList newArr)
        {
            // Example: a closed polyline with two vertices and no pattern writes "T", the layer
            // name and LineTypeScale and PenWidth pairs. It then writes "1", "2" and two vertices
            // of three values each, View, the fill code and "0". HatchScale, HatchAngle,
            // DrawBoundary and the select letter finish the record, 24 values in all.
            if (polyline.IsClosed)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            polyline.Layer.ArrInsertLayer(newArr);
            polyline.LineTypeScale.ArrInsertDouble(newArr);
            polyline.PenWidth.ArrInsertDouble(newArr);
            if (polyline.Vertexes != null)
            {
                newArr.Add("1");
                newArr.Add(polyline.Vertexes.Count);
                for (int i = 0; i < polyline.Vertexes.Count; i++)
                {
                    // Each vertex takes three values: Bulge Content, Bulge Value and the point
                    // name.
                    polyline.Vertexes[i].Bulge.ArrInsertDouble(newArr);
                    polyline.Vertexes[i].Point.ArrInsertPoint(newArr);
                }
            }
            else
            {
                newArr.Add("0");
            }
            polyline.View.ArrInsertDouble(newArr);
            {
                // ConstFill turns the fill mode name into its numeric string, so FillModeSolid is
                // written as "2". A mode not in ConstFill's list is written as its name.
                newArr.Add(ConstFill(polyline.Fillmode.ToString()));
            }
            // The polyline's own HatchPattern is flagged and then written as its name only.
            if (polyline.HatchPattern != null)
            {
                newArr.Add("1");
                polyline.HatchPattern.ArrInsertHatchPattern(newArr);
            }
            else
            {
                newArr.Add("0");
            }
            polyline.HatchScale.ArrInsertDouble(newArr);
            polyline.HatchAngle.ArrInsertDouble(newArr);
            // DrawBoundary is added as it is, without the T/F conversion, so its line holds
            // whatever text WriteLine produces for its type.
            newArr.Add(polyline.DrawBoundary);
            if (polyline.IsSelect)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
        }

        public static void SQLText(this Text text, SQLiteCommand command)
        {

            // The horizontal alignment is inserted first, and it decides whether an alignment
            // point row may follow.
            InsertValue(command, text.HorizontalAlignment);
            // An alignment point is written only for Left and Center alignment. Every other
            // alignment inserts a single "0", even when AlignmentPoint is set.
            if ((text.HorizontalAlignment == HorizontalAlignment.Left) || (text.HorizontalAlignment == HorizontalAlignment.Center))
            {
                if (text.AlignmentPoint != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    text.AlignmentPoint.SQLInsertPoint(command);
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            // The remaining text rows follow in a fixed order, from Content through WidthFactor.
            // Style is written by name with no flag, so it must not be null.
            text.Content.SQLInsertString(command);
            text.Height.SQLInsertDouble(command);
            text.InsertionPoint.SQLInsertPoint(command);
            text.Layer.SQLInsertLayer(command);
            text.LineType.SQLInsertLineType(command);
            text.LineTypeScale.SQLInsertDouble(command);
            InsertValue(command, text.LineWeight);
            text.Rotation.SQLInsertDouble(command);
            text.Style.SQLInsertTextStyle(command);
            InsertValue(command, text.VerticalAlignment);
            text.View.SQLInsertDouble(command);
            text.WidthFactor.SQLInsertDouble(command);
        }

        public static void ArrText(this Text text, ArrayList newArr)
        {
            // The enum is added as it is, so WriteLine writes its member name. The alignment point
            // rule matches SQLText: only Left and Center can write "1" and a point name.
            newArr.Add(text.HorizontalAlignment);
            if ((text.HorizontalAlignment == HorizontalAlignment.Left) || (text.HorizontalAlignment == HorizontalAlignment.Center))
            {
                if (text.AlignmentPoint != null)
                {
                    newArr.Add("1");
                    text.AlignmentPoint.ArrInsertPoint(newArr);
                }
                else
                {
                    newArr.Add("0");
                }
            }
            else
            {
                newArr.Add("0");
            }
            // After the alignment part come Content (two values), Height, the insertion point
            // name, the layer name, LineTypeScale, Rotation, the style name, VerticalAlignment,
            // View and WidthFactor.
            text.Content.ArrInsertString(newArr);
            text.Height.ArrInsertDouble(newArr);
            text.InsertionPoint.ArrInsertPoint(newArr);
            text.Layer.ArrInsertLayer(newArr);
            text.LineTypeScale.ArrInsertDouble(newArr);
            text.Rotation.ArrInsertDouble(newArr);
            text.Style.ArrInsertTextStyle(newArr);
            newArr.Add(text.VerticalAlignment);
            text.View.ArrInsertDouble(newArr);
            text.WidthFactor.ArrInsertDouble(newArr);
        }

        public static void SQLDimension(this Dimension dimension, SQLiteCommand command)
        {
            // Inserts every numeric dimension setting along with the four definition points, text,
            // style and color. TextColor is written through SQLColor with no presence flag, so it
            // must be non-null; only TextPosition and TextStyle are flagged.
            InsertValue(command, dimension.ArrowSize);
            InsertValue(command, dimension.DecimalPrecision);
            dimension.DefPoint1.SQLInsertPoint(command);
            dimension.DefPoint2.SQLInsertPoint(command);
            dimension.DefPoint3.SQLInsertPoint(command);
            dimension.DefPoint4.SQLInsertPoint(command);
            dimension.DimText.SQLInsertString(command);
            InsertValue(command, dimension.DimZin);
            InsertValue(command, dimension.ExtLineDist1);
            InsertValue(command, dimension.ExtLineDist2);
            dimension.Layer.SQLInsertLayer(command);
            InsertValue(command, dimension.LinearScaleFactor);
            dimension.LinePosition.SQLInsertPoint(command);
            dimension.LineType.SQLInsertLineType(command);
            dimension.LineTypeScale.SQLInsertDouble(command);
            InsertValue(command, dimension.LineWeight);
            InsertValue(command, dimension.Measurement);
            dimension.Rotation.SQLInsertDouble(command);
            InsertValue(command, dimension.ScaleFactor);
            dimension.Style.SQLInsertDimStyle(command);
            InsertValue(command, dimension.Text);
            dimension.TextColor.SQLColor(command);
            InsertValue(command, dimension.TextDist);
            InsertValue(command, dimension.TextHeight);
            InsertValue(command, dimension.TextMovement);
            // TextPosition is optional. When present it adds "1" and its point reference; when
            // absent, a single "0".
            if (dimension.TextPosition != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                dimension.TextPosition.SQLInsertPoint(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            if (dimension.TextStyle != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                dimension.TextStyle.SQLInsertTextStyle(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, dimension.TransparencyMethod);
            InsertValue(command, dimension.Type);
            InsertValue(command, dimension.UsingDefaultTextPosition);
            dimension.View.SQLInsertDouble(command);
        }

        public static void ArrDimension(this Dimension dimension, ArrayList newArr)
        {
            // A subset of SQLDimension's fields: the four definition points by name, DimText, the
            // layer, the line position, LineTypeScale, Rotation, the style name, a flagged text
            // style, Type and View. The numeric settings such as ArrowSize and the text color are
            // not written.
            dimension.DefPoint1.ArrInsertPoint(newArr);
            dimension.DefPoint2.ArrInsertPoint(newArr);
            dimension.DefPoint3.ArrInsertPoint(newArr);
            dimension.DefPoint4.ArrInsertPoint(newArr);
            dimension.DimText.ArrInsertString(newArr);
            dimension.Layer.ArrInsertLayer(newArr);
            dimension.LinePosition.ArrInsertPoint(newArr);
            dimension.LineTypeScale.ArrInsertDouble(newArr);
            dimension.Rotation.ArrInsertDouble(newArr);
            dimension.Style.ArrInsertDimStyle(newArr);
            if (dimension.TextStyle != null)
            {
                newArr.Add("1");
                dimension.TextStyle.ArrInsertTextStyle(newArr);
            }
            else
            {
                newArr.Add("0");
            }
            // Type is added as it is, so an enum value appears as its member name.
            newArr.Add(dimension.Type);
            dimension.View.ArrInsertDouble(newArr);
        }

        public static void SQLRectArray(this RectArray rectArray, SQLiteCommand command)
        {//此处注意统一annotativeData的顺序
            // The embedded primitive's sections are written inline, without a marker or
            // PrimitiveType and without scripts. The insert point and row values follow it.
            rectArray.ArrayAngle.SQLInsertDouble(command);
            rectArray.Column.SQLInsertDouble(command);
            rectArray.ColumnOffSet.SQLInsertDouble(command);
            rectArray.Primitive.SQLConfiguration(command);
            rectArray.Primitive.SQLModelOther(command);
            rectArray.Primitive.SQLParameter(command);
            rectArray.Primitive.SQLDouble(command);
            rectArray.Primitive.SQLString(command);
            rectArray.Primitive.SQLPoint(command);
            rectArray.Primitive.SQLLayer(command);
            rectArray.Primitive.SQLTextStyle(command);
            rectArray.Primitive.SQLFigure(command);
            // The insert point is written as its auto-scale flag and the X and Y expressions, five
            // rows.
            InsertValue(command, rectArray.RecrtInsertPoint.IsAutoScale);
            rectArray.RecrtInsertPoint.X.SQLInsertDouble(command);
            rectArray.RecrtInsertPoint.Y.SQLInsertDouble(command);
            rectArray.Row.SQLInsertDouble(command);
            rectArray.RowOffSet.SQLInsertDouble(command);
            rectArray.View.SQLInsertDouble(command);
        }

        public static void ArrRectArray(this RectArray rectArray, ArrayList newArr)
        {//此处注意统一annotativeData的顺序
            // Column values come first, then the embedded primitive's sections, which omit the
            // text styles written by SQLRectArray and all scripts. After that come the insert
            // point and the Row, RowOffSet and View pairs. Changing any of these steps shifts the
            // rest of the record.
            rectArray.ArrayAngle.ArrInsertDouble(newArr);
            rectArray.Column.ArrInsertDouble(newArr);
            rectArray.ColumnOffSet.ArrInsertDouble(newArr);
            rectArray.Primitive.ArrConfiguration(newArr);
            rectArray.Primitive.ArrModelOther(newArr);
            rectArray.Primitive.ArrParameter(newArr);
            rectArray.Primitive.ArrDouble(newArr);
            rectArray.Primitive.ArrString(newArr);
            rectArray.Primitive.ArrPoint(newArr);
            rectArray.Primitive.ArrLayer(newArr);
            rectArray.Primitive.ArrFigure(newArr);
            // The insert point's auto-scale setting becomes a T/F letter here, in the same
            // position SQLRectArray uses for its IsAutoScale row.
            if (rectArray.RecrtInsertPoint.IsAutoScale)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            rectArray.RecrtInsertPoint.X.ArrInsertDouble(newArr);
            rectArray.RecrtInsertPoint.Y.ArrInsertDouble(newArr);
            rectArray.Row.ArrInsertDouble(newArr);
            rectArray.RowOffSet.ArrInsertDouble(newArr);
            rectArray.View.ArrInsertDouble(newArr);
        }

        public static void SQLPolarArray(this PolarArray polarArray, SQLiteCommand command)
        {//此处注意统一annotativeData的顺序
            // Unlike the rectangular array, the insert point comes before the embedded primitive.
            // Type, Total and View follow the primitive's sections.
            polarArray.FillAngle.SQLInsertDouble(command);
            polarArray.ItemAngle.SQLInsertDouble(command);
            InsertValue(command, polarArray.PolarInsertPoint.IsAutoScale);
            polarArray.PolarInsertPoint.X.SQLInsertDouble(command);
            polarArray.PolarInsertPoint.Y.SQLInsertDouble(command);
            polarArray.Primitive.SQLConfiguration(command);
            polarArray.Primitive.SQLModelOther(command);
            polarArray.Primitive.SQLParameter(command);
            polarArray.Primitive.SQLDouble(command);
            polarArray.Primitive.SQLString(command);
            polarArray.Primitive.SQLPoint(command);
            polarArray.Primitive.SQLLayer(command);
            polarArray.Primitive.SQLTextStyle(command);
            polarArray.Primitive.SQLFigure(command);
            InsertValue(command, polarArray.Type);
            polarArray.Total.SQLInsertDouble(command);
            polarArray.View.SQLInsertDouble(command);
        }

        public static void ArrPolarArray(this PolarArray polarArray, ArrayList newArr)
        {//此处注意统一annotativeData的顺序
            // Writes FillAngle, ItemAngle, the insert point, the embedded primitive's sections
            // (without text styles or scripts), then Type, Total and View. The insert point comes
            // before the primitive, the opposite of ArrRectArray.
            polarArray.FillAngle.ArrInsertDouble(newArr);
            polarArray.ItemAngle.ArrInsertDouble(newArr);
            if (polarArray.PolarInsertPoint.IsAutoScale)
            {
                newArr.Add("T");
            }
            else
            {
                newArr.Add("F");
            }
            polarArray.PolarInsertPoint.X.ArrInsertDouble(newArr);
            polarArray.PolarInsertPoint.Y.ArrInsertDouble(newArr);
            polarArray.Primitive.ArrConfiguration(newArr);
            polarArray.Primitive.ArrModelOther(newArr);
            polarArray.Primitive.ArrParameter(newArr);
            polarArray.Primitive.ArrDouble(newArr);
            polarArray.Primitive.ArrString(newArr);
            polarArray.Primitive.ArrPoint(newArr);
            polarArray.Primitive.ArrFigure(newArr);
            newArr.Add(polarArray.Type);
            polarArray.Total.ArrInsertDouble(newArr);
            polarArray.View.ArrInsertDouble(newArr);
        }

        public static void SQLHantchPropertise(this Hatch hantchPropertise, SQLiteCommand command)
        {
            // Writes DrawBoundary, two colors and several scalars, then flagged sections for
            // HatchBlock, HatchOrigin and HatchPattern, and finally HatchScale,
            // Solid2dTransparency, Xdir and Ydir. All three colors are written without flags, so
            // they must be non-null.
            InsertValue(command, hantchPropertise.DrawBoundary);
            hantchPropertise.FillBKColor.SQLColor(command);
            hantchPropertise.FillColor.SQLColor(command);
            InsertValue(command, hantchPropertise.FillMode);
            InsertValue(command, hantchPropertise.GradientAngle);
            hantchPropertise.GradientColor2.SQLColor(command);
            InsertValue(command, hantchPropertise.GradientTypeProp);
            InsertValue(command, hantchPropertise.HatchAngle);
            // The block section is Deleted, a flagged entity list, ExternalReferencePath,
            // IsXrefUnloaded, Name, the origin point reference and VisibleOnForms.
            if (hantchPropertise.HatchBlock != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, hantchPropertise.HatchBlock.Deleted);
                if (hantchPropertise.HatchBlock.Entities != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    InsertValue(command, hantchPropertise.HatchBlock.Entities.Count);
                    for (int j = 0; j < hantchPropertise.HatchBlock.Entities.Count; j++)
                    {
                        // From each entity only Last is read: its Name, Note and Number, then its
                        // primitive's View as Content and Value rows.
                        InsertValue(command, hantchPropertise.HatchBlock.Entities[j].Last.Name);
                        InsertValue(command, hantchPropertise.HatchBlock.Entities[j].Last.Note);
                        InsertValue(command, hantchPropertise.HatchBlock.Entities[j].Last.Number);
                        hantchPropertise.HatchBlock.Entities[j].Last.Primitive.View.SQLInsertDouble(command);
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                InsertValue(command, hantchPropertise.HatchBlock.ExternalReferencePath);
                InsertValue(command, hantchPropertise.HatchBlock.IsXrefUnloaded);
                InsertValue(command, hantchPropertise.HatchBlock.Name);
                hantchPropertise.HatchBlock.Origin.SQLInsertPoint(command);
                InsertValue(command, hantchPropertise.HatchBlock.VisibleOnForms);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, hantchPropertise.HatchMode);
            if (hantchPropertise.HatchOrigin != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                hantchPropertise.HatchOrigin.SQLInsertPoint(command);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            if (hantchPropertise.HatchPattern != null)
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                command.ExecuteNonQuery();
                InsertValue(command, hantchPropertise.HatchPattern.Deleted);
                if (hantchPropertise.HatchPattern.grPatternLines != null)
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                    command.ExecuteNonQuery();
                    InsertValue(command, hantchPropertise.HatchPattern.grPatternLines.Count);
                    // Each pattern line inserts its Angle, a flagged dash list and then Offset and
                    // Origin. Offset and Origin are written in full through SQLInsertPointEntry,
                    // five rows each.
                    for (int i = 0; i < hantchPropertise.HatchPattern.grPatternLines.Count; i++)
                    {
                        InsertValue(command, hantchPropertise.HatchPattern.grPatternLines[i].Angle);
                        if (hantchPropertise.HatchPattern.grPatternLines[i].Dashes != null)
                        {
                            command.CommandText = "INSERT INTO Test VALUES(\"" + "1" + "\")";
                            command.ExecuteNonQuery();
                            InsertValue(command, hantchPropertise.HatchPattern.grPatternLines[i].Dashes.Count);
                            for (int j = 0; j < hantchPropertise.HatchPattern.grPatternLines[i].Dashes.Count; j++)
                            {
                                InsertValue(command, hantchPropertise.HatchPattern.grPatternLines[i].Dashes[j]);
                            }
                        }
                        else
                        {
                            command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                            command.ExecuteNonQuery();
                        }
                        hantchPropertise.HatchPattern.grPatternLines[i].Offset.SQLInsertPointEntry(command);
                        hantchPropertise.HatchPattern.grPatternLines[i].Origin.SQLInsertPointEntry(command);
                    }
                }
                else
                {
                    command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                    command.ExecuteNonQuery();
                }
                // The pattern name comes after all pattern lines, so the whole line list has to be
                // passed over before the name is reached.
                InsertValue(command, hantchPropertise.HatchPattern.Name);
            }
            else
            {
                command.CommandText = "INSERT INTO Test VALUES(\"" + "0" + "\")";
                command.ExecuteNonQuery();
            }
            InsertValue(command, hantchPropertise.HatchScale);
            InsertValue(command, hantchPropertise.Solid2dTransparency);
            InsertValue(command, hantchPropertise.Xdir);
            InsertValue(command, hantchPropertise.Ydir);

        }

        public static void ArrHantchPropertise(this Hatch hantchPropertise, ArrayList newArr)
        {
            // The list form of the hatch leaves out all three colors and encodes FillMode through
            // ConstFill. The later sections match SQLHantchPropertise, except that HatchOrigin is
            // flagged differently.
            newArr.Add(hantchPropertise.DrawBoundary);
            newArr.Add(ConstFill(hantchPropertise.FillMode.ToString()));
            newArr.Add(hantchPropertise.GradientAngle);
            newArr.Add(hantchPropertise.GradientTypeProp);
            newArr.Add(hantchPropertise.HatchAngle);
            if (hantchPropertise.HatchBlock != null)
            {
                newArr.Add("1");
                // Deleted and the other raw properties are added as they are, without conversion,
                // while IsXrefUnloaded below becomes a T/F letter.
                newArr.Add(hantchPropertise.HatchBlock.Deleted);
                if (hantchPropertise.HatchBlock.Entities != null)
                {
                    newArr.Add("1");
                    newArr.Add(hantchPropertise.HatchBlock.Entities.Count);
                    for (int j = 0; j < hantchPropertise.HatchBlock.Entities.Count; j++)
                    {
                        newArr.Add(hantchPropertise.HatchBlock.Entities[j].Last.Name);
                        newArr.Add(hantchPropertise.HatchBlock.Entities[j].Last.Note);
                        newArr.Add(hantchPropertise.HatchBlock.Entities[j].Last.Number);
                        hantchPropertise.HatchBlock.Entities[j].Last.Primitive.View.ArrInsertDouble(newArr);
                    }
                }
                else
                {
                    newArr.Add("0");
                }
                newArr.Add(hantchPropertise.HatchBlock.ExternalReferencePath);
                if (hantchPropertise.HatchBlock.IsXrefUnloaded)
                {
                    newArr.Add("T");
                }
                else
                {
                    newArr.Add("F");
                }
                newArr.Add(hantchPropertise.HatchBlock.Name);
                hantchPropertise.HatchBlock.Origin.ArrInsertPoint(newArr);
                newArr.Add(hantchPropertise.HatchBlock.VisibleOnForms);
            }
            else
            {
                newArr.Add("0");
            }
            newArr.Add(hantchPropertise.HatchMode);
            if (hantchPropertise.HatchOrigin != null)
            {
                // HatchOrigin writes "1" and its name only when both the origin and its Name are
                // non-null. Otherwise it writes "0", so an origin without a name is written the
                // same as no origin.
                if (hantchPropertise.HatchOrigin.Name != null)
                {
                    newArr.Add("1");
                    hantchPropertise.HatchOrigin.ArrInsertPoint(newArr);
                }
                else
                {
                    newArr.Add("0");
                }
            }
            else
            {
                newArr.Add("0");
            }
            if (hantchPropertise.HatchPattern != null)
            {
                newArr.Add("1");
                newArr.Add(hantchPropertise.HatchPattern.Deleted);
                if (hantchPropertise.HatchPattern.grPatternLines != null)
                {
                    newArr.Add("1");
                    newArr.Add(hantchPropertise.HatchPattern.grPatternLines.Count);
                    for (int i = 0; i < hantchPropertise.HatchPattern.grPatternLines.Count; i++)
                    {
                        // Each pattern line writes Angle, a flagged dash list and two full points
                        // of five values each. A line with two dashes takes 1 + 2 + 2 + 5 + 5 = 15
                        // values.
                        newArr.Add(hantchPropertise.HatchPattern.grPatternLines[i].Angle);
                        if (hantchPropertise.HatchPattern.grPatternLines[i].Dashes != null)
                        {
                            newArr.Add("1");
                            newArr.Add(hantchPropertise.HatchPattern.grPatternLines[i].Dashes.Count);
                            for (int j = 0; j < hantchPropertise.HatchPattern.grPatternLines[i].Dashes.Count; j++)
                            {
                                newArr.Add(hantchPropertise.HatchPattern.grPatternLines[i].Dashes[j]);
                            }
                        }
                        else
                        {
                            newArr.Add("0");
                        }
                        hantchPropertise.HatchPattern.grPatternLines[i].Offset.ArrInsertPointEntry(newArr);
                        hantchPropertise.HatchPattern.grPatternLines[i].Origin.ArrInsertPointEntry(newArr);
                    }
                }
                else
                {
                    newArr.Add("0");
                }
                newArr.Add(hantchPropertise.HatchPattern.Name);
            }
            else
            {
                newArr.Add("0");
            }
            // Four trailing scalars close the hatch record in the same order as
            // SQLHantchPropertise.
            newArr.Add(hantchPropertise.HatchScale);
            newArr.Add(hantchPropertise.Solid2dTransparency);
            newArr.Add(hantchPropertise.Xdir);
            newArr.Add(hantchPropertise.Ydir);

        }

        public static void SQLThreeTuple(this ThreeTuple<double> temp, SQLiteCommand command)
        {
            // Inserts the three components as rows in X, Y, Z order.
            InsertValue(command, temp.X);
            InsertValue(command, temp.Y);
            InsertValue(command, temp.Z);
        }

        public static void ArrThreeTuple(this ThreeTuple<double> temp, ArrayList newArr)
        {
            // Adds X, Y and Z as doubles, without truncation.
            newArr.Add(temp.X);
            newArr.Add(temp.Y);
            newArr.Add(temp.Z);
        }

        public static void SQLInsertHatchPattern(this HatchPattern HatchPattern, SQLiteCommand command)
        {
            // A hatch pattern reference is stored by name only.
            InsertValue(command, HatchPattern.Name);
        }

        public static void ArrInsertHatchPattern(this HatchPattern HatchPattern, ArrayList newArr)
        {
            // Writes only the pattern name; the pattern's lines are written only through the full
            // hatch record.
            newArr.Add(HatchPattern.Name);
        }
        #endregion  
    }
}
