/*
 * Locates the parameter database under the user's application-data folder, in a subfolder named
 * after the entry assembly's file. When that file exists, the static constructor reads its Summary
 * table once into a map from type name to a table name and a flag. Types and IsParaDatabaseType
 * answer from a cached key array, and TypeInfo returns the map entry. ItemNames opens a fresh
 * connection and lists column 1 of every row in the table mapped to a type.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DAL
{
    /// <summary>
    /// 系数数据库
    /// </summary>
    public static class ParaDatabase
    {
        /// <summary>
        /// Built once in the static constructor; ParameterExtensions also opens its own long-lived
        /// connection with it.
        /// </summary>
        public static readonly string ConnectString;
        /// <summary>
        /// Key is Summary column 2; the value is column 1 as the table name and column 3 as the
        /// flag that FillParaDatabase uses to choose between reading every row and reading one row.
        /// </summary>
        private static Dictionary<string, Tuple<string, bool>> _typeDict;
        private static string[]                                _types;

        static ParaDatabase()
        {
            var folderPath = Path.Combine
            (
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "CYNEVIK",
                Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)
            );
            ConnectString = string.Format
            (
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=True;Jet OLEDB:Database Password=<database-password>",
                Path.Combine(folderPath, "Para.mdb")
            );
            // Without the file the map stays empty, so only the base types of ParameterExtensions
            // exist and IsParaDatabaseType is false for every name.
            if (File.Exists(Path.Combine(folderPath, "Para.mdb")))
            {
                InitTypeDict();
            }
            else
            {
                // 无系数数据库时只有基本参数类型
                _typeDict = new Dictionary<string, Tuple<string, bool>>();
            }
            _types = _typeDict.Keys.ToArray();
        }

        private static void InitTypeDict()
        {
            _typeDict = new Dictionary<string, Tuple<string, bool>>();
            using (var connection = new OleDbConnection(ConnectString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "select * from Summary";
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Dictionary.Add throws on a repeated type name; thrown inside the static
                    // constructor, this surfaces as TypeInitializationException on first use of
                    // the class.
                    _typeDict.Add(reader.GetString(2), Tuple.Create(reader.GetString(1), reader.GetBoolean(3)));
                }
                reader.Close();
            }
        }

        public static string[] Types()
        {
            return _types;
        }

        public static bool IsParaDatabaseType(this string typeName)
        {
            return _types.Contains(typeName);
        }

        public static Tuple<string, bool> TypeInfo(this string typeName)
        {
            // Throws KeyNotFoundException for any name absent from Summary, and that includes
            // every base type name.
            return _typeDict[typeName];
        }

        /// <summary>
        /// 获取从数据库中所有类别
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> ItemNames(this string typeName)
        {
            var classfication = new List<string>();
            using (var connection = new OleDbConnection(ConnectString))
            {
                connection.Open();

                var command = connection.CreateCommand();
                // An unknown type throws KeyNotFoundException here, before any query runs.
                command.CommandText = string.Format("select * from {0}", _typeDict[typeName].Item1);
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    classfication.Add(reader.GetString(1));
                }

                reader.Close();
            }

            return classfication;
        }
    }
}
