/*
 * Loads drawing settings from SQLite files into business objects and builds a fixed catalogue of
 * line types in code. Each reader opens a pooled connection and runs a SELECT inside a
 * transaction. It flattens every row into one '$'-separated string, closes the connection and
 * clears the pools, then splits the string and walks it in fixed-width steps to rebuild records.
 * Layers get a line-type name by searching their stored comment for the names the line-type
 * factories below use. The steel readers share a static field: ReadSteelContent1 fills it, and the
 * other two return it when their own read throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using GUIT;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace UIData
{
    /// <summary>
    /// Static extension methods on a database file path plus parameterless line-type factories. The
    /// readers do not depend on each other, except that the three steel readers share the steelss
    /// field.
    /// </summary>
    public static class ReadDataFromSQLite
    {
        /// <summary>
        /// Reads LayerConfig and returns one Layer per row, taking columns 1 to 4 as color number,
        /// Name, Mean and line-type comment; column 0 is skipped. Errors from the query or reader
        /// are shown in a message box rather than thrown, and rows read before the failure are
        /// still parsed and returned. An empty table gives an empty collection. Open sits outside
        /// the try, so a failure to open the file propagates to the caller.
        /// </summary>
        public static BusinessCollection<Layer> ReadLayerContent(this string databaseFileName)
        {
            // Only an alias: it is assigned businessCollection after parsing, so both names refer
            // to the same object that is returned.
            BusinessCollection<Layer> lineCollection;
            BusinessCollection<Layer> businessCollection = new BusinessCollection<Layer>();

            // FailIfMissing = false lets SQLite create an empty database when the file does not
            // exist. A missing file therefore does not fail at Open but at the SELECT, which finds
            // no LayerConfig table and ends in the catch below.
            var connStr = new SQLiteConnectionStringBuilder
                              {
                                  DataSource = databaseFileName, 
                                  Pooling = true,
                                  FailIfMissing = false
                              };
            using (var conn = new SQLiteConnection(connStr.ToString()))
            {
                conn.Open();
                // The command text passed here is the file name, but it is replaced by the SELECT
                // below before anything executes.
                using (var cmd = new SQLiteCommand(databaseFileName, conn))
                {
                    // Collects every field of every row, each followed by '$'. Parsing happens
                    // only after the connection is closed. Field values must not contain '$', or
                    // every later field shifts out of its slot.
                    StringBuilder builder = new StringBuilder();
                    try
                    {
                        DbTransaction transaction = null;
                        // The transaction wraps a read only. Commit is reached only when every row
                        // has been read; an exception skips it and goes straight to the catch.
                        transaction = conn.BeginTransaction();
                        cmd.Connection = conn;
                        cmd.CommandText = "SELECT * FROM LayerConfig ";
                        cmd.ExecuteNonQuery();

                        using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // Expects an integer in column 1 and text in columns 2 to 4; a
                                // value the reader cannot return as that type throws into the
                                // catch, keeping the rows appended so far. A made-up row (7, "A",
                                // "B", "C") appends "7$A$B$C$".
                                builder.Append(dataReader.GetInt32(1)).Append("$").Append(dataReader.GetString(2)).Append("$").Append(dataReader.GetString(3)).Append("$").Append(dataReader.GetString(4)).Append("$");
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception exception)
                    {
                        // The error is only displayed; execution continues into parsing with
                        // whatever the builder already holds, possibly nothing.
                        MessageBox.Show(exception.Message);
                    }
                    // Placed after the catch so the connection is closed whether or not the read
                    // succeeded.
                    conn.Close();
                    // With Pooling = true a closed connection can stay open in the pool, so
                    // clearing the pools releases the database file after the read. The call
                    // clears the pools of every SQLite connection in the process, not only this
                    // one.
                    SQLiteConnection.ClearAllPools();

                    // Every field ends with '$', so the split always leaves one empty string at
                    // the end. An empty table yields just that single empty element; two rows
                    // yield 8 fields plus the empty tail, 9 elements.
                    string[] strings = builder.ToString().Split(new char[] { '$' });
                    // The bound Length - 1 keeps the empty tail out. Each pass consumes four
                    // elements: the loop's own increment plus the three i++ inside. With 9
                    // elements the passes start at i = 0 and i = 4, and the loop stops when i
                    // reaches 8. The layout assumes whole rows of four fields.
                    for (int i = 0; i < strings.Length-1; i++)
                    {
                        Layer layer = new Layer();
                        // The stored color number is one higher than ColorIndex: a stored 7
                        // becomes ColorIndex 6. Convert.ToInt16 throws FormatException for text
                        // that is not a whole number and OverflowException outside the Int16
                        // range. The subtraction produces an int, which the outer Convert.ToInt16
                        // narrows back.
                        layer.Color.ColorIndex = Convert.ToInt16(Convert.ToInt16(strings[i]) - 1);
                        i++;
                        layer.Name = strings[i];
                        i++;
                        layer.Mean = strings[i];
                        i++;
                        // Column 4 holds the line-type comment text; the chain below derives
                        // LineType.Name from it, and nothing else sets the name here.
                        layer.LineType.Comment = strings[i];
                        #region 处理长虚线
                        // Tests run top to bottom and the first substring hit wins, so names that
                        // contain shorter ones come first: CENTER2 and CENTERX2 before CENTER,
                        // every DASHDOT form before DOT, DASHED2/DASHEDX2/DASHED0 before DASHED. A
                        // comment starting "CENTERX2 ___" fails CENTER2, matches CENTERX2 and
                        // never reaches CENTER. Moving a shorter name up would capture the longer
                        // ones. Contains is case-sensitive. The chain covers the same 33 names as
                        // ReadLineTypeContent.
                        if (layer.LineType.Comment.Contains("CENTER2"))
                        {
                            layer.LineType.Name = "CENTER2";
                        }
                        else if (layer.LineType.Comment.Contains("CENTERX2"))
                        {
                            // CENTERX2 does not contain the substring CENTER2 (an X sits between),
                            // so it needs its own test after CENTER2.
                            layer.LineType.Name = "CENTERX2";
                        }
                        else if (layer.LineType.Comment.Contains("CENTER"))
                        {
                            // Reached only when neither CENTER2 nor CENTERX2 appears, so any other
                            // comment containing CENTER lands here.
                            layer.LineType.Name = "CENTER";
                        }
                        else if (layer.LineType.Comment.Contains("DASHDOTX2"))
                        {
                            // All DASHDOT forms are tested before DOT2, DOT0 and DOT, since each
                            // of them contains DOT.
                            layer.LineType.Name = "DASHDOTX2";
                        }
                        else if (layer.LineType.Comment.Contains("DASHDOT2"))
                        {
                            layer.LineType.Name = "DASHDOT2";
                        }
                        else if (layer.LineType.Comment.Contains("DASHDOT0"))
                        {
                            // A DASHDOTDOT0 comment does not contain DASHDOT0 (DOT, not 0, follows
                            // DASHDOT there), so it passes this test and matches the next one.
                            layer.LineType.Name = "DASHDOT0";
                        }
                        else if (layer.LineType.Comment.Contains("DASHDOTDOT0"))
                        {
                            layer.LineType.Name = "DASHDOTDOT0";
                        }
                        else if (layer.LineType.Comment.Contains("DASHDOT"))
                        {
                            // Any remaining comment containing DASHDOT, after the X2, 2, 0 and
                            // DOTDOT0 forms have been excluded above.
                            layer.LineType.Name = "DASHDOT";
                        }
                        else if (layer.LineType.Comment.Contains("DOT2"))
                        {
                            // A DASHDOT2 comment also contains DOT2 but was already caught above,
                            // so only standalone DOT2 reaches here.
                            layer.LineType.Name = "DOT2";
                        }
                        else if (layer.LineType.Comment.Contains("DOTx2"))
                        {
                            // Lower-case x, matching the Dotx2 factory's name exactly; an
                            // upper-case DOTX2 comment would fall through to DOT.
                            layer.LineType.Name = "DOTx2";
                        }
                        else if (layer.LineType.Comment.Contains("DOT0"))
                        {
                            layer.LineType.Name = "DOT0";
                        }
                        else if (layer.LineType.Comment.Contains("DOT"))
                        {
                            // Catch-all for DOT once every DASHDOT and DOT variant above has
                            // failed.
                            layer.LineType.Name = "DOT";
                        }
                        else if (layer.LineType.Comment.Contains("DASHED2"))
                        {
                            // None of the DASHED names contain DOT or CENTER, so their position
                            // after those families does not change any result.
                            layer.LineType.Name = "DASHED2";
                        }
                        else if (layer.LineType.Comment.Contains("DASHEDX2"))
                        {
                            layer.LineType.Name = "DASHEDX2";
                        }
                        else if (layer.LineType.Comment.Contains("DASHED0"))
                        {
                            layer.LineType.Name = "DASHED0";
                        }
                        else if (layer.LineType.Comment.Contains("DASHED"))
                        {
                            // Reached for DASHED only after DASHED2, DASHEDX2 and DASHED0 fail, so
                            // the plain name does not swallow its variants.
                            layer.LineType.Name = "DASHED";
                        }
                        else if (layer.LineType.Comment.Contains("HIDDENX2"))
                        {
                            // HIDDENX2 and HIDDEN2 do not contain each other, so their relative
                            // order does not matter; both must precede HIDDEN.
                            layer.LineType.Name = "HIDDENX2";
                        }
                        else if (layer.LineType.Comment.Contains("HIDDEN2"))
                        {
                            layer.LineType.Name = "HIDDEN2";
                        }
                        else if (layer.LineType.Comment.Contains("HIDDEN"))
                        {
                            // Plain HIDDEN, after both variants are excluded.
                            layer.LineType.Name = "HIDDEN";
                        }
                        else if (layer.LineType.Comment.Contains("BORDER2"))
                        {
                            // BORDER2 and BORDERX2 must precede BORDER, which both contain.
                            layer.LineType.Name = "BORDER2";
                        }
                        else if (layer.LineType.Comment.Contains("BORDERX2"))
                        {
                            layer.LineType.Name = "BORDERX2";
                        }
                        else if (layer.LineType.Comment.Contains("BORDER"))
                        {
                            // Plain BORDER, after both variants are excluded.
                            layer.LineType.Name = "BORDER";
                        }
                        else if (layer.LineType.Comment.Contains("DIVIDE2"))
                        {
                            // DIVIDE2 and DIVIDEX2 must precede DIVIDE, which both contain.
                            layer.LineType.Name = "DIVIDE2";
                        }
                        else if (layer.LineType.Comment.Contains("DIVIDEX2"))
                        {
                            layer.LineType.Name = "DIVIDEX2";
                        }
                        else if (layer.LineType.Comment.Contains("DIVIDE"))
                        {
                            // Plain DIVIDE, after both variants are excluded.
                            layer.LineType.Name = "DIVIDE";
                        }
                        else if (layer.LineType.Comment.Contains("PHANTOM2"))
                        {
                            // PHANTOM2 and PHANTOMX2 must precede PHANTOM, which both contain.
                            layer.LineType.Name = "PHANTOM2";
                        }
                        else if (layer.LineType.Comment.Contains("PHANTOMX2"))
                        {
                            layer.LineType.Name = "PHANTOMX2";
                        }
                        else if (layer.LineType.Comment.Contains("PHANTOM"))
                        {
                            // Plain PHANTOM, after both variants are excluded.
                            layer.LineType.Name = "PHANTOM";
                        }
                        else if (layer.LineType.Comment.Contains("SOLID"))
                        {
                            // SOLID, CONTINUOUS, BYLAYER and BYBLOCK match the factories that add
                            // no segments; their comments start with the name directly followed by
                            // underscores.
                            layer.LineType.Name = "SOLID";
                        }
                        else if (layer.LineType.Comment.Contains("CONTINUOUS"))
                        {
                            layer.LineType.Name = "CONTINUOUS";
                        }
                        else if (layer.LineType.Comment.Contains("BYLAYER"))
                        {
                            layer.LineType.Name = "BYLAYER";
                        }
                        else if (layer.LineType.Comment.Contains("BYBLOCK"))
                        {
                            layer.LineType.Name = "BYBLOCK";
                        }
                        else if (layer.LineType.Comment.Contains("Invisible(                        )"))
                        {
                            // This test uses the full comment text of Invisible(), spaces
                            // included, because that comment holds no upper-case name. Changing
                            // either string breaks the match. The name assigned is the upper-case
                            // INVISIBLE the factory also uses.
                            layer.LineType.Name = "INVISIBLE";
                        }
                        // Added whether or not any test matched; a comment containing none of the
                        // names leaves LineType.Name as it was when the Layer was created.
                        businessCollection.Add(layer);
                        #endregion
                    }
                    lineCollection = businessCollection;
                }
            }
            return lineCollection;
        }

         /// <summary>
         /// Reads ReinForceLevel and returns columns 1 to 8 of every row as a flat list of strings:
         /// eight consecutive entries per row, in column order, with column 0 skipped. Callers must
         /// regroup by eight. Error handling matches ReadLayerContent: failures after Open are
         /// shown in a message box, and the rows read so far are returned.
         /// </summary>
         public static BusinessCollection<string> ReadReinContent(this string databaseFileName)
        {
            BusinessCollection<string> lineCollection;
            BusinessCollection<string> businessCollection = new BusinessCollection<string>();

            // Same connection settings as the other readers: a missing file is created empty, and
            // the SELECT then fails into the catch.
            var connStr = new SQLiteConnectionStringBuilder
            {
                DataSource = databaseFileName,
                Pooling = true,
                FailIfMissing = false
            };
            using (var conn = new SQLiteConnection(connStr.ToString()))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(databaseFileName, conn))
                {
                    StringBuilder builder = new StringBuilder();
                    try
                    {
                        DbTransaction transaction = null;
                        transaction = conn.BeginTransaction();
                        cmd.Connection = conn;
                        cmd.CommandText = "SELECT * FROM ReinForceLevel ";
                        cmd.ExecuteNonQuery();

                        using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // All eight columns are read with GetString, so each is expected
                                // to hold text. Two rows give 16 '$'-terminated fields and a
                                // 17-element split.
                                builder.Append(dataReader.GetString(1)).Append("$").Append(dataReader.GetString(2)).Append("$").Append(dataReader.GetString(3)).Append("$").Append(dataReader.GetString(4)).Append("$").Append(dataReader.GetString(5)).Append("$").Append(dataReader.GetString(6)).Append("$").Append(dataReader.GetString(7)).Append("$").Append(dataReader.GetString(8)).Append("$");
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception exception)
                    {
                        // Displayed only; the fields gathered before the failure are still turned
                        // into entries below.
                        MessageBox.Show(exception.Message);
                    }
                    conn.Close();
                    SQLiteConnection.ClearAllPools();

                    string[] strings = builder.ToString().Split(new char[] { '$' });
                    // Unlike the record readers, this loop advances one element per pass, so every
                    // element except the empty tail becomes one entry. An empty table returns an
                    // empty collection.
                    for (int i = 0; i < strings.Length - 1; i++)
                    {
                        string sds = string.Empty;
                        sds = strings[i];
                        businessCollection.Add(sds);
                    }
                    lineCollection = businessCollection;
                }
            }
            return lineCollection;
        }
        /// <summary>
        /// Builds the per-user settings folder: a fixed subfolder of the roaming application-data
        /// folder, then the entry executable's file name without extension. An entry assembly
        /// App.exe gives that subfolder followed by App. Only the path string is computed; nothing
        /// checks for or creates the folder. The steel readers join it with their fallback file
        /// names.
        /// </summary>
        public static string path()
        {
            string _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CYNEVIK", Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location));
            return _path;
        }

        /// <summary>
        /// Builds the line-type catalogue from the factory methods below without touching any
        /// database. Every factory call constructs new objects, so callers get fresh instances each
        /// time. The order is fixed, BYLAYER first and INVISIBLE last, and each of the 33 factories
        /// appears exactly once.
        /// </summary>
        public static BusinessCollection<LineType> ReadLineTypeContent()
        {
            BusinessCollection<LineType> lineCollection;
            BusinessCollection<LineType> businessCollection = new BusinessCollection<LineType>();
            businessCollection.Add(ByLayer());
            businessCollection.Add(Continuous());
            businessCollection.Add(Center());
            businessCollection.Add(DashDot());
            businessCollection.Add(Dashed());
            businessCollection.Add(Hidden());
            businessCollection.Add(Hidden2());
            businessCollection.Add(Border());
            businessCollection.Add(Border2());
            businessCollection.Add(Borderx2());
            businessCollection.Add(Center2());
            businessCollection.Add(Centerx2());
            businessCollection.Add(Dashdot2());
            businessCollection.Add(Dashdotx2());
            businessCollection.Add(Dashed2());
            businessCollection.Add(Dashedx2());
            businessCollection.Add(Divide());
            businessCollection.Add(Divide2());
            businessCollection.Add(Dividex2());
            businessCollection.Add(Dot());
            businessCollection.Add(Dot2());
            businessCollection.Add(Dotx2());
            businessCollection.Add(Hiddenx2());
            businessCollection.Add(Phantom());
            businessCollection.Add(Phantom2());
            businessCollection.Add(Phantomx2());
            businessCollection.Add(Solid());
            businessCollection.Add(ByBlock());
            businessCollection.Add(Dashed0());
            businessCollection.Add(Dot0());
            businessCollection.Add(Dashdot0());
            businessCollection.Add(Dashdotdot0());
            businessCollection.Add(Invisible());
            lineCollection = businessCollection;
            return lineCollection;
        }

 
        /// <summary>
        /// Reads FontConfig and returns one TextStyle per row from columns 1 to 5: height, width
        /// factor, a text from which the style name is cut, font file and big-font file. Failures
        /// after Open are shown in a message box, and the rows read so far are parsed. A name cell
        /// without '(' makes the parsing step below throw; that step is outside the try.
        /// </summary>
        public static BusinessCollection<TextStyle> ReadTextStyleContent(this string databaseFileName)
        {
            BusinessCollection<TextStyle> styleCollection = new BusinessCollection<TextStyle>();

            // A missing file is created empty, so the SELECT reports a missing FontConfig table
            // through the message box and an empty collection is returned.
            var connStr = new SQLiteConnectionStringBuilder
            {
                DataSource = databaseFileName,
                Pooling = true,
                FailIfMissing = false
            };
            using (var conn = new SQLiteConnection(connStr.ToString()))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(databaseFileName, conn))
                {
                    StringBuilder builder = new StringBuilder();
                    try
                    {
                        DbTransaction transaction = null;
                        transaction = conn.BeginTransaction();
                        cmd.Connection = conn;
                        cmd.CommandText = "SELECT * FROM FontConfig ";
                        cmd.ExecuteNonQuery();

                        using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                builder.Append(dataReader.GetDouble(1)).Append("$").Append(dataReader.GetDouble(2)).Append("$").Append(dataReader.GetString(3)).Append("$").Append(dataReader.GetString(4)).Append("$").Append(dataReader.GetString(5)).Append("$");
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                    }
                    conn.Close();
                    SQLiteConnection.ClearAllPools();

                    // Five fields per row plus one empty tail; an empty table gives a single empty
                    // element and no records.
                    string[] strings = builder.ToString().Split(new char[] { '$' });
                    // Five elements per record: the loop's own increment plus the four i++ inside.
                    // Two rows (11 elements) start passes at i = 0 and i = 5.
                    for (int i = 0; i < strings.Length - 1; i++)
                    {
                        TextStyle style = new TextStyle();
                        style.Height = Convert.ToDouble(strings[i]);
                        i++;
                        style.WidthFactor = Convert.ToDouble(strings[i]);
                        i++;
                        string str = strings[i];
                        // The name is the text after the first '(' with its last character
                        // removed: "Text(Style1)" splits into "Text" and "Style1)" and yields
                        // Style1. Text without '(' has no a[1] and throws
                        // IndexOutOfRangeException. An empty part after '(' makes Substring throw
                        // ArgumentOutOfRangeException. With a second '(', only the text between
                        // the first two is used.
                        string[] a = str.Split(new char[] { '(' });
                        style.Name = a[1].Substring(0, a[1].Length - 1);
                        i++;
                        style.FontFile = strings[i];
                        i++;
                        style.BigFontFile = strings[i];
                        styleCollection.Add(style);
                    }
                }
            }
            return styleCollection;
        }
         /// <summary>
         /// Last result of ReadSteelContent1, kept between calls. ReadSteelContent and
         /// ReadSteelContent4 hand it back when their own read throws. It is null until
         /// ReadSteelContent1 has run once, and each run replaces it with a new collection.
         /// </summary>
         static BusinessCollection<string> steelss;

         /// <summary>
         /// Ensures the file has a SteelConfig table with at least one row, then reads it as a flat
         /// string list: eleven entries per row, columns 1 to 8 as doubles and 9 to 11 as Int16,
         /// with the id column skipped. The result is returned and also stored in steelss, even
         /// when the read failed and the list is partial or empty. Open is outside the try, so an
         /// unopenable path throws to the caller.
         /// </summary>
         public static BusinessCollection<string> ReadSteelContent1(this string databaseFileName)
         {
             BusinessCollection<string> lineCollection;
             BusinessCollection<string> businessCollection = new BusinessCollection<string>();

             // Because a missing file is created, this method can build a fresh configuration
             // database from nothing, as long as its folder exists.
             var connStr = new SQLiteConnectionStringBuilder
             {
                 DataSource = databaseFileName,
                 Pooling = true,
                 FailIfMissing = false
             };
             using (var conn = new SQLiteConnection(connStr.ToString()))
             {
                 conn.Open();
                 using (var cmd = new SQLiteCommand(databaseFileName, conn))
                 {
                     StringBuilder builder = new StringBuilder();
                     try
                     {
                         DbTransaction transaction = null;
                         transaction = conn.BeginTransaction();
                         #region 创建表
                         // "if not exists" leaves an existing table and its columns untouched, so
                         // this only shapes a new or table-less file, such as the empty one
                         // FailIfMissing = false has just created.
                         cmd.CommandText = "create table if not exists SteelConfig (id int,LinLen double,CirLen double,CirRad double,DotDia double,ProThk double,RibWth double,StrWth double,PlaWth double,wgxs int,gjjjfh int,dimnot int)";
                         cmd.ExecuteNonQuery();
                         // The insert ... select ... where not exists adds the default row only
                         // when the table has no rows at all. Repeated calls never add a second
                         // default row, and a table that already has rows keeps them unchanged.
                         // The default values are the literals in the select list, in column
                         // order.
                         cmd.CommandText = "insert into SteelConfig(id,LinLen,CirLen,CirRad,DotDia,ProThk,RibWth,StrWth,PlaWth,wgxs,gjjjfh,dimnot) select 1,1.5,1.2,0.5,1.0,0.5,0.6,0.3,0.3,0,0,0 where not exists (select 1 from SteelConfig)";
                         cmd.ExecuteNonQuery();
                         #endregion
                         cmd.CommandText = "select * from SteelConfig ";
                         cmd.ExecuteNonQuery();

                         using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                         {
                             while (dataReader.Read())
                             {
                                 // GetDouble on columns 1 to 8 and GetInt16 on 9 to 11 match the
                                 // declared column types. The single default row becomes 11
                                 // '$'-terminated fields and a 12-element split.
                                 builder.Append(dataReader.GetDouble(1)).Append("$").Append(dataReader.GetDouble(2)).Append("$").Append(dataReader.GetDouble(3)).Append("$").Append(dataReader.GetDouble(4)).Append("$").Append(dataReader.GetDouble(5)).Append("$").Append(dataReader.GetDouble(6)).Append("$").Append(dataReader.GetDouble(7)).Append("$").Append(dataReader.GetDouble(8)).Append("$").Append(dataReader.GetInt16(9)).Append("$").Append(dataReader.GetInt16(10)).Append("$").Append(dataReader.GetInt16(11)).Append("$");
                             }
                         }

                         // The created table and default row are persisted only by this Commit. If
                         // anything throws first, they are not committed, and the method still
                         // returns whatever rows were appended.
                         transaction.Commit();
                     }
                     catch (Exception exception)
                     {
                         // Shown to the user, unlike the silent catches in ReadSteelContent and
                         // ReadSteelContent4; this is what a user sees when even the fallback file
                         // cannot be read.
                         MessageBox.Show(exception.Message);
                     }
                     conn.Close();
                     SQLiteConnection.ClearAllPools();

                     string[] strings = builder.ToString().Split(new char[] { '$' });
                     // One entry per element except the empty tail, so each row contributes eleven
                     // consecutive strings in column order.
                     for (int i = 0; i < strings.Length - 1; i++)
                     {
                         string sds = string.Empty;
                         sds = strings[i];
                         businessCollection.Add(sds);
                     }
                     lineCollection = businessCollection;
                 }
             }

             // Assigned after the connection is disposed, so the fallback readers can pick the
             // list up as soon as this call returns.
             steelss = lineCollection;//获取没有文件时的配置
             return lineCollection;
         }

         /// <summary>
         /// Reads SteelConfig from the given file as eleven strings per row, the layout of
         /// ReadSteelContent1, but creates nothing. If the query or read throws, the exception is
         /// swallowed and partial rows are discarded. The result is then the list ReadSteelContent1
         /// builds from default.qydb in the path() folder, taken from steelss. Open is outside the
         /// try, so a failure to open propagates instead of falling back.
         /// </summary>
         public static BusinessCollection<string> ReadSteelContent4(this string databaseFileName)
         {
             // Set only by the catch; it selects the fallback both inside and after the command
             // block.
             bool istrue = false;
             BusinessCollection<string> lineCollection = new BusinessCollection<string>();

             var connStr = new SQLiteConnectionStringBuilder
             {
                 DataSource = databaseFileName,
                 Pooling = true,
                 FailIfMissing = false
             };
             // A missing file is created empty here, so the SELECT fails on the missing table and
             // the fallback runs; the given file does not gain a SteelConfig table.
             using (var conn = new SQLiteConnection(connStr.ToString()))
             {
                 conn.Open();
                 using (var cmd = new SQLiteCommand(databaseFileName, conn))
                 {
                     StringBuilder builder = new StringBuilder();
                     try
                     {
                         DbTransaction transaction = null;
                         transaction = conn.BeginTransaction();
                         cmd.Connection = conn;
                         cmd.CommandText = "select * from SteelConfig ";
                         cmd.ExecuteNonQuery();

                         using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                         {
                             while (dataReader.Read())
                             {
                                 // Same field layout as ReadSteelContent1, so callers can treat
                                 // the normal and fallback results alike: eleven strings per row.
                                 builder.Append(dataReader.GetDouble(1)).Append("$").Append(dataReader.GetDouble(2)).Append("$").Append(dataReader.GetDouble(3)).Append("$").Append(dataReader.GetDouble(4)).Append("$").Append(dataReader.GetDouble(5)).Append("$").Append(dataReader.GetDouble(6)).Append("$").Append(dataReader.GetDouble(7)).Append("$").Append(dataReader.GetDouble(8)).Append("$").Append(dataReader.GetInt16(9)).Append("$").Append(dataReader.GetInt16(10)).Append("$").Append(dataReader.GetInt16(11)).Append("$");
                             }
                         }

                         transaction.Commit();
                     }
                     catch (Exception)
                     {
                         // Any exception, including a type mismatch in one column, switches to the
                         // fallback; no message is shown.
                         istrue = true;
                     }
                     conn.Close();
                     SQLiteConnection.ClearAllPools();
                     if (istrue)
                     {
                         // The fallback always goes to default.qydb in the per-user folder,
                         // whatever file was asked for.
                         string _databaseFileName = Path.Combine(path(), "default.qydb");
                         // The return value is ignored; ReadSteelContent1 publishes its result
                         // through steelss, which is read after the using block below. If
                         // default.qydb lacks the table or any rows, this call creates them.
                         ReadSteelContent1(_databaseFileName);
                     }
                     else
                     {
                         // Reached only when nothing threw, so the builder holds complete rows.
                         string[] strings = builder.ToString().Split(new char[] { '$' });
                         for (int i = 0; i < strings.Length - 1; i++)
                         {
                             string sds = string.Empty;
                             sds = strings[i];
                             lineCollection.Add(sds);
                         }
                     }
                 }
                 // Replaces the empty collection made at the start with the shared list. The
                 // caller receives the same object steelss refers to, so changes the caller makes
                 // show up in later fallbacks until ReadSteelContent1 runs again.
                 if (istrue)
                 {
                     lineCollection = steelss;
                 }
             }
             return lineCollection;
         }

          /// <summary>
          /// Same procedure and result layout as ReadSteelContent4. The only difference is the
          /// fallback file: a failed read seeds and reads conf.qydb in the path() folder instead of
          /// default.qydb. The given file is never modified.
          /// </summary>
          public static BusinessCollection<string> ReadSteelContent(this string databaseFileName)
        {
            bool istrue = false;
            BusinessCollection<string> lineCollection = new BusinessCollection<string>();

            var connStr = new SQLiteConnectionStringBuilder
            {
                DataSource = databaseFileName,
                Pooling = true,
                FailIfMissing = false
            };
            // Open is outside the try here as well, so only failures of the query or the read
            // trigger the fallback.
            using (var conn = new SQLiteConnection(connStr.ToString()))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(databaseFileName, conn))
                {
                    StringBuilder builder = new StringBuilder();
                    try
                    {
                        DbTransaction transaction = null;
                        transaction = conn.BeginTransaction();
                        cmd.Connection = conn;
                        cmd.CommandText = "select * from SteelConfig ";
                        cmd.ExecuteNonQuery();

                        using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                builder.Append(dataReader.GetDouble(1)).Append("$").Append(dataReader.GetDouble(2)).Append("$").Append(dataReader.GetDouble(3)).Append("$").Append(dataReader.GetDouble(4)).Append("$").Append(dataReader.GetDouble(5)).Append("$").Append(dataReader.GetDouble(6)).Append("$").Append(dataReader.GetDouble(7)).Append("$").Append(dataReader.GetDouble(8)).Append("$").Append(dataReader.GetInt16(9)).Append("$").Append(dataReader.GetInt16(10)).Append("$").Append(dataReader.GetInt16(11)).Append("$");
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Swallowed without a message; partial rows in the builder are dropped,
                        // because the parsing branch below is skipped.
                        istrue = true;
                    }
                    conn.Close();
                    SQLiteConnection.ClearAllPools();
                    if (istrue)
                    {
                        // The fallback file name is fixed; this is the only line that differs from
                        // ReadSteelContent4.
                        string _databaseFileName = Path.Combine(path(), "conf.qydb");
                        // Called for its side effect on steelss; its own failures appear as a
                        // message box from inside ReadSteelContent1.
                        ReadSteelContent1(_databaseFileName);
                    }
                    else
                    {
                        // Eleven elements per row plus the empty tail; each non-empty element
                        // becomes one entry.
                        string[] strings = builder.ToString().Split(new char[] { '$' });
                        for (int i = 0; i < strings.Length - 1; i++)
                        {
                            string sds = string.Empty;
                            sds = strings[i];
                            lineCollection.Add(sds);
                        }
                    }
                }
                if (istrue)
                {
                    // The caller gets the shared steelss object itself, not a copy.
                    lineCollection = steelss;
                }
            }
            return lineCollection;
        }

        /// <summary>
        /// In these factories a positive DashLen is a drawn dash, a negative one a gap and 0 a dot,
        /// following the usual CAD line-type convention; every segment here carries the Dot flag.
        /// One repeat of CENTER is 1.25 + 0.25 + 0.25 + 0.25 = 2.0 units: long dash, gap, short
        /// dash, gap. The leading name in Comment is what ReadLayerContent searches for.
        /// </summary>
        public static LineType Center()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "CENTER",
                                        Comment = "CENTER ____ _ ____ _ ____ _ ____ _ ____ _ ____"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// One repeat is 0.4 + 0.3 + 0 + 0.3 = 1.0 unit: dash, gap, dot, gap. Dashdot0 uses the
        /// same four values.
        /// </summary>
        public static LineType DashDot()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHDOT",
                                        Comment = "DASHDOT __ . __ . __ . __ . __ . __ . __ . __"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.4,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.3,
                                          Flag = LineTypeElementType.Dot
                                      });
            // The zero-length element is the dot between the two 0.3 gaps.
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.3,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Dash 0.5 and gap 0.25, a 0.75 repeat; Hiddenx2 uses the same two values.
        /// </summary>
        public static LineType Dashed()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHED",
                                        Comment = "DASHED __ __ __ __ __ __ __ __ __ __ __ __ __ _"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Dash 0.25 and gap 0.125, a 0.375 repeat, half of DASHED; Dashed2 uses the same two
        /// values.
        /// </summary>
        public static LineType Hidden()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "HIDDEN",
                                        Comment = "HIDDEN __ __ __ __ __ __ __ __ __ __ __ __ __ __"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Dash 0.125 and gap 0.0625, a 0.1875 repeat, half of HIDDEN.
        /// </summary>
        public static LineType Hidden2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "HIDDEN2",
                                        Comment = "HIDDEN2 _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ "
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.0625,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Two dashes then a dot, each followed by a 0.25 gap: 0.5 + 0.25 + 0.5 + 0.25 + 0 + 0.25 =
        /// 1.75 per repeat.
        /// </summary>
        public static LineType Border()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "BORDER",
                                        Comment = "BORDER __ __ . __ __ . __ __ . __ __ . __ __ ."
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Same sequence as BORDER at half scale: 0.875 per repeat.
        /// </summary>
        public static LineType Border2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "BORDER2",
                                        Comment = "BORDER2 __.__.__.__.__.__.__.__.__.__.__."
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Same sequence as BORDER at twice the scale: 3.5 per repeat.
        /// </summary>
        public static LineType Borderx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "BORDERX2",
                                        Comment = "BORDERX2  ____  ____  .  ____  ____  .  ___"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Long dash 0.75, short dash 0.125, gaps 0.125: 1.125 per repeat.
        /// </summary>
        public static LineType Center2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "CENTER2",
                                        Comment = "CENTER2  ___ _ ___ _ ___ _ ___ _ ___ _ ___"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.75,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Same sequence as CENTER at twice the scale: 2.5 + 0.5 + 0.5 + 0.5 = 4.0 per repeat.
        /// </summary>
        public static LineType Centerx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "CENTERX2",
                                        Comment = "CENTERX2  ________  __  ________  __  _____"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 2.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Same sequence as DASHDOT with 0.25 and 0.125 values: 0.5 per repeat.
        /// </summary>
        public static LineType Dashdot2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHDOT2",
                                        Comment = "DASHDOT2  _._._._._._._._._._._._._._._."
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
     
        /// <summary>
        /// Dash 1.0, gap 0.5, dot, gap 0.5: 2.0 per repeat.
        /// </summary>
        public static LineType Dashdotx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHDOTX2",
                                        Comment = "DASHDOTX2 ____  .  ____  .  ____  .  ___"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Dash 0.25 and gap 0.125, 0.375 per repeat; the same values as HIDDEN.
        /// </summary>
        public static LineType Dashed2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHED2",
                                        Comment = "DASHED2 _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ "
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Same shape as DASHED at twice the scale: 1.0 + 0.5 = 1.5 per repeat.
        /// </summary>
        public static LineType Dashedx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHEDX2",
                                        Comment = "DASHEDX2 ____  ____  ____  ____  ____  ___"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// One dash and two dots, each followed by a 0.25 gap: 0.5 + 3 × 0.25 = 1.25 per repeat.
        /// </summary>
        public static LineType Divide()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DIVIDE",
                                        Comment = "DIVIDE ____ . . ____ . . ____ . . ____ . . ____"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// Same sequence as DIVIDE at half scale: 0.25 + 3 × 0.125 = 0.625 per repeat.
        /// </summary>
        public static LineType Divide2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DIVIDE2",
                                        Comment = "DIVIDE2 __..__..__..__..__..__..__..__.._"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Same sequence as DIVIDE at twice the scale: 1.0 + 3 × 0.5 = 2.5 per repeat.
        /// </summary>
        public static LineType Dividex2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DIVIDEX2",
                                        Comment = "DIVIDEX2 ________  .  .  ________  .  .  _"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// A dot every 0.25 units: a zero-length element followed by a 0.25 gap.
        /// </summary>
        public static LineType Dot()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DOT",
                                        Comment = "DOT . . . . . . . . . . . . . . . . . . . . . . . ."
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// A dot every 0.125 units, half the spacing of DOT.
        /// </summary>
        public static LineType Dot2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DOT2",
                                        Comment = "DOT2 ........................................"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
        /// <summary>
        /// A dot every 0.5 units. The name uses a lower-case x, and the DOTx2 test in
        /// ReadLayerContent uses the same case.
        /// </summary>
        public static LineType Dotx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DOTx2",
                                        Comment = "DOTx2 .  .  .  .  .  .  .  .  .  .  .  .  .  ."
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Dash 0.5 and gap 0.25, 0.75 per repeat; the same values as DASHED.
        /// </summary>
        public static LineType Hiddenx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "HIDDENX2",
                                        Comment = "HIDDENX2 ____ ____ ____ ____ ____ ____ ____ "
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// One long dash and two short dashes, each followed by a 0.25 gap: 1.25 + 0.25 × 5 = 2.5
        /// per repeat.
        /// </summary>
        public static LineType Phantom()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "PHANTOM",
                                        Comment = "PHANTOM ______  __  __  ______  __  __  ______ "
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 1.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Long dash 0.225 and two 0.125 dashes, each followed by a 0.125 gap: 0.225 + 0.125 × 5 =
        /// 0.85 per repeat.
        /// </summary>
        public static LineType Phantom2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "PHANTOM2",
                                        Comment = "PHANTOM2 ___ _ _ ___ _ _ ___ _ _ ___ _ _"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.225,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.125,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Same sequence as PHANTOM with a 2.5 long dash and 0.5 elsewhere: 2.5 + 0.5 × 5 = 5.0 per
        /// repeat.
        /// </summary>
        public static LineType Phantomx2()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "PHANTOMX2",
                                        Comment = "PHANTOMX2 ____________    ____    ____   _"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 2.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// No segments are added, so the pattern list stays as the LineType constructor leaves it.
        /// The comment begins with SOLID, which ReadLayerContent matches.
        /// </summary>
        public static LineType Solid()
        {
            return new LineType
                       {
                           Name = "SOLID",
                           Comment = "SOLID________________________________________"
                       };
        }

        /// <summary>
        /// No segments are added; ReadLayerContent matches the CONTINUOUS at the start of the
        /// comment.
        /// </summary>
        public static LineType Continuous()
        {
            return new LineType
                       {
                           Name = "CONTINUOUS",
                           Comment = "CONTINUOUS________________________________________"
                       };
        }

        /// <summary>
        /// No segments are added; listed first in ReadLineTypeContent.
        /// </summary>
        public static LineType ByLayer()
        {
            return new LineType
                       {
                           Name = "BYLAYER",
                           Comment = "BYLAYER________________________________________"
                       };
        }

        /// <summary>
        /// No segments are added; ReadLayerContent tests BYBLOCK only after BYLAYER fails.
        /// </summary>
        public static LineType ByBlock()
        {
            return new LineType
                       {
                           Name = "BYBLOCK",
                           Comment = "BYBLOCK________________________________________"
                       };
        }

        /// <summary>
        /// Equal dash and gap of 0.5, a 1.0 repeat, unlike DASHED's 0.5/0.25.
        /// </summary>
        public static LineType Dashed0()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHED0",
                                        Comment = "DASHED0 __ __ __ __ __ __ __ __ __ __ __ __ __ _"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.5,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Four dot-and-gap pairs with 0.25 gaps: the same spacing as DOT, but one repeat spans 1.0
        /// unit.
        /// </summary>
        public static LineType Dot0()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DOT0",
                                        Comment = "DOT0 ........................................"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.25,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// The same four values as DASHDOT, 1.0 per repeat, under its own name.
        /// </summary>
        public static LineType Dashdot0()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHDOT0",
                                        Comment = "DASHDOT0 __ . __ . __ . __ . __ . __ . __ . __"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.4,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.3,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.3,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Dash 0.3 and two dots separated by gaps of 0.23, 0.24 and 0.23: 0.3 + 0.23 + 0.24 + 0.23
        /// = 1.0 per repeat.
        /// </summary>
        public static LineType Dashdotdot0()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "DASHDOTDOT0",
                                        Comment = "DASHDOTDOT0 __ . . __ . . __ . . __ . . __ . . __ . . __ . . __"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.3,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.23,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.24,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = 0.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -0.23,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }

        /// <summary>
        /// Two gaps of 1.0 and no dash or dot, so nothing is drawn over a 2.0 repeat. The Comment
        /// is the exact text ReadLayerContent looks for to set INVISIBLE; the two strings must stay
        /// identical.
        /// </summary>
        public static LineType Invisible()
        {
            LineType lineType = new LineType
                                    {
                                        Name = "INVISIBLE",
                                        Comment = "Invisible(                        )"
                                    };
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            lineType.Segments.Add(new LineTypeSegment
                                      {
                                          DashLen = -1.0,
                                          Flag = LineTypeElementType.Dot
                                      });
            return lineType;
        }
    }
}
