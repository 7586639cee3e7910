/*
 * Rebuilds parameter and expression objects from a flat array of string tokens, reading strictly
 * in sequence through an integer cursor that each method receives as count and moves past every
 * token it consumes. The ComplexPrimitive extensions return the moved cursor, so a caller can run
 * them one after another over the same array; each reads a record count and then that many records
 * of fixed layout. The token order inside each method is the storage format, and changing it would
 * misalign every read that follows. The parameter readers take a format number from the array
 * (stringEmp[1] in ConvertParameter2, stringEmp[0] in ConvertParameterTemp) and use it to decide
 * which optional token groups are present. The double and string readers also append the cursor to
 * MarkCheck, which is shared across this partial class, once before their records and once after
 * them.
 */
using System;
using System.Data.SQLite;
using UIData;
using GUIT;

namespace SQL
{
    public static partial class OpenSQLite
    {
        #region 转换参数值
        /// <summary>
        /// Reads a block of parameter records into readString.Parameters, starting at the record
        /// count token, and returns the index just past the block. The format number in
        /// stringEmp[1] decides which token groups exist. Example with format "10" and one
        /// parameter: the count token is followed by 9 base tokens, then SubValues "1","0" (2
        /// tokens), Subparameters "1","1" (2 tokens) and one subparameter of 5 tokens whose Paras
        /// flag is "0". Starting at count 20, the method returns 20 + 1 + 18 = 39.
        /// </summary>
        public static int ConvertParameter2(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Number of parameter records that follow. A non-numeric token makes Convert.ToInt32
            // throw FormatException. A zero count skips the loop, so the method returns count + 1.
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            // Each pass consumes one whole parameter record. Its length is not fixed, because
            // several flag tokens decide whether more tokens follow.
            for (int j = 0; j < Counter; j++)
            {
                Parameter temp1 = new Parameter(); ;
                temp1.Type = stringEmp[count];
                count++;
                // Only the exact token "T" sets the flag. Any other token, including "F" or an
                // empty string, gives false. One token is consumed either way.
                if (stringEmp[count] == "T")
                {
                    temp1.IsAdvanced = true;
                }
                else
                {
                    temp1.IsAdvanced = false;
                }
                count++;
                temp1.Group = stringEmp[count];
                count++;

                // CountCol and later Number are parsed as integers. A bad token throws at this
                // point, before the record is added, so Parameters keeps only the records that
                // were completed earlier.
                temp1.CountCol = Convert.ToInt32(stringEmp[count]);
                count++;
                temp1.Name = stringEmp[count];
                count++;
                temp1.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp1.Note = stringEmp[count];
                count++;
                temp1.Value = stringEmp[count];
                count++;
                temp1.Content = stringEmp[count];
                count++;
                // The collection is emptied before it is refilled, so nothing left in a freshly
                // built Parameter mixes with the values read here.
                temp1.SubValues.Clear();
                if (Convert.ToDouble(stringEmp[1]) > 4)
                {
                    // A "1" token means a length and that many values follow.
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter1 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        // Example: the tokens "1","2","A","B" add A and B and move the cursor by
                        // 4.
                        for (int i1 = 0; i1 < counter1; i1++)
                        {
                            temp1.SubValues.Add(stringEmp[count]);
                            count++;
                        }
                    }
                }
                else
                {
                    // Older formats store no SubValues. The list is rebuilt instead: if Type is
                    // one of the thirteen names tested here, that name moves into SubValues and
                    // Type is replaced by the fixed name assigned on the next branch line.
                    // Otherwise SubValues stays empty.
                    temp1.SubValues = new BusinessCollection<string>();
                    if (temp1.Type == "热轧普通工字钢" || temp1.Type == "热轧轻型工字钢" || temp1.Type == "宽翼缘H型钢" ||
                        temp1.Type == "中翼缘H型钢" || temp1.Type == "窄翼缘H型钢" || temp1.Type == "薄壁H型钢" ||
                        temp1.Type == "热轧普通槽钢" || temp1.Type == "热轧轻型槽钢" || temp1.Type == "热轧无缝钢管" ||
                        temp1.Type == "电焊钢管" || temp1.Type == "螺旋焊钢管" || temp1.Type == "等边单角钢" || temp1.Type == "不等边单角钢")
                    {
                        temp1.SubValues.Add(temp1.Type);
                        temp1.Type = "钢截面库";
                    }
                }

                // The Subparameters group is present in every format version, so this block runs
                // without a version check.
                temp1.Subparameters.Clear();
                // With a flag of "1", a count and that many subparameter records follow. Any other
                // flag consumes one token and leaves the list null.
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        // Subparameter record layout: check flag, Name, Value, Content (stored
                        // only in newer formats), then a Paras block. That makes at least 4 tokens
                        // when the format is 9 or below and at least 5 when it is above 9.
                        Subparameter temp2 = new Subparameter();
                        // As with IsAdvanced, only "T" counts as checked.
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        // Formats above 9 store Content as its own token. Older ones have no such
                        // token, so Content copies Value and is never left unset.
                        if (Convert.ToDouble(stringEmp[1]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        // Paras flag: "1" is followed by a count and that many strings. For
                        // example, "1","3","a","b","c" adds three entries and moves the cursor by
                        // 5.
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            // The non-"1" flag still takes up a token and is skipped here. Paras
                            // then ends up null, not empty, and code reading it has to allow for
                            // that.
                            count++;
                            temp2.Paras = null;
                        }

                        // The subparameter is added only after all of its tokens have been read.
                        temp1.Subparameters.Add(temp2);
                    }
                }
                else
                {
                    // A null list, not an empty one, marks an absent group. The one flag token is
                    // skipped so the cursor stays aligned.
                    temp1.Subparameters = null;
                    count++;
                }

                // Formats above 13 add six more subparameter lists, read in the fixed order One
                // through Six. Each uses the same flag/count/record layout as Subparameters. In
                // older formats these lists are not touched at all and no tokens are consumed for
                // them.
                if (Convert.ToDouble(stringEmp[1]) > 13)
                {
                    // First extra list. It is cleared and refilled from the tokens, or set to null
                    // when its flag is not "1".
                    temp1.SubparametersOne.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Same record layout as for Subparameters. The Content check against 9
                            // always passes inside this branch, because the format here is already
                            // above 13.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                // Skips the Paras flag token when no Paras list is stored.
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersOne.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent first list becomes null, and its single flag token is
                        // consumed.
                        temp1.SubparametersOne = null;
                        count++;
                    }

                    // Second extra list. It starts right after the last token of the first list,
                    // so both must be written in this same order.
                    temp1.SubparametersTwo.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Same record layout as above.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersTwo.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent second list becomes null after its flag token is skipped.
                        temp1.SubparametersTwo = null;
                        count++;
                    }

                    // Third extra list, with the same flag, count and record layout.
                    temp1.SubparametersThree.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Record fields in order: check flag, Name, Value, Content, Paras
                            // block.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersThree.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent third list becomes null and uses up one token.
                        temp1.SubparametersThree = null;
                        count++;
                    }

                    // Fourth extra list, read directly after the third.
                    temp1.SubparametersFour.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Same record layout as the other lists.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersFour.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent fourth list becomes null and uses up one token.
                        temp1.SubparametersFour = null;
                        count++;
                    }

                    // Fifth extra list.
                    temp1.SubparametersFive.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Same record layout as the other lists.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersFive.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent fifth list becomes null and uses up one token.
                        temp1.SubparametersFive = null;
                        count++;
                    }

                    // Sixth and last extra list. After it the cursor points at the next parameter
                    // record, or at whatever follows the block.
                    temp1.SubparametersSix.Clear();
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter2 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i2 = 0; i2 < counter2; i2++)
                        {
                            // Same record layout as the other lists.
                            Subparameter temp2 = new Subparameter();
                            if (stringEmp[count] == "T")
                            {
                                temp2.IsChecked = true;
                            }
                            else
                            {
                                temp2.IsChecked = false;
                            }
                            count++;
                            temp2.Name = stringEmp[count];
                            count++;
                            temp2.Value = stringEmp[count];
                            count++;
                            if (Convert.ToDouble(stringEmp[1]) > 9)
                            {
                                temp2.Content = stringEmp[count];
                                count++;
                            }
                            else
                            {
                                temp2.Content = temp2.Value;
                            }
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                int counter3 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int i3 = 0; i3 < counter3; i3++)
                                {
                                    temp2.Paras.Add(stringEmp[count]);
                                    count++;
                                }
                            }
                            else
                            {
                                count++;
                                temp2.Paras = null;
                            }

                            temp1.SubparametersSix.Add(temp2);
                        }
                    }
                    else
                    {
                        // An absent sixth list becomes null and uses up one token.
                        temp1.SubparametersSix = null;
                        count++;
                    }
                    
                }

                // The parameter is appended only once all of its tokens have been read, so an
                // exception partway through a record never adds a half-built parameter.
                readString.Parameters.Add(temp1);
            }
            // The cursor now points at the first token after the last parameter record, and the
            // caller continues reading from there.
            return count;
        }

        /// <summary>
        /// Reads a single parameter record that starts at count, with no leading record count, and
        /// returns it as a new Parameter. The layout leaves out the Name, Number and Note tokens
        /// that ConvertParameter2 reads, and the format number comes from stringEmp[0]. Otherwise
        /// the SubValues, Subparameters and six extra lists are read with the same rules as above.
        /// </summary>
        public static Parameter ConvertParameterTemp(this Parameter readString, string[] stringEmp, int count)
        {
            Parameter temp1 = new Parameter(); 
            temp1.Type = stringEmp[count];
            count++;
            // Only "T" sets IsAdvanced. Any other token gives false.
            if (stringEmp[count] == "T")
            {
                temp1.IsAdvanced = true;
            }
            else
            {
                temp1.IsAdvanced = false;
            }
            count++;
            temp1.Group = stringEmp[count];
            count++;

            temp1.CountCol = Convert.ToInt32(stringEmp[count]);
            count++;
            // Value comes straight after CountCol here. A record laid out for ConvertParameter2
            // would therefore misalign at this point, because its Name, Number and Note tokens sit
            // in this position.
            temp1.Value = stringEmp[count];
            count++;
            temp1.Content = stringEmp[count];
            count++;
            temp1.SubValues.Clear();
            // The format number is read from index 0 here, not index 1 as in ConvertParameter2.
            // With "5" or higher a stored SubValues list is read, otherwise none.
            if (Convert.ToDouble(stringEmp[0]) > 4)
            {
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter1 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i1 = 0; i1 < counter1; i1++)
                    {
                        temp1.SubValues.Add(stringEmp[count]);
                        count++;
                    }
                }
            }
            else
            {
                // Older formats rebuild SubValues from Type. One of the thirteen listed names
                // moves into the list and Type becomes the fixed name below. No tokens are
                // consumed.
                temp1.SubValues = new BusinessCollection<string>();
                if (temp1.Type == "热轧普通工字钢" || temp1.Type == "热轧轻型工字钢" || temp1.Type == "宽翼缘H型钢" ||
                    temp1.Type == "中翼缘H型钢" || temp1.Type == "窄翼缘H型钢" || temp1.Type == "薄壁H型钢" ||
                    temp1.Type == "热轧普通槽钢" || temp1.Type == "热轧轻型槽钢" || temp1.Type == "热轧无缝钢管" ||
                    temp1.Type == "电焊钢管" || temp1.Type == "螺旋焊钢管" || temp1.Type == "等边单角钢" || temp1.Type == "不等边单角钢")
                {
                    temp1.SubValues.Add(temp1.Type);
                    temp1.Type = "钢截面库";
                }
            }

            temp1.Subparameters.Clear();
            // The Subparameters group is always present: either flag "1" with a count and records,
            // or a single other token that leaves the list null.
            if (stringEmp[count] == "1")
            {
                count++;
                int counter2 = Convert.ToInt32(stringEmp[count]);
                count++;
                for (int i2 = 0; i2 < counter2; i2++)
                {
                    Subparameter temp2 = new Subparameter();
                    if (stringEmp[count] == "T")
                    {
                        temp2.IsChecked = true;
                    }
                    else
                    {
                        temp2.IsChecked = false;
                    }
                    count++;
                    temp2.Name = stringEmp[count];
                    count++;
                    temp2.Value = stringEmp[count];
                    count++;
                    // Content has its own token only in formats above 9. Otherwise it copies
                    // Value.
                    if (Convert.ToDouble(stringEmp[0]) > 9)
                    {
                        temp2.Content = stringEmp[count];
                        count++;
                    }
                    else
                    {
                        temp2.Content = temp2.Value;
                    }
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int counter3 = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int i3 = 0; i3 < counter3; i3++)
                        {
                            temp2.Paras.Add(stringEmp[count]);
                            count++;
                        }
                    }
                    else
                    {
                        // Skips the non-"1" Paras flag and stores null rather than an empty list.
                        count++;
                        temp2.Paras = null;
                    }

                    temp1.Subparameters.Add(temp2);
                }
            }
            else
            {
                // An absent Subparameters group becomes null and uses up one token.
                temp1.Subparameters = null;
                count++;
            }

            // The six extra lists exist only in formats above 13 and are read in the order One
            // through Six.
            if (Convert.ToDouble(stringEmp[0]) > 13)
            {
                // First extra list.
                temp1.SubparametersOne.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersOne.Add(temp2);
                    }
                }
                else
                {
                    // An absent list becomes null after its flag token is skipped.
                    temp1.SubparametersOne = null;
                    count++;
                }

                // Second extra list, read right after the first.
                temp1.SubparametersTwo.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersTwo.Add(temp2);
                    }
                }
                else
                {
                    temp1.SubparametersTwo = null;
                    count++;
                }

                // Third extra list.
                temp1.SubparametersThree.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersThree.Add(temp2);
                    }
                }
                else
                {
                    temp1.SubparametersThree = null;
                    count++;
                }

                // Fourth extra list.
                temp1.SubparametersFour.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersFour.Add(temp2);
                    }
                }
                else
                {
                    temp1.SubparametersFour = null;
                    count++;
                }

                // Fifth extra list.
                temp1.SubparametersFive.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersFive.Add(temp2);
                    }
                }
                else
                {
                    temp1.SubparametersFive = null;
                    count++;
                }

                // Sixth extra list.
                temp1.SubparametersSix.Clear();
                if (stringEmp[count] == "1")
                {
                    count++;
                    int counter2 = Convert.ToInt32(stringEmp[count]);
                    count++;
                    for (int i2 = 0; i2 < counter2; i2++)
                    {
                        Subparameter temp2 = new Subparameter();
                        if (stringEmp[count] == "T")
                        {
                            temp2.IsChecked = true;
                        }
                        else
                        {
                            temp2.IsChecked = false;
                        }
                        count++;
                        temp2.Name = stringEmp[count];
                        count++;
                        temp2.Value = stringEmp[count];
                        count++;
                        if (Convert.ToDouble(stringEmp[0]) > 9)
                        {
                            temp2.Content = stringEmp[count];
                            count++;
                        }
                        else
                        {
                            temp2.Content = temp2.Value;
                        }
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int counter3 = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int i3 = 0; i3 < counter3; i3++)
                            {
                                temp2.Paras.Add(stringEmp[count]);
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                            temp2.Paras = null;
                        }

                        temp1.SubparametersSix.Add(temp2);
                    }
                }
                else
                {
                    temp1.SubparametersSix = null;
                    count++;
                }

            }
            // Assigning to readString only rebinds the local parameter. The object passed in and
            // the caller's variable are unchanged, and the result reaches the caller only through
            // the return value. The advanced cursor is not returned, so the caller cannot learn
            // from this method how many tokens the record used.
            readString = temp1;
            return readString;
        }
        #endregion

        #region 转换double数据
        /// <summary>
        /// Reads a count and then that many double expressions of 6 tokens each: Name, Number,
        /// Content, ResultState, Note, Value. Example: with stringEmp[10] = "2" and count 10,
        /// MarkCheck receives 11, the two entries use tokens 11 to 22, MarkCheck receives 23, and
        /// 23 is returned.
        /// </summary>
        public static int ConvertDouble(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Number of expression entries. Zero is allowed and reads no entries.
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            // Records the position of the first entry. This happens even when the count is zero,
            // so an empty block adds the same position to MarkCheck twice.
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<double> temp = new ExpressionEntry<double>();
                temp.Name = stringEmp[count];
                count++;
                // Number is parsed as an integer. A non-numeric token throws before the entry is
                // added to DoubleExpressions.
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Content = stringEmp[count];
                count++;
                // The status token is turned into ResultState by ConvertResultState. Only this
                // variant stores a status token.
                temp.ResultState = ConvertResultState(stringEmp[count]);
                count++;
                temp.Note = stringEmp[count];
                count++;
                // Value is parsed with the current culture, so the decimal separator written into
                // the token has to match the locale of the machine reading it.
                temp.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                // Entries are appended in token order and are not checked for duplicate names or
                // numbers.
                readString.DoubleExpressions.Add(temp);
            }
            // Records the position just past the last entry, which is also the value returned.
            MarkCheck.Add(count);
            return count;
        }

        /// <summary>
        /// Same as ConvertDouble but without the status token, so each entry takes 5 tokens: Name,
        /// Number, Content, Note, Value. Example: a count of "3" at index 0 gives MarkCheck entries
        /// 1 and 16 and returns 16.
        /// </summary>
        public static int ConvertDouble1(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<double> temp = new ExpressionEntry<double>();
                // Field order matches ConvertDouble except that Note comes straight after Content,
                // with no ResultState in between.
                temp.Name = stringEmp[count];
                count++;
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Content = stringEmp[count];
                count++;
                temp.Note = stringEmp[count];
                count++;
                // Culture-sensitive double parse, as in ConvertDouble.
                temp.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                readString.DoubleExpressions.Add(temp);
            }
            MarkCheck.Add(count);
            return count;
        }

        /// <summary>
        /// Reads the same 5-token layout as ConvertDouble1, token for token, appending to
        /// DoubleExpressions and marking MarkCheck before and after the entries.
        /// </summary>
        public static int ConvertDouble2(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<double> temp = new ExpressionEntry<double>();
                temp.Name = stringEmp[count];
                count++;
                // A non-numeric Number token throws here and stops the block partway through.
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Content = stringEmp[count];
                count++;
                temp.Note = stringEmp[count];
                count++;
                temp.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                readString.DoubleExpressions.Add(temp);
            }
            MarkCheck.Add(count);
            return count;
        }
        #endregion

        #region  转换string数据
        /// <summary>
        /// Reads a count and then that many string expressions of 6 tokens each: Number, Name,
        /// Note, Content, ResultState, Value. The order differs from the double readers, which
        /// start with Name. Example: a count of "1" at index 5 gives MarkCheck entries 6 and 12 and
        /// returns 12.
        /// </summary>
        public static int ConvertString(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            // Start-of-entries position. It is added even for an empty block.
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<string> temp = new ExpressionEntry<string>();
                // Number comes first in string entries, so swapping this reader with a double
                // reader would try to parse a name as an integer and throw.
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Name = stringEmp[count];
                count++;
                temp.Note = stringEmp[count];
                count++;
                temp.Content = stringEmp[count];
                count++;
                // Status token parsed by ConvertResultState. Only this string variant has one.
                temp.ResultState = ConvertResultState(stringEmp[count]);
                count++;
                // Value is kept as the raw token, so unlike the double readers nothing is parsed
                // or validated here.
                temp.Value = stringEmp[count];
                count++;
                readString.StringExpressions.Add(temp);
            }
            // End position, which is the same as the returned cursor.
            MarkCheck.Add(count);
            return count;
        }

        /// <summary>
        /// String entries without a status token, 5 tokens each: Number, Name, Note, Content,
        /// Value. A count of "2" at index 0 returns 11.
        /// </summary>
        public static int ConvertString1(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<string> temp = new ExpressionEntry<string>();
                // Number is the only field parsed, and a bad token throws before the entry is
                // added.
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Name = stringEmp[count];
                count++;
                temp.Note = stringEmp[count];
                count++;
                temp.Content = stringEmp[count];
                count++;
                // Value follows Content directly, because this layout has no ResultState token.
                temp.Value = stringEmp[count];
                count++;
                readString.StringExpressions.Add(temp);
            }
            MarkCheck.Add(count);
            return count;
        }

        /// <summary>
        /// Reads the same 5-token layout as ConvertString1 into StringExpressions, with the same
        /// MarkCheck entries before and after.
        /// </summary>
        public static int ConvertString2(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            int Counter = Convert.ToInt32(stringEmp[count]);
            count++;
            MarkCheck.Add(count);
            for (int j = 0; j < Counter; j++)
            {
                ExpressionEntry<string> temp = new ExpressionEntry<string>();
                // The integer parse of Number is the only step that can fail on a well-sized
                // array. A short array throws IndexOutOfRangeException at whichever read runs past
                // its end.
                temp.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                temp.Name = stringEmp[count];
                count++;
                temp.Note = stringEmp[count];
                count++;
                temp.Content = stringEmp[count];
                count++;
                temp.Value = stringEmp[count];
                count++;
                readString.StringExpressions.Add(temp);
            }
            // Records the end of the block, and the cursor is returned for the next reader.
            MarkCheck.Add(count);
            return count;
        }
        #endregion
    }
}
