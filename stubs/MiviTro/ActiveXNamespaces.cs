// Stands in for the MiviTro CAD engine: namespaces that 013 (the ActiveX object model) imports but takes no
// member from. A namespace reaches other assemblies only through a type in it, so each holds one empty marker.
namespace MiviTro.Professional.Primitives { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.PrimaryObjects { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.ConstantsValue { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.Interop { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.vdPrimaryCollection { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.vdCollections.vdLightsClasses { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.vdCollections._3DMesh { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.GeometryCollections { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.Professional.ErrorHandling { internal static class ActiveXNamespaceMarker { } }
namespace MiviTro.PrivateProfile { internal static class ActiveXNamespaceMarker { } }
