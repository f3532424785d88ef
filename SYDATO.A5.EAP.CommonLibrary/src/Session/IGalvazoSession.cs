using System;
using System.Data;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>
    /// 定义EAP环境中的核心属性和方法.
    /// </summary>
    public interface IGalvazoSession
    {
        IGalvazoMetaInfo MetaInfo { get;}

        IGalvazoObjectStore ObjectStore{get;}

        /// <summary>
        /// 返回系统内部的全路径（包括文件名）路径
        /// </summary>
        string WorkDirectory{get;}

        /// <summary>
        /// 应用程序名/来源（客户端）
        /// </summary>
        string ApplicationName{set;get;}

        /// <summary>
        /// 创建对象/关系时会判断“单值”属性，登录者默认语言如“中文”，“英文”等；
        /// 如果连接有语言，依据登录者默认语言查找；如果登录者没有该语言，缺省使用WesternEuro代码页；如果该属性没有定义论何种语言，都使用新建的语言
        /// 查询一个对象时，依据登录者默认语言查找；如果登录者没有该语言，缺省使用WesternEuro代码页；如果该属性没有定义论何种语言，都返回第一个。
        /// </summary>
        string DefaultLanguage { set;get;}

        bool UserLoggedOn { get;}

        IGalvazoUserInfo CurUser{ get;}

        IGalvazoUserInfo GetUserInfoByUserID(int UserID);

        /// <summary>
        /// UserName and Password are passed by ref, so the caller's variables may hold different
        /// values after the call.
        /// </summary>
        bool UserLogin(ref string UserName, ref string Password, string ServerIP, int ServerPort);

        bool UserLogoff();

        /// <summary>
        /// The monitor receives the database, network, idle and server callbacks declared in
        /// ICustomSystemMonitor.
        /// </summary>
        void SetMonitor(ICustomSystemMonitor monitor);

        /// <summary>
        /// Handlers for the same conditions the monitor reports; the bool is the handler's outcome.
        /// </summary>
        bool DoWhenDatabaseShutdown();

        bool DoWhenNetworkFailure();

        /// <summary>
        /// Ends the session; a logged-on user is logged off separately through UserLogoff.
        /// </summary>
        void Close(); 

        /// <summary>
        /// 显示登录框
        /// </summary>
        /// <returns></returns>
        bool UserLoginWithUI(string domainName);

        IDocmentManager DocumentManager{get;}

        ILifecycleControl LifecycleControl { get;}

        /// <summary>
        /// 获取EAP路径
        /// </summary>
        string EAPPath { get;}

        string ServiceIPAddress { get;}

        /// <summary>
        /// The two overloads differ only in naming the add-on by enum or by string. The encryption
        /// flag comes back through isEncrypt, separately from the returned string.
        /// </summary>
        string GetEncryptOption(EnumAddOnApplication addonType, string strPsersonRole, ref bool isEncrypt);

        string GetEncryptOption(string strAddonType, string strPsersonRole, ref bool isEncrypt);

        /// <summary>
        /// trialMessage is by ref so a trial notice can be handed back alongside the bool result.
        /// </summary>
        bool GetLicense(ref string trialMessage);

        /// <summary>
        /// Counterpart of GetLicense; call it once a license obtained there is no longer needed.
        /// </summary>
        void ReleaseLicense();

        /// <summary>
        /// Raised when the service address changes; read ServiceIPAddress again in the handler.
        /// </summary>
        event EventHandler ServiceAddressChanged;

        /// <summary>
        /// 获取编辑器路径
        /// </summary>
        /// <returns></returns>
        string GetAppPath();
        /// <summary>
        /// 获取EAP路径
        /// </summary>
        /// <returns></returns>
        string GetEAPPath();

        /// <summary>
        /// 获取EAP配置路径
        /// </summary>
        /// <returns></returns>
        string GetEAPConfigPath();

        /// <summary>
        /// 获取数据库全文检索
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        System.Data.DataSet FullTextSearchInDB(string key);

        /// <summary>
        /// 获取文件夹范围的数据库全文检索
        /// </summary>
        /// <param name="sFolderClsID">文件夹ClassID</param>
        /// <param name="iFolderObjID">对应文件夹ObjectID</param>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        System.Data.DataSet FullTextSearchInFolder(short sFolderClsID, int iFolderObjID, string key);

        /// <summary>
        /// 获取产品清单内的数据库全文检索
        /// </summary>
        /// <param name="sProdClassID">产品ClassID</param>
        /// <param name="iProdObjID">对应产品ObjectID</param>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        System.Data.DataSet FullTextSerachInProduct(short sProdClassID, int iProdObjID, string key);

        /// <summary>
        /// 是否显示批量操作界面标记
        /// </summary>
        bool IsSilentMode { get; set; }

        /// <summary>
        /// 获取对应属性的全局变量值
        /// </summary>
        /// <param name="propname">属性名称</param>
        /// <returns>属性值</returns>
        object GetCommonPropertyValue(string propname);

        /// <summary>
        /// 设置属性对应的全局变量值
        /// </summary>
        /// <param name="propname">属性名称</param>
        /// <param name="value">属性值</param>
        /// <returns></returns>
        bool SetCommonPropertyValue(string propname, object value);

        /// <summary>
        /// 获取CAXA PLM 4.0SP1 结构树是否直接展开.
        /// </summary>

        bool ExpandNode { get;  }
    }
}
