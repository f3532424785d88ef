/*
 * Connects a 2D CAD program to the EAP document service. It covers login and logout, opening
 * server drawings, checkout, checkin and cancelling a checkout, saving CAD files to parts,
 * products and folders, and filling title blocks, frames and BOM rows from part data. The
 * constructor stores the object in the static Instance; SetEAPService and SetCADInterface must
 * then be called, and the CADInterface setter registers the object for CAD document and command
 * events. A save runs SaveCurrentFile → SaveFileToTarget → UploadLastSavedFile → SaveFile →
 * SaveTo*, and the steps share mNeedSaveAs, SaveTarget and m_DefaultDrawType. Opened drawings are
 * recorded in CachedDrawings by local path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Text.RegularExpressions;

using Microsoft.Win32;

using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.Integration.Common;
using SYDATO.A5.Collection;
using SYDATO.A5.EventSupport;
using SYDATO.A5.LanguageHelper;
using PSTaskDialog = SYDATO.A5.UI.CustomDialog;

namespace SYDATO.A5.Integration.CAD2D
{
    /// <summary>
    /// 2D应用集成类Integration2DFacade
    /// </summary>
    public partial class Integration2DFacade : EventSupport<IIntegrationEvent>, IIntegration2DFacade, IIntegrationFacade,
        ICADInterfaceEvent, ICADCommandEvent
    {
        #region 成员变量与属性
        /// <summary>
        /// 自定义消息
        /// </summary>
        public const int W_USER = 1024;

        /// <summary>
        /// 自定义文本消息
        /// </summary>
        public const int W_TEXT = 1127;

        /// <summary>
        /// 唯一实例
        /// </summary>
        private static IIntegration2DFacade mInstance=null;

        /// <summary>
        /// EAP服务
        /// </summary>
        private IEAPService mEAPService=null;

        /// <summary>
        /// EAP服务
        /// </summary>
        static public IEAPService EAPServiceInstance = null;

        /// <summary>
        /// CAD二次开发接口
        /// </summary>
        public ICAD2DInterface mCADInterface = null;

        /// <summary>
        /// CAD窗体句柄属性
        /// </summary>
        private IntPtr mWindowHandlerOfCAD = IntPtr.Zero;

        /// <summary>
        /// 创建新文档要求立即保存时，临时保存文件所在目录
        /// </summary>
        private string mNewFileLocationFullPath = null;

        /// <summary>
        /// 当前窗口句柄
        /// </summary>
        private IntPtr mWindowHandler;

        /// <summary>
        /// 标记是否进行激活动作，应用场合：发出指令激活CAD文档 打开CAD文档时
        /// </summary>
        private bool mIsDoingActive = false;

        /// <summary>
        /// 是否需要另存为
        /// </summary>
        private bool mNeedSaveAs = false;

        /// <summary>
        /// 保存方式
        /// </summary>
        private SaveTypeEnum mSaveType;

        /// <summary>
        /// 最后保存的文件
        /// </summary>
        private ICADFile mLastSavedFile;

        /// <summary>
        /// 已打开图纸的缓存
        /// </summary>
        private System.Collections.Generic.Dictionary<string, IEAPEntityBase> CachedDrawings = new System.Collections.Generic.Dictionary<string, IEAPEntityBase>();

        /// <summary>
        /// 默认图纸类型
        /// </summary>
        protected int m_DefaultDrawType = 0;

        /// <summary>
        /// 是否连接
        /// </summary>
        private bool m_IsConnect = true;

        private string strCommandNameLogin = "CX_SYDATO_LOGIN";
        private string strCommandNameLogout = "CX_SYDATO_LOGOUT";
        private string strCommandNameCheckIn = "CX_SYDATO_CHECKIN";
        private string strCommandNameCheckOut = "CX_SYDATO_CHECKOUT";
        private string strCommandNameCancelCheckOut = "CX_SYDATO_CANCELCHECKOUT";
        private string strCommandNameSave = "CX_SYDATO_SAVE";
        private string strCommandNameSaveAs = "CX_SYDATO_SAVEAS";
        private string strCommandNameSaveToPart = "CX_SYDATO_SAVETOPART";
        private string strCommandNameSaveToChild = "CX_SYDATO_SAVETOPARTCHILD";
        private string strCommandNameSaveToFolder = "CX_SYDATO_SAVETOFOLDER";
        private string strCommandNameOption = "CX_SYDATO_OPTION";
        #endregion
        #region 方法

        /// <summary>
        /// 获得2D应用集成唯一实例
        /// </summary>
        public static IIntegration2DFacade Instance
        {
            // Holds the most recently constructed facade; Option reaches the CAD interface through
            // this property rather than through its own instance.
            get { return mInstance; }
            set { mInstance = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Integration2DFacade()
        {
            #region 赋值当前应用程序集成门户实例
            // Each construction replaces the static instance, so when there are several facades,
            // Instance returns only the last one.
            Integration2DFacade.Instance = this;
            #endregion
        }

        /// <summary>
        /// 默认图纸类型
        /// </summary>
        public virtual int DefaultDrawType
        {
            get
            {
                // Negative values are reset to 0 and stored, so this getter never returns less
                // than 0.
                if (m_DefaultDrawType < 0)
                {
                    m_DefaultDrawType = 0;
                }
                return m_DefaultDrawType;
            }
            set { m_DefaultDrawType = value; }
        }

        /// <summary>
        /// 根据图纸类型值获取图纸类型
        /// </summary>
        /// <param name="DrawTypeValue">图纸类型值</param>
        /// <returns>图纸类型</returns>
        public DrawingType GetDrawType(int DrawTypeValue)
        {
            DrawingType drawType = default(DrawingType);
            // Values 0 to 2 are cast directly; any other value, for example 5 or -1, yields
            // default(DrawingType), the enum's zero value.
            if (DrawTypeValue >= 0 && DrawTypeValue <= 2)
            {
                drawType = (DrawingType)DrawTypeValue;
            }
            return drawType;
        }

        /// <summary>
        /// CAD二次开发接口
        /// </summary>
        public ICAD2DInterface CADInterface
        {
            get { return mCADInterface; }
            private set
            {
                // A null value throws here, including the null that a failed as-cast in
                // SetCADInterface or in the explicit interface setter produces.
                if (null == value) throw new Exception("属性CADInterface的值不能为空！");
                mCADInterface = value;
                // Registers this object for both CAD document events and CAD command events; each
                // assignment registers it again on the new interface.
                mCADInterface.AddEventHandler(this);
                mCADInterface.SetCommandEventHandler(this);
            }
        }

        ICADInterface IIntegrationFacade.CADInterface
        {
            get { return CADInterface; }
            // An ICADInterface that is not an ICAD2DInterface becomes null and is rejected by the
            // setter.
            set { CADInterface = value as ICAD2DInterface; }
        }

        #region 事件转国内部代码

        /// <summary>
        /// 发出自定义消息通知CAD加载管理类
        /// </summary>
        /// <param name="MessageNumber">自定义消息</param>
        #region 发出自定义消息通知CAD加载管理类
        public void SendCustomMessage(uint MessageNumber)
        {
            // WindowHandler stays IntPtr.Zero until it is set, and PostMessage with a null window
            // posts to the calling thread's message queue instead.
            IntPtr currentWndHandle = WindowHandler;
            // PostMessage queues the message and returns without waiting; wParam is always 10 and
            // lParam carries the event number.
            PostMessage(currentWndHandle, W_TEXT, 10, MessageNumber);
        }
        /// <summary>
        /// 自定义发送消息方法
        /// </summary>
        /// <param name="Hwnd">窗体句柄</param>
        /// <param name="Msg">消息</param>
        /// <param name="wpala">wpala</param>
        /// <param name="lpala">lpala</param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        public static extern bool PostMessage(IntPtr Hwnd, uint Msg, uint wpala, uint lpala);
        #endregion
        #endregion
        #region 开放接口
        #region 开放接口
        public SYDATO.A5.EAP.Common.IEAPService EAPService
        {
            get { return mEAPService; }
            private set { mEAPService = value; }
        }

        /// <summary>
        /// 协同管理应用窗口句柄属性获取与设置
        /// </summary>
        public IntPtr WindowHandler
        {
            get { return mWindowHandler; }
            set { mWindowHandler = value; }
        }

        /// <summary>
        /// CAD窗体句柄属性获取与设置
        /// </summary>
        public IntPtr WindowHandlerOfCAD
        {
            get { return mWindowHandlerOfCAD; }
            set
            {
                mWindowHandlerOfCAD = value;
                // EventSender listeners are notified after the handle is stored, so they can read
                // the new value.
                this.EventSender.OnSetWindowHandlerOfCAD();
            }
        }

        /// <summary>
        /// 获取当前图纸
        /// </summary>
        public IEAPDrawingEntity CurrentDrawing
        {
            get
            {
                // Returns null when no CAD interface is set or no file is current; otherwise the
                // drawing is resolved from the file path by GetDrawingByFilePath.
                if (null == CADInterface) return null;

                if (null == CADInterface.CurrentFile) return null;

                return GetDrawingByFilePath(CADInterface.CurrentFile.FilePath);
            }
        }

        /// <summary>
        /// 根据图纸文件获取集成图纸文档
        /// </summary>
        /// <param name="filepath">图纸文件</param>
        /// <returns>CAXA图纸|null</returns>
        public IEAPDrawingEntity GetDrawingByFilePath(string filepath)
        {
            if (string.IsNullOrEmpty(filepath)) return null;
            #region 根据实体标记是否为正本图纸
            IEAPDrawingEntity drawing = null;

            try
            {
                // The path is tried first as a checkout path; any exception from the service
                // counts as not found.
                drawing = mEAPService.GetDrawingByCheckOutPath(filepath);
            }
            catch
            {
                drawing = null;
            }
            if (null == drawing)
            {
                try
                {
                    //不存在，则根据路径反推图纸标识
                    string name = Directory.GetParent(filepath).Name;
                    // The parent folder name identifies the drawing. A name with a dash, such as
                    // 12-345, is read as class id 12 and object id 345, and any parts after the
                    // second are ignored. The iterator's master drawing is returned only when the
                    // iterator's number equals the master's.
                    string[] discompose = name.Split('-');
                    if (discompose.Length > 1)
                    {
                        #region 根据名称-零件标识分析则获取图纸迭代对象
                        short mClassID = short.Parse(discompose[0]);
                        int mObjectID = int.Parse(discompose[1]);
                        //基于次级图纸ID获取次级迭代列表
                        IEAPDrawingIteratorEntity iterator = mEAPService.GetDrawingIterator(mClassID, mObjectID);
                        if (null != iterator)
                        {
                            //如果当前迭代对象，就是正本图纸，则进行更新
                            if (iterator.IteratorNo == iterator.MasterDrawing.IteratorNo)
                            {
                                drawing = iterator.MasterDrawing;  //正本图纸进行更新为当前迭代指定的图纸对象
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 独立的图纸对象而已
                        //采用正则表达式进行匹配
                        Regex r = new Regex(@"(?<Alpha>[0-9]*[a-zA-Z]*)(?<Numeric>[0-9]*)");
                        // Without a dash, the regex splits the name into leading digits and
                        // letters, then trailing digits: 12AB34 gives alpha 12AB and number 34,
                        // and DRW42 gives DRW and 42. A name with no trailing digits leaves
                        // Numeric empty, so int.Parse throws.
                        Match m = r.Match(name);
                        string alpha = m.Groups["Alpha"].Value;
                        int num = int.Parse(m.Groups["Numeric"].Value);
                        drawing = mEAPService.GetDrawing(alpha, num);
                        #endregion
                    }

                }
                catch
                {
                    // Any failure while reading the folder, parsing the name or querying the
                    // service yields null.
                    drawing = null;
                }
            }
            #endregion
            return drawing;
        }

        /// <summary>
        /// 显示关于对话框
        /// </summary>
        public void About()
        {
            SYDATO.A5.Integration.CAD2D.frmAbout aboutdlg = new SYDATO.A5.Integration.CAD2D.frmAbout();
            // The dialog is modal, so the call returns only after it closes.
            aboutdlg.ShowDialog();
        }

        /// <summary>
        /// SYDATO EAP使用UI界面登录；在项目开发中，一般不需要调用，由应用集成自动处理
        /// </summary>
        /// <returns>登录成功</returns>
        public bool LoginWithUI()
        {
            try
            {
                // This method only raises the SHOWLOGIN event; true means no exception was thrown,
                // not that a user is logged in.
                EAPService.FireIntegrationEvent(EnumIntegrationEventTypes.SHOWLOGIN);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// SYDATO EAP登录操作，SYDATO EAP允许使用此方法直接进行登录；
        /// 对于域用户，单点登录，可设置Username、PassWord为空串
        /// </summary>
        /// <param name="Username">用户名</param>
        /// <param name="PassWord">用户密码</param>
        /// <param name="ServerIP">服务器IP地址</param>
        /// <param name="ServerPort">服务器端口</param>
        /// <returns>true:成功 false:失败</returns>
        public bool Login(ref string Username, ref string PassWord, string ServerIP, int ServerPort)
        {
            // Returns false without trying to log in until SetCADInterface has supplied an
            // interface.
            if (null == mCADInterface) return false;

            bool Silent = false;
            // An empty user name (but not a null one) switches to silent mode, which hides the
            // progress meter steps below except the error step in the catch.
            if (Username == "")
            {
                Silent = true;
            }
            //如果没有登录则进行UI界面或指定用户名登录操作
            if (!mEAPService.HasLogin)
            {
                #region 登录部分
                if (!Silent)
                {
                    SetProgressMeter(LangHelper.GetString("FacadeLoginWait"), 30);
                }
                // The service takes the CAD's application name only when it has none of its own.
                if (string.IsNullOrEmpty(mEAPService.ApplicationName))
                {
                    mEAPService.ApplicationName = mCADInterface.ApplicationName;
                }
                bool result;
                try
                {
                    // Username and PassWord are passed by ref, so the service may change them; the
                    // possibly changed name is what becomes CurrentUser.
                    result = mEAPService.Login(ref Username, ref PassWord, ServerIP, ServerPort);
                }
                catch (Exception ex)
                {
                    // A login that throws is reported in a message box and on the progress meter,
                    // even in silent mode, and counts as failure.
                    MessageBox.Show(ex.Message, LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetProgressMeter(ex.Message, 100);
                    return false;
                }
                //登录成功后进行操作
                if (result && mEAPService.HasLogin)
                {
                    if (!Silent)
                    {
                        SetProgressMeter(LangHelper.GetString("FacadeSetting"), 60);
                    }
                    // Failures in this step are only logged; login still goes on to INIT and the
                    // menu refresh.
                    try
                    {
                        string x = mEAPService.GetEncryptOption(mCADInterface.ProductName).ToString();
                        mCADInterface.Refresh();
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "强制集中设置更新失败.Error", ex.ToString()));
                    }
                    if (!Silent)
                    {
                        SetProgressMeter(LangHelper.GetString("FacadeInit"), 60);
                    }
                    // INIT is raised here only after a successful login, and it is raised again on
                    // every call when the user is already logged in.
                    mEAPService.FireIntegrationEvent(EnumIntegrationEventTypes.INIT);


                    if (!Silent)
                    {
                        SetProgressMeter(LangHelper.GetString("FacadeRefreshMenu"), 90);
                    }
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "Login::RefreshMenus", DateTime.Now.ToString()));
                    RefreshMenus();
                }
                if (!Silent)
                {
                    SetProgressMeter(LangHelper.GetString("FacadeLogin") + (result ? LangHelper.GetString("FacadeSucceed") : LangHelper.GetString("FacadeFailed")), 100);
                }

                // In this branch, CurrentUser is set only when login succeeded.
                if (result) mCADInterface.CurrentUser = Username;
                return result;

                #endregion
            }
            else
            {
                #region 当已经登录的情况
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "Login::AlrearyLogon", DateTime.Now.ToString()));

                if (!Silent)
                {
                    SetProgressMeter(LangHelper.GetString("FacadeLoginInit"), 60);
                }

                // When the user is already logged in, the credentials are not checked. INIT is
                // raised again, CurrentUser is overwritten with the passed name (even an empty
                // one), and true is returned.
                mEAPService.FireIntegrationEvent(EnumIntegrationEventTypes.INIT);
                if (!Silent)
                {
                    SetProgressMeter(LangHelper.GetString("FacadeHasLogin"), 100);
                }
                mCADInterface.CurrentUser = Username;
                return true;
                #endregion
            }
        }

        /// <summary>
        /// 是否登陆
        /// </summary>
        public bool IsLogin
        {
            get
            {
                // Each read writes a debug line and asks the service again; the value is not
                // cached.
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "IsLogin", DateTime.Now.ToString()));
                return mEAPService.HasLogin;
            }
        }

        /// <summary>
        /// 是否连接
        /// </summary>
        public bool IsConnect
        {
            get { return m_IsConnect; }
            set { m_IsConnect = value; }
        }


        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="DisplayText">显示文字</param>
        /// <param name="CurrentProgress">当前进度</param>
        private void SetProgressMeter(string DisplayText, uint CurrentProgress)
        {
            try
            {
                // Progress errors are swallowed here. The direct mCADInterface.SetProgressMeter
                // calls elsewhere in this class do not go through this wrapper.
                if (null != mCADInterface)
                {
                    mCADInterface.SetProgressMeter(DisplayText, CurrentProgress);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// EAP退出登录API,退出登录，如果退出失败，则返回false
        /// 一般使用UI方式退出登录
        /// </summary>
        /// <returns>true:成功 false:失败</returns>
        public bool Logout()
        {
            #region 退出集成
            bool bResult = false;
            if (EAPService.HasLogin)
            {
                // QUIT is raised before the service logout, and QUITED only after the logout
                // succeeded and HasLogin turned false. When no user is logged in, QUITED is raised
                // anyway and false is returned.
                mEAPService.FireIntegrationEvent(EnumIntegrationEventTypes.QUIT);
                bool b = mEAPService.Logout();

                if (b && null != mCADInterface)
                {
                    // The CAD's child window link is cleared only when logout succeeded.
                    mCADInterface.SetChildWndHandle(IntPtr.Zero);
                }

                if (b && !mEAPService.HasLogin)
                {
                    mEAPService.FireIntegrationEvent(EnumIntegrationEventTypes.QUITED);
                    RefreshMenus();
                }
                bResult = b;
            }
            else
            {
                mEAPService.FireIntegrationEvent(EnumIntegrationEventTypes.QUITED);
                bResult = false;
            }
            #endregion

            // CurrentUser is cleared only after a successful logout.
            if (bResult) mCADInterface.CurrentUser = string.Empty;
            return bResult;
        }

        /// <summary>
        /// 清理临时文件
        /// </summary>
        private void DelteTempFile()
        {
            string[] tempfiles;
            //删除所有文件
            tempfiles = Directory.GetFiles(EAPService.TempDirectory);
            foreach (string file in tempfiles)
            {
                try
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                catch (Exception)
                {
                    continue;
                }
            }

            DirectoryInfo outfiledirs = new DirectoryInfo(EAPService.TempDirectory);
            #region 清除子目录
            // Each subdirectory is emptied file by file and then removed recursively; a failure
            // anywhere inside one subdirectory skips only that subdirectory.
            DirectoryInfo[] subfiles = outfiledirs.GetDirectories();
            foreach (DirectoryInfo subfile in subfiles)
            {
                string filepath = subfile.FullName;
                try
                {
                    string[] filepaths = Directory.GetFiles(filepath);
                    foreach (string file in filepaths)
                    {
                        try
                        {
                            File.SetAttributes(file, FileAttributes.Normal);
                            File.Delete(file);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                    Directory.Delete(filepath, true);
                }
                catch
                {
                }
            }
            #endregion
            #region 清除出图目录
            try
            {
                // Subfolders of checkout~~ under the config path are removed unless checkout.xml
                // still lists a file inside them.
                string deletefolder = EAPService.EAPConfigPath + "\\checkout~~";
                List<string> needsaveothers = new List<string>();
                #region 查询数据库，获取这些文件夹用于过滤是否删除这些文件夹
                try
                {
                    string dbfile = EAPService.EAPConfigPath + "\\checkout~~\\checkout.xml";
                    if (File.Exists(dbfile))
                    {
                        XmlDocument docxml = new XmlDocument();
                        // With no resolver set, external resources that the XML refers to are not
                        // fetched while loading.
                        docxml.XmlResolver = null;
                        docxml.Load(dbfile);
                        XmlNodeList xndoc = docxml.SelectSingleNode("Checkout").ChildNodes;

                        if (xndoc != null && xndoc.Count > 0)
                        {
                            foreach (XmlElement xe in xndoc)
                            {
                                try
                                {
                                    // Each child's filepath attribute contributes its parent
                                    // folder, lowercased: C:\Cfg\checkout~~\12-345\a.dwg keeps
                                    // c:\cfg\checkout~~\12-345. A malformed entry is skipped on
                                    // its own.
                                    string filepath = xe.GetAttribute("filepath");
                                    if (!needsaveothers.Contains(filepath))
                                    {
                                        int idex1 = filepath.LastIndexOf("\\");
                                        string folderpath = filepath.Substring(0, idex1);
                                        needsaveothers.Add(folderpath.ToLower());
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                }
                #endregion
                DirectoryInfo dirs = new DirectoryInfo(deletefolder);
                DirectoryInfo[] subdirs = dirs.GetDirectories();
                foreach (DirectoryInfo subfile in subdirs)
                {
                    string filepath = subfile.FullName;
                    // Both sides are compared lowercased, so differences in letter case between
                    // the XML and the disk do not get a listed folder deleted.
                    if (!needsaveothers.Contains(filepath.ToLower()))
                    {
                        try
                        {
                            Directory.Delete(filepath, true);
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
            }
            catch
            {
                Debug.WriteLine("delete temp folder error");
            }
            #endregion

        }
        #endregion
        #endregion
        #region 集成协同管理应用程序通用接口
        /// <summary>
        /// 打开指定的图纸
        /// </summary>
        /// <param name="entity">图纸实体</param>
        public bool OpenFile(IEAPDrawingEntity entity)
        {
            #region 打开图纸，指定CAD
            Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::Start", DateTime.Now.ToString()));

            // Opening requires the View method of BaseBehavior for the current user; otherwise a
            // message names the drawing and false is returned.
            if (!EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(entity, "BaseBehavior", "View"))
            {
                MessageBox.Show(string.Format(LangHelper.GetString("FacadeCannotView"), entity.Name), 
                    LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;   //没有见的权限
            }
            Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::检查文件生命周期状态", DateTime.Now.ToString()));
            ICADFile file = null;

            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCheckState"), 25);
            // There are two cases. A drawing checked out to this computer opens its checkout copy
            // for editing. Any other drawing opens a read-only copy at its temp path, which is
            // downloaded only if that file is not already open.
            if (entity.CheckInOutState == StateExtEnum.CheckOut && entity.IsCheckoutInCurrentComputer)//已经isdirty文件只可能是：已出库或检出到其他电脑，已正式发布的文件只读打开
            {
                #region 检出到当前计算机临时目录中的文件
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::开始获取图纸路径", DateTime.Now.ToString()));
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetPath"), 50);
                string filepath = entity.CheckOutPath;
                if ((null == filepath || filepath.Trim() == ""))
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::不能获取到有效的图纸检出路径", DateTime.Now.ToString()));
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCannotGetPath"), 100);
                    return false;
                }
                // The entry for the path is replaced rather than added twice, so a repeated open
                // records the latest entity and Add does not throw on a duplicate key.
                if (CachedDrawings.ContainsKey(filepath))
                {
                    CachedDrawings.Remove(filepath);
                }
                CachedDrawings.Add(filepath, entity);

                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::GetFileByName", DateTime.Now.ToString()));
                file = mCADInterface.GetFileByName(filepath);
                if (null == file)
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::不能获取到有效的图纸检出路径", DateTime.Now.ToString()));
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCannotGetPath"), 100);
                    return false;
                }
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::SetReadOnly", DateTime.Now.ToString()));
                // No download happens in this branch; the copy at CheckOutPath is opened writable
                // as it is.
                file.ReadOnly = false;  //出库文档需要设置为false
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOpen"), 100);
                #endregion
            }
            else
            {
                #region 正式图纸，下载到临时目录只读打开
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::开始从服务器下载文件", DateTime.Now.ToString()));
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDownLoad"), 50);
                string filepath = entity.TempFilePath;

                if (CachedDrawings.ContainsKey(filepath))
                {
                    CachedDrawings.Remove(filepath);
                }
                CachedDrawings.Add(filepath, entity);

                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::GetFileByName", DateTime.Now.ToString()));
                file = mCADInterface.GetFileByName(filepath);
                if (null == file)
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::获取临时文件对象时发生错误", DateTime.Now.ToString()));
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetObjError"), 100);
                    return false;
                }
                // A temp copy that is already open is reused without downloading again.
                if (!file.IsOpen)
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::开始从服务器下载文件2", DateTime.Now.ToString()));
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDownLoad"), 75);
                    // After a successful download, the file is signed and marked read-only before
                    // being opened below; a failed download returns false.
                    if (entity.DownLoadFile(filepath, false))
                    {
                        entity.DrawingSignature(filepath);
                        file.ReadOnly = true;   //正式文档，只读打开
                        Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::开始打开临时文件2", DateTime.Now.ToString()));
                        mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeTempOpen"), 100);
                    }
                    else
                    {
                        Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::下载文件失败2", DateTime.Now.ToString()));
                        mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDownLoadFailed"), 100);
                        return false;
                    }
                }
                #endregion
            }
            Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::打开或激活文件", DateTime.Now.ToString()));

            if (file.IsOpen)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::激活文件", DateTime.Now.ToString()));
                // mIsDoingActive skips Active while an activation is already under way. The
                // finally clears the flag even if Active throws, and OnDocumentActive clears it
                // too.
                if (!mIsDoingActive)
                {
                    try
                    {
                        mIsDoingActive = true;
                        file.Active();
                    }
                    finally
                    {
                        mIsDoingActive = false;
                    }
                }
            }
            else
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "OpenFile::打开文件", DateTime.Now.ToString()));
                file.Open();
            }
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOpenOK"), 100);
            #endregion
            return true;
        }

        /// <summary>
        /// 打开指定的发图迭代
        /// </summary>
        /// <param name="entity">发图迭代</param>
        public bool OpenIteratorFile(IEAPDrawingIteratorEntity entity)
        {
            #region 打开图纸，指定CAD
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetPath"), 25);
            // Iterator files always go to the temp path and open read-only. Unlike OpenFile, this
            // method does no permission check and refreshes the menus at the end.
            string filepath = entity.TempFilePath;
            if (CachedDrawings.ContainsKey(filepath))
            {
                CachedDrawings.Remove(filepath);
            }
            CachedDrawings.Add(filepath, entity);

            ICADFile file = mCADInterface.GetFileByName(filepath);
            if (null == file)
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetObjError"), 100);
                return false;
            }
            if (!file.IsOpen)
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDownLoad"), 50);

                // Downloads to the CAD file object's FilePath rather than to the TempFilePath
                // string that was used to look it up.
                if (entity.DownLoadFile(file.FilePath, false))
                {
                    entity.DrawingSignature(file.FilePath);
                    file.ReadOnly = true;  //设置为只读
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeTempOpen"), 100);
                }
                else
                {
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDownLoadFailed"), 100);
                    return false;
                }
                file.Open();
            }
            else
            {
                file.Active();
            }
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOpenOK"), 100);
            //刷新菜单
            RefreshMenus();
            return true;
            #endregion
        }

        /// <summary>
        /// 删除指定的图纸实体
        /// </summary>
        /// <param name="entity">图纸实体</param>
        public bool DeleteFile(IEAPDrawingEntity entity)
        {
            string file = entity.CheckOutPath;
            if (!string.IsNullOrEmpty(file))
            {
                // An open checkout copy is closed before the server entity is deleted; drawings
                // with no checkout path skip this step. True is returned unless Delete throws.
                ICADFile doc = mCADInterface.GetFileByName(file);
                if (null != doc)
                {
                    doc.Close();
                }
            }
            entity.Delete();
            return true;
        }

        /// <summary>
        /// 保存当前文件为文件实体
        /// </summary>
        /// <returns>CAXA图纸</returns>
        public bool SaveCurrentFile()
        {
            // A null target makes SaveFileToTarget use the file's own SaveTarget.
            return SaveFileToTarget(CADInterface.CurrentFile, null, false);
        }

        /// <summary>
        /// 直接另存为当前文件
        /// </summary>
        /// <returns>CAXA图纸</returns>
        public bool SaveAsCurrentFile()
        {
            // The flag sends SaveFileToTarget into its first branch whatever the file's state;
            // UploadLastSavedFile resets it.
            mNeedSaveAs = true;
            return SaveCurrentFile();
        }

        /// <summary>
        /// 添加当前文件到指定的图纸挂接目标实体中
        /// </summary>
        /// <param name="file">CAD打开的图纸文件</param>
        /// <param name="targetentity">文件打算保存的目标实体</param>
        /// <param name="aschild">指示文件当前打算以次图纸保存还是另存为图纸</param>
        public bool AttachFileToTargetEntity(ICADFile file, IEAPEntityBase targetentity, bool aschild)
        {
            if (null == file) return false;
            #region "另存为图纸并进行图纸挂接操作"
            IEAPEntityBase target = targetentity;
            // SaveType is recorded, but the child flag that actually takes effect is the aschild
            // argument passed to SaveFile below.
            SaveType = aschild ? SaveTypeEnum.SaveAsChild : SaveTypeEnum.Save;
            string assignfilename = file.FilePath;

            #region 提示是否需要上载
            IEAPDrawingEntity filedrawing = GetDrawingByFilePath(assignfilename);
            try
            {
                // A read-only file is unlocked only after the user confirms; cancelling returns
                // false without saving.
                if (file.ReadOnly)
                {
                    DialogResult res = MessageBox.Show(LangHelper.GetString("FacadeSaveChange"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.OK)
                    {
                        file.ReadOnly = false;
                    }
                    else
                    {
                        return false;
                    }
                }
                #region 生成临时保存路径
                // A file that is new, has no path, or whose server drawing is checked out is saved
                // to a fresh TempDirectory\<guid>\<name> folder. A name without an extension gets
                // the default one, so Sheet1 becomes Sheet1.dwg when DefaultExtName is dwg.
                if (file.IsNew || string.IsNullOrEmpty(file.FilePath)
                    || (null != filedrawing && filedrawing.CheckInOutState == StateExtEnum.CheckOut))
                {
                    string filepath = string.Empty;
                    string newfilename = "";
                    if (filepath == string.Empty)
                    {
                        newfilename = Path.GetFileName(file.Name);
                        if (!Path.HasExtension(newfilename))
                        {
                            newfilename = newfilename + "." + file.DefaultExtName;
                        }
                    }
                    else
                    {
                        newfilename = Path.GetFileName(filepath);
                    }
                    //获取新文件保存文件名
                    filepath = EAPService.TempDirectory + "\\" + Guid.NewGuid().ToString();
                    if (!Directory.Exists(filepath))
                    {
                        Directory.CreateDirectory(filepath);
                    }
                    filepath = filepath + "\\" + newfilename;
                    assignfilename = filepath;
                }
                #endregion
                // The CAD file is written to the chosen path first, so SaveFile attaches the
                // current contents.
                file.SaveAs(assignfilename);
                IEAPDrawingEntity filetarget = SaveFile(target, assignfilename, aschild);
                // On success, the local copy is closed and the server drawing reopened. When
                // SaveFile returns null the method still returns true; apart from the cancel
                // above, only an exception yields false.
                if (null != filetarget)
                {
                    file.IsDirty = false;
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "UploadLastSavedFile", "上传成功后关闭文件.."));
                    file.Close();
                    OpenFile(filetarget);  //打开并激活图纸
                }
                RefreshMenus();
                return true;
            }
            catch
            {
                return false;
            }
            # endregion
            #endregion
        }

        /// <summary>
        /// 另存文件到集成门户指定的文件目标实体中
        /// </summary>
        /// <param name="file">CAD打开的图纸文件</param>
        /// <param name="targetentity">文件打算保存的目标实体</param>
        /// <param name="aschild">指示文件当前打算以次图纸保存还是另存为图纸</param>
        public bool SaveFileToTarget(ICADFile file, IEAPEntityBase targetentity, bool aschild)
        {
            if (null == file) return false;

            #region "图纸保存到集成门户过程"
            // The file is marked for upload before any branch runs, including the branches that
            // later return false.
            file.NeedSaveToServer = true;
            IEAPEntityBase target = null;

            if (null != targetentity)
            {
                // A passed target also becomes the file's SaveTarget, so later saves of this file
                // reuse it.
                file.SaveTarget = targetentity;     //SaveTarget由其他开放命令设置并传入。
                target = targetentity;
            }
            else
            {
                // Without a passed target, the file's stored SaveTarget is used; it is set by
                // NewFileTo* or by an earlier save and may be null.
                target = file.SaveTarget as IEAPEntityBase;
            }

            SaveType = aschild ? SaveTypeEnum.SaveAsChild : SaveTypeEnum.Save;
            try
            {
                //保存当前CAD文档到集成门户
                //1、判断当前文档是否新建或者首次保存文件，首次保存时，先进行临时保存-》EAPService.TempDirectory该路径下自动产生GUID文件夹存放文档  

                string filepath = string.Empty;
                // The loop runs at most twice. Only the last branch continues, after setting
                // mNeedSaveAs, which sends the second pass into the first branch; every other path
                // returns or breaks.
                while (true)
                {
                    // In the first branch, a new, unnamed or save-as file goes to a fresh GUID
                    // folder under TempDirectory. On the first pass the name comes from file.Name;
                    // after a continue it comes from the existing path, so C:\W\A.dwg becomes
                    // TempDirectory\<guid>\A.dwg.
                    if (file.IsNew || string.IsNullOrEmpty(file.FilePath) || mNeedSaveAs)  //文件之前没有关联到本地目录“文档树上新建的文件首次保存”
                    {
                        string newfilename = "";
                        if (filepath == string.Empty)
                        {
                            newfilename = Path.GetFileName(file.Name);
                            if (!Path.HasExtension(newfilename))
                            {
                                newfilename = newfilename + "." + file.DefaultExtName;
                            }
                        }
                        else
                        {
                            newfilename = Path.GetFileName(filepath);
                        }

                        //获取新文件保存文件名
                        filepath = EAPService.TempDirectory + "\\" + Guid.NewGuid().ToString();
                        if (!Directory.Exists(filepath))
                        {
                            Directory.CreateDirectory(filepath);
                        }
                        filepath = filepath + "\\" + newfilename;
                        UploadLastSavedFile(filepath);
                        return true;
                    }
                    else   //文件之前已经关联到本地目录“常规保存”
                    {
                        filepath = file.FilePath;
                        Debug.WriteLine("savepath" + filepath);
                        IEAPDrawingEntity filedrawing = GetDrawingByFilePath(filepath);
                        // A known drawing that is writable and not checked in is uploaded at its
                        // current path.
                        if (null != filedrawing && !file.ReadOnly && filedrawing.CheckInOutState != StateExtEnum.IN)
                        {
                            UploadLastSavedFile(filepath);
                            return true;
                        }
                        else if (null != filedrawing && filedrawing.CheckInOutState != StateExtEnum.CheckOut)
                        {
                            // This branch handles a known drawing that is read-only or checked in.
                            // A dwg file gets two choices: button 0 marks save-as and button 1
                            // aborts. Other files get three: 0 checks out and saves there, 1 marks
                            // save-as, 2 aborts. Closing the dialog returns false.
                            if (filedrawing.CheckOutPath != null && Path.GetExtension(filedrawing.CheckOutPath).ToLower().Contains("dwg")
                                || filedrawing.TempFilePath != null && Path.GetExtension(filedrawing.TempFilePath).ToLower().Contains("dwg"))
                            {
                                // The CAD window is disabled while each task dialog is shown and
                                // re-enabled on every way out of it.
                                mCADInterface.EnableApplication(false);
                                DialogResult result = PSTaskDialog.cTaskDialog.ShowTaskDialogBox(LangHelper.GetString("FacadeOperation"), LangHelper.GetString("FacadeSelectOperation2"), LangHelper.GetString("FacadeOperation4"), "",
                                    "", "", "", LangHelper.GetString("FacadeOperation3"),
                                    PSTaskDialog.eTaskDialogButtons.None, PSTaskDialog.eSysIcons.Information, PSTaskDialog.eSysIcons.Warning);
                                if (result == DialogResult.OK)
                                {
                                    mCADInterface.EnableApplication(true);
                                    int btresult = PSTaskDialog.cTaskDialog.CommandButtonResult;
                                    if (btresult == 0)
                                    {
                                        mNeedSaveAs = true;
                                    }
                                    else if (btresult == 1)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    mCADInterface.EnableApplication(true);
                                    return false;
                                }
                            }
                            else
                            {
                                mCADInterface.EnableApplication(false);
                                DialogResult result = PSTaskDialog.cTaskDialog.ShowTaskDialogBox(LangHelper.GetString("FacadeOperation"), LangHelper.GetString("FacadeSelectOperation2"), "", "",
                                    "", "", "", LangHelper.GetString("FacadeOperation5"),
                                    PSTaskDialog.eTaskDialogButtons.None, PSTaskDialog.eSysIcons.Information, PSTaskDialog.eSysIcons.Warning);
                                if (result == DialogResult.OK)
                                {
                                    mCADInterface.EnableApplication(true);
                                    int btresult = PSTaskDialog.cTaskDialog.CommandButtonResult;
                                    if (btresult == 0)
                                    {
                                        // If CheckoutEx refuses or fails, execution reaches the
                                        // break and the file is uploaded from its current path
                                        // without save-as.
                                        if (CheckoutEx(filedrawing))
                                        {
                                            file.SaveAs(filedrawing.CheckOutPath);
                                            RefreshMenus(file);
                                            return true;
                                        }
                                    }
                                    else if (btresult == 1)
                                    {
                                        mNeedSaveAs = true;
                                    }
                                    else if (btresult == 2)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    mCADInterface.EnableApplication(true);
                                    return false;
                                }
                            }
                            // Leaving through break continues after the loop: the file is made
                            // writable and uploaded with whatever value mNeedSaveAs now holds.
                            break;
                        }
                        else  //只读方式打开了一张CheckOut状态的图纸，或无法识别的图纸
                        {
                            mCADInterface.EnableApplication(false);
                            string str = "";
                            // This branch is reached when the drawing is unknown, or known but
                            // open read-only while checked out, and the prompt text differs for
                            // the two cases. Button 0 switches to save-as and loops; button 1
                            // aborts.
                            if (null == filedrawing)
                            {
                                str = LangHelper.GetString("FacadeSelectOperation");
                            }
                            else
                            {
                                str = LangHelper.GetString("FacadeSelectOperation2");
                            }

                            DialogResult result = PSTaskDialog.cTaskDialog.ShowTaskDialogBox(LangHelper.GetString("FacadeOperation"), str, "", "",
                                "", "", "", LangHelper.GetString("FacadeOperation3"),
                                PSTaskDialog.eTaskDialogButtons.None, PSTaskDialog.eSysIcons.Information, PSTaskDialog.eSysIcons.Warning);
                            if (result == DialogResult.OK)
                            {
                                mCADInterface.EnableApplication(true);
                                int btresult = PSTaskDialog.cTaskDialog.CommandButtonResult;
                                if (btresult == 0)
                                {
                                    mNeedSaveAs = true;
                                    continue;
                                }
                                else if (btresult == 1)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                mCADInterface.EnableApplication(true);
                                return false;
                            }
                            break;
                        }
                    }
                }
                file.ReadOnly = false;  //图纸设置为可以被编辑

                UploadLastSavedFile(filepath);//自定义方法:进行真正保存到PDM的处理
                return true;
            }
            catch
            {
                // Any exception from the dialogs, folder creation or upload is reported as false.
                return false;
            }
            #endregion
        }

        private SaveTypeEnum SaveType
        {
            get { return mSaveType; }
            set { mSaveType = value; }
        }

        /// <summary>
        /// 另存为到集成门户指定的零件
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="part">零件实体</param>
        /// <returns>CAXA图纸</returns>
        public IEAPDrawingEntity SaveToPart(string filepath, IEAPPartEntity part)
        {
            // Every SaveTo* method attaches with the type from GetDrawType(DefaultDrawType), which
            // UploadLastSavedFile may have just changed through OnSaveFile, then refreshes the
            // menus.
            IEAPDrawingEntity newFile = part.AttachFile(GetDrawType(DefaultDrawType), filepath, true, false);
            RefreshMenus();
            return newFile;
        }

        /// <summary>
        /// 另存为到集成门户指定的产品
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="product">产品实体</param>
        /// <returns>CAXA图纸</returns>
        public IEAPDrawingEntity SaveToProduct(string filepath, IEAPProductEntity product)
        {
            IEAPDrawingEntity newFile = product.AttachFile(GetDrawType(DefaultDrawType), filepath);
            RefreshMenus();
            return newFile;
        }

        /// <summary>
        /// 另存为到集成门户指定的零件次级文档
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="part">零件实体</param>
        /// <returns>CAXA图纸</returns>
        public IEAPDrawingEntity SaveToPartChild(string filepath, IEAPPartEntity part)
        {
            IEAPDrawingEntity drawing = null;
            IEAPPart2PartEntity part2part = null;
            // The child attachment returns the new drawing through an out parameter; the link
            // entity it also produces is not used.
            part.AttachFileAsChild(GetDrawType(DefaultDrawType), filepath, true, false, out drawing, out part2part);
            RefreshMenus();
            return drawing;
        }

        /// <summary>
        /// 另存为到集成门户指定的产品次级文档
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="product">产品实体</param>
        /// <returns>CAXA图纸</returns>
        public IEAPDrawingEntity SaveToProductChild(string filepath, IEAPProductEntity product)
        {
            IEAPDrawingEntity drawing = null;
            IEAPPrd2PartEntity prd2part = null;
            product.AttachFileAsChild(GetDrawType(DefaultDrawType), filepath, true, false, out drawing, out prd2part);
            RefreshMenus();
            return drawing;
        }

        /// <summary>
        /// 另存为到集成门户指定的资料归档文件夹
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="folder">资料归档文件实体</param>
        /// <returns>CAXA图纸</returns>
        public IEAPDrawingEntity SaveToFolder(string filepath, IEAPFolderEntity folder)
        {
            IEAPDrawingEntity newFile = folder.AttachFile(GetDrawType(DefaultDrawType), filepath, false);
            RefreshMenus();
            return newFile;
        }

        /// <summary>
        /// 根据目标实体类型保存文件
        /// </summary>
        /// <param name="target">目标实体</param>
        /// <param name="newfilepath">文件路径</param>
        /// <param name="bAsChild">是否保存为次级文档</param>
        /// <returns>CAXA图纸</returns>
        private IEAPDrawingEntity SaveFile(IEAPEntityBase target, string newfilepath, bool bAsChild)
        {
            IEAPDrawingEntity drawing = null;
            // Dispatches on target type in the order part, folder, product; asChild matters only
            // for parts and products, and any other target, or null, returns null.
            if (target is IEAPPartEntity)
            {
                if (bAsChild)
                {
                    drawing = SaveToPartChild(newfilepath, target as IEAPPartEntity);
                }
                else
                {
                    drawing = SaveToPart(newfilepath, target as IEAPPartEntity);
                }
            }
            else if (target is IEAPFolderEntity)
            {
                drawing = SaveToFolder(newfilepath, target as IEAPFolderEntity);
            }
            else if (target is IEAPProductEntity)
            {
                if (bAsChild)
                {
                    drawing = SaveToProductChild(newfilepath, target as IEAPProductEntity);
                }
                else
                {
                    drawing = SaveToProduct(newfilepath, target as IEAPProductEntity);
                }
            }
            return drawing;
        }

        /// <summary>
        /// 外部调用命令-出库当前文件
        /// </summary>
        /// <returns>操作成功</returns>
        public bool CheckoutCurFile()
        {
            // Checking out the current file is refused with a message when no server drawing
            // matches, its State is not 1, the user lacks VersionControl Checkout rights, or it is
            // already checked out.
            IEAPDrawingEntity drawingEntity = CurrentDrawing;
            if (null == drawingEntity)
            {
                ExMessage.Error("当前图纸无法出库。可能是由于当前图纸不是有效版次，或图纸已经被删除。");
                return false;
            }

            if (drawingEntity.State != 1)
            {
                ExMessage.Information(string.Format("文档已经{0},不可出库.", drawingEntity.StateExt));
                return false;
            }

            if (!EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(drawingEntity, "VersionControl", "Checkout"))
            {
                ExMessage.Information(string.Format("您没有权限出库该文档！", drawingEntity.StateExt));
                return false;
            }

            if (drawingEntity.CheckInOutState == StateExtEnum.CheckOut)
            {
                ExMessage.Information(string.Format("文件已经出库到其他计算机，或由他人出库，或被其他协同管理应用出库，不可再次出库！", drawingEntity.StateExt));
                return false;
            }

            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetDoc"), 10);
            if (null != drawingEntity)
            {
                // A current file whose path contains checkout~~ after the first character is
                // closed before the checkout starts.
                if (CADInterface.CurrentFile.FilePath.IndexOf("checkout~~") > 0)
                    CADInterface.CurrentFile.Close();
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOutDoc"), 50);
                return Checkout(drawingEntity);
            }
            else
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCannotOut"), 100);
                return false;
            }
        }

        /// <summary>
        /// 官方出库接口
        /// </summary>
        /// <param name="entity">需要出库的文件实体</param>
        /// <returns></returns>
        public bool CheckoutEx(IEAPDrawingEntity entity)
        {
            // Only States 2 and 3 are accepted. Success means CheckOut returned a non-empty local
            // path; this method does not open the file.
            if (entity.State != 2
            && entity.State != 3)
            {
                MessageBox.Show(LangHelper.GetString("FacadeCannotOut"), LangHelper.GetString("GlobalEAP"));
                return false;
            }
            #region 官方出库
            ICADFile file = CADInterface.GetFileByName(entity.TempFilePath);

            string outfile = entity.CheckOut();

            if (string.IsNullOrEmpty(outfile))
            {
                return false;
            }

            return true;
            #endregion
        }

        /// <summary>
        /// 官方方式出库图纸方法
        /// </summary>
        /// <param name="entity">图纸实体对象</param>
        /// <returns>成功返回true;失败返回false.</returns>
        public bool Checkout(IEAPDrawingEntity entity)
        {
            ICADFile tempFile = CADInterface.GetFileByName(entity.TempFilePath);

            #region "检出到本地去"
            //如果文件已经修改过
            if (tempFile.IsDirty)
            {
                if ((entity.CheckOutPath != null
                    && Path.GetExtension(entity.CheckOutPath).ToLower().Contains("dwg")
                    || entity.TempFilePath != null
                    && Path.GetExtension(entity.TempFilePath).ToLower().Contains("dwg")))
                {
                    mCADInterface.EnableApplication(false);
                    DialogResult result2 = PSTaskDialog.cTaskDialog.ShowTaskDialogBox(LangHelper.GetString("FacadeOperation"), LangHelper.GetString("FacadeSelectOperation3"), LangHelper.GetString("FacadeOperation4"), "",
                            "", "", "", LangHelper.GetString("FacadeOperation6"),
                            PSTaskDialog.eTaskDialogButtons.None, PSTaskDialog.eSysIcons.Information, PSTaskDialog.eSysIcons.Warning);
                    if (result2 == DialogResult.OK)
                    {
                        mCADInterface.EnableApplication(true);
                        int btresult = PSTaskDialog.cTaskDialog.CommandButtonResult;
                        if (btresult == 0)
                        {
                        }
                        else if (btresult == 1)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        mCADInterface.EnableApplication(true);
                        return false;
                    }
                }
                else
                {
                    mCADInterface.EnableApplication(false);
                    DialogResult result2 = PSTaskDialog.cTaskDialog.ShowTaskDialogBox(LangHelper.GetString("FacadeOperation"), LangHelper.GetString("FacadeSelectOperation3"), "", "",
                        "", "", "", LangHelper.GetString("FacadeOperation7"),
                        PSTaskDialog.eTaskDialogButtons.None, PSTaskDialog.eSysIcons.Information, PSTaskDialog.eSysIcons.Warning);
                    if (result2 == DialogResult.OK)
                    {
                        mCADInterface.EnableApplication(true);
                        int btresult = PSTaskDialog.cTaskDialog.CommandButtonResult;
                        if (btresult == 0)
                        {
                            if (CheckoutEx(entity))
                            {
                                tempFile.SaveAs(entity.CheckOutPath);
                                RefreshMenus();
                                return true;
                            }
                            return false;
                        }
                        else if (btresult == 1)
                        {
                        }
                        else if (btresult == 2)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        mCADInterface.EnableApplication(true);
                        return false;
                    }
                }
            }
            #endregion

            // The plain checkout below also runs directly when the temp copy has no unsaved edits.
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOutDocStart"), 10);
            string outfilename = string.Empty;
            try
            {
                //进行官方出库方法
                outfilename = entity.CheckOut();
            }
            catch (Exception ex)
            {
                // A checkout that throws is shown to the user and leaves the name empty, so it
                // ends in the failure branch below.
                ExMessage.Error(ex.Message);
            }
            //出库文件成功
            if (!string.IsNullOrEmpty(outfilename))
            {
                if (null != tempFile)
                {
                    // The temp copy is closed with its dirty flag cleared, so on the plain path
                    // its unsaved edits are not carried into the checkout copy.
                    tempFile.IsDirty = false;
                    tempFile.Close();
                }

                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOpen"), 70);
                ICADFile file = CADInterface.GetFileByName(outfilename);
                // The checkout copy is activated if it is already open and opened otherwise, then
                // watermarked with the entity's State number as text.
                if (file.IsExist)
                {
                    if (file.IsOpen)
                    {
                        mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOK"), 100);
                        file.Active();
                    }
                    else
                    {
                        mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOK"), 100);
                        file.Open();
                    }
                    file.SetWatermark(entity.State.ToString());

                    RefreshMenus();
                    return true;
                }
                else
                {
                    // The server checkout succeeded but no local file exists; the progress meter
                    // shows completion while false is returned.
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOK"), 100);
                    return false;
                }
            }
            else
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOutFailed"), 100);
                return false;
            }
        }

        /// <summary>
        /// 外部调用命令-入库当前文件
        /// </summary>
        /// <returns>操作成功</returns>
        public bool CheckinCurFile()
        {
            IEAPDrawingEntity drawingEntity = CurrentDrawing;
            if (null != drawingEntity)
            {
                return Checkin(drawingEntity);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 官方方法入库文档接口
        /// </summary>
        /// <param name="entity">需要入库的文件实体</param>
        /// <returns></returns>
        public bool Checkin(IEAPDrawingEntity entity)
        {
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeInReady"), 10);
            // Only a drawing in CheckOut state can be checked in.
            if (entity.CheckInOutState != StateExtEnum.CheckOut)
            {
                ExMessage.Information("该文件被其他协同管理应用入库，不可再次入库！");
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCannotIn"), 100);
                return false;
            }
            string outfilename = entity.CheckOutPath;
            if (!string.IsNullOrEmpty(outfilename))
            {
                ICADFile outfile = CADInterface.GetFileByName(outfilename);
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeIn"), 60);

                #region ""
                // Unsaved edits in an open checkout copy are written to disk before CheckIn, so
                // the uploaded file contains them.
                if (outfile.IsOpen && outfile.IsDirty)
                {
                    outfile.Save();
                }
                #endregion

                if (entity.CheckIn())
                {
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOK"), 100);
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "CheckIn", "入库后关闭打开的文件.."));

                    // The local copy is closed only after a successful CheckIn; on failure it
                    // stays open.
                    outfile.Close();
                    return true;
                }
                else
                {
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeInFailed"), 100);
                    return false;
                }
            }
            else
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeInFailed2"), 100);
                return false;
            }
        }

        /// <summary>
        /// 外部调用命令-取消出库当前文件
        /// </summary>
        /// <returns>操作成功</returns>
        public bool CancelCheckoutCurFile()
        {
            IEAPDrawingEntity drawingEntity = CurrentDrawing;
            if (null != drawingEntity)
            {
                return CancelCheckout(drawingEntity);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 官方方法取消出库文档接口
        /// </summary>
        /// <param name="entity">需要取消出库的文件实体</param>
        /// <returns></returns>
        public bool CancelCheckout(IEAPDrawingEntity entity)
        {
            bool IsLocal = true;
            string TempFilePath = "";

            if (entity.CheckInOutState != StateExtEnum.CheckOut)
            {
                ExMessage.Information("该文件已经通过其他协同管理应用入库。");
                return false;
            }
            // A checkout on another computer can be cancelled after confirmation, and its temp
            // copy is then closed. A checkout on this computer can be cancelled only by the user
            // who made it; otherwise false is returned without a message.
            if (!entity.IsCheckoutInCurrentComputer)
            {
                if (MessageBox.Show(LangHelper.GetString("FacadeComfirm1"), LangHelper.GetString("GlobalRemind"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return false;
                }
                TempFilePath = entity.TempFilePath;
                IsLocal = false;
            }
            else
            {
                if (entity.IsCheckoutByCurrentUser)
                {
                    if (MessageBox.Show(LangHelper.GetString("FacadeComfirm2"), LangHelper.GetString("GlobalRemind"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCancelReady"), 30);
            // The path is read before UnDoCheckOut, so the close below uses the path the drawing
            // had while it was checked out.
            string curseushfilepath = entity.CheckOutPath;
            if (entity.UnDoCheckOut())
            {
                if (!IsLocal)
                {
                    ICADFile file = CADInterface.GetFileByName(TempFilePath);
                    if (file.IsOpen)
                    {
                        // The dirty flag is cleared before Close, the same pattern Checkout uses
                        // for copies that are being dropped.
                        file.IsDirty = false;
                        file.Close();
                    }
                }
                else
                {
                    //当取消出库后需要判定，如果文件已经被打开则进行关闭操作
                    if (!string.IsNullOrEmpty(curseushfilepath))
                    {
                        ICADFile file = CADInterface.GetFileByName(curseushfilepath);
                        mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeClose"), 60);

                        if (null != file)
                        {
                            if (file.IsOpen)
                            {
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "Integration2DFacade", "CancelCheckout", "取消出库后关闭临时打开的文件.."));

                                file.IsDirty = false;
                                file.Close();
                            }
                        }
                    }
                }
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCancelSucceed"), 100);
                return true;
            }
            else
            {
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCancelFailed"), 100);
                return false;
            }
        }

        /// <summary>
        /// 处理从BOM树中拖放集成门户零件结构对象
        /// 如果打开的图纸类型不匹配，则无法渲染结构 
        /// 如果匹配的话，则渲染结构
        /// 这里将结构渲染成一个BOM明细
        /// </summary>
        public void DragObjectToCurrentFile()
        {
            string draginfo = mCADInterface.DragData;
            // Only drag data with the @: prefix is handled; anything else is ignored without a
            // message.
            if (!draginfo.StartsWith("@:"))
            {
                return;
            }

            #region 渲染分析
            draginfo = draginfo.Substring(2);

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile", DateTime.Now.ToString()));
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeDragReady"), 10);

            short partClassID = 0; short partmapClassID = 0; int partObjectID = 0; int partmapObjectID = 0;
            #region 先前计算方法
            // After the prefix, the data is class|object, optionally followed by -class|object for
            // a link. Example: @:1019|88-1037|5 gives part class 1019, object 88, link class 1037,
            // object 5. Non-numeric ids make short.Parse or int.Parse throw.
            if (draginfo.Contains("-"))
            {
                string[] entities = draginfo.Split('-');
                string partstring = entities[0];
                string linkstring = entities[1];

                if (partstring.Contains("|"))
                {
                    string[] sper = partstring.Split('|');
                    partClassID = short.Parse(sper[0]);
                    partObjectID = int.Parse(sper[1]);
                }
                if (linkstring.Contains("|"))
                {
                    string[] sper2 = linkstring.Split('|');
                    partmapClassID = short.Parse(sper2[0]);
                    partmapObjectID = int.Parse(sper2[1]);
                }
            }
            else
            {
                if (draginfo.Contains("|"))
                {
                    string[] sper = draginfo.Split('|');
                    partClassID = short.Parse(sper[0]);
                    partObjectID = int.Parse(sper[1]);
                }
            }
            #endregion

            // Any class id other than 1019 stops with a message; otherwise the object id is loaded
            // with GetPart.
            if (partClassID != 1019)
            {
                MessageBox.Show(LangHelper.GetString("FacadePartOnly"), LangHelper.GetString("GlobalRemind"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::Start", DateTime.Now.ToString()));
            IEAPPartEntity entity = mEAPService.GetPart(partObjectID);
            IEAPPart2PartEntity part2part = null;
            IEAPPrd2PartEntity prd2part = null;
            // Link class 1037 is loaded with GetPart2Part and 1036 with GetPrd2Part; any other
            // value leaves both links null.
            if (partmapClassID == 1037)
            {
                part2part = mEAPService.GetPart2Part(partmapObjectID);
            }
            else if (partmapClassID == 1036)
            {
                prd2part = mEAPService.GetPrd2Part(partmapObjectID);
            }


            #region BOM明细块列名与属性名自动匹配处理..

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::GetPropertiesMapping", DateTime.Now.ToString()));

            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetAttrs"), 20);

            /********* 行数据匹配操作  ****************begin**********/
            string[] propertynames = entity.PrimaryIdentifierNames;

            IDictionary dicAttrBOMKeyValues = new SYDATO.A5.Collection.Dictionary();
            try
            {
                // Files with the cxp extension use the CAPP mapping and all others use the drawing
                // mapping; if reading the extension or the CAPP map throws, the drawing map is
                // loaded instead.
                if (CADInterface.CurrentFile.DefaultExtName.ToLower() == "cxp")
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::GetPropertiesMapping", "CAPP"));
                    dicAttrBOMKeyValues = GetList("CAPPDOCUMENT");
                }
                else
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::GetPropertiesMapping", "EB"));
                    dicAttrBOMKeyValues = GetList("DRAWING");
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::GetPropertiesMapping::RaiseError", ex.Message));
                dicAttrBOMKeyValues = GetList("DRAWING");
            }

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::GetPropertiesValue", DateTime.Now.ToString()));
            IDictionary partKeys = new SYDATO.A5.Collection.Dictionary();
            // partKeys maps the title name of each of the part's primary identifiers to the part's
            // value; a moniker mapped to A|B adds both A and B with the same value. These keys are
            // used to find an existing BOM row.
            for (int i = 0; i < propertynames.Length; i++)
            {
                string propertyname = propertynames[i];
                if (dicAttrBOMKeyValues.ValueByKey(propertyname).ToString().Contains("|"))
                {
                    string[] pps = dicAttrBOMKeyValues.ValueByKey(propertyname).ToString().Split('|');
                    for (int k = 0; k < pps.Length; k++)
                    {
                        partKeys.Add(pps[k], entity.GetValueAsString(propertyname));
                    }
                }
                else
                {
                    partKeys.Add(dicAttrBOMKeyValues.ValueByKey(propertyname).ToString(), entity.GetValueAsString(propertyname));
                }
            }

            IDictionary dicAll = new SYDATO.A5.Collection.Dictionary();
            String[] keys = dicAttrBOMKeyValues.Keys;
            // dicAll gets a value for every mapped title name. CurrentPerson and CurrentTime, when
            // mapped to a single name, are stored under the moniker itself with the user name and
            // today's date. The link entities then fill any names whose part value is blank.
            foreach (string key in keys)
            {
                string Attr = dicAttrBOMKeyValues.ValueByKey(key).ToString();
                if (Attr.Contains("|"))
                {
                    string[] pps = Attr.Split('|');
                    for (int i = 0; i < pps.Length; i++)
                    {
                        dicAll.Add(pps[i], entity.GetValueAsString(key));

                        if (null != prd2part)
                        {
                            AddKeyValue(prd2part, key, pps[i], ref dicAll);
                        }
                        if (null != part2part)
                        {
                            AddKeyValue(part2part, key, pps[i], ref dicAll);
                        }
                    }
                }
                else
                {
                    if (key == "CurrentPerson")
                    {
                        dicAll.Add(key, this.EAPService.CurSysUser.UserName);
                    }
                    else if (key == "CurrentTime")
                    {
                        // Date.ToString() gives the date with a zero time of day, in the current
                        // culture's format.
                        dicAll.Add(key, DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        dicAll.Add(Attr, entity.GetValueAsString(key));
                    }
                    if (null != prd2part)
                    {
                        AddKeyValue(prd2part, key, Attr, ref dicAll);
                    }
                    if (null != part2part)
                    {
                        AddKeyValue(part2part, key, Attr, ref dicAll);
                    }
                }
            }
            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::CheckIsRightFile", DateTime.Now.ToString()));
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCheck"), 50);

            bool ISSAMEATTRIBUTE = false;
            // If any primary identifier's value equals the value already in the current title
            // block, the drop updates the title block and frame; otherwise it edits the BOM.
            IDictionary TITLEINTERNAMEONLY = CADInterface.CurrentFile.GetBlockTitle();
            for (int i = 0; i < propertynames.Length; i++)
            {
                string propertyname = propertynames[i];
                string Titlename = dicAttrBOMKeyValues.ValueByKey(propertyname).ToString();

                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::CheckIsRightFile::English", propertyname));
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::CheckIsRightFile::Chinese", Titlename));

                if (Titlename.Contains("|"))
                {
                    string[] pps = Titlename.Split('|');
                    for (int i2 = 0; i2 < pps.Length; i2++)
                    {
                        if ((string)TITLEINTERNAMEONLY.ValueByKey(pps[i2]) == entity.GetValueAsString(propertyname))
                        {
                            ISSAMEATTRIBUTE = true;
                            break;
                        }
                    }
                }
                else
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2} {3}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::CheckIsRightFile::Compare"
                        , (string)TITLEINTERNAMEONLY.ValueByKey(Titlename), entity.GetValueAsString(propertyname)));
                    if ((string)TITLEINTERNAMEONLY.ValueByKey(Titlename) == entity.GetValueAsString(propertyname))
                    {
                        ISSAMEATTRIBUTE = true;
                        break;
                    }
                }
            }

            if (ISSAMEATTRIBUTE)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::StartUpdateTitleBlock", DateTime.Now.ToString()));

                DialogResult res = MessageBox.Show(LangHelper.GetString("FacadeUpdate"),
                    LangHelper.GetString("GlobalRemind"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                // Cancelling stops with nothing changed.
                if (res == DialogResult.Cancel)
                {
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeCancel"), 100);
                    return;
                }
                else
                {
                    mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeGetTitles"), 80);

                    IDictionary resultAttr = new SYDATO.A5.Collection.Dictionary();
                    IDictionary titlekeys = TITLEINTERNAMEONLY;
                    keys = titlekeys.Keys;
                    // Every key found in the title block is written, with its value looked up in
                    // dicAll.
                    foreach (string key in keys)
                    {
                        resultAttr.Add(key, dicAll.ValueByKey(key));
                    }
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::UpdateBlockTitle", titlekeys.Count.ToString()));
                    CADInterface.CurrentFile.UpdateBlockTitle(resultAttr);

                    // The frame is refreshed the same way, from its own set of keys.
                    IDictionary frameKeys = CADInterface.CurrentFile.GetBlockFrame();
                    IDictionary frameResultAttr = new SYDATO.A5.Collection.Dictionary();
                    keys = frameKeys.Keys;
                    foreach (string key in keys)
                    {
                        frameResultAttr.Add(key, dicAll.ValueByKey(key));
                    }
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::UpdateFrame", frameKeys.Count.ToString()));
                    CADInterface.CurrentFile.UpdateFrame(frameResultAttr);
                }
            }
            else
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::StartUpdateDetailBlock", DateTime.Now.ToString()));
                mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeUpdateDetails"), 80);

                // A non-negative row number means a row with the same identifier values exists and
                // is updated in place; otherwise a new row is appended.
                int exist = CADInterface.CurrentFile.GetBOMRowNo(partKeys);
                if (exist >= 0)
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::UpdateExistDetail", DateTime.Now.ToString()));
                    CADInterface.CurrentFile.UpdateBOMDetail(exist, dicAll);
                }
                else
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::InsertNewDetail", DateTime.Now.ToString()));
                    CADInterface.CurrentFile.AddBOMDetail(dicAll);
                }
            }

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "DragObjectToCurrentFile::UpdateComplete", DateTime.Now.ToString()));
            mCADInterface.SetProgressMeter(LangHelper.GetString("FacadeOK"), 100);
            /********* 行数据匹配操作  ****************end**********/
            #endregion
            #endregion
        }

        /// <summary>
        /// 已有属性值为空时以连接实体的属性值替换，不存在时则插入
        /// </summary>
        /// <param name="Entity"></param>
        /// <param name="key">外部属性名称</param>
        /// <param name="Attr">内部title中者属性项</param>
        /// <param name="dicAll">键值对字典对象</param>
        private void AddKeyValue(IEAPEntityBase Entity, string key, string Attr, ref IDictionary dicAll)
        {
            string value;
            if (null != Entity)
            {
                // An existing entry is replaced only when it is null, empty or whitespace, and
                // missing entries are added, so the part's own value wins over the link's unless
                // it is blank.
                if (dicAll.ContainsKey(Attr))
                {
                    value = (string)dicAll.ValueByKey(Attr);
                    if (null == value || value.Trim() == "")
                    {
                        dicAll.RemoveKey(Attr);
                        dicAll.Add(Attr, Entity.GetValueAsString(key));
                    }
                }
                else
                {
                    dicAll.Add(Attr, Entity.GetValueAsString(key));
                }
            }
        }

        /// <summary>
        /// 获得运行程序的路径
        /// </summary>
        /// <returns></returns>
        private string GetRuntimePath()
        {
            try
            {
                // Reads the Path value of the App Paths registry entry; if the key or value is
                // missing, the call throws and the fallback under Common Program Files is
                // returned.
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey rk2 = rk.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\RuntimeToolByBCG.exe");
                return rk2.GetValue("Path").ToString();
            }
            catch
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) +
                    @"\SYDATO Shared\SYDATO EAP\1.0\bin";
            }
        }

        /// <summary>
        /// 获得属性名映射字典
        /// </summary>
        /// <param name="cMapType">字典类型</param>
        /// <returns></returns>
        public IDictionary GetList(string cMapType)
        {
            string tempString4 = EAPService.EAPConfigPath;
            // An empty config path only shows a warning; execution continues.
            if (tempString4 == "")
            {
                MessageBox.Show(LangHelper.GetString("FacadeNoEAP"), LangHelper.GetString("GlobalRemind"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            IDictionary list = new SYDATO.A5.Collection.Dictionary();
            String filename = "";

            // Only CAPPDOCUMENT and DRAWING, in any letter case, select a file; any other type
            // leaves the file name empty.
            if (string.Equals(cMapType, "CAPPDOCUMENT", StringComparison.OrdinalIgnoreCase))
            {
                filename = tempString4 + "\\SysCfg\\CommAppCfg\\capppropnamemap.xml";
            }

            if (string.Equals(cMapType, "DRAWING", StringComparison.OrdinalIgnoreCase))
            {
                filename = tempString4 + "\\SysCfg\\CommAppCfg\\propnamemap.xml";
            }

            String name;
            String value;
            XmlDocument docxml = new XmlDocument();
            docxml.XmlResolver = null;
            docxml.Load(filename);

            XmlNode macro = docxml.SelectSingleNode("MAPS");
            XmlNodeList list1 = macro.ChildNodes;
            // Builds a map from moniker to title name, and every child of MAPS must be an element
            // or the cast throws. Two elements with moniker Code and names A and B produce Code →
            // A|B, the form that callers split on |.
            foreach (XmlNode e in list1)
            {
                XmlElement elm = (XmlElement)e;
                name = elm.GetAttribute("name");
                value = elm.GetAttribute("moniker");
                if (list.ContainsKey(value))
                {
                    string rest = ((String)list.ValueByKey(value)).ToString();
                    list.RemoveKey(value);
                    list.Add(value, rest + "|" + name);
                }
                else
                {
                    list.Add(value, name);
                }
            }
            return list;
        }

        /// <summary>
        /// 刷新菜单到默认状态
        /// </summary>
        private void RefreshMenusToDefaults()
        {

        }

        /// <summary>
        /// SYDATO EAP刷新菜单，用于更新菜单状态
        /// </summary>
        public void RefreshMenus(ICADFile mCurrentFile = null)
        {

        }

        /// <summary>
        /// 让上级系统的视图无效
        /// </summary>
        private void InvalidateMenus()
        {
            
        }

        /// <summary>
        /// 根据零件属性将所有的属性附加到管理器更新表单栏的功能
        /// </summary>
        /// <param name="file"></param>
        /// <param name="part"></param>
        public virtual void UpdateFileByPart(ICADFile file, IEAPPartEntity part, ref IDictionary dicAll)
        {
            // Files that are not 2D files are left unchanged.
            ICAD2DFile file2D = file as ICAD2DFile;
            if (null == file2D) return;

            IDictionary dicAttrBOMKeyValues = new SYDATO.A5.Collection.Dictionary();
            try
            {
                ICAD2DInterface mCADInterface = this.CADInterface;
                if (mCADInterface.CurrentFile.DefaultExtName.ToLower() == "cxp")
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "UpdateFileByPart::GetPropertiesMapping", "CAPP"));
                    dicAttrBOMKeyValues = GetList("CAPPDOCUMENT");
                }
                else
                {
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "UpdateFileByPart::GetPropertiesMapping", "EB"));
                    dicAttrBOMKeyValues = GetList("DRAWING");
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "UpdateFileByPart::GetPropertiesMapping::RaiseError", ex.Message));
                dicAttrBOMKeyValues = GetList("DRAWING");
            }

            // A null dictionary is created here; otherwise the caller's entries are kept, new ones
            // are added, and the result flows back through ref.
            if (null == dicAll)
            {
                dicAll = new SYDATO.A5.Collection.Dictionary();
            }
            String[] keys = dicAttrBOMKeyValues.Keys;
            foreach (string key in keys)
            {
                string Attr = dicAttrBOMKeyValues.ValueByKey(key).ToString();
                if (Attr.Contains("|"))
                {
                    string[] pps = Attr.Split('|');
                    for (int i = 0; i < pps.Length; i++)
                    {
                        dicAll.Add(pps[i], part.GetValueAsString(key));
                    }
                }
                else
                {
                    if (key == "CurrentPerson")
                    {
                        dicAll.Add(key, this.EAPService.CurSysUser.UserName);
                    }
                    else if (key == "CurrentTime")
                    {
                        dicAll.Add(key, DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        dicAll.Add(Attr, part.GetValueAsString(key));
                    }
                }
            }

            // The title and frame keys are read from CADInterface.CurrentFile, while the values
            // are written into file2D.
            IDictionary attrs = CADInterface.CurrentFile.GetBlockTitle();
            IDictionary result = new SYDATO.A5.Collection.Dictionary();
            keys = attrs.Keys;
            foreach (string key in keys)
            {
                result.Add(key, dicAll.ValueByKey(key));
            }

            file2D.UpdateBlockTitle(result);

            IDictionary attrs2 = CADInterface.CurrentFile.GetBlockFrame();
            IDictionary result2 = new SYDATO.A5.Collection.Dictionary();
            keys = attrs2.Keys;
            foreach (string key in keys)
            {
                result2.Add(key, dicAll.ValueByKey(key));
            }

            file2D.UpdateFrame(result2);
        }

        #endregion
        #region 接口方法实现
        public void Option()
        {
            //对话框主要通过事件发送至上层应用
            Integration2DFacade.Instance.CADInterface.EnableApplication(false);
            // The CAD is disabled while listeners show the options dialog and re-enabled
            // afterwards.
            EventSender.OnShowOption();
            Integration2DFacade.Instance.CADInterface.EnableApplication(true);
        }

        /// <summary>
        /// 新建文件的保存目标
        /// </summary>
        private IEAPEntityBase SaveTarget
        {
            get { return mSaveTarget; }
            set { mSaveTarget = value; }
        }

        /// <summary>
        /// 在资料归档文件夹下新建文件
        /// </summary>
        /// <param name="templatefilepath">模板文件路径</param>
        /// <param name="folder">资料归档文件夹</param>
        public void NewFileToFolder(string templatefilepath, IEAPFolderEntity folder)
        {
            // SaveTarget and SaveType are set before NewFile because OnCreateNewFile reads
            // SaveTarget and then clears it; the new file also gets the target directly when
            // NewFile returns one.
            SaveTarget = folder;
            SaveType = SaveTypeEnum.Save;
            // The document title has the form [label]name:, with the label taken from the language
            // resources.
            ICAD2DFile newFile = CADInterface.NewFile("[" + LangHelper.GetString("DMFolder") + "]" + folder.Name + ":", templatefilepath);
            if (null != newFile)
            {
                newFile.SaveTarget = folder;
            }
        }

        /// <summary>
        /// 在零件下新建文件
        /// </summary>
        /// <param name="templatefilepath">模板文件路径</param>
        /// <param name="part">零件实体</param>
        public void NewFileToPart(string templatefilepath, IEAPPartEntity part)
        {
            SaveTarget = part;
            SaveType = SaveTypeEnum.Save;
            ICAD2DFile newFile = CADInterface.NewFile("[" + LangHelper.GetString("GlobalPart") + "]" + part.Name + ":", templatefilepath);
            if (null != newFile)
            {
                newFile.SaveTarget = part;
            }
        }

        /// <summary>
        /// 在零件下新建次级文件
        /// </summary>
        /// <param name="templatefilepath">模板文件路径</param>
        /// <param name="part">零件实体</param>
        public void NewFileToPartChild(string templatefilepath, IEAPPartEntity part)
        {
            SaveTarget = part;
            // Differs from NewFileToPart only in setting SaveType to SaveAsChild.
            SaveType = SaveTypeEnum.SaveAsChild;
            ICAD2DFile newFile = CADInterface.NewFile("[" + LangHelper.GetString("GlobalPart") + "]" + part.Name + ":", templatefilepath);
            if (null != newFile)
            {
                newFile.SaveTarget = part;
            }
        }

        /// <summary>
        /// 在产品下新建文件
        /// </summary>
        /// <param name="templatefilepath">模板文件路径</param>
        /// <param name="product">产品实体</param>
        public void NewFileToProduct(string templatefilepath, IEAPProductEntity product)
        {
            SaveTarget = product;
            SaveType = SaveTypeEnum.Save;
            ICAD2DFile newFile = CADInterface.NewFile("[" + LangHelper.GetString("GlobalProduct") + "]" + product.Name + ":", templatefilepath);
            if (null != newFile)
            {
                newFile.SaveTarget = product;
            }
        }

        public void ClearTempFiles()
        {
            //删除临时文件
            string[] tempfiles;
            //删除所有文件
            tempfiles = Directory.GetFiles(EAPService.TempDirectory);
            // Unlike DelteTempFile, only top-level files are deleted and attributes are not reset,
            // so files that cannot be deleted are skipped.
            foreach (string file in tempfiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        public string NewFileLocationFullPath
        {
            get { return mNewFileLocationFullPath; }
            set { mNewFileLocationFullPath = value; }
        }

        /// <summary>
        /// 导出文件操作，注意，文件放在目录右键菜单中，操作目标的目录中
        /// </summary>
        /// <param name="folder"></param>
        public virtual void ExportDrawings(IEAPFolderEntity folder)
        {
            // Class id 1007 exports with 3DDocument; every other folder exports with drawing.
            if (folder.ClassID == 1007)
            {
                // 导出3D文档组件
                folder.ExportDrawings("3DDocument");
            }
            else
            {
                folder.ExportDrawings("drawing");
            }
        }

        private IEAPEntityBase mSaveTarget = null;

        public void Help()
        {
            string fname = "";

            try
            {
                // Opens <startup folder>\<ApplicationType>.chm through the shell, so an
                // ApplicationType of X gives X.chm; failures are only logged.
                fname = Path.Combine(Application.StartupPath, this.CADInterface.ApplicationType + ".chm");
                System.Diagnostics.Process.Start(fname);

            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "Help::RaiseError", fname + " " + ex.Message));
            }

        }

        /// <summary>
        /// 设置CAD2D接口
        /// </summary>
        /// <param name="cadInterface">CAD二次开发接口</param>
        public void SetCADInterface(object cadInterface)
        {
            // An interface that is not a 2D interface becomes null and is rejected by the
            // CADInterface setter with an exception.
            CADInterface = cadInterface as ICAD2DInterface;
        }

        public void SetParent(IntPtr currentWndHandle)
        {
            // Does nothing until a CAD interface has been set.
            if (null != CADInterface)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D.Integration2DFacade", "SetParent CurrentWnd:", currentWndHandle));
                this.CADInterface.SetChildWndHandle(currentWndHandle);
            }
        }

        /// <summary>
        /// 设置EAPService
        /// </summary>
        /// <param name="eapService">EAPService服务。
        /// EAPService作为一个公共类，在CAD文件的打开与关闭环节实现</param>
        public void SetEAPService(object eapService)
        {
            // An object that is not an IEAPService becomes null here without any error.
            EAPService = eapService as IEAPService;
        }

        public virtual EnumCADIntegrationType CADIntegrationType
        {
            // Reports the Interface integration type; derived classes can override it.
            get { return EnumCADIntegrationType.Interface; }
        }

        /// <summary>
        /// CAD主程序将启动结果传递给PDMLink
        /// </summary>
        /// <param name="bSuccess">启动结果</param>
        public void PassStartShellResult(bool bSuccess)
        {
            if (null != CADInterface)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D.Integration2DFacade", "PassStartShellResult", bSuccess));
                this.CADInterface.PassStartShellResult(bSuccess);
            }
        }

        #region 3D相关
        /// <summary>
        /// 刷新当前显示（针对登陆/退出EAP时）从2010 1.0.567以后无用
        /// </summary>
        public void RefreshUI()
        {
        }
        #endregion

        #endregion
        #endregion
    }
}
