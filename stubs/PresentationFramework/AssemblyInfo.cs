// Stands in for WPF PresentationFramework (the types the converters and the deep change handlers load): same name and version as the assembly the code was compiled against.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
