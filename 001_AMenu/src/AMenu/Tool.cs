/*
 * Keeps per-tool registries under the common application data folder, where each registry file
 * lists paths one per line: registering appends a line and unregistering removes one. Invoke walks
 * a registry folder's files in descending name order, reads each file's lines from last to first,
 * and passes each existing path to a callback until one returns true, so within a file the latest
 * registration is tried first. Module menu and button texts are saved as named files under the
 * menu folders, and then the registered manager is run and waited for. The StringBuilder helpers
 * emit the BUTTON, POPUP and BEGIN/END lines that make up those texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace AMenu
{
    public static class Tool
    {
        public static void SetDesignerConfig()
        {
            SetConfig(GetDesignerConfigPath(), GetDesignerConfigDir(), GetDesignerPath());
        }

        public static void UnSetDesignerConfig()
        {
            UnSetConfig(GetDesignerConfigPath(), GetDesignerPath());
        }

        /// <summary>
        /// Called as an extension on the callback, so the caller decides what "using" a registered
        /// designer path means; returns false when no path exists or every callback call fails.
        /// </summary>
        public static bool InvokeDesigner(this Func<string, bool> run)
        {
            return Invoke(GetDesignerConfigDir(), run);
        }

        static string GetDesignerPath()
        {
            return Path.Combine(GetAssemblyPath(), "Designer.exe");
        }

        static string GetDesignerConfigPath()
        {
            // Each registry is a single file named "1" inside its tool's folder, so every
            // registration appends to that one file.
            return Path.Combine(GetDesignerConfigDir(), 1.ToString());
        }

        static string GetDesignerConfigDir()
        {
            return Path.Combine(GetMainDir(), "Designer");
        }

        /// <summary>
        /// Install and uninstall both just run the manager; the result of that run is discarded.
        /// </summary>
        static void ManageInstall()
        {
            InvokeManager();
        }

        static void ManageUnInstall()
        {
            InvokeManager();
        }

        public static void SetManagerConfig()
        {
            SetConfig(GetManagerConfigPath(), GetManagerConfigDir(), GetManagerPath());
        }

        public static void UnSetManagerConfig()
        {
            UnSetConfig(GetManagerConfigPath(), GetManagerPath());
        }

        public static bool InvokeManager()
        {
            return Invoke(GetManagerConfigDir(), Run);
        }

        /// <summary>
        /// Starts the file directly without the shell and without a window, then blocks until it
        /// exits. It returns true whenever the launch and the wait succeed, whatever the exit code.
        /// Any exception yields false, which makes Invoke try the next candidate.
        /// </summary>
        public static bool Run(string path)
        {
            try
            {
                var p = new System.Diagnostics.Process();
                var s = p.StartInfo;
                s.FileName = path;
                s.UseShellExecute = false;
                s.CreateNoWindow = true;
                s.WorkingDirectory = Path.GetDirectoryName(path);
                p.Start();

                p.WaitForExit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static string GetManagerPath()
        {
            return Path.Combine(GetAssemblyPath(), "AMenuManager.exe");
        }

        static string GetManagerConfigPath()
        {
            return Path.Combine(GetManagerConfigDir(), 1.ToString());
        }

        static string GetManagerConfigDir()
        {
            return Path.Combine(GetMainDir(), "ACADMenuManager");
        }

        public static void SetHHConfig()
        {
            SetConfig(GetHHConfigPath(), GetHHConfigDir(), GetChmPath());
        }

        public static void UnSetHHConfig()
        {
            UnSetConfig(GetHHConfigPath(), GetChmPath());
        }

        public static bool InvokeHH(this Func<string, bool> run)
        {
            return Invoke(GetHHConfigDir(), run);
        }

        static string GetChmPath()
        {
            // The help file is looked up in a Help subfolder beside the running assembly.
            return Path.Combine(GetAssemblyPath(), @"Help\code.chm");
        }

        static string GetHHConfigPath()
        {
            return Path.Combine(GetHHConfigDir(), 1.ToString());
        }

        static string GetHHConfigDir()
        {
            return Path.Combine(GetMainDir(), "ACADHH");
        }

        static void SetSubMenuConfig(this string name, string contents)
        {
            File.WriteAllText(name.GetSubMenuConfigPath(), contents);
        }

        static void UnSetSubMenuConfig(this string name)
        {
            File.Delete(name.GetSubMenuConfigPath());
        }

        static void SetMenuButtonConfig(this string name, string contents)
        {
            File.WriteAllText(name.GetMenuButtonConfigPath(), contents);
        }

        static void UnSetMenuButtonConfig(this string name)
        {
            File.Delete(name.GetMenuButtonConfigPath());
        }

        /// <summary>
        /// Creates the SubMenu folder on every lookup so the following write cannot fail on a
        /// missing directory; the module name is used as the file name.
        /// </summary>
        static string GetSubMenuConfigPath(this string name)
        {
            string d = GetSubMenuConfigDir(); CreateDir(d);
            return Path.Combine(d, name);
        }

        static string GetMenuButtonConfigPath(this string name)
        {
            string d = GetMenuButtonConfigDir(); CreateDir(d);
            return Path.Combine(d, name);
        }

        public static string GetSubMenuConfigDir()
        {
            return Path.Combine(GetMenuConfigDir(), "SubMenu");
        }

        public static string GetMenuButtonConfigDir()
        {
            return Path.Combine(GetMenuConfigDir(), "MenuButton");
        }

        /// <summary>
        /// Creates the menu folder if needed before returning the AMenu.txt path, so callers can
        /// write to it at once.
        /// </summary>
        public static string GetMenuConfigPath()
        {
            string d = GetMenuConfigDir(); CreateDir(d);
            return Path.Combine(d, "AMenu.txt");
        }

        static string GetMenuConfigDir()
        {
            return Path.Combine(GetMainDir(), "ACADMenu");
        }

        /// <summary>
        /// Writes the module's menu text first, so the file is already on disk when the manager
        /// runs.
        /// </summary>
        public static void SetModuleMenuConfig(this string name, string contents)
        {
            name.SetSubMenuConfig(contents);
            ManageInstall();
        }

        public static void UnSetModuleMenuConfig(this string name)
        {
            name.UnSetSubMenuConfig();
            ManageUnInstall();
        }

        public static void SetModuleButtonConfig(this string name, string contents)
        {
            name.SetMenuButtonConfig(contents);
            ManageInstall();
        }

        public static void UnSetModuleButtonConfig(this string name)
        {
            name.UnSetMenuButtonConfig();
            ManageUnInstall();
        }

        /// <summary>
        /// Appends when the registry exists, otherwise creates the folder and the file; registering
        /// the same path twice leaves two identical lines.
        /// </summary>
        static void SetConfig(string path, string dir, string content)
        {
            string[] cons = new string[] { content };
            if (File.Exists(path))
            {
                File.AppendAllLines(path, cons);
            }
            else
            {
                CreateDir(dir);
                File.WriteAllLines(path, cons);
            }
        }

        /// <summary>
        /// File.ReadAllLines throws if the registry file does not exist. List.Remove drops only the
        /// first matching line, so with lines [A, B, A], removing A leaves [B, A] and A stays
        /// registered.
        /// </summary>
        static void UnSetConfig(string path, string content)
        {
            var paths = File.ReadAllLines(path).ToList();
            paths.Remove(content);
            File.WriteAllLines(path, paths);
	    }

        /// <summary>
        /// A missing folder returns false without calling run. Files are tried in descending name
        /// order, so with files "1" and "2", "2" is read first. Lines that are not existing files
        /// are skipped silently.
        /// </summary>
        static bool Invoke(string dir, Func<string, bool> run)
        {
            var dic = new DirectoryInfo(dir);
            if (!dic.Exists)
                return false;
            var files = dic.EnumerateFiles().OrderByDescending(delegate(FileInfo file)
            {
                return file.Name;
            });
            foreach (var file in files)
            {
                // Reversing the lines makes the most recently appended path the first candidate.
                var paths = File.ReadAllLines(file.FullName).Reverse();
                foreach (var item in paths)
                {
                    if (File.Exists(item))
                    {
                        if (run(item))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tool files such as the executables and the help file are resolved against the folder of
        /// the executing assembly, not against the working directory.
        /// </summary>
        public static string GetAssemblyPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        static string GetMainDir()
        {
            // Every registry and menu folder sits under the machine-wide CommonApplicationData
            // folder, so all users share them.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VALVIZO");
        }

        static void CreateDir(string dir)
        {
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
        }

        public static void WriteButton(this StringBuilder builder, string name, string arg)
        {
            builder.AppendLine(string.Format("BUTTON {0}, {1}", name, arg));
        }

        public static void WriteMenuCollection(this StringBuilder builder, string name)
        {
            builder.AppendLine(string.Format("POPUP {0}", name));
        }

        /// <summary>
        /// Wraps whatever write appends in BEGIN and END; write has to append to this same builder,
        /// typically through WriteMenuItem calls.
        /// </summary>
        public static void WriteMenuItems(this StringBuilder builder, Action write)
        {
            builder.AppendLine("BEGIN");
            write();
            builder.AppendLine("END");
        }

        public static void WriteMenuItem(this StringBuilder builder, string name, string arg)
        {
            // Items are indented with a tab and take the form "name, arg", for example "\tOpen,
            // OPEN".
            builder.AppendLine(string.Format("\t{0}, {1}", name, arg));
        }
    }
}
