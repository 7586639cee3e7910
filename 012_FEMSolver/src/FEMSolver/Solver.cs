/*
 * Runs a whole analysis: writes the model as a solver input file, starts the external solver in
 * that file's folder, and reads its result files back into the model. SetPath stores static paths
 * on each run, and WriteConfigFile and Link read them, so SetPath must run first. The public
 * Encoding is also used for every file the pre- and post-processing read and write.
 */
namespace FEMSolver
{
    using FEMModel;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;

    using Encoding = System.Text.Encoding;

    public static class Solver
    {
        #region Methods (5) 

        // Public Methods (1) 

        public static bool Solve(this Model model, string path)
        {
            // The input file is written at path; the result files are expected beside it with the
            // same name and the extensions below.
            PreProsessing.Import(model, path);

            if (Slove(path))
            {
                string pathInt = Path.ChangeExtension(path, ".INNERFORCE");
                string pathDis = Path.ChangeExtension(path, ".DISPLACEMENTS");
                // Because of &&, displacements are read only if forces and reactions decoded. Both
                // result files are deleted either way, and File.Delete does not throw for a
                // missing file.
                bool back = model.ExportIntForce(pathInt) && model.ExportDisplacement(pathDis);
                File.Delete(pathInt);
                File.Delete(pathDis);

                return back;
            }

            return false;
        } 

        // Private Methods (4) 

        private static bool Link()
        {
            // Returns true once the process has started and exited, whatever its exit code; any
            // exception is swallowed and gives false.
            Process process = new Process();
            try
            {
                ProcessStartInfo info = process.StartInfo;
                info.FileName = _pathSlove;
                info.WorkingDirectory = _dirWorking;
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.CreateNoWindow = true;

                process.Start();

                // All redirected output is read before WaitForExit, so the child cannot block on a
                // full output pipe; the text is saved as Info.txt in the working folder.
                string output = process.StandardOutput.ReadToEnd();
                File.WriteAllText(_pathMessage, output, Encoding);

                process.WaitForExit();

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        private static bool Slove(string pathS2K)
        {
            // The working folder is the input file's folder, and direct.txt there holds just the
            // input file's name.
            SetPath(Path.GetDirectoryName(pathS2K));
            WriteConfigFile(pathS2K);

            return Link();
        }

        private static void SetPath(string dirWorking)
        {
            // The executable is looked up in a Solve subfolder next to this assembly.
            string path = Assembly.GetExecutingAssembly().Location;
            string dir = Path.GetDirectoryName(path);
            string dirSolve = Path.Combine(dir, "Solve");
            _pathSlove = Path.Combine(dirSolve, "FabanCpp.exe");

            _dirWorking = dirWorking;
            _pathConfig = Path.Combine(_dirWorking, "direct.txt");
            _pathMessage = Path.Combine(_dirWorking, "Info.txt");
        }

        private static void WriteConfigFile(string pathS2K)
        {
            File.WriteAllText(_pathConfig, Path.GetFileName(pathS2K), Encoding);
        }
        #endregion Methods 

        #region Fields (4) 

        private static string _dirWorking;
        private static string _pathSlove;
        private static string _pathConfig;
        private static string _pathMessage;

        #endregion Fields 

        /// <summary>
        /// Code page 936, shared by input, result, config and message files.
        /// </summary>
        public static readonly Encoding Encoding = Encoding.GetEncoding(936);
    }
}
