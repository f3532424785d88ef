/*
 * Wraps a product object from the session's object store as a service-layer entity, exposing its
 * attributes and the parts, folders and drawings linked to it. Two static methods list products,
 * and each raw object they find is turned into an entity through EAPEntityFactory. Instance
 * members walk relations from RawObject, wrap each related object and, where a caller needs it,
 * keep the link object that joins it to this product. Attaching, importing, moving, copying,
 * referencing and unlinking go through the session's DocumentManager and LifecycleControl, and
 * most of them raise ChildrenChanged on EventSender after a change succeeds. Many methods catch
 * exceptions and return an empty array, null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System.Diagnostics;
using SYDATO.A5.LanguageHelper;
using System.Windows.Forms;
namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 产品实体
    /// </summary>
    internal class EAPProductEntity : EAPEntityBase<IEAPEntityBaseEvent>,IEAPProductEntity
    {
        /// <summary>
        /// Runs an object-store query for the same class number that ClassID returns and wraps each
        /// result through EAPEntityFactory. A null result gives an empty array. Any exception,
        /// whether from the query or from wrapping a single object, drops everything gathered so
        /// far and also returns an empty array.
        /// </summary>
        internal static EAPProductEntity[] GetAllProducts()
        {
            try
            {
                List<EAPProductEntity> Products = new List<EAPProductEntity>();
                IGalvazoQuery oQuery = EAPLibEngine.Instance.CurSession.ObjectStore.NewQuery();
                oQuery.QueryCondition.QueriedClassID = 1012;
                oQuery.Run();
                IGalvazoReadOnlyCollection<IGalvazoObjectBase> products = oQuery.QueryResult.GetAllObjectBases();
                if (null != products)
                {
                    foreach (IGalvazoObjectBase oneProduct in products)
                    {
                        Products.Add(EAPEntityFactory<EAPProductEntity>.GetEntity(oneProduct));
                    }
                }
                return Products.ToArray();
            }
            catch
            {
                return new EAPProductEntity[0];
            }
        }
        /// <summary>
        /// Creates a ProductClassification object in the object store and reads the objects
        /// associated with it through ProductClassForProductBase. Unlike GetAllProducts, an object
        /// that fails to wrap is skipped and does not fail the whole call. A failure in creating
        /// the object or reading the association returns an empty array.
        /// </summary>
        internal static IEAPProductEntity[] GetAllRootProducts()
        {
            try
            {
                IGalvazoObject oRootProductClassification =
                    EAPLibEngine.Instance.CurSession.ObjectStore.NewObject("ProductClassification") as IGalvazoObject;

                IGalvazoReadOnlyCollection<IGalvazoObject> acol = oRootProductClassification.RetrieveAssociatedObjects("ProductClassForProductBase", null);
                // The array is sized for every associated object up front. Count tracks how many
                // slots hold a wrapped entity.
                EAPProductEntity[] myCol = new EAPProductEntity[acol.Count];
                int Count = 0;

                // Fixbug：产品视图下有些产品树加载时，找不到根节点
                foreach (IGalvazoObject aGalvazoObject in acol)
                {
                    try
                    {
                        // Count moves on only after GetEntity succeeds, so the slot of an object
                        // that fails is reused by the next object.
                        myCol[Count] = EAPEntityFactory<EAPProductEntity>.GetEntity(aGalvazoObject);
                        Count++;
                    }
                    catch{}
                }

                // Trims the unused tail. Example: with 5 associated objects of which 1 fails,
                // Count ends at 4 and the array shrinks from 5 to 4 entries, with no null gaps.
                Array.Resize(ref myCol, Count);
                return myCol;
            }
            catch
            {
                return new EAPProductEntity[0];
            }
        }

        /// <summary>
        /// Cached answers for AllowNew2DDrawing and AllowNewPart. Each answer starts true, and its
        /// Tag field starts false, marking that the user check has not yet run for this instance.
        /// </summary>
        private bool mAllowNew2DDrawing = true;
        private bool mAllowNew2DDrawingTag = false;
        private bool mAllowNewPartTag = false;
        private bool mAllowNewPart = true;
        public EAPProductEntity()
        {

        }

        /// <summary>
        /// Fixed class number for products. GetAllProducts queries by the same number, so the two
        /// must stay equal.
        /// </summary>
        public override short ClassID
        {
            get { return 1012; }
        }


        /// <summary>
        /// The getter and setter read and write the IdentityNo attribute of RawObject as a string.
        /// The setter changes only the raw object; no save or event happens here.
        /// </summary>
        public string IdentityNo
        {
            get
            {
                return RawObject.GetValueAsString("IdentityNo");
            }
            set
            {
                RawObject.SetValue("IdentityNo", value);
            }

        }

        /// <summary>
        /// 返回当前产品的负责人
        /// </summary>
        public string Manager
        {
            // Read-only: this class gives Manager no setter.
            get
            {
                string sRet = RawObject.GetValueAsString("Manager");  //项目负责人、设计负责人
                return sRet;
            }
        }

        /// <summary>
        /// Returns false for every product, whatever RawObject holds.
        /// </summary>
        public bool HasAuthorization
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// The attribute keys for Name and Description are lowercase, unlike IdentityNo and
        /// Manager; they are passed to the raw object exactly as written.
        /// </summary>
        public string Name
        {
            get
            {
                return RawObject.GetValueAsString("name");
            }
            set
            {
                RawObject.SetValue("name", value);
            }
        }

        public string Description
        {
            get
            {
                return RawObject.GetValueAsString("description");
            }
            set
            {
                RawObject.SetValue("description", value);
            }
        }

        #region IEAPProductEntity 成员
        /// <summary>
        /// 当前产品下面的装配件中符合指定工作用途的装配件
        /// </summary>
        /// <param name="LinkCondition"></param>
        /// <returns></returns>
        public IEAPPrd2PartEntity[] RelatedRootParts(IEAPPrd2PartEntity LinkCondition)
        {

            // With a LinkCondition, this builds a condition that the ProductPartLink relation's
            // QUALIFICATION_ID equal the condition's QulificationID. With null, the condition
            // stays null and every top-assembly link is read.
            IGalvazoQueryCondition oIcaxQueryCondition = null;
            if (null != LinkCondition)
            {
                oIcaxQueryCondition = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryCondition();
                IGalvazoQueryWhere qw = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryWhere();
                qw.ClassName = "ProductPartLink";
                qw.QueryRoleType = EnumQueryRoleTypes.RELATION_COMPLEX;
                qw.PropertyName = "QUALIFICATION_ID";
                qw.OperatorType = EnumWhereOperatorTypes.OPERATOR_EQUAL;
                // QulificationID is boxed to object because OperatorValue takes an object.
                object ov = LinkCondition.QulificationID;
                qw.OperatorValue = ov;
                oIcaxQueryCondition.AddWhere(qw);
            }

            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> colLinkedParts = null;
            try
            {
                // Reads ProdWithTopAssembly links filtered by the condition. If the filtered read
                // returns null or throws, it is retried with no filter, so the result then holds
                // every top-assembly link rather than only the matching ones.
                colLinkedParts = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks(
                      EAPRelationNames.ProdWithTopAssembly, oIcaxQueryCondition);
                if (null == colLinkedParts)
                {
                    colLinkedParts = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks(
                          EAPRelationNames.ProdWithTopAssembly, null);
                }
            }
            catch
            {
                colLinkedParts = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks(
                      EAPRelationNames.ProdWithTopAssembly, null);
            }

            List<IEAPPrd2PartEntity> result = new List<IEAPPrd2PartEntity>();

            // Each result wraps the link object of the pair, not the related part.
            foreach (IGalvazoCompositeObject oneObj in colLinkedParts)
            {
                result.Add(EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(
                    oneObj.LinkObject));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Walks the same relation, but passes conditionString straight to
        /// RetrieveAssociatedObjectsAndLinks. There is no catch or fallback here, so a failing read
        /// reaches the caller as an exception.
        /// </summary>
        public IEAPPrd2PartEntity[] RelatedRootParts(string conditionString)
        {
            List<IEAPPrd2PartEntity> result = new List<IEAPPrd2PartEntity>();
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> acol = (RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks
                (EAPRelationNames.ProdWithTopAssembly, conditionString);
            foreach (IGalvazoCompositeObject oneObj in acol)
            {
                result.Add((IEAPPrd2PartEntity)EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(
                    oneObj.LinkObject));
            }

            return result.ToArray();

        }

        /// <summary>
        /// 连接指定产品下的某个装配件
        /// </summary>
        /// <param name="RootPart"></param>
        /// <param name="LinkEntity"></param>
        public IEAPPrd2PartEntity LinkRelatedPart(IEAPPartEntity RootPart,
            IEAPPrd2PartEntity LinkEntity)
        {
            return null;
        }

        /// <summary>
        /// The link between this product and the part whose QUALIFICATION_ID matches the condition
        /// (the first link with no condition), as UnLinkPart finds it; null when there is none.
        /// </summary>
        public IEAPPrd2PartEntity GetPrd2PartLink(IEAPPartEntity RootPart, IEAPPrd2PartEntity LinkCondition)
        {
            // RootPart must be an EAPPartEntity, because its RawObject is read through that cast.
            // The first link in the order the store returns wins. QUALIFICATION_ID goes through
            // Convert.ToInt32, which turns a null value into 0, so a link with no QUALIFICATION_ID
            // matches a condition whose QulificationID is 0.
            foreach (IGalvazoLinkObject item in EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveAllLinks((IGalvazoObject)RawObject, (IGalvazoObject)((EAPPartEntity)RootPart).RawObject))
            {
                if (null == LinkCondition || LinkCondition.QulificationID == Convert.ToInt32(item.GetValue("QUALIFICATION_ID")))
                {
                    return EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(item);
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the link GetPrd2PartLink finds; the part itself stays.
        /// </summary>
        public bool UnLinkPart(IEAPPartEntity RootPart, IEAPPrd2PartEntity LinkCondition)
        {
            try
            {
                // The cast to EAPEntityBase gives access to RawObject. A null from GetPrd2PartLink
                // means no such link exists, and that is reported as false.
                EAPEntityBase link = GetPrd2PartLink(RootPart, LinkCondition) as EAPEntityBase;
                if (null == link) return false;
                link.RawObject.Delete();
                // Raised only after Delete returns. A failing delete goes to the catch, which
                // raises no event.
                EventSender.ChildrenChanged();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// FillDefaults, Retrieve and Refresh add nothing of their own and pass straight to the
        /// base class.
        /// </summary>
        public override void FillDefaults()
        {
            base.FillDefaults();
        }

        /// <summary>
        /// 重新获得该实体对象的数据
        /// </summary>
        public override void Retrieve()
        {
            base.Retrieve();
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        #region 产品属性页 追加功能 2010.7.5

        /// <summary>
        /// Reads the ProductForFolders associated objects and wraps each one as EAPFolderEntity,
        /// whatever its class. There is no catch and no link object is kept. RelatedFolders below
        /// tells the folder classes apart.
        /// </summary>
        public IEAPFolderEntity[] RelatedFolders_Bak()
        {
            IGalvazoReadOnlyCollection<IGalvazoObject> colFolder = (RawObject as IGalvazoObject).RetrieveAssociatedObjects
                (EAPRelationNames.ProductForFolders, null);
            List<IEAPFolderEntity> ret = new List<IEAPFolderEntity>();
            foreach (IGalvazoObject oneObj in colFolder)
            {
                ret.Add((IEAPFolderEntity)EAPEntityFactory<EAPFolderEntity>.GetEntity(oneObj));
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Reads related objects together with their links, so that each folder can be handed the
        /// link that joins it to this product. A failing read gives an empty array, but a failure
        /// while wrapping a folder is not caught.
        /// </summary>
        public IEAPFolderEntity[] RelatedFolders()
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> colFolder = null;
            try
            {
                colFolder = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                    (EAPRelationNames.ProductForFolders, null);
            }
            catch
            {
                return new IEAPFolderEntity[] { };
            }

            List<IEAPFolderEntity> ret = new List<IEAPFolderEntity>();
            EAPFolderEntity oneFolder;
            foreach (IGalvazoCompositeObject oneObj in colFolder)
            {
                oneFolder = null;

                // Chooses the factory by the related object's class ID across three folder
                // classes. An object of any other class is skipped by the continue below.
                if (oneObj.RelatedClassID == EAPEntityFactory<EAPFolderEntity>.ClassID)
                {
                    oneFolder = EAPEntityFactory<EAPFolderEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAP3DFolderEntity>.ClassID)
                {
                    oneFolder = EAPEntityFactory<EAP3DFolderEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAPFolderOfProductEntity>.ClassID)
                {
                    oneFolder = EAPEntityFactory<EAPFolderOfProductEntity>.GetEntity(oneObj.RelatedOject);
                }
                else
                {
                    continue;
                }

                // Stores this product and the joining link on the folder before it is returned.
                oneFolder.SetLinkObjectOfToParent(RawObject as IGalvazoObject, oneObj.LinkObject);
                ret.Add((IEAPFolderEntity)oneFolder);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// 获取当前产品 所关联的文件夹
        /// </summary>
        /// <returns></returns>
        public IEAPProductFolderEntity[] RelatedProductFolders()
        {
            // Uses EAPRelationClass.ProductBaseOfProductClass rather than an EAPRelationNames
            // value, and wraps every related object as EAPProductFolderEntity with no class check.
            // A failing read gives an empty array; a wrapping failure reaches the caller.
            IGalvazoReadOnlyCollection<IGalvazoObject> colFolder = null;
            try
            {
                colFolder = (RawObject as IGalvazoObject).RetrieveAssociatedObjects
                    (EAPRelationClass.ProductBaseOfProductClass, null);
            }
            catch
            {
                return new IEAPProductFolderEntity[] { };
            }

            List<IEAPProductFolderEntity> ret = new List<IEAPProductFolderEntity>();
            IEAPProductFolderEntity oneFolder;
            foreach (IGalvazoObject oneObj in colFolder)
            {
                oneFolder = EAPEntityFactory<EAPProductFolderEntity>.GetEntity(oneObj);
                ret.Add(oneFolder);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Reads ProductWithDocument associated objects and wraps each one as EAPDrawingEntity,
        /// with no class check, no link kept and no catch. RelatedDrawings below tells the drawing
        /// classes apart.
        /// </summary>
        public IEAPDrawingEntity[] RelatedDrawings_Bak()
        {
            IGalvazoReadOnlyCollection<IGalvazoObject> colDocument = (RawObject as IGalvazoObject).RetrieveAssociatedObjects
                (EAPRelationNames.ProductWithDocument, null);
            List<IEAPDrawingEntity> ret = new List<IEAPDrawingEntity>();
            foreach (IGalvazoObject oneObj in colDocument)
            {
                ret.Add((IEAPDrawingEntity)EAPEntityFactory<EAPDrawingEntity>.GetEntity(oneObj));
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Reads related documents with their links and picks one of four drawing factories by
        /// class ID. A failing read gives an empty array.
        /// </summary>
        public IEAPDrawingEntity[] RelatedDrawings()
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> colDrawing = null;
            try
            {
                colDrawing = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                    (EAPRelationNames.ProductWithDocument, null);
            }
            catch (Exception ex)
            {
                return new IEAPDrawingEntity[] { };
            }

            List<IEAPDrawingEntity> ret = new List<IEAPDrawingEntity>();
            EAPDrawingEntity oneDrawing;
            foreach (IGalvazoCompositeObject oneObj in colDrawing)
            {
                oneDrawing = null;
                if (oneObj.RelatedClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAPDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAP2DDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAPCAPPDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    // 3D drawings come from EAP3DDrawingEntity.GetEntity through an as-cast. If
                    // the result is not an EAPDrawingEntity, the cast yields null and the entry is
                    // skipped by the check below.
                    oneDrawing = EAP3DDrawingEntity.GetEntity(oneObj.RelatedOject) as EAPDrawingEntity;
                }

                // Null here covers both an unknown class ID and a failed 3D cast.
                if (null == oneDrawing)
                {
                    continue;
                }

                // Stores this product and the joining link on the drawing. CutToMe later calls a
                // one-argument LinkObjectOfToParent with the parent's raw object to get the link
                // it passes to Move.
                oneDrawing.LinkObjectOfToParent(RawObject as IGalvazoObject, oneObj.LinkObject);
                ret.Add((IEAPDrawingEntity)oneDrawing);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Makes the same class selection as RelatedDrawings, but each result pairs the drawing
        /// with its link, wrapped as EAPPrd2DrawingEntity, so the caller gets the link's attributes
        /// as well.
        /// </summary>
        public CompositeEntity[] RelatedDrawingLink()
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> colDrawing = null;
            try
            {
                colDrawing = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                    (EAPRelationNames.ProductWithDocument, null);
            }
            catch (Exception ex)
            {
                return new CompositeEntity[] { };
            }

            List<CompositeEntity> ret = new List<CompositeEntity>();
            EAPDrawingEntity oneDrawing;
            foreach (IGalvazoCompositeObject oneObj in colDrawing)
            {
                oneDrawing = null;
                if (oneObj.RelatedClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAPDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAP2DDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    oneDrawing = EAPEntityFactory<EAPCAPPDrawingEntity>.GetEntity(oneObj.RelatedOject);
                }
                else if (oneObj.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    oneDrawing = EAP3DDrawingEntity.GetEntity(oneObj.RelatedOject) as EAPDrawingEntity;
                }

                if (null == oneDrawing)
                {
                    continue;
                }

                oneDrawing.LinkObjectOfToParent(RawObject as IGalvazoObject, oneObj.LinkObject);
                ret.Add(new CompositeEntity(oneDrawing, EAPEntityFactory<EAPPrd2DrawingEntity>.GetEntity(oneObj.LinkObject)));
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Hands this product and the "drawing" class to LotInputFile in a user transaction.
        /// filePaths starts empty and is passed by ref, and whatever the call leaves in it is
        /// discarded. The method returns true whenever no exception escapes, however many files
        /// were actually imported.
        /// </summary>
        public bool ImportDrawings()
        {
            try
            {
                List<string> filePaths = new List<string>();

                EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile(RawObject as IGalvazoObject, "drawing", -1, EnumTransactionMode.USER_TRANSACTION, ref filePaths);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Same as ImportDrawings, with the "CappDocument" class.
        /// </summary>
        public bool ImportCAPPDocuments()
        {
            try
            {
                List<string> filePaths = new List<string>();

                EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile(RawObject as IGalvazoObject, "CappDocument", -1, EnumTransactionMode.USER_TRANSACTION, ref filePaths);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Same as ImportDrawings, with the "3DDocument" class.
        /// </summary>
        public bool Import3DDocuments()
        {
            try
            {
                List<string> filePaths = new List<string>();
                EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile(RawObject as IGalvazoObject, "3DDocument", -1, EnumTransactionMode.USER_TRANSACTION, ref filePaths);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Exports this product's "drawing" documents through OutputFileInPS. Any exception is
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void ExportDrawings()
        {
            try
            {
                EAPLibEngine.Instance.CurSession.DocumentManager.OutputFileInPS(RawObject as IGalvazoObject, "drawing");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as ExportDrawings, with the "CappDocument" class.
        /// </summary>
        public void ExportCAPPDocuments()
        {
            try
            {
                EAPLibEngine.Instance.CurSession.DocumentManager.OutputFileInPS(RawObject as IGalvazoObject, "CappDocument");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as ExportDrawings, with the "3DDocument" class.
        /// </summary>
        public void Export3DDocuments()
        {
            try
            {
                EAPLibEngine.Instance.CurSession.DocumentManager.OutputFileInPS(RawObject as IGalvazoObject, "3DDocument");
            }
            catch
            {
            }
        }

        public bool AllowNew2DDrawing()
        {
            // The first call asks the current user whether a 2D drawing may be created under this
            // product through DocumentInProduct, and keeps the answer on this instance. Later
            // calls reuse it, so a permission change during the session is not seen. The new
            // EAP2DDrawingEntity is created only to read its ClassID.
            if (!mAllowNew2DDrawingTag)
            {
                mAllowNew2DDrawing = EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(new EAP2DDrawingEntity().ClassID, RawObject as IGalvazoObject, EAPRelationClass.DocumentInProduct);
                mAllowNew2DDrawingTag = true;
            }

            // This runs on every call, after the cache, so a checked-out or frozen product always
            // reports false. The cached flag is left as is, so the answer follows the state when
            // it changes back.
            if (State == EntityState.CHECKED_OUT || State == EntityState.FROZEN)
            {
                return false;
            }
            return mAllowNew2DDrawing;
        }

        public bool AllowNewPart()
        {
            // Follows the same caching pattern as AllowNew2DDrawing, but checks the part class
            // against TopAssemblyInProd. As there, a checked-out or frozen product reports false
            // whatever the cached answer is.
            if (!mAllowNewPartTag)
            {
                mAllowNewPart = EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(new EAPPartEntity().ClassID, RawObject as IGalvazoObject, EAPRelationClass.TopAssemblyInProd);
                mAllowNewPartTag = true;
            }

            if (State == EntityState.CHECKED_OUT || State == EntityState.FROZEN)
            {
                return false;
            }
            return mAllowNewPart;
        }
        /// <summary>
        /// Chooses the document class from drawingType, attaches the file to this product through
        /// DocumentInProduct, and wraps the master it gets back. Failures are written to debug
        /// output and give null.
        /// </summary>
        public IEAPDrawingEntity AttachFile(DrawingType drawingType, string FilePath)
        {
            try
            {
                string linkClass = "";
                if(drawingType == DrawingType.DWG){
                    linkClass = "drawing";
                }
                else if(drawingType == DrawingType.CAPP){
                    linkClass = "CappDocument";
                    // For CAPP, the text after the last dot decides the class. Example: "plan.CXP"
                    // lowercases to "cxp" and stays CappDocument; "sheet.dwg" becomes drawing;
                    // "a.b.cxp" uses "cxp"; a path with no dot, or a null path, stays
                    // CappDocument.
                    if(null != FilePath && FilePath.Contains(".")){
                        int pos = FilePath.LastIndexOf(".");
                        if(FilePath.Substring(pos+1).ToLower() == "cxp")
                        {
                            linkClass = "CappDocument";
                        }
                        else
                        {
                            linkClass = "drawing";
                        }

                    }
                }
                else if (drawingType == DrawingType.HIT3D)
                {
                    linkClass = "3DDocument";
                }
                else
                {
                    linkClass = "Document";
                }
                // Runs in an internal transaction, where the Import methods use a user
                // transaction.
                IGalvazoMaster oMater =
                    EAPLibEngine.Instance.CurSession.DocumentManager.AttachFileToProduct(RawObject as IGalvazoObject,
                    linkClass, EAPRelationClass.DocumentInProduct, FilePath, EnumTransactionMode.INTERNAL_TRANSACTION);
                // ChildrenChanged is raised whether or not a master came back. A null return
                // without an exception means the attach produced no master.
                if (null != oMater)
                {
                    IEAPDrawingEntity oDra = EAPDrawingEntity.GetEntity(oMater.ClassId, oMater.ObjectId);
                    EventSender.ChildrenChanged();
                    return oDra;
                }
                EventSender.ChildrenChanged();
                return null;
            }
            catch(Exception ex)
            {
                // The exception path writes to debug output only; it raises no event and shows no
                // dialog.
                System.Diagnostics.Debug.WriteLine("Product entity attach file error:" + ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Maps drawingType to a class as AttachFile does, but CAPP gets no extension check here.
        /// Every path assigns both out parameters, and any failure leaves both null.
        /// </summary>
        public void AttachFileAsChild(DrawingType drawingType, string FilePath, bool UpdatePartStructure, bool KeepCheckout, out IEAPDrawingEntity NewDocumnet, out IEAPPrd2PartEntity LinkEntity)
        {
            try
            {
                string linkClass = "";
                if (drawingType == DrawingType.DWG)
                {
                    linkClass = "drawing";
                }
                else if (drawingType == DrawingType.CAPP)
                {
                    linkClass = "CappDocument";
                }
                else if (drawingType == DrawingType.HIT3D)
                {
                    linkClass = "3DDocument";
                }
                else
                {
                    linkClass = "Document";
                }

                IGalvazoMaster oMater = null;
                IGalvazoObject oNewPart = null;

                // The file is loaded into a new part under this product. The document and the new
                // part come back through the two out arguments. UpdatePartStructure is not passed
                // on.
                EAPLibEngine.Instance.CurSession.DocumentManager.InputFileToNewPart(
                    RawObject as IGalvazoObject,                               //父产品
                    linkClass,                                            //文档类型
                    FilePath,                                             //文件路径
                    KeepCheckout,                                         //检出
                    EnumTransactionMode.INTERNAL_TRANSACTION,             //事务
                    out oMater,
                    out oNewPart);

                // Raised before the out values are filled, including when no master came back.
                EventSender.ChildrenChanged();
                if (null == oMater)
                {
                    NewDocumnet = null;
                    LinkEntity = null;
                }
                else
                {
                    NewDocumnet = EAPDrawingEntity.GetEntity(oMater.ClassId, oMater.ObjectId);
                    // Looks up the link between this product and the new part, so the caller gets
                    // the product-to-part link. If none is found, NewDocumnet is still set while
                    // LinkEntity is null.
                    IGalvazoLinkObject oLinkObject = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(RawObject as IGalvazoObject, oNewPart);
                    if (null != oLinkObject)
                    {
                        LinkEntity = EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(oLinkObject);
                    }
                    else
                    {
                        LinkEntity = null;
                    }
                }
            }
            catch (Exception)
            {
                // Out parameters must be assigned on every path, so the catch sets both to null.
                NewDocumnet = null;
                LinkEntity = null;
            }
        }
        #endregion
        #region 以当前实体为基本 剪切粘贴+引用 2011.11.11

        /// <summary>
        /// Moves a part or drawing from its current parent to this product in a user transaction.
        /// Either argument being null, or any type combination not handled below, returns false
        /// without a dialog.
        /// </summary>
        public bool CutToMe(IEAPEntityBase _SourceEntity, IEAPEntityBase _SourceParentEntity)
        {
            if ((null == _SourceEntity) || (null == _SourceParentEntity))
            {
                return false;
            }

            try
            {
                // For a part, the source parent must be a part-to-part or product-to-part link
                // entity, and its RawObject is cast to IGalvazoLinkObject as the link to leave.
                if (_SourceEntity is IEAPPartEntity && (_SourceParentEntity is IEAPPart2PartEntity || _SourceParentEntity is EAPPrd2PartEntity))
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move(RawObject as IGalvazoObject,
                        EAPRelationClass.TopAssemblyInProd,
                        (IGalvazoObject)(_SourceEntity as EAPEntityBase).RawObject,
                        (IGalvazoLinkObject)(_SourceParentEntity as EAPEntityBase).RawObject,
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else if (_SourceEntity is IEAPDrawingEntity && (_SourceEntity as IEAPDrawingEntity).IsContainToParentLink(_SourceParentEntity))
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move(RawObject as IGalvazoObject,
                        EAPRelationClass.DocumentInProduct,
                        (IGalvazoObject)(_SourceEntity as EAPEntityBase).RawObject,
                        (_SourceEntity as EAPDrawingEntity).LinkObjectOfToParent((IGalvazoObject)(_SourceParentEntity as EAPEntityBase).RawObject),
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user in a modal warning box built from localized
                // strings plus the exception message, and then false is returned.
                MessageBox.Show(LangHelper.GetString("EAPServiceCutPasteError") + ex.Message + "】"
                    , LangHelper.GetString("EAPServiceCutPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

        }

        /// <summary>
        /// Copies the pasted entity under this product: a part through TopAssemblyInProd, a drawing
        /// through DocumentInProduct. The part test comes first, so an entity that is both goes the
        /// part route. A failure shows a warning box and returns false.
        /// </summary>
        public bool CopyToMe(IEAPEntityBase _PasteEntity)
        {
            if (null == _PasteEntity)
            {
                return false;
            }

            try
            {
                if (_PasteEntity is IEAPPartEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy(RawObject as IGalvazoObject,
                        EAPRelationClass.TopAssemblyInProd,
                        (IGalvazoObject)(_PasteEntity as EAPEntityBase).RawObject,
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy(RawObject as IGalvazoObject,
                        EAPRelationClass.DocumentInProduct,
                        (IGalvazoObject)(_PasteEntity as EAPEntityBase).RawObject,
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(LangHelper.GetString("EAPServiceCopyPasteError") + ex.Message + "】"
                    , LangHelper.GetString("EAPServiceCopyPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Has the same shape as CopyToMe but calls Reference, so the existing object is linked
        /// under this product rather than duplicated.
        /// </summary>
        public bool ReferenceToMe(IEAPEntityBase _PasteEntity)
        {
            if (null == _PasteEntity)
            {
                return false;
            }

            try
            {
                if (_PasteEntity is IEAPPartEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference(RawObject as IGalvazoObject,
                        EAPRelationClass.TopAssemblyInProd,
                        (IGalvazoObject)(_PasteEntity as EAPEntityBase).RawObject,
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference(RawObject as IGalvazoObject,
                        EAPRelationClass.DocumentInProduct,
                        (IGalvazoObject)(_PasteEntity as EAPEntityBase).RawObject,
                        EnumTransactionMode.USER_TRANSACTION);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(LangHelper.GetString("EAPServiceRefPasteError") + ex.Message + "】"
                    , LangHelper.GetString("EAPServiceRefPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Maps drawingType to a document class as AttachFileAsChild does, then loads the list in
        /// one LotInputFile call, passing the numeric drawingType where the Import methods pass -1.
        /// There is no catch and no ChildrenChanged here. Because the list is passed by ref, the
        /// call may replace the list the parameter refers to.
        /// </summary>
        public void AttachFilesAsChild(DrawingType drawingType, List<string> filePaths)
        {
            string linkClass ="";
            if (drawingType == DrawingType.DWG)
            {
                linkClass = "drawing";
            }
            else if (drawingType == DrawingType.CAPP)
            {
                linkClass = "CappDocument";
            }
            else if (drawingType == DrawingType.HIT3D)
            {
                linkClass = "3DDocument";
            }
            else
            {
                linkClass = "Document";
            }
            EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile(RawObject as IGalvazoObject, linkClass, (int)drawingType, EnumTransactionMode.INTERNAL_TRANSACTION, ref filePaths);
        }
    }

}
