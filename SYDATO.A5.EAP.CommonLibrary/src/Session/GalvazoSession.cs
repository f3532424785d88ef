using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>
    /// The client session: login and logoff on the PLM server, and the object store, document
    /// manager, lifecycle control and metadata of the logged-on user.
    /// </summary>
    public class GalvazoSession : IGalvazoSession
    {
        private ICxPlmSession mPlmSession = null;
        private GalvazoUserInfo mCurUser = null;
        private GalvazoMetaInfo mMetaInfo = null;
        private ICustomSystemMonitor mMonitor = null;
        private readonly Dictionary<string, object> mCommonProperties = new Dictionary<string, object>();

        public string ApplicationName { get; set; }
        public string DefaultLanguage { get; set; }
        public bool IsSilentMode { get; set; }
        public event EventHandler ServiceAddressChanged;

        internal ICxPlmSession PlmSession
        {
            get
            {
                if (mPlmSession == null) throw new GalvazoException("No user is logged on.");
                return mPlmSession;
            }
        }

        private CxPlmConnection Connection { get { return mPlmSession == null ? null : mPlmSession.get_connection(); } }

        public bool UserLoggedOn { get { return Connection != null && Connection.is_login(); } }

        public GalvazoUserInfo CurUser { get { return mCurUser; } }

        IGalvazoUserInfo IGalvazoSession.CurUser { get { return mCurUser; } }

        public IGalvazoMetaInfo MetaInfo
        {
            get { return mMetaInfo ?? (mMetaInfo = new GalvazoMetaInfo(((ICxPlmMetaMgr)PlmSession).dictionary)); }
        }

        public IGalvazoObjectStore ObjectStore { get; private set; }
        public IDocmentManager DocumentManager { get; private set; }
        public ILifecycleControl LifecycleControl { get; private set; }

        public GalvazoSession()
        {
            ObjectStore = new GalvazoObjectStore(this);
            DocumentManager = new DocumentManager(this);
            LifecycleControl = new LifecycleControl(this);
        }

        /// <summary>
        /// Logs on to the server at ServerIP:ServerPort; false when the server refuses the user or
        /// the password. A session already logged on is logged off first.
        /// </summary>
        public bool UserLogin(ref string UserName, ref string Password, string ServerIP, int ServerPort)
        {
            if (UserLoggedOn) UserLogoff();
            var manager = new CxPlmSessionMgrClass();
            ICxPlmSession plmSession = manager.create_session();
            try
            {
                plmSession.open();
                CxPlmConnection connection = plmSession.get_connection();
                connection.server_address = ServerIP;
                connection.server_port = (uint)ServerPort;
                CxCslPerson person = new CxCslPerson();
                person.name = UserName;
                connection.login(person, Password);
                mPlmSession = plmSession;
                mCurUser = new GalvazoUserInfo(this, person);
                ResetCaches();
                if (ServiceAddressChanged != null) ServiceAddressChanged(this, EventArgs.Empty);
                return true;
            }
            catch (COMException ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                manager.remove_session(plmSession);
                return false;
            }
        }

        public bool UserLogoff()
        {
            if (!UserLoggedOn) return false;
            Connection.logout(mCurUser.Person);
            Close();
            return true;
        }

        private void ResetCaches()
        {
            mMetaInfo = null;
            GalvazoMetaInfo.Reset();
            SessionGlobal.ClearAllGalvazoObjects();
        }

        /// <summary>Shows the login dialog until the user logs on or cancels.</summary>
        public bool UserLoginWithUI(string domainName)
        {
            using (var dialog = new LoginDialog(this, domainName)) return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>Shows the login dialog; a session already logged on is kept unless reLogin asks for a new login.</summary>
        public bool LoginWithUI(bool reLogin)
        {
            if (UserLoggedOn && !reLogin) return true;
            return UserLoginWithUI(null);
        }

        /// <summary>Any user of the server by id, as the server's security center knows it; the logged-on user is the session's own.</summary>
        public IGalvazoUserInfo GetUserInfoByUserID(int UserID)
        {
            if (mCurUser != null && mCurUser.UserObjectID == UserID) return mCurUser;
            return new GalvazoUserInfo(this, PlmSession.get_security_center().get_person((uint)UserID));
        }

        public void SetMonitor(ICustomSystemMonitor monitor) { mMonitor = monitor; }

        public bool DoWhenDatabaseShutdown()
        {
            if (mMonitor == null) return false;
            mMonitor.DatebaseShutdown();
            return true;
        }

        public bool DoWhenNetworkFailure()
        {
            if (mMonitor == null) return false;
            mMonitor.NetworkFailure();
            return true;
        }

        /// <summary>Drops the server session; the caches go with it.</summary>
        public void Close()
        {
            if (mPlmSession != null) new CxPlmSessionMgrClass().remove_session(mPlmSession);
            mPlmSession = null;
            mCurUser = null;
            ResetCaches();
        }

        public string ServiceIPAddress { get { return Connection == null ? string.Empty : Connection.server_address; } }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name) ?? ConfigurationManager.AppSettings[name];
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public string EAPPath { get { return GetEAPPath(); } }
        public string GetAppPath() { return AppDomain.CurrentDomain.BaseDirectory; }
        public string GetEAPPath() { return Setting("EAPPath", Path.GetDirectoryName(new Uri(typeof(GalvazoSession).Assembly.CodeBase).LocalPath)); }
        public string GetEAPConfigPath() { return Path.Combine(GetEAPPath(), "Config"); }

        /// <summary>The user's work folder (setting EAPWorkDirectory, else under the local application data).</summary>
        public string WorkDirectory
        {
            get
            {
                string root = Setting("EAPWorkDirectory", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYDATO", "EAP"));
                return Path.Combine(root, mCurUser == null ? "Public" : mCurUser.UserName);
            }
        }

        /// <summary>Where documents are checked out to: the "checkout~~" folder that the desktop lists and the add-ons recognise.</summary>
        public string CheckOutDirectory { get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPTempPath, "checkout~~"); } }

        /// <summary>Asks the server for the application's licence; the trial message comes back by ref.</summary>
        public bool GetLicense(ref string trialMessage)
        {
            object canUse, message;
            ((ICxPlmConnection)Connection ?? throw new GalvazoException("No user is logged on.")).use_license(ApplicationName, out canUse, out message);
            trialMessage = Convert.ToString(message);
            return Convert.ToBoolean(canUse);
        }

        public void ReleaseLicense()
        {
            if (Connection != null) Connection.release_license(ApplicationName);
        }

        public string GetEncryptOption(EnumAddOnApplication addonType, string strPsersonRole, ref bool isEncrypt)
        {
            return GetEncryptOption(addonType.ToString(), strPsersonRole, ref isEncrypt);
        }

        /// <summary>The server's encryption option for the add-on and role: the flag by ref, the option XML returned.</summary>
        public string GetEncryptOption(string strAddonType, string strPsersonRole, ref bool isEncrypt)
        {
            object encrypt, optionXml;
            ((Interop.PLMComApiLib.ICxBclLogon)PlmSession).get_encrypt_option(strAddonType, strPsersonRole, out encrypt, out optionXml);
            isEncrypt = Convert.ToBoolean(encrypt);
            return Convert.ToString(optionXml);
        }

        public DataSet FullTextSearchInDB(string key) { return FullTextSearch(null, key); }

        /// <summary>The documents of the folder and its subfolders whose text holds the key.</summary>
        public DataSet FullTextSearchInFolder(short sFolderClsID, int iFolderObjID, string key)
        {
            HashSet<string> scope = new HashSet<string>();
            AddFolderDocuments((IGalvazoObject)ObjectStore.RetrieveObject(sFolderClsID, iFolderObjID), scope);
            return FullTextSearch(scope, key);
        }

        /// <summary>The documents of the product, its folders and its parts' drawings whose text holds the key.</summary>
        public DataSet FullTextSerachInProduct(short sProdClassID, int iProdObjID, string key)
        {
            IGalvazoObject product = (IGalvazoObject)ObjectStore.RetrieveObject(sProdClassID, iProdObjID);
            HashSet<string> scope = new HashSet<string>();
            foreach (IGalvazoObject doc in product.RetrieveAssociatedObjects("ProductWithDocument", null)) scope.Add(doc.ObjectKey);
            foreach (IGalvazoObject folder in product.RetrieveAssociatedObjects("ProductForFolders", null)) AddFolderDocuments(folder, scope);
            foreach (IGalvazoObject part in product.RetrieveAssociatedObjects("ProductOfPart", null)) AddPartDrawings(part, scope);
            return FullTextSearch(scope, key);
        }

        private static void AddFolderDocuments(IGalvazoObject folder, HashSet<string> scope)
        {
            foreach (IGalvazoObject doc in folder.RetrieveAssociatedObjects("FolderWithDocuments", null)) scope.Add(doc.ObjectKey);
            foreach (IGalvazoObject sub in folder.RetrieveAssociatedObjects("ParentFolder", null)) AddFolderDocuments(sub, scope);
        }

        private static void AddPartDrawings(IGalvazoObject part, HashSet<string> scope)
        {
            foreach (IGalvazoObject doc in part.RetrieveAssociatedObjects("PartWithDrawings", null)) scope.Add(doc.ObjectKey);
            foreach (IGalvazoObject sub in part.RetrieveAssociatedObjects("ParentAssemblyPart", null)) AddPartDrawings(sub, scope);
        }

        /// <summary>
        /// The document masters whose name, code or drawing number contain the key (a query with the
        /// key as its value), within the scope's object keys when one is given; one row per master
        /// in the columns the desktop's search results read.
        /// </summary>
        private DataSet FullTextSearch(HashSet<string> scope, string key)
        {
            IGalvazoQuery query = ObjectStore.NewQuery();
            query.QueryCondition.QueriedClassID = 1000;
            foreach (string attr in new[] { "name", "code", "drawno" })
            {
                IGalvazoQueryWhere where = ObjectStore.NewQueryWhere();
                where.PropertyName = attr;
                where.OperatorType = EnumWhereOperatorTypes.OP_Contain;
                where.OperatorValue = key ?? string.Empty;
                where.RelationPreWhereLogic = EnumLogicSymbol.LogicOr;
                query.QueryCondition.AddWhere(where);
            }
            DataTable table = new DataTable("FullTextSearch");
            foreach (string column in new[] { "docClassId", "docId", "docName", "docType", "docCreator", "DocCreateTime", "path", "pathEX" })
                table.Columns.Add(column);
            query.Run();
            foreach (IGalvazoObjectBase doc in query.QueryResult.GetAllObjectBases())
            {
                if (scope != null && !scope.Contains(doc.ObjectKey)) continue;
                string holder = string.Empty;
                foreach (string role in new[] { "DocumentInFolder", "DrawingInPart", "DocumentInProduct" })
                    foreach (IGalvazoObject parent in ((IGalvazoObject)doc).RetrieveAssociatedObjects(role, null))
                        if (holder.Length == 0) holder = parent.GetValueAsString("name");
                string name = doc.GetValueAsString("name");
                table.Rows.Add(doc.ClassId, doc.ObjectId, name, Path.GetExtension(name).TrimStart('.'),
                    doc.GetValueAsString("creator"), doc.GetValueAsString("creation_date"), TreePath((IGalvazoObject)doc), holder);
            }
            DataSet result = new DataSet();
            result.Tables.Add(table);
            return result;
        }

        /// <summary>
        /// The root-first chain of the tree nodes down to the object, "CLASSID,ID@CLASSID,ID@..." (the desktop's
        /// 文件定位 reads it): its parts up to the product, or its folders up to the root folder (the unsaved
        /// FolderOfProduct, which lists the top folders and documents but is not reached from them).
        /// </summary>
        private string TreePath(IGalvazoObject obj)
        {
            List<string> chain = new List<string>();
            string top = null;
            string[] holderRoles = { "DocumentInFolder", "DrawingInPart", "DocumentInProduct", "ChildFolder", "FolderInProduct", "SubAssemblyPart", "TopAssemblyInProd" };
            while (obj != null)
            {
                string node = obj.ClassId + "," + obj.ObjectId;
                if (chain.Contains(node)) break;
                chain.Insert(0, node);
                top = obj.ClassName;
                IGalvazoObject child = obj;
                // The first holder found, asking role by role only until one answers.
                obj = holderRoles.SelectMany(role => child.RetrieveAssociatedObjects(role, null)).FirstOrDefault();
            }
            if (top != "Product") chain.Insert(0, MetaInfo.GetClassByName("FolderOfProduct").ClassId + ",0");
            return string.Join("@", chain);
        }

        public object GetCommonPropertyValue(string propname)
        {
            object value;
            return mCommonProperties.TryGetValue(propname, out value) ? value : null;
        }

        public bool SetCommonPropertyValue(string propname, object value)
        {
            mCommonProperties[propname] = value;
            return true;
        }

        /// <summary>A global parameter of a domain, as set through SetCommonPropertyValue or the settings ("domain.name").</summary>
        public object GetGlobalParameter(string name, string domain)
        {
            return GetCommonPropertyValue(name) ?? ConfigurationManager.AppSettings[domain + "." + name];
        }

        public bool ExpandNode { get { return Convert.ToBoolean(GetGlobalParameter("EXPAND_NODE", "CAXAEAP") ?? false); } }

        /// <summary>Raw SQL on the server's database.</summary>
        public SQLQueryProvider SQLQuery { get; } = new SQLQueryProvider();

        /// <summary>Whether edits go to the original object rather than a copy; set by the caller.</summary>
        public bool IsChangeOriginal { get; set; }
    }

    /// <summary>The logged-on user.</summary>
    public class GalvazoUserInfo : IGalvazoUserInfo
    {
        private readonly GalvazoSession mSession;

        internal GalvazoUserInfo(GalvazoSession session, CxCslPerson person)
        {
            mSession = session;
            Person = person;
            PrivateData = new MetaData(person.name);
        }

        internal CxCslPerson Person { get; }
        public int UserObjectID { get { return (int)Person.id; } }
        public string UserName { get { return Person.name; } }
        public string Name { get { return Person.name; } }
        public string UserPassword { get { return string.Empty; } }
        public string UserExtName { get { return Person.ext_name; } }
        public string UserDescription { get { return Person.description; } }
        public IGalvazoObject RefObject { get { return null; } }
        public DateTime LoginTime { get { return Person.login_time; } }

        /// <summary>Data the client keeps for this user while the session lasts.</summary>
        public MetaData PrivateData { get; set; }

        public bool CheckAuthorizationOnClass(short ClassId) { return mSession.MetaInfo.GetClassByID(ClassId) != null; }

        /// <summary>True when the object's class offers the behavior and, if named, its method.</summary>
        public bool CheckAuthorizationOnBehaviorMethod(IGalvazoObjectBase Object, string Behavior, string Method)
        {
            IGalvazoClassBase cls = mSession.MetaInfo.GetClassByID(Object.ClassId);
            for (var c = cls as IGalvazoClass; c != null; c = c.ParentClass)
            {
                var behavior = c.RefClassBehaviors.GetItemByKey(Behavior);
                if (behavior != null) return string.IsNullOrEmpty(Method) || behavior.RelationAllMethods.ContainsKey(Method);
            }
            return false;
        }

        public bool BehaviorAllowedForObject(IGalvazoObject Object, int BehaviorID, bool ShowMessage)
        {
            throw new NotSupportedException("Behaviors are named, not numbered, on this server.");
        }

        public bool CheckAllowedDomainBehavior(string _DomainName, string _BehaviorName, string _MethodName)
        {
            var domain = mSession.MetaInfo.GetDomainByName(_DomainName);
            var behavior = domain == null ? null : domain.AllDomainBehaviors.GetItemByKey(_BehaviorName);
            return behavior != null && (string.IsNullOrEmpty(_MethodName) || behavior.RelationAllMethods.ContainsKey(_MethodName));
        }

        /// <summary>True when a link class lets the parent hold an object of that class in that role.</summary>
        public bool CheckAllowedNewObject(short _NewObjectClassID, IGalvazoObject _ParentObject, string _RoleNameOfNewObject)
        {
            var newClass = mSession.MetaInfo.GetClassByID(_NewObjectClassID) as IGalvazoClass;
            if (newClass == null) return false;
            if (_ParentObject == null) return true;
            foreach (var link in mSession.MetaInfo.AllRelationClasses)
                if (_ParentObject.RefClass.ChildOf(link.ClassA.ClassId) && newClass.ChildOf(link.ClassB.ClassId) && (string.IsNullOrEmpty(_RoleNameOfNewObject) || link.RoleBName == _RoleNameOfNewObject))
                    return true;
            return false;
        }

        public void SetCommAppGlobalParameter(string _PropertyName, object _PropertyValue) { mSession.SetCommonPropertyValue(_PropertyName, _PropertyValue); }
    }
}
