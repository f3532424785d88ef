// Namespaces of this assembly that the controls part imports without using a type from them;
// each holds only this marker so the imports resolve.
namespace SYDATO.A5.CAD.Integration.GUI.Core.Com.CAD { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.CommandService { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.Commands { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.DocumentModelCoreEntry { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.Extension { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.Files { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.Options { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.PermissionService { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.Tree { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.Pad { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.TreeView { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.View { internal static class NamespaceMarker { } }
