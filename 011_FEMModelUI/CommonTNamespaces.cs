// A namespace of CommonT that 011's files import but take no type from: declared here so the imports resolve.
namespace CommonT.Numerically { }
