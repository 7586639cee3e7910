/*
 * Exposes a static StartUp flag that always reads true and ignores any value assigned to it.
 */
namespace talveRia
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
