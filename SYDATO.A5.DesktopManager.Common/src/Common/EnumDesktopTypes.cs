/*
 * Numeric codes for desktop applications, desktop control screens and drawing formats, with -1 as
 * the unknown value in each enum; many members are aliases that share a number with an earlier
 * member.
 */
namespace SYDATO.A5.DesktopManager.Common
{
    /// <summary>
    /// 桌面应用程序类型
    /// </summary>
    public enum EnumDesktopApplicationType
    {
        UnkownApplication = -1,     //不知名的应用
        CADIntegration = 1,         //CAD集成
        BOMManagement = 2,          //BOM管理
        /// <summary>
        /// Cad, Default, GlobalEAP and DrawManage all equal 1, so they compare equal to
        /// CADIntegration and cannot appear as separate case labels in one switch.
        /// </summary>
        Cad = CADIntegration,       //CAD集成（桌面的宿主）
        Default = CADIntegration,   //首页
        GlobalEAP = CADIntegration, //搜索结果
        DrawManage = CADIntegration,//图号检索
        ExportWizard = 3,           //导出向导
    }

    /// <summary>
    /// 根据显示的应用程序，有不同类型的控制界面
    /// </summary>
    public enum EnumDesktopControlType
    { 
        UnkownControl   = -1,   //不知名的控制
        QuickSearchControl = 1,     //快速搜索主界面
        InitialPageControl = 2,     //根目录下的初始化控制
        SearchResultControl = 3,    //搜索结果的处理表格
        ProductStructureControl=4,  //产品结构树的控制
        DocumentStructureControl=5, //底稿树的控制
        /// <summary>
        /// Aliases from here reuse values 1 to 5; only SearchUI and DocumentsSearchResult add new
        /// numbers.
        /// </summary>
        DrawQuickSearch = QuickSearchControl,       //图号检索
        Tree = QuickSearchControl,
        FirstPage = InitialPageControl,             //首页
        OutlookControl = InitialPageControl,
        DocumentSearchResult = SearchResultControl, //搜索结果
        FileListTabPageControl = SearchResultControl,
        ProductStructure = ProductStructureControl, //产品结构树
        DocumentsTree = DocumentStructureControl,   //文档树
        SearchUI = 6,                               //快速检索
        DocumentsSearchResult = 7,                  //文档搜索结果
    }

    /// <summary>
    /// 图纸类型
    /// </summary>
    public enum EnumDrawingType
    {
        UnkownDrawing = -1,
        /// <summary>
        /// These codes 1 to 5 match the implicit values of DrawingType number for number.
        /// </summary>
        DWGDrawing = 1,
        EXBDrawing = 2,
        CXPDrawing = 3,
        OthersDrawing = 4,
        OfficeFile = 5,
    }
}
