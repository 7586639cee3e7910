// Stands in for the Visual Basic runtime Microsoft.VisualBasic.dll: same name and version as the assembly the code was compiled against.
using System.Reflection;

[assembly: AssemblyVersion("10.0.0.0")]
[assembly: AssemblyFileVersion("10.0.0.0")]
