/*
 * Wraps a session user-info object and passes user name, login time and permission checks straight
 * through to it. Permission checks take service entities and unwrap them to their RawObject before
 * calling the user info. A local online flag links the download and the upload of the desktop
 * start-page data in the vault. The parameterless constructor leaves the user info null; only
 * IsOnline, the desktop data methods and SetCommAppGlobalParameter do not touch it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common ;
using System.IO ;
using System.Net;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore ;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 用户实体
    /// </summary>
    class EAPPersonEntity : EAP.Common.IEAPPersonEntity
    {
        private SYDATO.A5.EAP.CommonLibrary.Session.IGalvazoUserInfo mCurUser = null;
        private bool mIsOnLine = false;

        public EAPPersonEntity()
          : base()
        {}

        public EAPPersonEntity(IGalvazoUserInfo _UserInfo)
        {
            mCurUser = _UserInfo;
        }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserName
        {
            get
            {
                return mCurUser.UserName;
            }
        }

        /// <summary>
        /// 用户真名
        /// </summary>
        public string UserExtName
        {
            get
            {
                return mCurUser.UserExtName;
            }
        }

        /// <summary>
        /// 用户描述信息
        /// </summary>
        public string UserDescription
        {
            get
            {
                return mCurUser.UserDescription;
            }
        }

        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime LoginTime
        {
            get
            {
                return mCurUser.LoginTime;
            }
        }

        /// <summary>
        /// 判断用户是否有Object上的Behavior::Method的访问权限
        /// </summary>
        /// <param name="Object">实体对象</param>
        /// <param name="Behavior">行为名</param>
        /// <param name="Method">方法名</param>
        public bool CheckAuthorizationOnBehaviorMethod(IEAPEntityBase Object, string Behavior, string Method)
        {
            // The cast throws when Object is not an EAPEntityBase, so only entities from this
            // service layer can be checked.
            return mCurUser.CheckAuthorizationOnBehaviorMethod(((EAPEntityBase)Object).RawObject, Behavior, Method);
        }

        /// <summary>
        /// 判断用户是否有域下行为方法权限
        /// </summary>
        /// <param name="_DomainName">域名</param>
        /// <param name="_BehaviorName">行为名</param>
        /// <param name="_MethodName">方法名</param>
        /// <returns></returns>
        public bool CheckOnDomainBehaviorMethod(string _DomainName, string _BehaviorName, string _MethodName)
        {
            return mCurUser.CheckAllowedDomainBehavior(_DomainName, _BehaviorName, _MethodName);
        }

        /// <summary>
        /// 判断是否可以创建新的对象，对任务书中表达的设计者依据角色列表能否建立新对象
        /// </summary>
        /// <param name="newObjectClassID">新建对象的类ID</param>
        /// <param name="parent">新建对象的父结点</param>
        /// <param name="newObjectRoleName">新建对象的角色名，计划任务的计划类别</param>
        /// <returns></returns>
        public bool CheckAllowedNewObject(short newObjectClassID, IEAPEntityBase parent,
            String newObjectRoleName)
        {
            // parent is unwrapped with as: a parent that is not an EAPEntityBase, or a null
            // parent, throws when RawObject is read. A RawObject that is not an IGalvazoObject is
            // passed on as null.
            return mCurUser.CheckAllowedNewObject(newObjectClassID, (parent as EAPEntityBase).RawObject as IGalvazoObject, newObjectRoleName);
        }

        /// <summary>
        /// 是否是在线用户
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return mIsOnLine;
            }
            set
            {
                mIsOnLine = value;
            }
        }

        /// <summary>
        /// 从VAULT中获取桌面初始化界面
        /// </summary>
        /// <param name="DataFilePath"></param>
        /// <param name="DataFileName"></param>
        /// <returns></returns>
        public bool GetDesktopFirstPageData(string DataFilePath, string DataFileName)
        {
            System.Collections.Generic.Dictionary<string, string> FileAttrib = new System.Collections.Generic.Dictionary<string, string>();
            
            // The attribute map starts with an empty "name" and is passed by ref; nothing is read
            // back from it here.
            FileAttrib.Add("name", "");
            bool ret = EAPLibEngine.Instance.CurSession.ObjectStore.DownloadVaultFile(DataFilePath, DataFileName, ref FileAttrib);
            // The method returns the download result in ret and always clears the online flag.
            mIsOnLine = false;
            return ret;
        }

        /// <summary>
        /// 将桌面初始化界面保存到VAULT中
        /// </summary>
        /// <param name="DataFileFullPath"></param>
        /// <returns></returns>
        public bool SetDesktopFirstPageData(string DataFileFullPath)
        {
            FileInfo file = new FileInfo(DataFileFullPath);
            // A missing local file returns false before any vault call and before the online flag
            // changes.
            if (!file.Exists)
            {
                return false;
            }

            System.Collections.Generic.Dictionary<string, string> FileAttrib = new System.Collections.Generic.Dictionary<string, string>();
            // When the flag is clear and a user is logged on, the file is tagged with this
            // machine's host name; otherwise the name is empty.
            if (!mIsOnLine && EAPLibEngine.Instance.CurSession.UserLoggedOn)
            {
                string HostName = Dns.GetHostName();
                FileAttrib.Add("name", HostName);
            }
            else
            {
                FileAttrib.Add("name", "");
            }
            // The flag flips on each upload that gets this far, from false to true or from true to
            // false, before the vault call and whatever its result.
            mIsOnLine = !mIsOnLine; 
            FileAttrib.Add("FILE_NAME", file.Name);
			FileAttrib.Add("description", LangHelper.GetString("EAPServiceInternal"));

            // FILE_NAME holds only the file name, for example "desk.xml" for C:\data\desk.xml; the
            // full path is passed separately for the upload.
            return EAPLibEngine.Instance.CurSession.ObjectStore.PutVaultFile(DataFileFullPath, FileAttrib);
        }

        /// <summary>
        /// 设置公用参数
        /// </summary>
        /// <param name="_PropertyName">参数名</param>
        /// <param name="_PropertyValue">参数值</param>
        public void SetCommAppGlobalParameter(string _PropertyName, object _PropertyValue)
        {
            // Goes to the session's current user, not to the wrapped user info, so the parameter
            // is set the same way whichever user this entity wraps.
            EAPLibEngine.Instance.CurSession.CurUser.SetCommAppGlobalParameter(_PropertyName, _PropertyValue);
        }
    }
}
