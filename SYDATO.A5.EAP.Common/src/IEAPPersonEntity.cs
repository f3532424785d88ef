using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.EAP.Common
{
    #region IEAPPersonEntity接口定义
    /// <summary>
    /// EAPPersonEntity数据实体接口
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7806")]
	public interface IEAPPersonEntity
    {
        #region
        /// <summary>
        /// 获得用户名
        /// </summary>
        string UserName
        {
            // The user name string. Login returns the name it actually used through its ref
            // parameter.
            get;
        }

        /// <summary>
        /// 用户扩展的名字
        /// </summary>
        string UserExtName
        {
            // A separate extended name. It may differ from UserName.
            get;
        }

        /// <summary>
        /// 用户描述：格式为“任务名/角色名/登录时间”
        /// </summary>
        string UserDescription
        {
            // Per its comment the format is task name/role name/login time. LoginTime holds the
            // same time as a DateTime.
            get;
        }

        /// <summary>
        /// 当前用户的登录时间
        /// </summary>
        DateTime LoginTime
        {
            // A DateTime, unlike the entity date properties, which are strings.
            get;
        }

        /// <summary>
        /// 当前用户是否有操作指定对象的操作或方法的权限。
        /// </summary>
        /// <param name="Object">数据实体对象</param>
        /// <param name="Behavior">数据实体对象权限域定义的操作行为名</param>
        /// <param name="Method">数据实体对象权限域定义的方法名</param>
        bool CheckAuthorizationOnBehaviorMethod(IEAPEntityBase Object, string Behavior, string Method);

        /// <summary>
        /// 查询当前用户在指定的Domain、Behavior和Method下是否拥有权限
        /// </summary>
        bool CheckOnDomainBehaviorMethod(string _DomainName, string _BehaviorName, string _MethodName);

        /// <summary>
        /// 检查当前用户在指定的新建对象所属的父对象下是否有新建该对象的权限
        /// </summary>
        /// <param name="newObjectClassID">新建对象类id</param>
        /// <param name="parent">父对象</param>
        /// <param name="newObjectRoleName">角色名</param>
        bool CheckAllowedNewObject(Int16 newObjectClassID, IEAPEntityBase parent, string newObjectRoleName);

        /// <summary>
        /// 获取桌面第一个页面的数据
        /// 仅由桌面调用
        /// </summary>
        /// <param name="DataFilePath">生成一个文件，保存文件所在的目录</param>
        /// <param name="DataFileName">生成文件的名称</param>
        bool GetDesktopFirstPageData(string DataFilePath, string DataFileName);

        /// <summary>
        /// 设置桌面的第一个页面
        /// 该功能仅管理员可以设置，设置的结果对所有用户都生效。
        /// 该方法仅由桌面调用
        /// </summary>
        /// <param name="DataFileFullPath">数据保存的文件的全路径名</param>
        bool SetDesktopFirstPageData(string DataFileFullPath);

        /// <summary>
        /// 获得用户是在线用户还是离线用户
        /// 方法仅供桌面调用
        /// </summary>
        bool IsOnline
        {
            // Per its comment, meant to be used only by the desktop.
            get;
            // Settable, so the caller rather than the implementation can switch between online and
            // offline.
            set;
        }

        /// <summary>
        /// 设置或获得通讯程序的全局变量
        /// </summary>
        /// <param name="_PropertyName">属性名</param>
        /// <param name="_PropertyValue">属性值</param>
        void SetCommAppGlobalParameter(string _PropertyName, Object _PropertyValue);
        #endregion 
    }
    #endregion
}
