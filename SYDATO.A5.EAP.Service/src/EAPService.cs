using System;
using System.Collections.Generic;
using System.Data;
using SYDATO.A5.Collection;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EventSupport;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// IEAPService的实现: the EAP library's current session and 019's entities, for the older line
    /// (020 facade, 012/013 desktop).
    /// </summary>
    public class EAPService : EventSupport<IEAPServiceEvent>, IEAPService
    {
        private string mLastLoginUser = string.Empty;

        private static IGalvazoSession Session
        {
            get { return EAPLibEngine.Instance.CurSession; }
        }

        #region 系统登录控制
        /// <summary>The version of this assembly.</summary>
        public string Version
        {
            get { return typeof(EAPService).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>The service shows no window of its own.</summary>
        public IntPtr WindowHandler
        {
            get { return IntPtr.Zero; }
        }

        /// <summary>The service shows no window of its own, so there is nothing to hide.</summary>
        public void SetWindowVisible(bool Visible)
        {
        }

        public void FireIntegrationEvent(EnumIntegrationEventTypes _EventTypes)
        {
            // 触发系统登录 (the facade's LoginWithUI): the session's login dialog.
            // The user logged in there is the last login user, as after Login.
            if (_EventTypes == EnumIntegrationEventTypes.DoLogIn && Session.UserLoginWithUI(null)) mLastLoginUser = Session.CurUser.UserName;
            EventSender.OnIntegrationEvent(_EventTypes);
        }

        public bool HasLogin
        {
            get { return Session.UserLoggedOn; }
        }

        public string ApplicationName
        {
            set { Session.ApplicationName = value; }
            get { return Session.ApplicationName; }
        }

        public bool Login(ref string username, ref string password, string ServerIP, int ServerPort)
        {
            bool ok = Session.UserLogin(ref username, ref password, ServerIP, ServerPort);
            if (ok) mLastLoginUser = username;
            return ok;
        }

        public string LastLoginUser
        {
            get { return mLastLoginUser; }
        }

        public string GetEncryptOption(string productname)
        {
            bool isEncrypt = false;
            return Session.GetEncryptOption(productname, null, ref isEncrypt);
        }

        public bool Logout()
        {
            return Session.UserLogoff();
        }

        public IEAPPersonEntity CurSysUser
        {
            get { return new EAPPersonEntity(Session.CurUser); }
        }

        public string TempDirectory
        {
            get { return EAPEntry.Instance.EAPApplication.EAPPathUtility.TempFilePath; }
        }

        public string WorkDirectory
        {
            get { return Session.WorkDirectory; }
        }

        public string EAPConfigPath
        {
            get { return Session.GetEAPConfigPath(); }
        }
        #endregion

        #region 文件操作
        public IEAPDrawingEntity NewDrawing()
        {
            return EAPEntityFactory<EAPDrawingEntity>.NewEntity();
        }

        public IEAPDrawingEntity GetDrawing(short ClassID, int ObjectID)
        {
            return EAPDrawingEntity.GetEntity(ClassID, ObjectID);
        }

        public IEAPDrawingEntity GetDrawing(string className, int objectID)
        {
            return EAPDrawingEntity.GetEntity(Session.MetaInfo.GetClassByName(className).ClassId, objectID);
        }

        public IEAPDrawingIteratorEntity GetDrawingIterator(short ClassID, int ObjectID)
        {
            return EAPDrawingIteratorEntity.GetEntity(ClassID, ObjectID);
        }

        public IEAPDrawingIteratorEntity GetDrawingIterator(string clasaName, int ObjectID)
        {
            return EAPDrawingIteratorEntity.GetEntity(Session.MetaInfo.GetClassByName(clasaName).ClassId, ObjectID);
        }

        public IEAPDrawingEntity GetDrawingByCheckOutPath(string DrawFileFullPath)
        {
            IGalvazoMaster master = Session.DocumentManager.GetDocumentByCheckOutFile(DrawFileFullPath);
            return null == master ? null : EAPDrawingEntity.GetEntity(master.ClassId, master.ObjectId);
        }
        #endregion

        #region 产品、零件、文件夹
        public IEAPProductEntity[] GetAllProducts()
        {
            return EAPProductEntity.GetAllProducts();
        }

        public IEAPProductEntity[] GetAllRootProducts()
        {
            return EAPProductEntity.GetAllRootProducts();
        }

        public IEAPProductEntity NewProduct(string IdentityNo)
        {
            EAPProductEntity product = EAPEntityFactory<EAPProductEntity>.NewEntity();
            product.IdentityNo = IdentityNo;
            return product;
        }

        public IEAPPrd2PartEntity NewPrd2Part()
        {
            return EAPEntityFactory<EAPPrd2PartEntity>.NewEntity();
        }

        public IEAPProductEntity GetProduct(int ObjectId)
        {
            return EAPEntityFactory<EAPProductEntity>.GetEntity(ObjectId);
        }

        public IEAPPartEntity NewPart(string IdentityNo)
        {
            EAPPartEntity part = EAPEntityFactory<EAPPartEntity>.NewEntity();
            part.IdentityNo = IdentityNo;
            return part;
        }

        public IEAPPartEntity NewPart()
        {
            return EAPEntityFactory<EAPPartEntity>.NewEntity();
        }

        public IEAPPart2PartEntity NewPart2Part()
        {
            return EAPEntityFactory<EAPPart2PartEntity>.NewEntity();
        }

        public IEAPPartEntity GetPart(int ObjectId)
        {
            return EAPEntityFactory<EAPPartEntity>.GetEntity(ObjectId);
        }

        public IEAPFolderEntity[] GetAllRootFolders()
        {
            return EAPFolderEntity.GetAllRootFolders();
        }

        /// <summary>A new folder of the class: 文件夹 1006, 3D文件夹 1007 or 产品文件夹 3278; null for another class.</summary>
        public IEAPFolderEntity NewFolder(short ClassID)
        {
            if (ClassID == EAPEntityFactory<EAPFolderEntity>.ClassID) return EAPEntityFactory<EAPFolderEntity>.NewEntity();
            if (ClassID == EAPEntityFactory<EAP3DFolderEntity>.ClassID) return EAPEntityFactory<EAP3DFolderEntity>.NewEntity();
            if (ClassID == EAPEntityFactory<EAPFolderOfProductEntity>.ClassID) return EAPEntityFactory<EAPFolderOfProductEntity>.NewEntity();
            return null;
        }

        /// <summary>Stores the new folder under the root folder; null when that fails.</summary>
        public IEAPFolderEntity CreateRootFolder(IEAPFolderEntity NewFolder)
        {
            return NewFolder.InsertToParent(EAPFolderEntity.GetAllRootFolders()[0]) ? NewFolder : null;
        }

        public IEAPProductFolderEntity[] GetAllRootProductFolders()
        {
            return EAPProductFolderEntity.GetAllRootProductFolders();
        }

        public IEAPProductFolderEntity NewProductFolder()
        {
            return EAPEntityFactory<EAPProductFolderEntity>.NewEntity();
        }

        public IEAPPrd2PartEntity GetPrd2Part(int ObjectId)
        {
            return EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(ObjectId);
        }

        public IEAPPart2PartEntity GetPart2Part(int ObjectId)
        {
            return EAPEntityFactory<EAPPart2PartEntity>.GetEntity(ObjectId);
        }
        #endregion

        #region 引用关系
        public IEAPDrawingEntity[] GetAllRootDrawings()
        {
            return EAPFolderEntity.GetAllRootDrawings();
        }

        public CompositeEntity[] GetAllRootDrawingLink()
        {
            return EAPFolderEntity.GetAllRootDrawingLink();
        }

        public string[] GetTemplateFiles()
        {
            return EAPDrawingEntity.GetTemplateFiles(false);
        }

        public bool AddTemplateFile(string TemplateFileName)
        {
            return EAPDrawingEntity.AddTemplateFile(false, TemplateFileName);
        }

        public void RemoveTemplateFile(string TemplateFileName)
        {
            EAPDrawingEntity.RemoveTemplateFile(false, TemplateFileName);
        }

        public bool DoWhenDatabaseShutdown()
        {
            return Session.DoWhenDatabaseShutdown();
        }

        public bool DoWhenNetworkFailure()
        {
            return Session.DoWhenNetworkFailure();
        }

        public event EventHandler ServerIPAddressChanged
        {
            add { Session.ServiceAddressChanged += value; }
            remove { Session.ServiceAddressChanged -= value; }
        }

        public DataSet FullTextSearchInDB(string key)
        {
            return Session.FullTextSearchInDB(key);
        }

        public DataSet FullTextSearchInFolder(short sFolderClsID, int iFolderObjID, string key)
        {
            return Session.FullTextSearchInFolder(sFolderClsID, iFolderObjID, key);
        }

        public DataSet FullTextSearchInProduct(short sProdClsID, int iProdObjID, string key)
        {
            return Session.FullTextSerachInProduct(sProdClsID, iProdObjID, key);
        }
        #endregion

        #region 断开连接
        /// <summary>The class's attributes: name -> display name.</summary>
        public IDictionary GetAttrsByClassID(short ClassID)
        {
            Dictionary attrs = new Dictionary();
            foreach (IGalvazoClassAttribute attr in Session.MetaInfo.GetClassByID(ClassID).Attributes)
            {
                attrs.Add(attr.Name, attr.ExternalName);
            }
            return attrs;
        }

        public IEAPProductEntity[] QueryProduct(string conditionString)
        {
            IGalvazoQuery query = Session.ObjectStore.NewQuery(string.IsNullOrEmpty(conditionString)
                ? "select * from Product" : "select * from Product where " + conditionString);
            List<IEAPProductEntity> products = new List<IEAPProductEntity>();
            if (query.Run())
            {
                foreach (IGalvazoObjectBase product in query.QueryResult.GetAllObjectBases())
                {
                    products.Add(EAPEntityFactory<EAPProductEntity>.GetEntity(product));
                }
            }
            return products.ToArray();
        }

        public IEAPEntityBase RetrieveDrawingLink(short ParentClassID, int ParentObjectID, short ChildClassID, int ChildObjectID)
        {
            IGalvazoObject parent = Session.ObjectStore.RetrieveObject(ParentClassID, ParentObjectID) as IGalvazoObject;
            IGalvazoObject child = Session.ObjectStore.RetrieveObject(ChildClassID, ChildObjectID) as IGalvazoObject;
            return LinkEntity(Session.ObjectStore.RetrieveLink(parent, child));
        }

        public IEAPEntityBase[] RetrieveAllLinksOfObject(short ClassID, int ObjectID)
        {
            List<IEAPEntityBase> links = new List<IEAPEntityBase>();
            IGalvazoObject obj = Session.ObjectStore.RetrieveObject(ClassID, ObjectID) as IGalvazoObject;
            foreach (IGalvazoLinkObject link in Session.ObjectStore.RetrieveAllLinksOfObject(obj))
            {
                IEAPEntityBase entity = LinkEntity(link);
                if (null != entity) links.Add(entity);
            }
            return links.ToArray();
        }

        /// <summary>The link entity of the link's class; null for a class 019 has no entity for.</summary>
        private static IEAPEntityBase LinkEntity(IGalvazoLinkObject link)
        {
            if (null == link) return null;
            if (link.ClassId == EAPEntityFactory<EAPFolder2DrawingEntity>.ClassID) return EAPEntityFactory<EAPFolder2DrawingEntity>.GetEntity(link);
            if (link.ClassId == EAPEntityFactory<EAPPart2DrawingEntity>.ClassID) return EAPEntityFactory<EAPPart2DrawingEntity>.GetEntity(link);
            if (link.ClassId == EAPEntityFactory<EAPPrd2DrawingEntity>.ClassID) return EAPEntityFactory<EAPPrd2DrawingEntity>.GetEntity(link);
            if (link.ClassId == EAPEntityFactory<EAPPrd2PartEntity>.ClassID) return EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(link);
            if (link.ClassId == EAPEntityFactory<EAPPart2PartEntity>.ClassID) return EAPEntityFactory<EAPPart2PartEntity>.GetEntity(link);
            if (link.ClassId == EAPEntityFactory<EAPDocumentExternRefLink>.ClassID) return EAPEntityFactory<EAPDocumentExternRefLink>.GetEntity(link);
            return null;
        }

        public void SetSilentMode(bool bSilentMode)
        {
            Session.IsSilentMode = bSilentMode;
        }
        #endregion

        #region 兼容历史版本的接口
        /// <summary>No views are configured for the service.</summary>
        public IDictionary GetViews()
        {
            return new Dictionary();
        }

        /// <summary>The configuration folder.</summary>
        public string GetViewsCfgPath()
        {
            return EAPConfigPath;
        }

        public bool ExpandNode
        {
            get { return Session.ExpandNode; }
        }

        /// <summary>The document master classes: class name -> class id.</summary>
        public IDictionary DocClasses
        {
            get
            {
                Dictionary classes = new Dictionary();
                IGalvazoClass document = Session.MetaInfo.GetClassByName("Document") as IGalvazoClass;
                foreach (IGalvazoClass cls in document.AllChildClasses)
                {
                    if (cls.DocumentType == EnumDocumentType.Master) classes.Add(cls.ClassName, cls.ClassId);
                }
                return classes;
            }
        }
        #endregion
    }
}
