// Stands in for the MiviTro CAD engine: namespaces the tree imports but takes no member from. A namespace
// reaches other assemblies only through a type in it, so each holds one empty marker type.
namespace MiviTro.Professional.ComponentModel { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.Interface { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.vdDocumentComponents { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.vdSnap { internal static class NamespaceMarker { } }
