// Namespaces of this assembly that the controls part (005) imports without using a type from them;
// each holds only this marker so the imports resolve.
namespace SYDATO.A5.CAD.Integration.Common.ObjectStore { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.Common.ExtensionMetaData { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.Common.PropertyGrid { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.Common.Event { internal static class NamespaceMarker { } }
namespace SYDATO.A5.CAD.Integration.Common.Config
{
    /// <summary>Named by an alias in the controls part (EntityContainer.FolderFilesAndMenuFlags.cs); no member is read from it.</summary>
    public static class Config { }
}
