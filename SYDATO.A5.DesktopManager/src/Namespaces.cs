// Namespaces that files of this part import without using a type from them, and that no built part
// holds; each holds only this marker so the imports resolve.
namespace SYDATO.A5.DesktopManager.ProjectDesktop { internal static class NamespaceMarker { } }
