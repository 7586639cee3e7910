/*
 * Exposes a StartUp flag that always reads true and ignores any assignment.
 */
namespace MiviTro.Professional.vdCommandLine
{
    public static class Dump
    {
        public static bool StartUp
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
}
