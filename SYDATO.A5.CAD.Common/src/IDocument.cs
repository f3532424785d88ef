using System;
namespace SYDATO.A5.CAD.Common
{
    using SYDATO.A5.Collection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CAD文档接口
    /// </summary>
    [Guid("8B78B2C8-510F-464A-B0DD-B8F076AE174E"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ComVisible(true)]
    public interface ICADFile
    {
        /// <summary>
        /// 返回或设置当前操作文件的名称
        /// 如果返回文件路径 则去除全路径
        /// </summary>
        /// <value>打开文件的名称</value>
        string Name { get; }

        /// <summary>
        /// a4专用
        /// </summary>
        string DefaultExtName { get; set; }
        /// <summary>
        /// 返回或设置当前操作的CAD文件的文件路径
        /// </summary>
        string FilePath { get; set; }

        /// <summary>
        /// 存储之前触发的事件，进行判断。CAD2000
        /// </summary>
        bool NeedSaveToServer { get; set; }
        /// <summary>
        /// 该文件是否存在
        /// </summary>
        bool IsExist { get; }

        /// <summary>
        /// 判断是否以打开的方式运行
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// 用于判定是否已修改过.TRUE为修改过.调用save后为false
        /// .如果为false,则调用save返回false
        /// </summary>
        /// <value>如果文件修改过了返回True</value>
        bool IsDirty { get; set; }

        /// <summary>
        /// 判定是否是刚新建的文档
        /// false为刚新建的文档,刚新建的文档不可save
        /// </summary>
        /// <value>如果是新建打开的文件为True</value>
        bool IsNew { get; }
        /// <summary>
        /// Exposed alongside IsDirty and IsSaved. Nothing here defines how it relates to them, so
        /// implementers set its meaning.
        /// </summary>
        bool Changed { get; }
        /// <summary>
        /// 判断文件是否为保存过的
        /// </summary>
        bool IsSaved { get; }

        /// <summary>
        /// Writable, so a host can lock a file after opening it as well as report its state.
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// 激活执行文件时候调用
        /// </summary>
        void Active();

        /// <summary>
        /// 执行CAD相关命令的打开 CAD2002里一定中FileName中包括文件的扩展名，否则文件打不开
        /// </summary>
        void Open();

        /// <summary>
        /// 执行CAD相关命令的关闭
        /// </summary>
        void Close();

        /// <summary>
        /// 执行CAD相关命令的保存
        /// </summary>
        bool Save();

        /// <summary>
        /// 刷新文档
        /// </summary>
        void Refresh();

        /// <summary>
        /// 执行CAD相关命令的另存为
        /// </summary>
        /// <param name="newpath">要求全路径</param>
        bool SaveAs(string newpath);

        /// <summary>
        /// 执行CAD相关命令的另存为,指定另存为的文件类型为图形或图像类型。
        /// </summary>
        /// <param name="extType">0,图像类型;1:图形类型</param>
        bool SaveAs(string newpath, int extType);

        /// <summary>
        /// 设置水印(当前水印管理器必须有digimark插件功能)
        /// </summary>
        void SetWatermark(string text);

        /// <summary>
        /// 执行 命令
        /// </summary>
        void ExecuteCommandByName(string CommandName);

        /// <summary>
        ///enable/disable 命令 
        /// </summary>
        void EnableCommandByName(string CommandName, bool bEnable);

        /// <summary>
        /// 显示命令是否enanble
        /// </summary>
        bool IsCommandEnable(string CommandName);

        /// <summary>
        /// 添加事件处理程序
        /// </summary>
        void AddEventHandler(ICADFileEvent handler);

        /// <summary>
        /// 移除事件处理程序
        /// </summary>
        void RemoveEventHandler(ICADFileEvent handler);

        /// <summary>
        /// 返回事件发生者
        /// </summary>
        ICADFileEvent EventSender { get; }
        /// <summary>
        /// 外部设置的保存目标。可为json
        /// </summary>
        object SaveTarget { get; set; }

        /// <summary>
        /// 获得文件类型
        /// </summary>
        /// <remarks>
        /// 零件：0
        /// 工程图：1
        /// 装配件：2
        /// </remarks>
        int FileType { get; }
    }

    /// <summary>
    /// Per-file event sink, registered through ICADFile.AddEventHandler and exposed as
    /// ICADFile.EventSender. Its GUID differs from ICADFile's only in the last digit. Both values
    /// are fixed COM identities and must stay distinct.
    /// </summary>
    [Guid("8B78B2C8-510F-464A-B0DD-B8F076AE174F"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ComVisible(true)]
    public interface ICADFileEvent
    {
        /// <summary>
        /// 触发于ICADFile.Open前
        /// </summary>
        void OnFileOpen();
        /// <summary>
        /// 触发于ICADFile.Active
        /// </summary>
        void OnFileActive();

        /// <summary>
        /// 触发于ICADFile.DeActive
        /// </summary>
        void OnFileDeActive();

        /// <summary>
        /// 触发于ICADFile.Save
        /// </summary>
        void OnFileSave();

        /// <summary>
        /// 触发于ICADFile.Close
        /// </summary>
        /// <param name="cancel">True表示默认操作继续,如果为False,将取消默认操作</param>
        void OnFileBeforeClose(ref bool cancel);


        /// <summary>
        /// 触发于ICADFile.Close,使用Application（2000）.OnAfterFileClose
        /// /CAD2000.Note:bug when closed by close button on the corner
        /// /(2001MxDrawDocument doesn't implement OnAfterFileClose event )
        /// </summary>
        void OnFileAfterClose();
    }

    /// <summary>
    /// Application-wide contract every design application implements. The 3D variant narrows
    /// CurrentFile, NewFile and GetFileByName to ICAD3DFile through member hiding. A COM caller
    /// bound to this interface therefore still receives ICADFile.
    /// </summary>
    [Guid("14C09983-FA4B-44e2-9910-6461728F4567"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ComVisible(true)]
    public interface ICADInterface
    {
        /// <summary>
        /// 增加InterfaceEvent事件处理程序.
        /// </summary>
        void AddEventHandler(ICADInterfaceEvent handler);

        /// <summary>
        /// 获得应用程序的类型
        /// </summary>
        int ApplicationType { get; }
        /// <summary>
        /// Both readable and writable, so a drag operation can stash data here and the receiving
        /// side can read it back.
        /// </summary>
        string DragData { get; set; }

        /// <summary>
        /// 返回产品的名称
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// 返回应用程序的名称
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// 返回该应用程序支持的打开文件格式
        /// </summary>
        string SupportedFilter { get; }

        /// <summary>
        /// 返回该应用程序支持的文件打开对话框格式
        /// </summary>
        string FileDialogFilter { get; }

        /// <summary>
        /// 返回应用程序的Version
        /// </summary>
        System.Version Version { get; }

        /// <summary>
        /// 返回应用程序的主窗口句柄
        /// </summary>
        System.IntPtr WindowHandler { get; }

        /// <summary>
        /// 返回应用程序的工作目录
        /// </summary>
        string HomeDiretory { get; }

        /// <summary>
        /// 激活当前的应用程序
        /// </summary>
        void Active(bool value);

        /// <summary>
        /// 根据value的值来使A6/A7文件菜单可用性发生改变。
        /// 参数为true时为可用
        /// </summary>
        void EnableApplication(bool value);

        /// <summary>
        /// 刷新列表。
        /// </summary>
        void Refresh();

        /// <summary>
        /// 关闭当前应用程序
        /// </summary>
        void Quit();

        /// <summary>
        /// 创建一个文档对象
        /// </summary>
        /// <param name="ParentName">父名称</param>
        /// <param name="TemplateFileName">文件模板名称</param>
        /// <returns>ICADFile</returns>
        ICADFile NewFile(string ParentName, string TemplateFileName);

        /// <summary>
        /// 获取文档对象
        /// /传回名字为FileName的文档对象
        /// </summary>
        /// <returns>ICADFile</returns>
        ICADFile GetFileByName(string filepath);

        /// <summary>
        /// 返回当前操作的ICADFile指针
        /// </summary>
        ICADFile CurrentFile { get; }

        /// <summary>
        ///获得历史文件列表
        /// </summary>
        ICADFile[] GetHistoryDrawFiles();

        /// <summary>
        /// 执行记忆中的历史命令
        /// /在应用程序中操作执行的历史命令
        /// </summary>
        void ExecuteCommandByName(string CommandName);

        /// <summary>
        /// 恢复记忆的历史命令
        /// enable/disable历史命令
        /// </summary>
        void EnableCommandByName(string CommandName, bool bEnable);

        /// <summary>
        /// 判断记忆的历史命令是否可用
        /// </summary>
        bool IsCommandEnable(string CommandName);

        /// <summary>
        /// 进度条设置
        /// </summary>
        /// <param name="DisplayText">显示字符串</param>
        /// <param name="CurrentProgress">当前进度百分比</param>
        void SetProgressMeter(string DisplayText, uint CurrentProgress);

        /// <summary>
        /// 移除ICADInterface定义的事件处理程序
        /// </summary>
        void RemoveEventHandler(ICADInterfaceEvent handler);

        /// <summary>
        /// 设置子窗口窗口句柄，用于鼠标跟踪和鼠标悬浮的显示
        /// </summary>
        void SetChildWndHandle(System.IntPtr childWndHandle);

        /// <summary>
        /// 设置事件命令句柄
        /// </summary>
        void SetCommandEventHandler(object sender);
        /// <summary>
        /// PassStartShellResult
        /// </summary>
        void PassStartShellResult(bool bSuccess);

        /// <summary>
        /// 清除缓存
        /// </summary>
        void ClearCache();

        /// <summary>
        /// 获得保存的格式集合
        /// </summary>
        IDictionary GetSaveDrawingTypes();

        /// <summary>
        /// 当前登录人
        /// </summary>
        string CurrentUser { get; set; }
    }

    /// <summary>
    /// Notifications from the application to the data-management side, each carrying the affected
    /// file. They cover files created or opened by another application, activation, and the point
    /// where saving is suggested.
    /// </summary>
    [Guid("744F4901-62BD-49DB-BA47-CD7C526C4B64"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ComVisible(true)]
    public interface ICADInterfaceEvent
    {
        /// <summary>
        /// 通知：新文档已创建（由其它Ａ应用程序发起创建）
        /// </summary>
        void OnCreateNewFile(ICADFile file);
        /// <summary>
        /// 通知：新文档已打开（由其它Ａ应用程序发起打开）
        /// </summary>
        void OnOpenExistFile(ICADFile file);
        /// <summary>
        /// 文档已激活
        /// </summary>
        void OnDocumentActive(ICADFile file);
        /// <summary>
        /// CAD建议此事件中保存文档
        /// </summary>
        void OnDocumentSaved(ICADFile file);
    }
}
