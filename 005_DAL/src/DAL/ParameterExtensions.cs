/*
 * Turns a Parameter's type name and Value into its subparameter rows. Class maps the type name to
 * a ParameterType, checking the eight base names first and then the ParaDatabase types. Fill and
 * its First, Second and Third variants clear the target collections, then dispatch on that class:
 * they either mark existing selection rows or append rows read from the section-steel or parameter
 * database. Database reads go through three static OleDb connections that are opened on first use
 * and kept open for later calls.
 */
using CommonT;
using GUIT;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using UIData;

namespace DAL
{
    public static class ParameterExtensions
    {
        /// <summary>
        /// 基本参数类型
        /// </summary>
        private static readonly string[] _baseType;

        /// <summary>
        /// 新建参数时可选取的类型名称列表
        /// </summary>
        private static readonly string[] _typeNames;

        /// <summary>
        /// Each is opened lazily and never disposed here, so it stays open for later calls.
        /// _connectionSteel serves FillSectionSteel, _connectionSteel1 serves the First, Second and
        /// Third section-steel fills, and _connectionPara serves FillParaDatabase.
        /// </summary>
        private static OleDbConnection _connectionSteel;
        private static OleDbConnection _connectionPara;
        private static OleDbConnection _connectionSteel1;

        static ParameterExtensions()
        {
            _baseType = new[]
            {
                "数值", 
                "字符", 
                "分组", 
                "单选", 
                "复选", 
                "钢截面库", 
                "间距配筋", 
                "根数配筋"
            };
            // Reading ParaDatabase.Types runs ParaDatabase's static constructor first, so the
            // database types are fixed at this point.
            var namess = new[]
            {
                _baseType,
                ParaDatabase.Types()
            };
            // The second SelectMany wraps each name in a one-element array and flattens it again,
            // so the result is a plain concatenation. Example: with database types X and Y the
            // list is the eight base names followed by X and Y.
            _typeNames = namess.SelectMany(items => items).SelectMany(item => new[] { item }).ToArray();
            
        }

        public static string[] TypeNames()
        {
            return _typeNames;
        }

        /// <summary>
        /// 判断当前参数是否为扩展类型的数据（基本数据类型及默认数据库数据类型为非扩展类型，否则为扩展类型）
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public static bool IsExtended(this Parameter para)
        {
            // Only parameter-database types have entries in the type map, so a base type name
            // throws KeyNotFoundException here. For a database type the result is the Summary
            // flag, which also makes FillParaDatabase read the whole table as a checklist.
            return para.Type.TypeInfo().Item2;
        }

        /// <summary>
        /// 获取参数的类别
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public static ParameterType Class(this Parameter para)
        {
            var typeName = para.Type;
            // string.Equals here is ordinal and case-sensitive, so a type name must match exactly.
            // A null Type matches none of the checks below and reaches the throw.
            if (string.Equals(typeName, _baseType[0]))
            {
                return ParameterType.Double;
            }
            if (string.Equals(typeName, _baseType[1]))
            {
                return ParameterType.String;
            }
            if (string.Equals(typeName, _baseType[2]))
            {
                return ParameterType.Group;
            }
            if (string.Equals(typeName, _baseType[3]))
            {
                return ParameterType.SingleSelection;
            }
            if (string.Equals(typeName, _baseType[4]))
            {
                return ParameterType.ExtendedSelection;
            }
            if (string.Equals(typeName, _baseType[5]))
            {
                return ParameterType.SectionSteel;
            }
            if (string.Equals(typeName, _baseType[6]))
            {
                return ParameterType.RebarLayoutSpacing;
            }
            if (string.Equals(typeName, _baseType[7]))
            {
                return ParameterType.RebarLayoutCount;
            }
            // This is checked only after all base names, so a database type that shares a base
            // name is classed as the base type.
            if (typeName.IsParaDatabaseType())
            {
                return ParameterType.ParaDatabase;
            }
            // Any other name throws a plain Exception. RefreshGroup and the view filter call Class
            // on every parameter, so one unknown type stops them.
            throw new Exception();
        }

        /// <summary>
        /// 填充参数的值和类型
        /// </summary>
        /// <param name="para"></param>
        public static void Fill(this Parameter para)
        {
            var type = para.Type;
            var cls = para.Class();
            var value = para.Value;
            var paras = para.Subparameters;
            // Selection and rebar classes keep their subparameters: the selection fills only
            // update rows already present, and rebar rows are left untouched. Every other class
            // starts from an empty list, so Double, String and Group end with no subparameters.
            if (cls != ParameterType.SingleSelection && cls != ParameterType.ExtendedSelection && cls != ParameterType.RebarLayoutCount && cls != ParameterType.RebarLayoutSpacing)
            {
                paras.Clear();
            }
            switch (cls)
            {
                case ParameterType.Double:
                case ParameterType.String:
                case ParameterType.Group:
                case ParameterType.RebarLayoutSpacing:
                case ParameterType.RebarLayoutCount:
                    break;
                case ParameterType.SingleSelection:
                    // For a single selection, Value holds the one chosen name.
                    value.FillSingleSelection(paras);
                    break;
                case ParameterType.ExtendedSelection:
                    // For an extended selection, Value holds a comma-separated list of chosen
                    // names.
                    value.FillExtendedSelection(paras);
                    break;
                case ParameterType.SectionSteel:
                    // The first SubValues entry names the section table or table group, and Value
                    // names the profile; the rows found are appended to the emptied list.
                    para.SubValues.First().FillSectionSteel(value, paras);
                    break;
                case ParameterType.ParaDatabase:
                    // The type name selects the database table through ParaDatabase's map, and
                    // Value is passed as the item or selection.
                    type.FillParaDatabase(value, paras);
                    break;
            }
        }
        /// <summary>
        /// Works like Fill, but section-steel data goes into SubparametersOne and SubparametersTwo,
        /// which are the two lists cleared here. Selection and parameter-database results still go
        /// to Subparameters.
        /// </summary>
        public static void FirstFill(this Parameter para)
        {
            var type = para.Type;
            var cls = para.Class();
            var value = para.Value;
            var paras = para.Subparameters;
            var paras1 = para.SubparametersOne;
            var paras2 = para.SubparametersTwo;
            if (cls != ParameterType.SingleSelection && cls != ParameterType.ExtendedSelection && cls != ParameterType.RebarLayoutCount && cls != ParameterType.RebarLayoutSpacing)
            {
                paras1.Clear();
                paras2.Clear();
            }
            switch (cls)
            {
                case ParameterType.Double:
                case ParameterType.String:
                case ParameterType.Group:
                case ParameterType.RebarLayoutSpacing:
                case ParameterType.RebarLayoutCount:
                    break;
                case ParameterType.SingleSelection:
                    value.FillSingleSelection(paras);
                    break;
                case ParameterType.ExtendedSelection:
                    value.FillExtendedSelection(paras);
                    break;
                case ParameterType.SectionSteel:
                    // Both lists are filled only when a table in the group is one of the combined
                    // modes tested in FirstFillSectionSteel; otherwise they stay empty after the
                    // clear.
                    para.SubValues.First().FirstFillSectionSteel(value, paras1, paras2);
                    break;
                case ParameterType.ParaDatabase:
                    type.FillParaDatabase(value, paras);
                    break;
            }
        }
        /// <summary>
        /// Follows the same pattern, targeting SubparametersTwo and SubparametersThree.
        /// SubparametersTwo is also FirstFill's second list, so the later of the two calls clears
        /// and replaces what the earlier one put there.
        /// </summary>
        public static void SecondFill(this Parameter para)
        {
            var type = para.Type;
            var cls = para.Class();
            var value = para.Value;
            var paras = para.Subparameters;
            var paras1 = para.SubparametersTwo;
            var paras2 = para.SubparametersThree;
            if (cls != ParameterType.SingleSelection && cls != ParameterType.ExtendedSelection && cls != ParameterType.RebarLayoutCount && cls != ParameterType.RebarLayoutSpacing)
            {
                paras1.Clear();
                paras2.Clear();
            }
            switch (cls)
            {
                case ParameterType.Double:
                case ParameterType.String:
                case ParameterType.Group:
                case ParameterType.RebarLayoutSpacing:
                case ParameterType.RebarLayoutCount:
                    break;
                case ParameterType.SingleSelection:
                    value.FillSingleSelection(paras);
                    break;
                case ParameterType.ExtendedSelection:
                    value.FillExtendedSelection(paras);
                    break;
                case ParameterType.SectionSteel:
                    para.SubValues.First().SecondFillSectionSteel(value, paras1, paras2);
                    break;
                case ParameterType.ParaDatabase:
                    type.FillParaDatabase(value, paras);
                    break;
            }
        }
        /// <summary>
        /// Three-list variant writing to SubparametersFour, SubparametersFive and SubparametersSix;
        /// the section-steel branch reads three component rows.
        /// </summary>
        public static void ThirdFill(this Parameter para)
        {
            var type = para.Type;
            var cls = para.Class();
            var value = para.Value;
            
            var paras = para.Subparameters;
            var paras1 = para.SubparametersFour;
            var paras2 = para.SubparametersFive;
            var paras3 = para.SubparametersSix;
            if (cls != ParameterType.SingleSelection && cls != ParameterType.ExtendedSelection && cls != ParameterType.RebarLayoutCount && cls != ParameterType.RebarLayoutSpacing)
            {
                paras1.Clear();
                paras2.Clear();
                paras3.Clear();
            }
            switch (cls)
            {
                case ParameterType.Double:
                case ParameterType.String:
                case ParameterType.Group:
                case ParameterType.RebarLayoutSpacing:
                case ParameterType.RebarLayoutCount:
                    break;
                case ParameterType.SingleSelection:
                    value.FillSingleSelection(paras);
                    break;
                case ParameterType.ExtendedSelection:
                    value.FillExtendedSelection(paras);
                    break;
                case ParameterType.SectionSteel:
                    para.SubValues.First().ThirdFillSectionSteel(value, paras1, paras2, paras3);
                    break;
                case ParameterType.ParaDatabase:
                    type.FillParaDatabase(value, paras);
                    break;
            }
        }

        /// <summary>
        /// 根据现有属性填充单选参数
        /// </summary>
        /// <param name="item"></param>
        /// <param name="paras"></param>
        public static void FillSingleSelection(this string item, ICollection<Subparameter> paras)
        {
            // Only rows already in paras are changed. The row whose Name equals item gets Value
            // "1" and is checked; every other row gets "-1" and is unchecked. Example: item B over
            // rows A, B, C checks only B, and an item matching no name unchecks all rows.
            paras.ForAll(para =>
            {
                var checkd = item == para.Name;
                para.Value = checkd ? "1" : "-1";
                para.IsChecked = checkd;
            });
        }

        /// <summary>
        /// 根据现有属性填充复选参数
        /// </summary>
        /// <param name="itemsSelection"></param>
        /// <param name="paras"></param>
        public static void FillExtendedSelection(this string itemsSelection, ICollection<Subparameter> paras)
        {
            // Splits on bare commas with no trimming. "A,C" over rows A, B, C checks A and C, but
            // "A, C" checks only A because the second piece is " C". A null string throws here.
            var items = itemsSelection.Split(',');
            paras.ForAll(para =>
            {
                var checkd = items.Contains(para.Name);
                para.Value = checkd ? "1" : "-1";
                para.IsChecked = checkd;
            });
        }


        private static void ThirdFillSectionSteel(this string modeGroup, string item, ICollection<Subparameter> parasOne, ICollection<Subparameter> parasTwo, ICollection<Subparameter> parasThree)
        {
            // Shares _connectionSteel1 with the First and Second fills; each command is disposed,
            // but the connection stays open.
            if (_connectionSteel1 == null)
            {
                _connectionSteel1 = new OleDbConnection(SectionSteel.ConnectString);
                _connectionSteel1.Open();
            }
            using (var command = _connectionSteel1.CreateCommand())
            {
                // Loops over every table in modeGroup's group, but only the single combined mode
                // tested below triggers queries.
                foreach (var mode in SectionSteel.Group(modeGroup))
                {
                    string FlangeMat = null;
                    string FlangeItem = null;
                    string WebMat = null;
                    string WebItem = null;
                    string Flange1Mat = null;
                    string Flange1Item = null;
                    // The query is set for every table but runs only in the matching branch.
                    command.SetProfileQuery(mode, item);
                    if (mode == "槽形与H形与腹板组合")
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // From the combined profile's row, columns 13 to 18 give three
                                // (table, profile) pairs, and each pair drives one lookup that
                                // fills one of the three lists. Column 0 is skipped here and in
                                // every read below.
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    if (i == 13) { FlangeMat = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 14) { FlangeItem = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 15) { WebMat = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 16) { WebItem = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 17) { Flange1Mat = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 18) { Flange1Item = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                }
                            }
                            reader.Close();
                        }
                        // Each component lookup appends every column from 1 onward of its first
                        // matching row, as name and value text; if no row matches, nothing is
                        // added.
                        command.SetProfileQuery(FlangeMat, FlangeItem);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasOne.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                        command.SetProfileQuery(WebMat, WebItem);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasTwo.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                        command.SetProfileQuery(Flange1Mat, Flange1Item);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasThree.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                    }                                                        
                }
            }
        }
        /// <summary>
        /// Two-part variant: for any of the fourteen combined modes tested below, columns 13 to 16
        /// of the combined row give two (table, profile) pairs, whose rows go to parasOne and
        /// parasTwo.
        /// </summary>
        private static void SecondFillSectionSteel(this string modeGroup, string item, ICollection<Subparameter> parasOne, ICollection<Subparameter> parasTwo)
        {
            if (_connectionSteel1 == null)
            {
                _connectionSteel1 = new OleDbConnection(SectionSteel.ConnectString);
                _connectionSteel1.Open();
            }
            using (var command = _connectionSteel1.CreateCommand())
            {
                foreach (var mode in SectionSteel.Group(modeGroup))
                {
                    // Reset for each table, so a pair read for one mode never feeds the queries of
                    // another.
                    string Mat1 = null;
                    string Item1 = null;
                    string Mat2 = null;
                    string Item2 = null;
                    command.SetProfileQuery(mode, item);
                    if (mode == "工形与单T形组合" || mode == "工形与双T形组合" || mode == "工形与H形组合" || mode == "槽形与工形组合1" || mode == "槽形与工形组合2" || mode == "槽形与腹板组合1"
                        || mode == "槽形与腹板组合2" || mode == "双槽形与腹板组合1" || mode == "双槽形与腹板组合2" || mode == "双H形与腹板组合" || mode == "槽形与工形组合" || mode == "双L形与工形组合1"
                        || mode == "双L形与工形组合2" || mode == "双L形与工形组合3")
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    if (i == 13) { Mat1 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 14) { Item1 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 15) { Mat2 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 16) { Item2 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                }
                            }
                            reader.Close();
                        }
                        // Mat1 names the table and Item1 the profile for the first component
                        // lookup.
                        command.SetProfileQuery(Mat1, Item1);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasOne.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                        command.SetProfileQuery(Mat2, Item2);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasTwo.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Single-list fill: tries each table of the group in order and stops at the first one that
        /// has a row for the profile. Example: in a group of three tables where only the second
        /// holds the profile, the first adds nothing, the second adds its columns 1 onward, and the
        /// third is never queried.
        /// </summary>
        private static void FillSectionSteel(this string modeGroup, string item, ICollection<Subparameter> paras)
        {
            if (_connectionSteel == null)
            {
                _connectionSteel = new OleDbConnection(SectionSteel.ConnectString);
                _connectionSteel.Open();
            }
            using (var command = _connectionSteel.CreateCommand())
            {
                foreach (var mode in SectionSteel.Group(modeGroup))
                {
                    // A name outside every group gives a one-table loop, because Group returns
                    // that name alone.
                    command.SetProfileQuery(mode, item);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            for (int i = 1; i < reader.FieldCount; ++i)
                            {
                                paras.Add(new Subparameter
                                {
                                    Name = reader.GetName(i),
                                    Value = reader.GetValue(i).ToString()
                                });
                            }
                            // break leaves both the using block and the loop, and disposing the
                            // reader closes it.
                            break;
                        }
                        reader.Close();
                    }
                }                
            }
        }
        /// <summary>
        /// Two-part variant for the seven combined modes tested below. The pairs come from columns
        /// 15–16 and 21–22 of the combined row, and their rows go to paras1 and parasTwo.
        /// </summary>
        private static void FirstFillSectionSteel(this string modeGroup, string item, ICollection<Subparameter> paras1, ICollection<Subparameter> parasTwo)
        {
            if (_connectionSteel1 == null)
            {
                _connectionSteel1 = new OleDbConnection(SectionSteel.ConnectString);
                _connectionSteel1.Open();
            }
            using (var command = _connectionSteel1.CreateCommand())
            {
                // Declared outside the loop, unlike in the Second and Third fills, so values read
                // for one matching table are still set when later tables are visited.
                string Mat1 = null;
                string Item1 = null;
                string Mat2 = null;
                string Item2 = null;
                foreach (var mode in SectionSteel.Group(modeGroup))
                {
                    command.SetProfileQuery(mode, item);
                    if (mode == "双工形组合" || mode == "双槽形组合1" || mode == "双槽形组合2" || mode == "双L型组合1（两等边相对）" || mode == "双L型组合2（两长边相对）" || mode == "双L型组合3（两短边相对）" || mode == "4肢L形组合")
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    if (i == 15) { Mat1 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 16) { Item1 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 21) { Mat2 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                    if (i == 22) { Item2 = reader.GetValue(i).ToString(); reader.GetName(i).ToString(); }
                                }
                            }
                            reader.Close();
                        }
                        command.SetProfileQuery(Mat1, Item1);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    paras1.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                        command.SetProfileQuery(Mat2, Item2);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                for (int i = 1; i < reader.FieldCount; ++i)
                                {
                                    parasTwo.Add(new Subparameter
                                    {
                                        Name = reader.GetName(i),
                                        Value = reader.GetValue(i).ToString()
                                    });
                                }
                            }
                            reader.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 从数据库填充参数
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="item"></param>
        /// <param name="paras"></param>
        private static void FillParaDatabase(this string typeName, string item, ICollection<Subparameter> paras)
        {
            // Opened once and reused by every later FillParaDatabase call.
            if (_connectionPara == null)
            {
                _connectionPara = new OleDbConnection(ParaDatabase.ConnectString);
                _connectionPara.Open();
            }
            using (var command = _connectionPara.CreateCommand())
            {
                var typeInfo = typeName.TypeInfo();
                var tableName = typeInfo.Item1;
                // Item2 is the Summary flag: true reads the whole table as a checklist, false
                // reads the columns of one row.
                if (typeInfo.Item2)
                {
                    command.FillParaDatabaseM(tableName, item, paras);
                }
                else
                {
                    command.FillParaDatabaseS(tableName, item, paras);
                }
            }
        }

        private static void FillParaDatabaseS(this OleDbCommand command, string tableName, string item, ICollection<Subparameter> paras)
        {
            // The table name comes from the Summary map, and the item is sent as a positional
            // parameter, with null becoming an empty string. Clearing first leaves only this
            // query's parameter on the command.
            command.CommandText = string.Format("select * from {0} where ItemName = ?", tableName);
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@ItemName", item ?? string.Empty);
            var reader = command.ExecuteReader();
            if (reader.Read())
            {
                var count = reader.FieldCount;
                // Starts at column 2, leaving out the first two columns. Only the first matching
                // row is used, and when no row matches nothing is added.
                for (int i = 2; i < count; ++i)
                {
                    paras.Add(new Subparameter
                    {
                        Name = reader.GetName(i),
                        Value = reader.GetValue(i).ToString()
                    });
                }

            }
            reader.Close();
        }

        private static void FillParaDatabaseM(this OleDbCommand command, string tableName, string itemsSelection, ICollection<Subparameter> paras)
        {
            command.CommandText = string.Format("select * from {0}", tableName);
            // Uses the same comma rule as FillExtendedSelection. Each row's column 1 becomes a row
            // name, flagged "1" if listed and "-1" otherwise; IsChecked is not set here. Example:
            // "A,C" over rows A, B, C gives A=1, B=-1, C=1, and a null selection throws.
            var items = itemsSelection.Split(',');
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var name = reader.GetString(1);
                paras.Add(new Subparameter
                {
                    Name = name,
                    Value = items.Contains(name) ? "1" : "-1"
                });
            }
            reader.Close();
        }
    }
}
