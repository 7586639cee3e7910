/*
 * Rebuilds ComplexPrimitive objects from a flat array of string tokens, reading fields in a fixed
 * order with a shared cursor. Each method takes the array and a starting index, assigns one token
 * per field and returns the index just past the last token it consumed, so a caller can chain
 * calls over the same array. Optional sections start with a marker token: when it matches, the
 * section's tokens follow; otherwise only that one token is skipped and the target is set to null.
 * The ConvertModelOther variants differ in whether ResultState tokens appear and in how markers
 * and booleans are spelled. The two ConvertParameter variants use the token at index 1 as a
 * numeric switch for which optional fields are present.
 */
using System;
using System.Data.SQLite;
using UIData;
using Analysis;
using GUIT;
using CommonT;
namespace SQL
{
    public static partial class OpenSQLite
    {
            #region 其他类型
        /// <summary>
        /// Reads the insertion point, layer, rotation, flags, counters, note, type, scale, view
        /// values and view groups in that fixed order, where each numeric group is a Content,
        /// ResultState and Value triple. For example, starting at count 0 the insertion point uses
        /// tokens 0 to 6, so the layer marker is read at index 7.
        /// </summary>
        public static Int32 ConvertModelOther(this ComplexPrimitive readString,string[] stringEmp, Int32 count)
        {
            // Convert.ToBoolean accepts only the texts True or False, ignoring case; any other
            // token throws FormatException, as do unparsable numbers further on.
            readString.InsertingPoint.IsAutoScale = Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.InsertingPoint.X.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.X.ResultState = ConvertResultState( stringEmp[count]);
            count++;
            readString.InsertingPoint.X.Value = Convert.ToDouble( stringEmp[count]);
            count++;
            readString.InsertingPoint.Y.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.Y.ResultState = ConvertResultState( stringEmp[count]);
            count++;
            readString.InsertingPoint.Y.Value = Convert.ToDouble( stringEmp[count]);
            count++;

            // Two-level marker for the layer: the outer token says whether a layer exists at all,
            // the inner one whether its details follow.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    // ConvertInsertLayer continues from the same cursor, and its returned index
                    // replaces count, so the following fields line up with wherever the layer data
                    // ended.
                    count=ConvertInsertLayer(readString,stringEmp,count);
                }
                else
                {
                    // Inner marker absent: the layer object is kept but its Name is cleared, and
                    // only the marker token is consumed.
                    readString.InsertLayer.Name = null;
                    count++;
                }
            }
            else
            {
                // Outer marker absent: the whole layer is dropped and only one token is used.
                readString.InsertLayer = null;
                count++;
            }

            // Optional rotation angle: four tokens when the marker is present (marker, Content,
            // ResultState, Value), one token when it is absent.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.InsertRotationAngle.Content = stringEmp[count];
                count++;
                readString.InsertRotationAngle.ResultState = ConvertResultState( stringEmp[count]);
                count++;
                readString.InsertRotationAngle.Value = Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.InsertRotationAngle = null;
                count++;
            }
            // Fixed block of three booleans, five integer counters, then the note and type
            // strings; these ten tokens are read with no marker.
            readString.IsHeaderFile =Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.IsInsertRotate =Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.IsRetainView =Convert.ToBoolean( stringEmp[count]);
            count++;
            // The NextNumber counters go through Convert.ToInt32, which rejects decimal text such
            // as 2.5.
            readString.NextNumberDoubleExpressions =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberFigures =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberParameters =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberPoints =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberStringExpressions =Convert.ToInt32( stringEmp[count]);
            count++;
            // Note and PrimitiveType are copied as raw text without parsing.
            readString.Note =stringEmp[count];
            count++;
            readString.PrimitiveType = stringEmp[count];
            count++;
        
            // ScaleInsert, View and ViewFiltered follow the same pattern as the rotation angle,
            // each costing four tokens when present or one when absent.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.ScaleInsert.Content = stringEmp[count];
                count++;
                readString.ScaleInsert.ResultState = ConvertResultState( stringEmp[count]);
                count++;
                readString.ScaleInsert.Value = Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.ScaleInsert = null;
                count++;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.View.Content = stringEmp[count];
                count++;
                readString.View.ResultState = ConvertResultState( stringEmp[count]);
                count++;
                readString.View.Value =Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.View = null;
                count++;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.ViewFiltered.Content = stringEmp[count];
                count++;
                readString.ViewFiltered.ResultState = ConvertResultState( stringEmp[count]);
                count++;
                readString.ViewFiltered.Value =Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.ViewFiltered = null;
                count++;
            }
            // View groups: after the marker comes a group count, then for each group its own
            // marker, an item count and that many integers. For example, the tokens marker, 2,
            // marker, 3, 5, 6, 7 and a non-marker give group 0 the items 5, 6 and 7, and group 1
            // consumes one token.
            if (stringEmp[count] == "!NULL")
            {
                count++;
               
                Int32 countss = Convert.ToInt32( stringEmp[count]);
                count++;
                for (Int32 i = 0; i < countss; i++)
                {
                    // Each group is taken from the existing ViewGroups by position rather than
                    // created here, and the parsed items are appended to it.
                    BusinessCollection<int> d = readString.ViewGroups[i];
                    if (stringEmp[count] == "!NULL")
                    {
                        count++;
                        Int32 countsss = Convert.ToInt32( stringEmp[count]);
                        count++;
                        for (Int32 j = 0; j < countsss; j++)
                        {
                            // Items are parsed as Int32 and added in stream order.
                            d.Add(Convert.ToInt32( stringEmp[count]));
                            count++;
                        }
                    }
                    else
                    {
                        d = null;
                        count++;
                    }
                }
            }
            else
            {
                count++;
                // With no view-group section, only the first slot of ViewGroups is set to null,
                // after the single marker token is consumed.
                readString.ViewGroups[0] = null;

            }

            // The returned index points at the first token after the view groups, ready for the
            // next reader.
            return count;
        }
        #endregion
        #region 其他类型(双重乘板)
        /// <summary>
        /// Same field order as ConvertModelOther but with no ResultState tokens, so each value
        /// group is a Content and Value pair and a present optional group costs three tokens
        /// instead of four.
        /// </summary>
        public static Int32 ConvertModelOther1(this ComplexPrimitive readString, string[] stringEmp, Int32 count)
        {
            readString.InsertingPoint.IsAutoScale = Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.InsertingPoint.X.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.X.Value = Convert.ToDouble( stringEmp[count]);
            count++;
            readString.InsertingPoint.Y.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.Y.Value = Convert.ToDouble( stringEmp[count]);
            count++;

            // Layer handling matches ConvertModelOther, including the hand-off to
            // ConvertInsertLayer that sets the cursor.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    count=ConvertInsertLayer(readString,stringEmp,count);
                }
                else
                {
                    readString.InsertLayer.Name = null;
                    count++;
                }
            }
            else
            {
                readString.InsertLayer = null;
                count++;
            }

            // Present: marker, Content and Value, three tokens; absent: one token and the angle
            // becomes null.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.InsertRotationAngle.Content = stringEmp[count];
                count++;
                readString.InsertRotationAngle.Value = Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.InsertRotationAngle = null;
                count++;
            }
            readString.IsHeaderFile = Convert.ToBoolean(stringEmp[count]);
            count++;
            readString.IsInsertRotate =Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.IsRetainView =Convert.ToBoolean( stringEmp[count]);
            count++;
            readString.NextNumberDoubleExpressions =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberFigures =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberParameters =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberPoints =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.NextNumberStringExpressions =Convert.ToInt32( stringEmp[count]);
            count++;
            readString.Note =stringEmp[count];
            count++;
            readString.PrimitiveType =stringEmp[count];
            count++;
        
            // Scale and both view values use the same three-or-one token pattern.
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.ScaleInsert.Content = stringEmp[count];
                count++;
                readString.ScaleInsert.Value = Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.ScaleInsert = null;
                count++;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.View.Content = stringEmp[count];
                count++;
                readString.View.Value =Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.View = null;
                count++;
            }
            if (stringEmp[count] == "!NULL")
            {
                count++;
                readString.ViewFiltered.Content = stringEmp[count];
                count++;
                readString.ViewFiltered.Value =Convert.ToDouble( stringEmp[count]);
                count++;
            }
            else
            {
                readString.ViewFiltered = null;
                count++;
            }
            // The view-group section is read exactly as in ConvertModelOther, with the same marker
            // token.
            if (stringEmp[count] == "!NULL")
            {
                count++;
               
                Int32 countss = Convert.ToInt32( stringEmp[count]);
                count++;
                for (Int32 i = 0; i < countss; i++)
                {
                    BusinessCollection<int> d = readString.ViewGroups[i];
                    if (stringEmp[count] == "!NULL")
                    {
                        count++;
                        Int32 countsss = Convert.ToInt32( stringEmp[count]);
                        count++;
                        for (Int32 j = 0; j < countsss; j++)
                        {
                            d.Add(Convert.ToInt32( stringEmp[count]));
                            count++;
                        }
                    }
                    else
                    {
                        d = null;
                        count++;
                    }
                }
            }
            else
            {
                count++;
                readString.ViewGroups[0] = null;

            }

            return count;
        }
        #endregion


        #region 其他类型(双重乘板)RAD
        /// <summary>
        /// Reads the same Content and Value layout as ConvertModelOther1, but flags are encoded as
        /// T for true, and optional sections are marked present by the token 1 instead of the
        /// marker used by the other readers.
        /// </summary>
        public static Int32 ConvertModelOther2(this ComplexPrimitive readString, string[] stringEmp, Int32 count)
        {
            // Any token other than T, including t or True, yields false, so the boolean fields
            // here never throw.
            if (stringEmp[count] == "T")
            {
                readString.InsertingPoint.IsAutoScale = true;
            }
            else
            {
                readString.InsertingPoint.IsAutoScale = false;
            }
           
            count++;
            readString.InsertingPoint.X.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.X.Value = Convert.ToDouble(stringEmp[count]);
            count++;
            readString.InsertingPoint.Y.Content = stringEmp[count];
            count++;
            readString.InsertingPoint.Y.Value = Convert.ToDouble(stringEmp[count]);
            count++;

            // The token 1 acts as the presence marker; anything else, such as 0, means absent and
            // consumes one token.
            if (stringEmp[count] == "1")
            {
                count++;
                if (stringEmp[count] == "1")
                {
                    count++;
                    count = ConvertInsertLayer(readString, stringEmp, count);
                }
                else
                {
                    readString.InsertLayer.Name = null;
                    count++;
                }
            }
            else
            {
                readString.InsertLayer = null;
                count++;
            }

            if (stringEmp[count] == "1")
            {
                count++;
                readString.InsertRotationAngle.Content = stringEmp[count];
                count++;
                readString.InsertRotationAngle.Value = Convert.ToDouble(stringEmp[count]);
                count++;
            }
            else
            {
                readString.InsertRotationAngle = null;
                count++;
            }
            // Each flag consumes exactly one token whichever branch runs, because count is
            // advanced after the if.
            if (stringEmp[count] == "T")
            {
                readString.IsHeaderFile = true;
            }
            else
            {
                readString.IsHeaderFile = false;
            }
            count++;
            if (stringEmp[count] == "T")
            {
                readString.IsInsertRotate = true;
            }
            else
            {
                readString.IsInsertRotate = false;
            }
            count++;
            if (stringEmp[count] == "T")
            {
                readString.IsRetainView = true;
            }
            else
            {
                readString.IsRetainView = false;
            }
            count++;
            // The counters still go through Convert.ToInt32, so these tokens must be integer text.
            readString.NextNumberDoubleExpressions = Convert.ToInt32(stringEmp[count]);
            count++;
            readString.NextNumberFigures = Convert.ToInt32(stringEmp[count]);
            count++;
            readString.NextNumberParameters = Convert.ToInt32(stringEmp[count]);
            count++;
            readString.NextNumberPoints = Convert.ToInt32(stringEmp[count]);
            count++;
            readString.NextNumberStringExpressions = Convert.ToInt32(stringEmp[count]);
            count++;
            readString.Note = stringEmp[count];
            count++;
            readString.PrimitiveType = stringEmp[count];
            count++;

            if (stringEmp[count] == "1")
            {
                count++;
                readString.ScaleInsert.Content = stringEmp[count];
                count++;
                readString.ScaleInsert.Value = Convert.ToDouble(stringEmp[count]);
                count++;
            }
            else
            {
                readString.ScaleInsert = null;
                count++;
            }
            if (stringEmp[count] == "1")
            {
                count++;
                readString.View.Content = stringEmp[count];
                count++;
                readString.View.Value = Convert.ToDouble(stringEmp[count]);
                count++;
            }
            else
            {
                readString.View = null;
                count++;
            }
            if (stringEmp[count] == "1")
            {
                count++;
                readString.ViewFiltered.Content = stringEmp[count];
                count++;
                readString.ViewFiltered.Value = Convert.ToDouble(stringEmp[count]);
                count++;
            }
            else
            {
                readString.ViewFiltered = null;
                count++;
            }
            // View groups use 1 as each marker: for example 1, 1, 1, 2, 4, 9 reads one group whose
            // items 4 and 9 are added to group 0.
            if (stringEmp[count] == "1")
            {
                count++;

                Int32 countss = Convert.ToInt32(stringEmp[count]);
                count++;
                for (Int32 i = 0; i < countss; i++)
                {
                    BusinessCollection<int> d = readString.ViewGroups[i];
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        Int32 countsss = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (Int32 j = 0; j < countsss; j++)
                        {
                            d.Add(Convert.ToInt32(stringEmp[count]));
                            count++;
                        }
                    }
                    else
                    {
                        d = null;
                        count++;
                    }
                }
            }
            else
            {
                count++;
                readString.ViewGroups[0] = null;

            }

            return count;
        }
        #endregion






        /// <summary>
        /// A static delegate field shared by the whole class; inside the ConvertParameter loops,
        /// the local Parameter variable named d hides it.
        /// </summary>
        static Action<ExpressionEntry<string>> d;
       
       
        
        /// <summary>
        /// Reads a parameter count, then that many Parameter records, each appended to
        /// readString.Parameters after any already there. Each record is nine scalar tokens and a
        /// ResultState token, then optional sub-values depending on the token at index 1, then an
        /// optional list of Subparameter entries.
        /// </summary>
        public static Int32 ConvertParameter(this ComplexPrimitive readString, string[] stringEmp, Int32 count)
        {
            // A count of zero or less skips the loop and returns the index just past the count
            // token.
            Int32 countpara = Convert.ToInt32(stringEmp[count]);
            count++;
            for (Int32 i = 0; i < countpara; i++)
            {
                Parameter d = new Parameter();
                d.Type = stringEmp[count];
                count++;
                d.IsAdvanced = Convert.ToBoolean(stringEmp[count]);
                count++;
                d.Group = stringEmp[count];
                count++;
                d.CountCol = Convert.ToInt32(stringEmp[count]);
                count++;
                d.Name = stringEmp[count];
                count++;
                d.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                d.Note = stringEmp[count];
                count++;
                d.Value = stringEmp[count];
                count++;
                d.Content = stringEmp[count];
                count++;
                d.ResultState = ConvertResultState(stringEmp[count]);
                count++;
                // SubValues is emptied before the stream decides its contents.
                d.SubValues.Clear();
                // stringEmp[1] is parsed as a number on every iteration and compared with 4. Above
                // 4, the stream may carry an explicit sub-value list; otherwise no sub-value
                // tokens are read. For example, 5 takes the first branch, while 4 or 3 take the
                // second.
                if (Convert.ToDouble( stringEmp[1])>4)
                {
                    // If this token is not the marker, count is not advanced, and the same token
                    // is next read as the subparameter marker.
                    if (stringEmp[count] == "!NULL")
                    {
                        count++;
                        Int32 countsss = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (Int32 j = 0; j < countsss; j++)
                        {
                            d.SubValues.Add(stringEmp[count]);
                            count++;
                        }
                    }
                }
                else
                {
                    // For a value of 4 or less, a fresh empty collection replaces SubValues. A
                    // Type equal to one of the thirteen listed names is moved into SubValues, and
                    // Type becomes the single library name.
                    d.SubValues = new BusinessCollection<string>();
                    if (d.Type == "热轧普通工字钢" || d.Type == "热轧轻型工字钢" || d.Type == "宽翼缘H型钢" || d.Type == "中翼缘H型钢" || d.Type == "窄翼缘H型钢" || d.Type == "薄壁H型钢" || d.Type == "热轧普通槽钢" || d.Type == "热轧轻型槽钢" || d.Type == "热轧无缝钢管" || d.Type == "电焊钢管" || d.Type == "螺旋焊钢管" || d.Type == "等边单角钢" || d.Type == "不等边单角钢"
                        )
                    {
                        d.SubValues.Add(d.Type);
                        d.Type = "钢截面库";
                    }
                }
                // Subparameters: marker, count, then for each entry IsChecked, Name, Value and an
                // optional Paras list.
                d.Subparameters.Clear();
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    Int32 c = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (Int32 j = 0; j < c; j++)
                    {
                        Subparameter s = new Subparameter();
                        s.IsChecked = Convert.ToBoolean(stringEmp[count]);
                        count++;
                        s.Name = stringEmp[count];
                        count++;
                        s.Value = stringEmp[count];
                        count++;
                        // This layout has no separate Content token, so Content copies Value.
                        s.Content = s.Value;
                        // Paras list: marker, count and items; when absent it costs one token and
                        // Paras is set to null.
                        if (stringEmp[count] == "!NULL")
                        {
                            count++;
                            Int32 a = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (Int32 k = 0; k < a; k++)
                            {
                                s.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            s.Paras = null;
                        }
                        d.Subparameters.Add(s);
                    }
                }
                else
                {
                    // Without the marker, Subparameters becomes null rather than empty, and one
                    // token is consumed.
                    d.Subparameters = null;
                    count++;
                }
                readString.Parameters.Add(d);
            }
            return count;
        }
        /// <summary>
        /// Same record layout as ConvertParameter, except that no ResultState token follows
        /// Content. When the token at index 1 is above 9, each Subparameter also carries its own
        /// Content token.
        /// </summary>
        public static Int32 ConvertParameter1(this ComplexPrimitive readString, string[] stringEmp, Int32 count)
        {
            Int32 countpara = Convert.ToInt32(stringEmp[count]);
            count++;
            for (Int32 i = 0; i < countpara; i++)
            {
                Parameter d = new Parameter();
                d.Type = stringEmp[count];
                count++;
                d.IsAdvanced = Convert.ToBoolean(stringEmp[count]);
                count++;
                d.Group = stringEmp[count];
                count++;
                d.CountCol = Convert.ToInt32(stringEmp[count]);
                count++;
                d.Name = stringEmp[count];
                count++;
                d.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                d.Note = stringEmp[count];
                count++;
                d.Value = stringEmp[count];
                count++;
                d.Content = stringEmp[count];
                count++;
                d.SubValues.Clear();
                if (Convert.ToDouble(stringEmp[1]) > 4)
                {
                    if (stringEmp[count] == "!NULL")
                    {
                        count++;
                        Int32 countsss = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (Int32 j = 0; j < countsss; j++)
                        {
                            d.SubValues.Add(stringEmp[count]);
                            count++;
                        }
                    }
                }
                else
                {
                    d.SubValues = new BusinessCollection<string>();
                    if (d.Type == "热轧普通工字钢" || d.Type == "热轧轻型工字钢" || d.Type == "宽翼缘H型钢" || d.Type == "中翼缘H型钢" || d.Type == "窄翼缘H型钢" || d.Type == "薄壁H型钢" || d.Type == "热轧普通槽钢" || d.Type == "热轧轻型槽钢" || d.Type == "热轧无缝钢管" || d.Type == "电焊钢管" || d.Type == "螺旋焊钢管" || d.Type == "等边单角钢" || d.Type == "不等边单角钢"
                        )
                    {
                        d.SubValues.Add(d.Type);
                        d.Type = "钢截面库";
                    }
                }
                d.Subparameters.Clear();
                if (stringEmp[count] == "!NULL")
                {
                    count++;
                    Int32 c = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (Int32 j = 0; j < c; j++)
                    {
                        Subparameter s = new Subparameter();
                        s.IsChecked = Convert.ToBoolean(stringEmp[count]);
                        count++;
                        s.Name = stringEmp[count];
                        count++;
                        s.Value = stringEmp[count];
                        count++;
                        // For example, 10 reads Content from the stream at one extra token per
                        // entry, while 9 or less copies Value as ConvertParameter does.
                        if (Convert.ToDouble(stringEmp[1]) > 9) { s.Content = stringEmp[count]; count++; }
                        else s.Content = s.Value;
                        if (stringEmp[count] == "!NULL")
                        {
                            count++;
                            Int32 a = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (Int32 k = 0; k < a; k++)
                            {
                                s.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            s.Paras = null;
                        }
                        d.Subparameters.Add(s);
                    }
                }
                else
                {
                    d.Subparameters = null;
                    count++;
                }
                readString.Parameters.Add(d);
            }
            // The returned index is just past the last parameter record read.
            return count;
        }
    }
}
