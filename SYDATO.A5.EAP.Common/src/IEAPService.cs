using System;
using System.Runtime.InteropServices;
using SYDATO.A5.Collection;
using System.Data;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// IEAPService的接口定义
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7883")]
    public interface IEAPService
    {
        #region 系统登录控制
        /// <summary>
        /// 获取当前系统的版本号
        /// </summary>        
        string Version
        {
            // Read-only. Callers compare this string and do not set it.
            get;
        }

        /// <summary>
        /// 获取当前应用程序的主窗体的句柄
        /// </summary>
		IntPtr WindowHandler
        {
            // Returned as IntPtr, so its size follows the process bitness.
            get;
        }
        /// <summary>
        /// 设置当【自动登录】时，隐藏【系统登录界面】
        /// </summary>
        void SetWindowVisible(bool Visible);

        /// <summary>
        /// 添加外部应用程序接受系统广播操作的事件句柄
        /// </summary>
        /// <param name="handler"></param>
        void AddEventHandler(IEAPServiceEvent handler);

        /// <summary>
        /// 广播系统事件类型的消息
        /// </summary>
        /// <param name="_EventTypes">系统事件类型</param>
        void FireIntegrationEvent(EnumIntegrationEventTypes _EventTypes);
        /// <summary>
        /// 判断系统是否已登录
        /// </summary>
        bool HasLogin
        {
            // CurSysUser is usable only while this is true, per the CurSysUser comment.
            get;
        }

        /// <summary>
        /// 应用程序名,桌面使用，如果不赋可以通过反射自动识别
        /// </summary>
        string ApplicationName
        {
            // Per its comment it can be left unset, in which case it is identified automatically
            // by reflection.
            set;
            // Mainly used by the desktop.
            get;
        }

        /// <summary>
        /// 系统登录操作
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">用户密码</param>
        /// <param name="ServerIP">服务器IP</param>
        /// <param name="ServerPort">服务器端口号</param>
        bool Login(ref string username, ref string password , string ServerIP , int ServerPort);

		/// <summary>
		///  获取最后一次登录的用户名
		/// </summary>
		string LastLoginUser
		{
			// Read-only. It reports the last user who logged in, which may differ from CurSysUser
			// after Logout.
			get;
		}

  				
		/// <summary>
		/// 获取执行选项菜单操作的编码串
		/// </summary>
		/// <param name="productname">产品名: 桌面调用的参数为 EAPDesktopApp</param>
		string GetEncryptOption(string productname);

        /// <summary>
        /// 系统退出文件管理系统的操作
        /// </summary>
        bool Logout();

        /// <summary>
        /// 获取当前系统的用户对象,登录后才行
        /// </summary>
        IEAPPersonEntity CurSysUser
        {
            // Valid only after a successful Login, per its comment.
            get;
        }

        /// <summary>
        /// 获取临时目录
        /// 用于存放从cso下载的文件
        /// </summary>
        string TempDirectory
        {
            // Per its comment this holds files downloaded from cso. Its comment is identical to
            // WorkDirectory's, so check that the right one is used.
            get;
        }

        /// <summary>
        /// 获取临时目录
        /// 用于存放从cso下载的文件
        /// </summary>
        string WorkDirectory
        {
            // Carries the same comment as TempDirectory but is a separate property, so the two
            // paths can differ.
            get;
        }

        /// <summary>
        /// 获取配置文件所在的目录
        /// </summary>
        string EAPConfigPath
        {
            // The directory that holds the configuration files. GetViewsCfgPath is a separate path
            // for the views configuration.
            get;
        }
        #endregion

        #region  实体管理服务

        #region 文件操作
        /// <summary>
        /// 产生一个空的图纸对象
        /// </summary>
        IEAPDrawingEntity NewDrawing();

        /// <summary>
        /// 根据类型和ID创建一个图纸对象
        /// </summary>
        /// <param name="ClassID">类型</param>
        /// <param name="ObjectID">ID</param>
        IEAPDrawingEntity GetDrawing(Int16 ClassID, int ObjectID);

        /// <summary>
        /// 根据类型和ID创建一个图纸对象
        /// </summary>
        /// <param name="className">类名</param>
        /// <param name="objectID">对象ID</param>
        IEAPDrawingEntity GetDrawing(string className , int objectID);

        /// <summary>
        /// 根据类型和ID创建一个图纸迭代对象
        /// </summary>
        /// <param name="ClassID">类型</param>
        /// <param name="ObjectID">ID</param>
        IEAPDrawingIteratorEntity GetDrawingIterator(Int16 ClassID, int ObjectID);

        /// <summary>
        /// 根据类型和ID创建一个图纸迭代对象
        /// </summary>
        /// <param name="clasaName">类名</param>
        /// <param name="ObjectID">ID</param>
        IEAPDrawingIteratorEntity GetDrawingIterator(string clasaName, int ObjectID);

        /// <summary>
        /// 根据check out路径获取图纸
        /// 如果指定路径下存在".dat"文件，以此文件中记录的ID获取图纸，
        /// 否则如果指定路径下的文件名不是GUID自动生成的那种格式，
        /// 则以EDM图纸表中的文件名字段搜索得到图纸并将文件移动到check out目录
        /// </summary>
        /// <param name="DrawFileFullPath">check out目录下的文件迭代对象完整路径及文件名</param>
        /// <returns>存在返回图纸对象, 不存在返回null </returns>
        IEAPDrawingEntity GetDrawingByCheckOutPath(string DrawFileFullPath);
        #endregion 文件操作

        #region 产品操作
        /// <summary>
        /// 检索系统数据库中所有的产品对象
        /// </summary>
        IEAPProductEntity[] GetAllProducts();

        /// <summary>
        /// 获取所有顶级产品
        /// </summary>
        IEAPProductEntity[] GetAllRootProducts();

        /// <summary>
        /// 创建一个空的产品对象
        /// </summary>
        /// <param name="IdentityNo">识别码</param>
		IEAPProductEntity NewProduct(string IdentityNo);

		/// <summary>
		/// 创建Prd2Part链接对象
		/// </summary>
		IEAPPrd2PartEntity NewPrd2Part();

        /// <summary>
        /// 根据ID查找产品对象
        /// </summary>
        /// <param name="ObjectId">产品的标识ID</param>
        IEAPProductEntity GetProduct(int ObjectId);
        #endregion 产品操作

        #region 零件操作
        /// <summary>
        /// 创建一个空的零件对象
        /// </summary>
        /// <param name="IdentityNo">编码</param>
        IEAPPartEntity NewPart(string IdentityNo);

        /// <summary>
        /// 创建Part2Part链接对象
        /// </summary>
        IEAPPart2PartEntity NewPart2Part();

        /// <summary>
        /// 根据ID查找部件对象
        /// </summary>
        /// <param name="ObjectId">部件的标识ID</param>
        IEAPPartEntity GetPart(int ObjectId);
        #endregion 零件操作

        #region 文件夹操作
        /// <summary>
        /// 获取当前工作区中所有的顶级文件夹
        /// </summary>
        IEAPFolderEntity[] GetAllRootFolders();

        /// <summary>
        /// 创建一个空的文件夹
        /// </summary>
        /// <param name="ClassID">类型ID值</param>
        IEAPFolderEntity NewFolder(Int16 ClassID);

        /// <summary>
        /// 建立EAP顶级文件夹
        /// </summary>
        /// <param name="NewFolder">父文件夹对象，该文件夹类型为应用程序通过NewFolder方法创建的新文件夹</param>
        IEAPFolderEntity CreateRootFolder(IEAPFolderEntity NewFolder);

        #endregion 文件夹操作

        #region 产品文件夹操作
        /// <summary>
        /// 获取所有顶级产品文件夹
        /// </summary>
        IEAPProductFolderEntity[] GetAllRootProductFolders();

        /// <summary>
        /// 创建产品文件夹对象
        /// </summary>
        IEAPProductFolderEntity NewProductFolder();

        /// <summary>
        /// 查找指定的产品与部件(顶级部件)的关系对象
        /// </summary>
        /// <param name="ObjectId">产品与部件关系的标识ID</param>
        IEAPPrd2PartEntity GetPrd2Part(int ObjectId);

        /// <summary>
        /// 查找指定的部件与部件关系对象
        /// </summary>
        /// <param name="ObjectId">部件与部件关系标识ID</param>
        IEAPPart2PartEntity GetPart2Part(int ObjectId);

        #endregion 产品文件夹操作

        #region 引用关系
               
        /// <summary>
        /// 获取所有顶级图纸,包含自有的图纸
        /// </summary>
        IEAPDrawingEntity[] GetAllRootDrawings();

        /// <summary>
        /// 获取所有顶级图纸及对应的关系
        /// </summary>
        CompositeEntity[] GetAllRootDrawingLink();

        /// <summary>
        /// 获取存放在EDM服务端上的所有模板文件名
        /// </summary>
        string[] GetTemplateFiles();

        /// <summary>
        /// 添加模板文件到EDM服务端
        /// </summary>
        /// <param name="TemplateFileName">模板文件名</param>
        bool AddTemplateFile(string TemplateFileName);

        /// <summary>
        /// 删除存放在EDM服务端上的模板文件
        /// </summary>
        /// <param name="TemplateFileName">模板文件名</param>
        void RemoveTemplateFile(string TemplateFileName);


        /// <summary>
        /// 数据库超时断开时处理
        /// </summary>
        bool DoWhenDatabaseShutdown();

        /// <summary>
        /// 网络超时断开时处理
        /// </summary>
        bool DoWhenNetworkFailure();

        /// <summary>
        /// 服务器IP地址更改的事件
        /// </summary>
        event System.EventHandler ServerIPAddressChanged;

        /// <summary>
        /// 数据库全文检索接口
        /// </summary>
        /// <param name="key">关键字</param>
        System.Data.DataSet FullTextSearchInDB(string key);

        /// <summary>
        /// 数据库全文检索接口
        /// </summary>
        /// <param name="sFolderClsID">指定检索范围的文件夹的类型ID</param>
        /// <param name="iFolderObjID">指定检索范围的文件夹的ID</param>
        /// <param name="key">关键字</param>
        System.Data.DataSet FullTextSearchInFolder(Int16 sFolderClsID, int iFolderObjID, string key);

        /// <summary>
        /// 数据库全文检索接口
        /// </summary>
        /// <param name="sProdClsID">指定检索范围的产品的类型ID</param>
        /// <param name="iProdObjID">指定检索范围的产品的ID</param>
        /// <param name="key">关键字</param>
        DataSet FullTextSearchInProduct(Int16 sProdClsID, int iProdObjID, string key);

        
        #endregion 引用关系

        #region 断开连接
        /// <summary>
        /// 根据类型ID获取属性集合信息
        /// 客户端断开后被调用
        /// </summary>
        /// <param name="ClassID">类型ID值</param>
        IDictionary GetAttrsByClassID(Int16 ClassID);

        /// <summary>
        /// 获取产品对象集合
        /// 客户端断开后被调用
        /// </summary>
        /// <param name="conditionString">查询条件</param>
        IEAPProductEntity[] QueryProduct(string conditionString);

        /// <summary>
        /// 获取数据实体对象的链接对象，客户端断开后被调用
        /// </summary>
        /// <param name="ParentClassID">父实体类型</param>
        /// <param name="ParentObjectID">父实体ID</param>
        /// <param name="ChildClassID">子实体类型</param>
        /// <param name="ChildObjectID">子实体ID</param>
        IEAPEntityBase RetrieveDrawingLink(short ParentClassID, int ParentObjectID, short ChildClassID, int ChildObjectID);

        /// <summary>
        /// 获取数据实体对象的链接对象，客户端断开后被调用
        /// </summary>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ObjectID">对象ID</param>
        IEAPEntityBase[] RetrieveAllLinksOfObject(Int16 ClassID, int ObjectID);

        /// <summary>
        /// 设置当前调用控件是否是静默的
        /// </summary>
        /// <param name="bSilentMode">true-静默状态，即在该状态下调用本方法时，不弹出提示，无除法删除对应的图及操作</param>
        void SetSilentMode(bool bSilentMode);

		#endregion

		#endregion

		#region 兼容历史版本的接口
		/// <summary>
		/// 创建一个空的零件对象
		/// </summary>
		IEAPPartEntity NewPart();

		/// <summary>
		/// 得到所有视图集合
		/// </summary>
		/// <returns></returns>
		IDictionary GetViews();

		/// <summary>
		/// 获取视图配置文件的路径
		/// </summary>
		/// <returns></returns>
		string GetViewsCfgPath();

		/// <summary>
		/// 集成平台配置文件中缺省树展开参数-用于桌面系统
		/// </summary>
		bool ExpandNode{ get;}

		/// <summary>
		/// 获取系统支持的文档类
		/// </summary>
		IDictionary DocClasses{get;}
		#endregion
	}

    /// <summary>
    /// 与应用系统集成时通讯事件方法定义扩展
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("26DD0D3D-9DF8-4D60-80B6-B302E42D8681")]
    public interface IEAPServiceEvent
    {
        /// <summary>
        /// 接收系统广播事件类型消息的响应方法
        /// </summary>
        /// <param name="e">系统事件类型</param>
        void OnIntegrationEvent(EnumIntegrationEventTypes e);
    }
}
