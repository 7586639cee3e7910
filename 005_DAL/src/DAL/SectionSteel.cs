/*
 * Serves section-steel data from a Jet database file under the application-data folder. A fixed
 * table of groups lets one table name expand to all related tables. SectionNames lists the profile
 * names stored in a table, and LookUp returns the field values of one named profile.
 * SetProfileQuery builds the per-profile query that LookUp and ParameterExtensions use.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Reflection;

namespace DAL
{
    /// <summary>
    /// 钢截面库
    /// </summary>
    public static class SectionSteel
    {
        /// <summary>
        /// Ole数据库连接字符串
        /// </summary>
        public static readonly string ConnectString;
        /// <summary>
        /// Maps every table name in the groups below to the whole array of its group, sharing one
        /// array instance per group; names outside every group are handled in Group.
        /// </summary>
        private static Dictionary<string, string[]> _groupDict;

        static SectionSteel()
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
                Path.Combine(folderPath, "CynevikDatabase.mdb")
            );
            var groups = new[]
			{
				new[]{"热轧普通工字钢", "热轧轻型工字钢","自定义工字钢"},
                new[]{"宽翼缘H型钢", "中翼缘H型钢","窄翼缘H型钢","薄壁H型钢","自定义H型钢"},
                new[]{"热轧普通槽钢", "热轧轻型槽钢", "自定义槽钢"},
				new[]{"热轧无缝钢管","电焊钢管", "螺旋焊钢管", "自定义圆钢管"},
                new[]{"等边单角钢","自定义等边单角钢"},
                new[]{"不等边单角钢","自定义不等边单角钢"},
                new[]{"宽翼缘T型钢","中翼缘T型钢","窄翼缘T型钢","自定义T型钢"},
                new[]{"方钢管","自定义方钢管"},                
			};
            _groupDict = new Dictionary<string, string[]>();
            foreach (var group in groups)
            {
                foreach (var name in group)
                {
                    // A name listed in two groups would make Add throw during type initialization.
                    _groupDict.Add(name, group);
                };
            }
        }

        public static IEnumerable<string> SectionNames(this string mode)
        {
            var list = new List<string>();
            // A null or empty mode returns an empty list without opening a connection.
            if (!string.IsNullOrEmpty(mode))
            {
                using (var connection = new OleDbConnection(ConnectString))
                {
                    connection.Open();

                    var command = connection.CreateCommand();
                    command.CommandText = string.Format("select * from {0}", mode);
                    try
                    {
                        var reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Collects column 0 of every row in the table named by mode.
                            list.Add(reader[0].ToString());
                        }
                        reader.Close();
                    }
                    catch (Exception)
                    {
                        // A failing query, such as one on a table that does not exist, returns
                        // whatever was collected so far. A failure while opening the connection is
                        // not caught.
                        return list;
                    }

                }

            }
            return list;
        }

        public static string[] Group(this string mode)
        {
            string[] groupNames;
            if (!_groupDict.TryGetValue(mode, out groupNames))
            {
                // A name outside every group expands to itself, so callers can always loop over
                // the result. Example: the second name of the first group returns all three names
                // of that group, and an unknown name returns a one-element array.
                groupNames = new[] { mode };
            }
            return groupNames;
        }

        public static List<object> LookUp(this string mode, string classfication)
        {
            var values = new List<object>();
            using (var connection = new OleDbConnection(ConnectString))
            {
                connection.Open();

                var command = connection.CreateCommand();
                command.SetProfileQuery(mode, classfication);
                using (var reader = command.ExecuteReader())
                {
                    // Reads only the first matching row, so the profile is expected to exist;
                    // values start at column 1, leaving out column 0.
                    reader.Read();
                    for (var i = 1; i < reader.FieldCount; ++i)
                    {
                        values.Add(reader[i]);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// 设置按截面名称查询的命令
        /// </summary>
        /// <param name="command"></param>
        /// <param name="tableName"></param>
        /// <param name="profileName"></param>
        internal static void SetProfileQuery(this OleDbCommand command, string tableName, string profileName)
        {
            // The table name is written into the SQL text, while the profile name goes as a
            // positional ? parameter. OleDb matches parameters by position, so the @strProfileName
            // label only names it. Clearing first lets one command run successive queries, and a
            // null profile becomes an empty string.
            command.CommandText = string.Format("select * from {0} where strProfileName = ?", tableName);
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@strProfileName", profileName ?? string.Empty);
        }
    }
}
