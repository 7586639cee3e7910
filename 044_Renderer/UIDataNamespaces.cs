// Namespaces of UIData that 044's files import but take no type from: declared here so the imports resolve.
namespace UIData.Resources.Extensions { }
namespace UIData.Drawables.Complexes { }
