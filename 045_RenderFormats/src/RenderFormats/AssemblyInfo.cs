using System.Reflection;


[assembly: AssemblyTitle("MiviTro API: Render Formats")]
[assembly: AssemblyDescription("MiviTro Commands and enhancements for PDF, STL, SHAPE, SHX, Modeling Import and more\nMiviTro Developer Documentation: http://docs.example/developers\nMiviTro Developer Support: http://docs.example/developers/forum")]
[assembly: AssemblyProduct("MiviTro API")]
