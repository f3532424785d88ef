namespace SYDATO.A5.CAD.Integration.Resource {
    using System;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ImageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImageResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp;
                    temp = new global::System.Resources.ResourceManager("SYDATO.A5.CAD.Integration.Resource.ImageResources", typeof(ImageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap _20121115011801611_easyicon_cn_32 {
            get {
                object obj = ResourceManager.GetObject("_20121115011801611_easyicon_cn_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddFolder {
            get {
                object obj = ResourceManager.GetObject("AddFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap C__FileIcon {
            get {
                object obj = ResourceManager.GetObject("C#.FileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap C__Project_WebProject {
            get {
                object obj = ResourceManager.GetObject("C#.Project.WebProject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap C__ProjectIcon {
            get {
                object obj = ResourceManager.GetObject("C#.ProjectIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SYDATO_CM_2011 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2011", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SYDATO_CM_2013 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2013", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SYDATO_CM_2015 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2015", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SYDATO_CM_2016 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2016", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYDATO_CM_2018 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2018", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYDATO_CM_2019 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2019", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYDATO_CM_2020 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2020", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYDATO_CM_2021 {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_2021", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SYDATO_CM_GalleLor {
            get {
                object obj = ResourceManager.GetObject("SYDATO_CM_GalleLor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckOutFolder_64 {
            get {
                object obj = ResourceManager.GetObject("CheckOutFolder_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Favorite_32 {
            get {
                object obj = ResourceManager.GetObject("Favorite_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Favorite_64 {
            get {
                object obj = ResourceManager.GetObject("Favorite_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FileIcons_XmlIcon {
            get {
                object obj = ResourceManager.GetObject("FileIcons.XmlIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType_15 {
            get {
                object obj = ResourceManager.GetObject("FolderType_15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType_20 {
            get {
                object obj = ResourceManager.GetObject("FolderType_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType_25 {
            get {
                object obj = ResourceManager.GetObject("FolderType_25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType_5 {
            get {
                object obj = ResourceManager.GetObject("FolderType_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType0 {
            get {
                object obj = ResourceManager.GetObject("FolderType0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType10 {
            get {
                object obj = ResourceManager.GetObject("FolderType10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderType5 {
            get {
                object obj = ResourceManager.GetObject("FolderType5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_AboutIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.AboutIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_AddInIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.AddInIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ArrowDown {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ArrowLeftRight {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ArrowLeftRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ArrowUp {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ArrowUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ASPFileIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ASPFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_Assembly {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.Assembly", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BoldText {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BoldText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserAfter {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserAfter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserBefore {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserBefore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserCancel {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserCancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserHome {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserHome", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserRefresh {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserRefresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_BrowserWindow {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.BrowserWindow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CancelIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CancelIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CDROM {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CDROM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_Class {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.Class", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CloseAllDocuments {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CloseAllDocuments", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ClosedFolderBitmap {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ClosedFolderBitmap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ClosedReferenceFolder {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ClosedReferenceFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ClosedResourceFolder {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ClosedResourceFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CloseFileIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CloseFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CombineIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CombineIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CopyIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CopyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_CSSIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.CSSIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_Delegate {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.Delegate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_Desktop {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.Desktop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_DRIVE {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.DRIVE", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_DTDIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.DTDIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_Enum {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.Enum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_FindIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.FindIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_FindInFiles {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.FindInFiles", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_FindNextIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.FindNextIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_FLOPPY {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.FLOPPY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_FullScreen {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.FullScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_HTMLIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.HTMLIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_MiscFiles {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.MiscFiles", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_MyComputer {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.MyComputer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_NETWORK {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.NETWORK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_OpenFolderBitmap {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.OpenFolderBitmap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_PersonalFiles {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.PersonalFiles", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_PreView {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.PreView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_ResourceFileIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.ResourceFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_16x16_TextFileIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.16x16.TextFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_32x32_ResourceFileIcon {
            get {
                object obj = ResourceManager.GetObject("Icons.32x32.ResourceFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_About {
            get {
                object obj = ResourceManager.GetObject("Icons_About", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Borrow {
            get {
                object obj = ResourceManager.GetObject("Icons_Borrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Cancel {
            get {
                object obj = ResourceManager.GetObject("Icons_Cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_CheckoutList {
            get {
                object obj = ResourceManager.GetObject("Icons_CheckoutList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Clear {
            get {
                object obj = ResourceManager.GetObject("Icons_Clear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Close {
            get {
                object obj = ResourceManager.GetObject("Icons_Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Collapse {
            get {
                object obj = ResourceManager.GetObject("Icons_Collapse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Copy {
            get {
                object obj = ResourceManager.GetObject("Icons_Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Cut {
            get {
                object obj = ResourceManager.GetObject("Icons_Cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon Icons_TALLELIX {
            get {
                object obj = ResourceManager.GetObject("Icons_TALLELIX", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Delete {
            get {
                object obj = ResourceManager.GetObject("Icons_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icons_DesignCopy {
            get {
                object obj = ResourceManager.GetObject("Icons_DesignCopy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Edit {
            get {
                object obj = ResourceManager.GetObject("Icons_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Expand {
            get {
                object obj = ResourceManager.GetObject("Icons_Expand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Export {
            get {
                object obj = ResourceManager.GetObject("Icons_Export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Help {
            get {
                object obj = ResourceManager.GetObject("Icons_Help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Import {
            get {
                object obj = ResourceManager.GetObject("Icons_Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Lifecycle_CancelCheckOut {
            get {
                object obj = ResourceManager.GetObject("Icons_Lifecycle_CancelCheckOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Lifecycle_CheckIn {
            get {
                object obj = ResourceManager.GetObject("Icons_Lifecycle_CheckIn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Lifecycle_CheckOut {
            get {
                object obj = ResourceManager.GetObject("Icons_Lifecycle_CheckOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Locate {
            get {
                object obj = ResourceManager.GetObject("Icons_Locate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Login {
            get {
                object obj = ResourceManager.GetObject("Icons_Login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Logout {
            get {
                object obj = ResourceManager.GetObject("Icons_Logout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Lotinput {
            get {
                object obj = ResourceManager.GetObject("Icons_Lotinput", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_OK {
            get {
                object obj = ResourceManager.GetObject("Icons_OK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Open {
            get {
                object obj = ResourceManager.GetObject("Icons_Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Option {
            get {
                object obj = ResourceManager.GetObject("Icons_Option", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Paste {
            get {
                object obj = ResourceManager.GetObject("Icons_Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Print {
            get {
                object obj = ResourceManager.GetObject("Icons_Print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Refresh {
            get {
                object obj = ResourceManager.GetObject("Icons_Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Save {
            get {
                object obj = ResourceManager.GetObject("Icons_Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_SaveAs {
            get {
                object obj = ResourceManager.GetObject("Icons_SaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Search {
            get {
                object obj = ResourceManager.GetObject("Icons_Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Session {
            get {
                object obj = ResourceManager.GetObject("Icons_Session", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_State_Design {
            get {
                object obj = ResourceManager.GetObject("Icons_State_Design", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_State_File {
            get {
                object obj = ResourceManager.GetObject("Icons_State_File", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_State_Lock {
            get {
                object obj = ResourceManager.GetObject("Icons_State_Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_State_Publish {
            get {
                object obj = ResourceManager.GetObject("Icons_State_Publish", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Test {
            get {
                object obj = ResourceManager.GetObject("Icons_Test", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_Tree {
            get {
                object obj = ResourceManager.GetObject("Icons_Tree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icons_View {
            get {
                object obj = ResourceManager.GetObject("Icons_View", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Iteration {
            get {
                object obj = ResourceManager.GetObject("Iteration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LotImport {
            get {
                object obj = ResourceManager.GetObject("LotImport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewDrawingIcon {
            get {
                object obj = ResourceManager.GetObject("NewDrawingIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_FileBrowser {
            get {
                object obj = ResourceManager.GetObject("PadIcons.FileBrowser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_FindResults {
            get {
                object obj = ResourceManager.GetObject("PadIcons.FindResults", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_LoadedModules {
            get {
                object obj = ResourceManager.GetObject("PadIcons.LoadedModules", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_Output {
            get {
                object obj = ResourceManager.GetObject("PadIcons.Output", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_ProjectBrowser {
            get {
                object obj = ResourceManager.GetObject("PadIcons.ProjectBrowser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_TaskList {
            get {
                object obj = ResourceManager.GetObject("PadIcons.TaskList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PadIcons_Toolbar {
            get {
                object obj = ResourceManager.GetObject("PadIcons.Toolbar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PersonalSearchItem {
            get {
                object obj = ResourceManager.GetObject("PersonalSearchItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkDirectory_64 {
            get {
                object obj = ResourceManager.GetObject("WorkDirectory_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkDirectory1_32 {
            get {
                object obj = ResourceManager.GetObject("WorkDirectory1_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkDirectory1_64 {
            get {
                object obj = ResourceManager.GetObject("WorkDirectory1_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
