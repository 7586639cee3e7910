/*
 * Calls two AMenu.Tool unset methods in order; command-line arguments are ignored.
 */
namespace UnAmenuDesigner
{
    class Program
    {
        static void Main(string[] args)
        {
            AMenu.Tool.UnSetModuleMenuConfig("智能详图");
            AMenu.Tool.UnSetDesignerConfig();
        }
    }
}
