// Namespaces that files of this part import without using a type from them, and that no built part
// holds; each holds only this marker so the imports resolve.
namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopTutorialPage { internal static class NamespaceMarker { } }
namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.CAD3D { internal static class NamespaceMarker { } }
namespace SYDATO.A5.DesktopManager.CADUI.DialogForm.MainDesignForm { internal static class NamespaceMarker { } }
namespace SYDATO.A5.DesktopManager.CAD.DataEntity { internal static class NamespaceMarker { } }
namespace SYDATO.A5.LocalCacheCentral.CacheDataEntity { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Common.CADInterfaceImpl { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Common.Integration { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.Service.Client { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.ObjectTree.Item { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.ObjectTree.RightMenu { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.Common.MessageDefine { internal static class NamespaceMarker { } }
namespace SYDATO.A5.EAP.Common.Log.LogingFacade { internal static class NamespaceMarker { } }
