/*
 * Holds the desktop's user settings and persists the whole object through
 * DesktopConfigurationSerialize to one file under the all-users folder, which is grouped by the
 * CAD application name. GetDesktopConfiguration loads that file or falls back to defaults, and
 * Save writes it back. An unset server address or port is taken from an environment variable, then
 * from appSettings. File-type checks go through the current DrawingTypesDefine. Icons and
 * update-event subscribers are not serialized, so after loading the icons are recreated on demand
 * and listeners must subscribe again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using SYDATO.A5.DesktopManager.Common.Interface;

namespace SYDATO.A5.DesktopManager.Helper
{
    /// <summary>
    /// 桌面的配置：登录、服务器、文件类型、树的显示方式和图标；保存在全部用户目录下的配置文件中
    /// </summary>
    [Serializable]
    public class DesktopConfiguration : IDesktopConfiguration
    {
        /// <summary>
        /// These defaults apply when no saved file exists or loading it yields nothing.
        /// </summary>
        private bool mIsShowDrawingHistory = true;
        private bool mTreeNodeIsAllowToExpand = true;
        private bool mAutoSaveExpandedBusinessTree = true;
        private bool mIsAutoLogin = false;
        private bool mSaveLoginUserName = true;
        private bool mSaveLoginPassWord = false;
        private string mLastLoginUserID = string.Empty;
        private string mLastLoginPassword = string.Empty;
        /// <summary>
        /// Null or empty means unset, and ServerIP then falls back to the settings.
        /// </summary>
        private string mServerIP = null;
        /// <summary>
        /// Zero means unset, and ServerPort then falls back to the EAPServerPort setting.
        /// </summary>
        private int mServerPort = 0;
        private List<string> mSearchHistory = new List<string>();
        private bool mIsShowBorrowChildren = true;
        private bool mIsUIInit = false;
        private bool mReCheckinDrawingToUpdateBOM = false;
        /// <summary>
        /// Passed to DrawingTypesDefine.GetCurDrawingTypesDefine on every file-type access.
        /// </summary>
        private List<DrawingTypesDefine> mDrawingTypesDefines = new List<DrawingTypesDefine>();
        private List<IMetaClassIconDefine> mOthersIconDefine = new List<IMetaClassIconDefine>();

        [NonSerialized]
        private Dictionary<string, Image> mIcons;

        [NonSerialized]
        private static string mConfigurationFilePath = null;

        #region 读取和保存

        /// <summary>
        /// 配置文件：全部用户目录\SYDATO\&lt;CAD应用&gt;\ConfigFile\A5DesktopManagerConfiguration.data
        /// </summary>
        private static string ConfigurationFilePath
        {
            get
            {
                if (null == mConfigurationFilePath)
                {
                    // Needs DesktopMain.Instance and its CAD interface, so the first access must
                    // come after the host is set up.
                    string folder = SYDATO.A5.Collection.Ole32.GetAllUserPath() + "\\SYDATO\\"
                        + DesktopMain.Instance.IntegrationFacade.CADInterface.ApplicationName + "\\ConfigFile";
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    mConfigurationFilePath = folder + "\\A5DesktopManagerConfiguration.data";
                }
                return mConfigurationFilePath;
            }
        }

        /// <summary>
        /// 读取保存的配置；没有保存过时为默认配置
        /// </summary>
        public static DesktopConfiguration GetDesktopConfiguration()
        {
            DesktopConfiguration configuration = null;
            // A missing file and a null result from deserializing both yield a default
            // configuration, which is not written until Save is called.
            if (File.Exists(ConfigurationFilePath))
            {
                configuration = new DesktopConfigurationSerialize(ConfigurationFilePath).DeSerialize();
            }
            return configuration ?? new DesktopConfiguration();
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        internal void Save()
        {
            // Writes this object to the same path that GetDesktopConfiguration reads.
            new DesktopConfigurationSerialize(ConfigurationFilePath).Serialize(this);
        }

        /// <summary>
        /// 配置修改后通知各节点
        /// </summary>
        internal void RaiseConfigurationUpdate(EnumConfigurationEventTypes e)
        {
            // Handlers receive the single change type; with no subscribers nothing happens.
            if (null != OnConfigurationUpdateEvent)
            {
                OnConfigurationUpdateEvent(e);
            }
        }
        #endregion

        #region 界面和文件类型

        /// <summary>
        /// 桌面界面是否已初始化过（第一次启动时为false）
        /// </summary>
        public bool IsUIInit
        {
            // Saved with the other settings, so once set it is kept across restarts.
            get { return mIsUIInit; }
            set { mIsUIInit = value; }
        }

        /// <summary>
        /// 图纸入库时是否重新入库以更新明细表
        /// </summary>
        public bool ReCheckinDrawingToUpdateBOM
        {
            get { return mReCheckinDrawingToUpdateBOM; }
            set { mReCheckinDrawingToUpdateBOM = value; }
        }

        public bool IsShowDrawingHistory
        {
            get { return mIsShowDrawingHistory; }
            set { mIsShowDrawingHistory = value; }
        }

        public bool TreeNodeIsAllowToExpand
        {
            get { return mTreeNodeIsAllowToExpand; }
            set { mTreeNodeIsAllowToExpand = value; }
        }

        private DrawingTypesDefine CurDrawingTypesDefine
        {
            // Evaluated again on each access rather than cached in a field.
            get { return DrawingTypesDefine.GetCurDrawingTypesDefine(mDrawingTypesDefines); }
        }

        public List<string> DrawingFileType
        {
            get { return CurDrawingTypesDefine.DrawingFileType; }
        }

        public List<string> UnDrawingFileTypes
        {
            get { return CurDrawingTypesDefine.UnDrawingFileTypes; }
        }

        public bool AllowOthersFileType
        {
            get { return CurDrawingTypesDefine.AllowOthersFileType; }
            set { CurDrawingTypesDefine.AllowOthersFileType = value; }
        }

        /// <summary>
        /// 图纸类型（扩展名，如 exb、.exb）是否在桌面上显示
        /// </summary>
        public bool CheckAllowedFileType(string FileType)
        {
            // Normalizes first. Null becomes empty, then whitespace, leading stars and leading
            // dots are stripped and the case is lowered, so *.EXB and .exb both become exb. The
            // drawing list is checked before the excluded list, and a type in neither follows
            // AllowOthersFileType.
            string type = (FileType ?? string.Empty).Trim().TrimStart('*').TrimStart('.').ToLower();
            if (DrawingFileType.Contains(type))
            {
                return true;
            }
            if (UnDrawingFileTypes.Contains(type))
            {
                return false;
            }
            return AllowOthersFileType;
        }

        public bool AutoSaveExpandedBusinessTree
        {
            get { return mAutoSaveExpandedBusinessTree; }
            set { mAutoSaveExpandedBusinessTree = value; }
        }

        public List<string> SearchHistory
        {
            get { return mSearchHistory; }
            set { mSearchHistory = value; }
        }

        public bool IsShowBorrowChildren
        {
            get { return mIsShowBorrowChildren; }
            set { mIsShowBorrowChildren = value; }
        }
        #endregion

        #region 登录

        public bool IsAutoLogin
        {
            get { return mIsAutoLogin; }
            set { mIsAutoLogin = value; }
        }

        public bool SaveLoginUserName
        {
            get { return mSaveLoginUserName; }
            set { mSaveLoginUserName = value; }
        }

        public bool SaveLoginPassWord
        {
            get { return mSaveLoginPassWord; }
            set { mSaveLoginPassWord = value; }
        }

        public string LastLoginUserID
        {
            get { return mLastLoginUserID; }
            set { mLastLoginUserID = value; }
        }

        public string LastLoginPassword
        {
            get { return mLastLoginPassword; }
            set { mLastLoginPassword = value; }
        }

        /// <summary>
        /// 服务器地址；未设置时取设置 EAPServerAddress（环境变量或 appSettings），再没有则为本机
        /// </summary>
        public string ServerIP
        {
            get
            {
                if (string.IsNullOrEmpty(mServerIP))
                {
                    // Falls back to EAPServerAddress and finally to the loopback address. The
                    // fallback is not stored, so later changes to the settings still take effect.
                    return Setting("EAPServerAddress") ?? "127.0.0.1";
                }
                return mServerIP;
            }
            set { mServerIP = value; }
        }

        /// <summary>
        /// 服务器端口；未设置时取设置 EAPServerPort
        /// </summary>
        public int ServerPort
        {
            get
            {
                int port;
                // Zero counts as unset. If EAPServerPort is missing or not a number, zero is
                // returned. For example, stored 0 with EAPServerPort 8080 gives 8080, while stored
                // 9000 always gives 9000.
                if (mServerPort == 0 && int.TryParse(Setting("EAPServerPort"), out port))
                {
                    return port;
                }
                return mServerPort;
            }
            set { mServerPort = value; }
        }

        private static string Setting(string name)
        {
            // The environment variable takes precedence over appSettings; an empty value in either
            // counts as missing, and null is returned.
            string value = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(value))
            {
                value = ConfigurationManager.AppSettings[name];
            }
            return string.IsNullOrEmpty(value) ? null : value;
        }
        #endregion

        #region 图标

        /// <summary>
        /// 图标（空白的占位图）
        /// </summary>
        private Image Icon(string name)
        {
            // Created lazily because the cache is null after deserialization.
            if (null == mIcons)
            {
                mIcons = new Dictionary<string, Image>();
            }
            Image image;
            if (!mIcons.TryGetValue(name, out image))
            {
                // Each name gets one 16x16 bitmap on first request, and the same Image instance is
                // returned from then on.
                image = new Bitmap(16, 16);
                mIcons.Add(name, image);
            }
            return image;
        }

        [NonSerialized]
        private Image mDrawingMeOtherCheckOutIcon;

        public Image DrawingMeOtherCheckOutIcon
        {
            // An image assigned through the setter takes precedence; it is not serialized, so
            // after loading the cached icon for this name is used.
            get { return mDrawingMeOtherCheckOutIcon ?? Icon("DrawingMeOtherCheckOutIcon"); }
            set { mDrawingMeOtherCheckOutIcon = value; }
        }

        public Image ProductClassIcon
        {
            get { return Icon("ProductClassIcon"); }
        }

        public Image ProductReleaseStateIcon
        {
            get { return Icon("ProductReleaseStateIcon"); }
        }

        public Image ProductDesignStateIcon
        {
            get { return Icon("ProductDesignStateIcon"); }
        }

        public Image CommonFolderIcon
        {
            get { return Icon("CommonFolderIcon"); }
        }

        public Image PrivateFolderIcon
        {
            get { return Icon("PrivateFolderIcon"); }
        }

        public Image RootCADFileIcon
        {
            get { return Icon("RootCADFileIcon"); }
        }

        public Image DrawingCheckInIcon
        {
            get { return Icon("DrawingCheckInIcon"); }
        }

        public Image DrawingMeLocalCheckOutIcon
        {
            get { return Icon("DrawingMeLocalCheckOutIcon"); }
        }

        public Image DrawingOtherCheckOutIcon
        {
            get { return Icon("DrawingOtherCheckOutIcon"); }
        }

        public Image DrawingReleaseIcon
        {
            get { return Icon("DrawingReleaseIcon"); }
        }

        public Image DrawingObsoleteIcon
        {
            get { return Icon("DrawingObsoleteIcon"); }
        }

        public Image PartDesignIcon
        {
            get { return Icon("PartDesignIcon"); }
        }

        public Image PartReleaseIcon
        {
            get { return Icon("PartReleaseIcon"); }
        }

        public Image PartApproveIcon
        {
            get { return Icon("PartApproveIcon"); }
        }

        public Image PartBorrowIcon
        {
            get { return Icon("PartBorrowIcon"); }
        }

        public Image FolderEntityIcon
        {
            get { return Icon("FolderEntityIcon"); }
        }

        public Image FolderDesignIcon
        {
            get { return Icon("FolderDesignIcon"); }
        }

        public Image FolderReleaseIcon
        {
            get { return Icon("FolderReleaseIcon"); }
        }

        public Image SearchResultDrawItemIcon
        {
            get { return Icon("SearchResultDrawItemIcon"); }
        }

        public Image FavoritedDrawingIcon
        {
            get { return Icon("FavoritedDrawingIcon"); }
        }

        public Image NewDrawingIcon
        {
            get { return Icon("NewDrawingIcon"); }
        }

        public Image PartClassIcon
        {
            get { return Icon("PartClassIcon"); }
        }

        public Image ProductFolderClassIcon
        {
            get { return Icon("ProductFolderClassIcon"); }
        }

        public Image ProductApproveStateIcon
        {
            get { return Icon("ProductApproveStateIcon"); }
        }

        public Image DocumentsClassIcon
        {
            get { return Icon("DocumentsClassIcon"); }
        }

        public Image Drawing2DClassIcon
        {
            get { return Icon("Drawing2DClassIcon"); }
        }

        public Image CappDocumentClassIcon
        {
            get { return Icon("CappDocumentClassIcon"); }
        }

        public Image Document3DClassIcon
        {
            get { return Icon("Document3DClassIcon"); }
        }

        public Image Folder3DEntityIcon
        {
            get { return Icon("Folder3DEntityIcon"); }
        }

        public Image FolderOfProductEntityIcon
        {
            get { return Icon("FolderOfProductEntityIcon"); }
        }

        public Image ActiveDrawingIcon
        {
            get { return Icon("ActiveDrawingIcon"); }
        }

        public Image RootFavoriteFolderIcon
        {
            get { return Icon("RootFavoriteFolderIcon"); }
        }

        public Image FavoriteFolderIcon
        {
            get { return Icon("FavoriteFolderIcon"); }
        }

        public Image RootHistoryCacheIcon
        {
            get { return Icon("RootHistoryCacheIcon"); }
        }

        public Image RootLocalCheckOutIcon
        {
            get { return Icon("RootLocalCheckOutIcon"); }
        }

        public Image OpenDrawingIcon
        {
            get { return Icon("OpenDrawingIcon"); }
        }

        public Image BorrowIcon
        {
            get { return Icon("BorrowIcon"); }
        }
        /// <summary>
        /// Unlike the icons, this list is saved with the configuration.
        /// </summary>
        public List<IMetaClassIconDefine> OthersIconDefine
        {
            get { return mOthersIconDefine; }
        }
        #endregion

        /// <summary>
        /// Subscribers are not serialized, so a loaded configuration starts with none.
        /// </summary>
        [field: NonSerialized]
        public event ConfigurationEventsHandler OnConfigurationUpdateEvent;
    }
}
