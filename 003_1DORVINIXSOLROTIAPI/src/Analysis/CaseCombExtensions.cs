/*
 * Marks a load combination as seismic when its name, read as an integer, is 9 or higher.
 */
using FEMModel;

namespace Analysis
{
    static class CaseCombExtensions
    {
        public static bool IsSeismic(this CaseComb caseComb)
        {
            // A name that is not an integer makes int.Parse throw.
            return int.Parse(caseComb.Name) >= 9; 
        }
    }
}
