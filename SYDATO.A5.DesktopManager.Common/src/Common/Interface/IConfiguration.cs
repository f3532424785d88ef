/*
 * Declares the desktop configuration contract: IDesktopConfiguration exposes read-only settings
 * for drawing history, tree expansion, file-type filtering, login, server address and search
 * history, plus the status and class icons used by the trees. Changes are announced through
 * OnConfigurationUpdateEvent, whose ConfigurationEventsHandler receives one
 * EnumConfigurationEventTypes value naming the part that changed. The enum folds many alias names
 * onto eleven base numbers plus -1, so a handler sees only the base value and cannot tell apart
 * the names that share it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SYDATO.A5.DesktopManager.Common.Interface
{
    //接收配置文件变更的事件
    public enum EnumConfigurationEventTypes
    { 
        /// <summary>
        /// Each value names which part of the configuration changed, so listeners can refresh only
        /// that part. Add new kinds with the next unused number, 11, and leave -1 for
        /// SystemDefaultEvent.
        /// </summary>
        DocumentIconUpdateAfter=0,      //图纸图标状态发生变化的时候触发。
        PartIconUpdateAfter=1,          //零件图标状态发生变化的时候触发
        FolderIconUpdateAfter=2,        //文件夹（结构）图标状态发生变化的时候触发
        DesktopSpecialIconUpdateAfter=3,//桌面特殊图标状态发生变化的时候触发
        ProductIconUpdateAfter=4,       //产品图标状态发生变化的时候触发
        FileTypeUpdateAfter=5,          //桌面文件类型个性化设置发生变化的时候触发
        ShowDrawHistoryUpdateAfter=6,   //桌面是否显示桌面浏览历史发生变化的时候触发
        ProductFolderIconUpdateAfter=7, //产品的'底稿'，‘3d图’，‘工艺’目录图标发生变化的时候触发
        LocalDrawingIconUpdateAfter=8,  //制定了图纸操作状态表示的时候触发
        ShowBorrowChildrenUpdateAfter=9, //桌面是否显示外借和借用的子项
        TreeNodeIsAllowToExpandUpdateAfter=10, //目录树节点是否允许展开发生变化的时候触发
        SystemDefaultEvent = -1,        //其他引起配置文件刷新的操作
        /// <summary>
        /// From here on every member is an alias; TreeViewIconSizeChanged equals
        /// DocumentIconUpdateAfter (0), so a handler that checks for either name matches both.
        /// </summary>
        TreeViewIconSizeChanged = DocumentIconUpdateAfter,
        PartIcon = PartIconUpdateAfter,
        OnTreeNodeOrderChanged = FolderIconUpdateAfter,
        /// <summary>
        /// OnTreeNodeOrderChanged, ShowPalettePanel and MenuAndIconSetting all equal 2, the
        /// folder-icon value, so raising any of them cannot be told apart from a folder icon
        /// change.
        /// </summary>
        ShowPalettePanel = FolderIconUpdateAfter,
        MenuAndIconSetting = FolderIconUpdateAfter,
        ConfigurationIconChanged = DesktopSpecialIconUpdateAfter,
        ProductNodeUpdate = ProductIconUpdateAfter,
        NodeReBuildAllow = ProductIconUpdateAfter,
        ChangeCategorysTreeNodeType = ProductIconUpdateAfter,
        FileType_ChangeIncIgnoreFileType = FileTypeUpdateAfter,
        HistoryType_IsShowDrawingHistory = ShowDrawHistoryUpdateAfter,
        EnumConfigurationEventTypes_EditIsShowDrawingHistory = ShowDrawHistoryUpdateAfter,
        CET_ClassificationWorkpieceDisplayEvent = ProductFolderIconUpdateAfter,
        ShowBorrowChildren = ShowBorrowChildrenUpdateAfter,
        ShowShareCADFileTag = ShowBorrowChildrenUpdateAfter,
        OnTreeNodeIsAllowToExpandChanged = TreeNodeIsAllowToExpandUpdateAfter,
        TreeExpand_IsAllowToExpand = TreeNodeIsAllowToExpandUpdateAfter,
        TreeNodeAllowToExpand = TreeNodeIsAllowToExpandUpdateAfter,
        NodeIsAllowToExpand = TreeNodeIsAllowToExpandUpdateAfter,
        /// <summary>
        /// UserLogined is 10, the same as TreeNodeIsAllowToExpandUpdateAfter, so a login
        /// notification reaches handlers as the tree-expansion event.
        /// </summary>
        UserLogined = TreeNodeIsAllowToExpandUpdateAfter,
        ExpandLevel = TreeNodeIsAllowToExpandUpdateAfter,
        TreeNodeExpandChanged = TreeNodeIsAllowToExpandUpdateAfter,
        ConfigurationTreeIsAllowToExpand = TreeNodeIsAllowToExpandUpdateAfter,
    }

    /// <summary>
    /// Handlers receive only the event kind; any new setting value has to be read from the
    /// IDesktopConfiguration properties.
    /// </summary>
    public delegate void ConfigurationEventsHandler(EnumConfigurationEventTypes e);

    public interface IDesktopConfiguration
    {

        bool IsShowDrawingHistory { get; }

        bool TreeNodeIsAllowToExpand { get; }

        List<string> DrawingFileType { get; }

        List<string> UnDrawingFileTypes { get;}

        bool AllowOthersFileType { get;} 

        bool CheckAllowedFileType(string FileType);


        bool AutoSaveExpandedBusinessTree { get;}

        //是否自动登录
        bool IsAutoLogin { get; }

        //是否保存用户名
        bool SaveLoginUserName { get; }

        //是否保存密码
        bool SaveLoginPassWord { get; }

        //最近一次登录的用户
        String LastLoginUserID { get; }

        //最近一次登录的密码
        String LastLoginPassword { get; }

        string ServerIP { get; }

        int ServerPort { get; }

        /// <summary>
        /// SearchHistory is one of only two members here with a setter, so callers can replace the
        /// whole list rather than only read it.
        /// </summary>
        List<String> SearchHistory { get; set; }

        Boolean IsShowBorrowChildren { get; }

        //状态图标


        #region 产品图标
        //产品图标
        Image ProductClassIcon { get; }
        //产品发布状态
        Image ProductReleaseStateIcon { get; }
        //产品设计状态
        Image ProductDesignStateIcon { get; }

        //文件夹图标(共享）目录
        Image CommonFolderIcon { get; }
        //文件夹图标（专属）目录
        Image PrivateFolderIcon { get; }

        //根目录下的CAD文件树状态
        Image RootCADFileIcon { get; }
        //可以CheckOut的类型
        Image DrawingCheckInIcon { get; }

        //本地CheckOut的类型
        Image DrawingMeLocalCheckOutIcon { get; }
        /// <summary>
        /// The only icon with a setter, so it can be swapped at run time while every other icon is
        /// read-only through this interface.
        /// </summary>
        Image DrawingMeOtherCheckOutIcon { get; set; }
        //别人CheckOut的类型
        Image DrawingOtherCheckOutIcon { get; }

        //发布的对象类型
        Image DrawingReleaseIcon { get; }
        //作废的对象类型
        Image DrawingObsoleteIcon { get; }
        //设计中的零件类型
        Image PartDesignIcon { get; }
        //已发布的零件类型
        Image PartReleaseIcon { get; }
        //审定中的零件状态
        Image PartApproveIcon { get; }
        //外借的零件类型
        Image PartBorrowIcon { get; }
        /// 目录图标状态描述
        //Entity体状态状态
        Image FolderEntityIcon { get; }
        //发布中的状态
        Image FolderDesignIcon { get; }
        //发布的状态
        Image FolderReleaseIcon { get; }

        //查询到的图纸图标
        Image SearchResultDrawItemIcon { get; }

        //收藏的图纸图标
        Image FavoritedDrawingIcon { get; }
        //新建的图纸图标
        Image NewDrawingIcon { get; }

        //零件图标
        Image PartClassIcon { get; }
        //产品文件夹图标
        Image ProductFolderClassIcon { get; }

        Image ProductApproveStateIcon { get; }

        //底稿分类图标
        Image DocumentsClassIcon { get; }
        //二维分类图标
        Image Drawing2DClassIcon { get; }
        //工艺分类图标
        Image CappDocumentClassIcon { get; }
        //3D实体分类图标
        Image Document3DClassIcon { get; }
        //3D目录图标
        Image Folder3DEntityIcon { get; }
        //产品文件夹图标
        Image FolderOfProductEntityIcon { get; }
        #endregion

        #region 树节点图标

        //act图标
        Image ActiveDrawingIcon { get; }
        //根收藏目录图标
        Image RootFavoriteFolderIcon { get; }
        //子收藏图标
        Image FavoriteFolderIcon { get; }
        
        Image RootHistoryCacheIcon { get; }
        //出图纸
        Image RootLocalCheckOutIcon { get; }
        //图纸打开状态
        Image OpenDrawingIcon { get; }
        //外借图标
        Image BorrowIcon { get; }
             #endregion

        #region 个性化图标
        /// <summary>
        /// Per-class icon overrides; each IMetaClassIconDefine pairs a ClassID and StateID with an
        /// Icon, along with the names of both.
        /// </summary>
        List<IMetaClassIconDefine> OthersIconDefine { get;}
       
        #endregion

        /// <summary>
        /// Raised with the changed part's EnumConfigurationEventTypes value; subscribers of type
        /// ConfigurationEventsHandler take that single argument.
        /// </summary>
        event ConfigurationEventsHandler OnConfigurationUpdateEvent;

    }
}
