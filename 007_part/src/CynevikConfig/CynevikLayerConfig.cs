/*
 * Opens conf.qydb in the current working directory and shows four configuration tables, each in
 * its own grid tab of a modal dialog. Edits are written back only when the dialog closes with OK.
 * Load returns null for a table the database does not hold yet; that tab shows an empty grid and
 * is skipped on save. Save replaces a table's whole contents inside one transaction, so the table
 * ends up with either all the edited rows or its old rows.
 */
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace CynevikConfig
{
    /// <summary>
    /// 初始设置：编辑当前文件夹中 conf.qydb 的图层、字体、钢筋等级符号与钢筋绘图参数
    /// </summary>
    public static class CynevikLayerConfig
    {
        /// <summary>
        /// _tables and _titles are paired by index: the tab for _tables[i] gets the caption
        /// _titles[i], so both arrays must keep the same length and order.
        /// </summary>
        static readonly string[] _tables = { "LayerConfig", "FontConfig", "ReinForceLevel", "SteelConfig" };
        static readonly string[] _titles = { "图层", "字体", "钢筋等级", "钢筋绘图" };

        public static void CynevikSetup()
        {
            using (var connection = new SQLiteConnection("Data Source=conf.qydb"))
            using (var form = new Form { Text = "初始设置", Width = 800, Height = 500 })
            {
                connection.Open();
                var tabs = new TabControl { Dock = DockStyle.Fill };
                // All tables are read before the dialog opens, and the connection stays open until
                // the dialog has closed and any saving is done.
                var tables = _tables.Select(name => Load(connection, name)).ToArray();
                for (int i = 0; i < tables.Length; i++)
                {
                    var page = new TabPage(_titles[i]);
                    page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = tables[i] });
                    tabs.TabPages.Add(page);
                }
                // Setting DialogResult.OK on the button closes the dialog with OK when it is
                // clicked; closing the window any other way gives another result, and nothing is
                // saved.
                var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // WinForms lays out docked controls in reverse order of addition. Adding the
                // filled tab control before the bottom button lets the button take its strip
                // first, and the tabs fill the rest.
                form.Controls.Add(tabs);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK) return;
                foreach (var table in tables.Where(table => table != null))
                    Save(connection, table);
            }
        }

        /// <summary>
        /// 读取一张表（SteelConfig 在首次读取钢筋参数时才建立，没有时不编辑）
        /// </summary>
        static DataTable Load(SQLiteConnection connection, string name)
        {
            var table = new DataTable(name);
            using (var command = new SQLiteCommand("select name from sqlite_master where type='table' and name=@name", connection))
            {
                command.Parameters.AddWithValue("@name", name);
                // ExecuteScalar gives null when sqlite_master has no table of that name; the
                // caller treats the null table as "not editable".
                if (command.ExecuteScalar() == null) return null;
            }
            using (var adapter = new SQLiteDataAdapter("select * from " + name, connection))
                adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// 以编辑后的各行替换表中的内容
        /// </summary>
        static void Save(SQLiteConnection connection, DataTable table)
        {
            var columns = table.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = new SQLiteCommand("delete from " + table.TableName, connection, transaction))
                    command.ExecuteNonQuery();
                // Rows the user deleted in the grid can stay in Rows with the state Deleted, and
                // reading their values would throw, so they are skipped. Leaving them out of the
                // inserts is what removes them from the database.
                foreach (var row in table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted))
                {
                    // One parameter per column, named "@" plus the column name, so the values line
                    // up with the column list in the same order.
                    using (var command = new SQLiteCommand(string.Format("insert into {0} ({1}) values ({2})", table.TableName,
                        string.Join(",", columns), string.Join(",", columns.Select(column => "@" + column))), connection, transaction))
                    {
                        foreach (var column in columns)
                            command.Parameters.AddWithValue("@" + column, row[column]);
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }
    }
}
