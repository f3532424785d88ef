/*
 * Defines how desktop screens are described and coordinated. DesktopControlAttribute and
 * IDesktopControl both carry an EnumDesktopControlType and EnumDesktopApplicationType pair, and
 * the control also gives a LoadingSort, tab texts and its IDesktopController. The controller holds
 * the shared state a control can reach through CurDesktopController: current drawing, product,
 * folder, CAD file, search text, scope and results, plus services and configuration. Desktop
 * events travel as EnumDesktopEventTypes values through DoDesktopEvent and the OnDesktopEvents
 * event, and the many aliases in that enum collapse onto thirteen base numbers plus -1.
 */
using System;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.Common;
using System.Data;
using SYDATO.A5.Integration.Common;

namespace SYDATO.A5.DesktopManager.Common.Interface
{
    /// <summary>
    /// Allowed only on classes; since AllowMultiple is left at its default of false, a class can
    /// carry at most one such attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DesktopControlAttribute : Attribute
    {
        private EnumDesktopControlType mDesktopControlType = EnumDesktopControlType.UnkownControl;
        private EnumDesktopApplicationType mDesktopApplicationType = EnumDesktopApplicationType.UnkownApplication;
        
        /// <summary>
        /// This is the only constructor and both arguments are required, so the Unkown defaults on
        /// the fields are always replaced by whatever the caller passes.
        /// </summary>
        public DesktopControlAttribute(EnumDesktopControlType desktopControlType, EnumDesktopApplicationType desktopApplicationType)
        {
            this.mDesktopControlType = desktopControlType;
            this.mDesktopApplicationType = desktopApplicationType;
        }

        public EnumDesktopApplicationType DesktopApplicationType
        {
            get
            {
                return this.mDesktopApplicationType;
            }
        }

        public EnumDesktopControlType DesktopControlType
        {
            get
            {
                return this.mDesktopControlType;
            }
        }
    }

    /// <summary>
    /// 桌面的事件类型
    /// </summary>
    public enum EnumDesktopEventTypes
    {
        /// <summary>
        /// Numbers do not follow declaration order, since LocateToPartTree is 4. The next unused
        /// number is 13, and -1 stays for UnkownEvent.
        /// </summary>
        LocateToDocumenTree = 0,             //定位到底稿目录树
        LocateToPartTree=4,                 //定位到零件目录树
        SearchTextChanged=1,                //搜索框中文字改变
        SearchStart=2,                      //全局搜索开始
        SearchFinish=3,                     //全局搜索完成
        UnkownEvent=-1,
        AddFavoriteDraw = 5,                //添加常用图纸
        LocateTo = 6,                        //定位到搜索到的数据
        SetCADFileActive = 7,               //设置桌面正在编辑的CAD图纸
        /// <summary>
        /// Aliases from here reuse earlier numbers; LocateToDocument is 0 and LocateToProduct is 4,
        /// so a handler matching LocateToPartTree also matches LocateToProduct.
        /// </summary>
        LocateToDocument = LocateToDocumenTree,
        LocateToProduct = LocateToPartTree,
        PreviewSearch = SearchTextChanged,
        OnChangedSearchText = SearchTextChanged,
        ApplySearch = SearchStart,
        StartSearch = SearchStart,
        FinishSearch = SearchFinish,
        Command_AddCurDrawingToFavorite = AddFavoriteDraw,
        OnFavoriteChanged = AddFavoriteDraw,
        LocateFolder = LocateTo,
        OpenOtherDirectory = LocateTo,
        /// <summary>
        /// This alias is also 6, so it is handled wherever LocateTo, LocateFolder or
        /// OpenOtherDirectory is.
        /// </summary>
        EditMenu_思索目标对象 = LocateTo,
        /// <summary>
        /// New events continue at 8 after the aliases; values 8 to 12 have no alias names.
        /// </summary>
        ConfirmSearch = 8,                  //确认搜索文字
        StartChangeFolder = 9,              //开始切换目录
        FinishChangeFolder = 10,            //切换目录完成
        OnFirstPageNodesOperated = 11,      //首页节点被操作
        EventProductDesignNumChanged = 12,  //产品图号改变
    }

    /// <summary>
    /// 用来处理桌面事件的委托
    /// </summary>
    public delegate void DesktopEventHandler(EnumDesktopEventTypes e);

    /// <summary>
    ///用户交互操作的接口
    /// </summary>
    public interface IDesktopControl
    {
        EnumDesktopControlType DesktopControlType { get; }

        EnumDesktopApplicationType DesktopApplicationType { get; }

        /// <summary>
        /// LoadingSort is a short, so ordering values are limited to -32768 through 32767.
        /// </summary>
        short LoadingSort { get;}

        string TabPageText { get; }

        string TabPageToolTipText { get;}

        /// <summary>
        /// Has a setter, and the controller points back through CurDesktopControl, so each side can
        /// hold a reference to the other.
        /// </summary>
        IDesktopController CurDesktopController { get;set;}
    }

    /// <summary>
    /// 检索范围
    /// </summary>
    public enum SearchScopeEnum
    {
        SearchAll = 0,          //全局搜索
        SearchInProduct = 1,    //当前产品搜索
        SearchInFolder=2,       //当前目录搜索
        /// <summary>
        /// All and DataBase equal SearchAll (0), CurrentProject and Product equal 1, and
        /// CurrentFolder equals 2, so scope names from either set compare equal.
        /// </summary>
        All = SearchAll,
        DataBase = SearchAll,
        CurrentProject = SearchInProduct,
        Product = SearchInProduct,
        CurrentFolder = SearchInFolder,
    }

    public interface IDesktopController
    {
        IIntegrationFacade IntegrationFacade { get;}

        IIntegrationCAPPFacade IntegrationCAPPFacade { get;}

        IEAPService EAPService { get;}

        IDesktopConfiguration Configuration { get;}

        IEAPDrawingEntity CurDrawingEntity { get;set;}

        string CurDrawingFavoritePath { get; set; }

        string CurDrawingFavoritePathExt { get; set; }

        /// <summary>
        /// DoDesktopEvent and OnDesktopEvents carry the same EnumDesktopEventTypes value, so a
        /// caller passing an alias such as StartSearch is seen by handlers as SearchStart (2).
        /// </summary>
        void DoDesktopEvent(EnumDesktopEventTypes DesktopEventType);

        event DesktopEventHandler OnDesktopEvents;

        IDesktopControl CurDesktopControl { get; set; }

        /// <summary>
        /// 获得安装过程中配置的工作目录
        /// </summary>
        string WorkDirectory { get;}

        /// <summary>
        /// 在搜索过程中输入的搜索文字
        /// </summary>
        string SearchText { get; set; }

        //搜索的范围
        SearchScopeEnum SearchScope { get; set; }

        /// <summary>
        /// 需要定位的对象（将会在产品和底稿树的状态下体现为定位）
        /// </summary>
        string LocateFilePath { get; set; }

        /// <summary>
        /// SearchResult is an untyped DataTable, so its columns are not fixed by this interface.
        /// </summary>
        DataTable SearchResult { get;set;}

        //是否搜索被取消
        bool SearchCanceld { get; set; }

        /// <summary>
        /// 返回用于显示的辅助视图的默认值
        /// </summary>
        int DefaultProductViewID { get; }


        IEAPProductEntity ProductOfCurDrawing { get;set;}

        IEAPProductEntity CurSelectProductEntity { get; set; }

        IEAPFolderEntity CurFolderEntity { get; set; }

        IEAPEntityBase NewFromObject { get; set; }
        /// <summary>
        /// 当前正在编辑的CAD图纸
        /// </summary>
        object CurCADFile { get; set; }

        /// <summary>
        /// 是否第一次启动桌面
        /// </summary>
        Boolean IsFirstRun { get; set; }

        /// <summary>
        /// 进度跳动
        /// </summary>
        void SetProgressMeter(String DisplayText, UInt32 CurrentProgress);

        String LocalHostName { get; }

        String LocalHostIP { get; }

    }

 /// <summary>
    /// 一个独立的状态类型定义
    /// </summary>
    public interface IMetaClassIconDefine 
    {
        /// <summary>
        /// 指定的对象类型标识
        /// </summary>
        short ClassID { get;}


        /// <summary>
        /// 指定的对象类型名称
        /// </summary>
        string ClassName { get;}


        /// <summary>
        /// 指定的对象类型的对象状态标识
        /// </summary>
        int StateID { get; }

        /// <summary>
        /// 指定的对象类型的对象状态名称
        /// </summary>
        string StateName { get; }

        /// <summary>
        /// 设置的图标信息
        /// </summary>
        System.Drawing.Image Icon { get;}
    }
}
