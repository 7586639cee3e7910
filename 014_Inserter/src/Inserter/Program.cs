/*
 * Connects to a running AutoCAD and, guided by the first argument, inserts a drawing or updates
 * one by id, reading the drawing and its parameters from fixed files in the temp folder.
 */
using System;
using System.Collections.Generic;
using CYNEVIK.Libacad;
using CYNEVIK.Common;

namespace Inserter
{
    class Program
    {
        static void Main(string[] args)
        {
            AutoCADController cadController = AutoCADController.GetDefaultAutoCADController();
            if (cadController == null)
                System.Windows.Forms.MessageBox.Show("找不到正在运行的AutoCAD.");
            else
            {
                String dwgPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "InsertCYNEVIK.dwg");
                String paramPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CYNEVIKParameters.txt");
                Dictionary<int, ParameterValue> parameterValues = LibAcadHelper.ParametersHelper.Open(paramPath);
                // At least one argument is required; it is either the word insert or an id.
                String option = args[0];
                if (option == "insert")
                    cadController.InsertDrawing(dwgPath, parameterValues);
                else
                {
                    long id;
                    // Any other text is read as the id, so "42" updates drawing 42.
                    id = long.Parse(option);
                    cadController.UpdateDrawing(dwgPath, id, parameterValues);
                }
                

            }
         }
    }
}
