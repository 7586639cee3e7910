/*
 * Builds menu configuration text from a folder tree and registers it. Program points Builder at a
 * folder beside the assembly. Builder turns each folder with no subfolders into a menu item that
 * runs Designer.exe with that folder's full path. Tool then stores the text as the module's menu
 * config, after which the designer config is set.
 */
#region

using System.IO;
using System.Linq;
using System.Text;
using AMenu;

#endregion

namespace AMenuDesigner
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var path = Tool.GetAssemblyPath();
            var builder = new Builder(Path.Combine(path, "Designer.exe"), Path.Combine(path, "图库"));
            Tool.SetModuleMenuConfig("智能详图", builder.GetTXT());
            Tool.SetDesignerConfig();
        }
    }

    internal class Builder
    {
        private readonly StringBuilder _builder;
        private readonly string _exeName;

        public Builder(string exe, string path)
        {
            _builder = new StringBuilder();
            _exeName = exe;
            // The text opens with a line holding "1" before any entries.
            _builder.AppendLine(1.ToString());
            BuildChildren(new DirectoryInfo(path));
        }

        private void Build(DirectoryInfo dir)
        {
            // A folder with subfolders becomes a collection, and its items come from recursing
            // into it. A folder without subfolders becomes one item. Files are not visited here.
            if (dir.EnumerateDirectories().Any())
            {
                Tool.WriteMenuCollection(_builder, dir.Name);
                Tool.WriteMenuItems(_builder, () => BuildChildren(dir));
            }
            else
                BuildEnd(dir);
        }

        private void BuildChildren(DirectoryInfo dir)
        {
            foreach (var dirInfo in dir.EnumerateDirectories())
            {
                Build(dirInfo);
            }
        }

        private void BuildEnd(DirectoryInfo dir)
        {
            Tool.WriteMenuItem(_builder, dir.Name, GetArg(dir));
        }

        private void Build(FileInfo file)
        {
            Tool.WriteMenuItem(_builder, GetName(file), GetArg(file));
        }

        private static string GetName(FileInfo file)
        {
            return Path.GetFileNameWithoutExtension(file.Name);
        }

        private string GetArg(FileSystemInfo file)
        {
            // Example: "C:\a\Designer.exe" and "C:\a\图库\X" give "C:\a\Designer.exe<s>"C:\a\图库\X"
            // <hwnd>", with the folder path quoted.
            return string.Format("{0}<s>\"{1}\" <hwnd>", _exeName, file.FullName);
        }

        public string GetTXT()
        {
            return _builder.ToString();
        }
    }
}
