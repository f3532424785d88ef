// Namespaces that callers import without using a type from them; each holds only this marker so
// the imports resolve.
namespace SYDATO.A5.UI.CustomDialog.MessageBox { internal static class NamespaceMarker { } }
namespace SYDATO.A5.UI.CustomDialog.ViewPageBase { internal static class NamespaceMarker { } }
