// Namespaces of this library that its callers (019) and GalvazoLinkObject import without using a type
// from them; each holds only this marker so the imports resolve.
namespace SYDATO.A5.EAP.CommonLibrary.Exhibit.Utility { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.CommonLibrary.Event { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.CommonLibrary.UnifiedCAD.Collections { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.CommonLibrary.PropertyCommand { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.CommonLibrary.ComException { internal static class NamespaceMarker { } }
