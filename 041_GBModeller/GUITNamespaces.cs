// Namespaces of GUIT that 041's ModelAdapter.cs imports but takes no type from: declared here so the imports resolve.
namespace GUIT.Attribute { }
namespace GUIT.Shell { }
