namespace SYDATO.A5.DesktopManager {
	using System;
	using System.Reflection;
	using System.Data;
	
	using SYDATO.A5.EAP.Common;
	using SYDATO.A5.Integration.Common;
	using SYDATO.A5.DesktopManager.Common.Interface;
	using SYDATO.A5.DesktopManager.CADUI.Global;

	/// <summary>
	/// 桌面的全局统一处理
	/// 主要功能：
	/// 1.接收CAD发来的事件消息
	/// 2.将送出的事件，传送到相关的控件
	/// 3.提供桌面的全局公共数据
	/// </summary>
	internal class DesktopController : IDesktopController {
		#region	private变量

		//桌面事件句柄
		private DesktopEventHandler _Events = null;

	    /// <summary>
		/// 当前页面控件
		/// </summary>
		private IDesktopControl mCurDesktopControl = null;
		
		/// <summary>
		/// 集成EAP的服务
		/// </summary>
		private IEAPService mCurEAPService = null;
		
		private Helper.DesktopConfiguration mConfiguration = null;
	    /// <summary>
		/// 工作路径
		/// </summary>
		private string mWorkDirectory = "";
		/// <summary>
		/// 在桌面设计界面后，获取当前CAD图对应的EAP关联图纸实体
		/// </summary>
		private IEAPDrawingEntity _CurDrawingEntity;

		/// <summary>
		/// 当前查询的内容
		/// </summary>
		private string _SearchText;

		/// <summary>
		/// 查询范围
		/// </summary>
		private SearchScopeEnum _SearchScope;
		
		/// <summary>
		/// 是否终断当前的查询过程
		/// </summary>
		private bool _SearchCanceld;

		/// <summary>
		/// 绑定到查询结果列表点datatable
		/// </summary>
		private System.Data.DataTable _SearchResult;

		/// <summary>
		/// 产品数据管理默认视图id
		/// </summary>
		private int mDefaultProductViewID = -1;

		/// <summary>
		/// 从本地磁盘寻找图纸模板文件的路径
		/// </summary>
		private string _LocateFilePath;

		/// <summary>
		/// 是否从本地磁盘寻找图纸模板标志
		/// </summary>
		private bool mIsFirstRunTag = false;
		/// <summary>
		/// Default before the configuration has been consulted; only meaningful once mIsFirstRunTag
		/// is true.
		/// </summary>
		private bool mIsFirstRun = true;

		/// <summary>
		/// 用于标识用户是从EAP主界面上打开CAD编辑器的
		/// </summary>
		private IEAPEntityBase _NewFromObject;

		/// <summary>
		/// 当前结构树上选中的产品
		/// </summary>
		private IEAPProductEntity _CurSelectProductEntity;
		/// <summary>
		/// 当前图纸对应的产品
		/// </summary>
		private IEAPProductEntity _ProductOfCurDrawing;

		/// <summary>
		/// 当前操作的文件夹实体对象
		/// </summary>
		private IEAPFolderEntity _CurFolderEntity;

		private string _CurDrawingFavoritePath;
		private string _CurDrawingFavoritePathExt;

		/// <summary>
		/// 当前可以粘贴的对象
		/// </summary>
		private IEAPEntityBase _EnablePasteObject;

		/// <summary>
		/// 复制图纸时，引用/复制图框的选择标志
		/// </summary>
		private bool _IsReferenceNotCopy ; 

		private object _CutTreeNode ;

		private object _PasteTreeNode ;

		private object _CurCADFile;
		private string mLocalHostName = "";
		private string mLocalHostIP = "";
		#endregion

	    #region	构造函数

	    /// <summary>
		/// 构造函数
		/// </summary>
		public DesktopController() {
			// Registers this instance as the global controller on construction, so the most
			// recently created controller replaces any earlier one.
			GlobalController.CurDesktopController = this;
		}

		#endregion

		#region IEAPDesktopController Members

		/// <summary>
		/// 集成平台接入点接口对象
		/// </summary>
		public IIntegrationFacade IntegrationFacade {
			get {
				return DesktopMain.Instance.IntegrationFacade;
			}
		}

		/// <summary>
		/// 集成平台接入点接口对象
		/// </summary>
		public IIntegrationCAPPFacade IntegrationCAPPFacade {
			get {
				// Null when the facade does not implement the CAPP interface; callers must check.
				return IntegrationFacade as IIntegrationCAPPFacade;
			}
		}

		/// <summary>
		/// 桌面配置
		/// </summary>
		public IDesktopConfiguration Configuration {
			get {
				if (null == mConfiguration) {
					// Loaded lazily on first access and then kept for the controller's lifetime.
					mConfiguration = Helper.DesktopConfiguration.GetDesktopConfiguration();
				}
				
				return mConfiguration;
			}
		}

		#endregion

	    #region 定义对桌面事件的回应函数
		/// <summary>
		/// 执行桌面的相关事件
		/// </summary>
		/// <param name="DesktopEventType"></param>
		public void DoDesktopEvent(EnumDesktopEventTypes DesktopEventType) {

			// Copying is not done, so an unsubscribe on another thread between the check and the
			// call could leave a null delegate; with no subscribers the event is silently dropped.
			if (null != _Events) {
				_Events(DesktopEventType);
			}
		}

		
		/// <summary>
		/// 注册桌面公共事件
		/// </summary>
		public event DesktopEventHandler OnDesktopEvents {
			add {
			    _Events += value;
			}
			remove {
				_Events -= value;
			}
		}
	    #endregion
		
		/// <summary>
		/// 当前打开的控件
		/// </summary>
		public IDesktopControl CurDesktopControl {
			get {
				return mCurDesktopControl;
			}
			set {
				mCurDesktopControl = value;
				
				// Assigning null clears the current control without switching pages; only a
				// non-null control activates its page in the main window.
				if (null != value) {
					DesktopMain.Instance.ActivePage(value.DesktopControlType);
				}
			}
		}

		public IEAPDrawingEntity CurDrawingEntity {
			get {
				return _CurDrawingEntity;
			}
			set {
				_CurDrawingEntity = value;
			}
		}
		/// <summary>
		/// 获取集成服务EAP访问对象
		/// </summary>
		public IEAPService EAPService {
			get {
				if (null == mCurEAPService) {
					// Cached after the first non-null read; a null result is retried on each
					// access.
					mCurEAPService = DesktopMain.Instance.IntegrationFacade.EAPService;
				}

				return mCurEAPService;
			}
		}
		/// <summary>
		/// 当前工作路径
		/// </summary>
		public string WorkDirectory {
			get {
				// An empty string means "not yet resolved". The result is cached and always ends
				// with a separator in the fallback branches, so callers can append a file name
				// directly.
				if ("" == mWorkDirectory) {
					// If the product key is missing, no subkeys are found and the assembly folder
					// is used.
					Microsoft.Win32.RegistryKey rkLocalMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");

					string[] strValues = null == rkLocalMachine ? new string[0] : rkLocalMachine.GetSubKeyNames();

					if (strValues.Length > 0) {
						try {
							// Only the first subkey name under the product key is used, so with
							// several entries the result depends on registry enumeration order. A
							// missing key or "Path" value throws here and falls back to the
							// assembly folder.
							mWorkDirectory = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM\\" + strValues[0] + "\\SYDATOIntegration").GetValue("Path").ToString();
						} catch (System.Exception) {
							mWorkDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
						}
					} else {
						mWorkDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
					}
				}

				return mWorkDirectory;
			}
		}
		/// <summary>
		/// 当前查询的内容
		/// </summary>
		public string SearchText {
			get {
				return _SearchText;
			}
			set {
				_SearchText = value;
			}
		}
		/// <summary>
		/// 查询范围
		/// </summary>
		public SearchScopeEnum SearchScope {
			get {
				return _SearchScope;
			}
			set {
				_SearchScope = value;
			}
		}
		/// <summary>
		/// 是否终断当前的查询过程
		/// </summary>
		public bool SearchCanceld {
			get {
				return _SearchCanceld;
			}
			set {
				_SearchCanceld = value;
			}
		}
		/// <summary>
		/// 绑定到查询结果列表点datatable
		/// </summary>
		public System.Data.DataTable SearchResult {
			get {
				return _SearchResult;
			}
			set {
				_SearchResult = value;
			}
		}

		/// <summary>
		/// 产品数据管理默认视图ID
		/// </summary>
		public int DefaultProductViewID {
			get {
				// -1 marks "unset"; the first read replaces it with 999, so callers never see -1.
				if (mDefaultProductViewID == -1) {
					mDefaultProductViewID = 999;
				}
				return mDefaultProductViewID;
			}
		}

		/// <summary>
		/// 从本地磁盘查找图纸
		/// </summary>
		public string LocateFilePath {
			get {
				return _LocateFilePath;
			}
			set {
				_LocateFilePath = value;
			}
		}
		/// <summary>
		/// 用于标识用户是从EAP主界面上打开CAD编辑器的
		/// </summary>
		public IEAPEntityBase NewFromObject {
			get {
				return _NewFromObject;
			}
			set {
				_NewFromObject = value;
			}
		}
		/// <summary>
		/// 当前结构树上选中的产品
		/// </summary>
		public IEAPProductEntity CurSelectProductEntity {
			get {
				return _CurSelectProductEntity;
			}
			set {
				_CurSelectProductEntity = value;
			}
		}

		/// <summary>
		/// 当前图纸对应的产品
		/// </summary>
		public IEAPProductEntity ProductOfCurDrawing {
			get {
				return _ProductOfCurDrawing;
			}
			set {
				_ProductOfCurDrawing = value;
			}
		}
		/// <summary>
		/// 当前操作的文件夹实体对象
		/// </summary>
		public IEAPFolderEntity CurFolderEntity {
			get {
				return _CurFolderEntity;
			}
			set {
				_CurFolderEntity = value;
			}
		}
		/// <summary>
		/// 符合当前文件格式是否支持的收藏路径
		/// </summary>
		public string CurDrawingFavoritePath {
			get {
				return _CurDrawingFavoritePath;
			}
			set {
				_CurDrawingFavoritePath = value;
			}
		}
		/// <summary>
		/// 当前文件格式支持的收藏路径扩展方式
		/// </summary>
		public string CurDrawingFavoritePathExt {
			get {
				return _CurDrawingFavoritePathExt;
			}
			set {
				_CurDrawingFavoritePathExt = value;
			}
		}
		/// <summary>
		/// 当前可以粘贴的对象
		/// </summary>
		public IEAPEntityBase EnablePasteObject {
			get {
				return _EnablePasteObject;
			}
			set {
				_EnablePasteObject = value;
			}
		}


		/// <summary>
		/// 引用图框/复制图框
		/// </summary>
		public bool IsReferenceNotCopy {
			get {
				return _IsReferenceNotCopy;
			}
			set {
				_IsReferenceNotCopy = value;
			}
		}

		public object CutTreeNode {
			get {
				return _CutTreeNode;
			}
			set {
				_CutTreeNode = value;
			}
		}

		/// <summary>
		/// 指定的粘贴处
		/// 拖放和粘贴的特例
		/// 粘贴可以选中文件夹在右键粘贴方式
		/// 不选中文件夹在Table页上空处右键粘贴
		/// </summary>
		public object PasteTreeNode {
			get {
				return _PasteTreeNode;
			}
			set {
				_PasteTreeNode = value;
			}
		}
		/// <summary>
		/// 当前的文件标志
		/// true:为CAD文件,false:为非CAD文件
		/// </summary>
		public object CurCADFile {
			get {
				return _CurCADFile;
			}
			set {
				_CurCADFile = value;
			}
		}

		/// <summary>
		/// 标识是否首次使用集成
		/// 如果修改则更改标志，否则和业务数据文件中的数据库标志保持一致
		/// </summary>
		public bool IsFirstRun {
			get {
				if (!mIsFirstRunTag) {
					mIsFirstRunTag = true;
					// This reads through Configuration, which loads the configuration if needed.
					// The lookup runs only once; after that the cached
					// value is returned.
					mIsFirstRun = !((Helper.DesktopConfiguration)Configuration).IsUIInit;
				}

				return mIsFirstRun;
			}
			set {
				// Setting the tag stops a later read from overwriting an explicit value with the
				// configuration flag.
				mIsFirstRunTag = true;
				mIsFirstRun = value;
			}
		}

		/// <summary>
		/// 本地主机名称
		/// </summary>
		public string LocalHostName {
			get {
				// Resolved once and cached for the controller's lifetime.
				if ("" == mLocalHostName) {
					mLocalHostName = System.Net.Dns.GetHostName();
				}

				return mLocalHostName;
			}
		}

		/// <summary>
		/// 本地主机IP
		/// </summary>
		public string LocalHostIP {
			get {
				if ("" == mLocalHostIP) {
					System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(LocalHostName);
					// Takes the first address the resolver returns, which may be IPv6 or a
					// loopback address. An empty list throws here, and nothing is cached in that
					// case.
					mLocalHostIP = ipHostEntry.AddressList[0].ToString();
				}

				return mLocalHostIP;
			}
		}

		/// <summary>
		/// 设置进度条的状态
		/// </summary>
		/// <param name="DisplayText"></param>
		/// <param name="CurrentProgress"></param>
		public void SetProgressMeter(string DisplayText, uint CurrentProgress) {

			try {
				// Progress updates are best-effort: a missing CAD interface or any exception from
				// the host is ignored so that progress reporting never interrupts the caller.
				if (null != DesktopMain.Instance.IntegrationFacade.CADInterface) {
					DesktopMain.Instance.IntegrationFacade.CADInterface.SetProgressMeter(DisplayText, CurrentProgress);
				}
			} catch {
			}
		}
	}
}
