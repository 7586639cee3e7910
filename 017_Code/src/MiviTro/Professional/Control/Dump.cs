/*
 * StartUp always reads true, and anything assigned to it is ignored.
 */
namespace MiviTro.Professional.Control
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
