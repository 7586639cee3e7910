using System.IO;
using UIData;

namespace Drawing.Tests
{
    /// <summary>The start's part, as the Designer's MainWindow does it: the shipped default.qydb goes into the data
    /// folder as default.qydb and conf.qydb, before the settings are read.</summary>
    static class Settings
    {
        /// <summary>
        /// Existing files are never overwritten, so settings already in the data folder stay. Both
        /// names come from the one shipped default.qydb.
        /// </summary>
        internal static void Install()
        {
            string userDir = ReadDataFromSQLite.path();
            Directory.CreateDirectory(userDir);
            foreach (string name in new[] { "default.qydb", "conf.qydb" })
            {
                if (!File.Exists(Path.Combine(userDir, name)))
                    File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Settings).Assembly.Location), "default.qydb"), Path.Combine(userDir, name));
            }
            // Settings are read only after both files exist.
            LayerDictRead.LayerDictReadNew();
        }
    }
}
