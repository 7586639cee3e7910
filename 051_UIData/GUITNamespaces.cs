// A namespace of GUIT that 051's ComplexPrimitive.cs imports but takes no type from: declared here so the import resolves.
namespace GUIT.DAL { }
