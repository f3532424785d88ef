/*
 * Wraps one stored folder object as an entity that lists, links, imports, exports and prints the
 * drawings and sub-folders under it, and runs batch lifecycle actions over them. Listing goes
 * through Children and GetAllMaterDrawing: each queries the session object store, picks an entity
 * type from each related class ID, and records in each returned entity the link that ties it to
 * this folder. CutToMe and DeleteToParentLink later depend on those recorded links. The recursive
 * helpers walk the same two lists, act on each drawing first, then descend into child folders and
 * stop at the first child that reports failure. The creation-right checks for 2D, CAPP and
 * sub-folders are cached per instance and cleared by Refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;
using System.Data;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// RawObject, State, Insert, Exists, Delete and EventSender are not declared in this class, so
    /// they come from the EAPEntityBase base chain; EventSender is what raises ChildrenChanged and
    /// AfterCheckIn here.
    /// </summary>
    public class EAPFolderEntity : EAPEntityBase<IEAPFolderEntityEvent>, IEAPFolderEntity
    {
        /// <summary>
        /// Holds one link object per parent object, so a folder reached through several parents
        /// keeps a separate link for each. Children (on the entities it returns) and InsertToParent
        /// fill it; GetLinkObjectOfToParent, IsContainToParentLink and DeleteToParentLink read it.
        /// </summary>
        private Dictionary<IGalvazoObject, IGalvazoLinkObject> mLinkObjectOfToParents
            = new Dictionary<IGalvazoObject, IGalvazoLinkObject>();

        /// <summary>
        /// Cached answer of the 2D creation check. Its Tag partner stays false until
        /// AllowNew2DDrawing has queried the user's rights once, and Refresh sets it back to false.
        /// The CAPP and sub-folder pairs below follow the same value-and-tag scheme.
        /// </summary>
        private Boolean mAllowNew2DDrawing = true;
        private bool mAllowNew2DDrawingTag = false;
        private Boolean mAllowNewCAPPDrawing = true;
        private bool mAllowNewCAPPDrawingTag = false;
        private Boolean mAllowNewSubFolder = true;
        private bool mAllowNewSubFolderTag = false;

        /// <summary>
        /// Value-and-tag pair filled by AllowNew3DFolder, on the same pattern as the fields above.
        /// </summary>
        private Boolean mAllowNew3DFolder = true;
        private bool mAllowNew3DFolderTag = false;

        #region 构造函数
        public EAPFolderEntity() : base()
        {
        }

        #endregion

        #region 类型标识

        /// <summary>
        /// A fixed class identifier, reported without reading the wrapped object.
        /// </summary>
        public override short ClassID
        {
            get { return 1006; }
        }

        #endregion

        #region 静态创建方法
        /// <summary>
        /// Builds the top-level folder list from a fresh FolderOfProduct object asked of the
        /// session store, so the returned array holds exactly one element.
        /// </summary>
        static internal EAPFolderEntity[] GetAllRootFolders()
        {
            List<EAPFolderEntity> vResult = new List<EAPFolderEntity>();


            IGalvazoObject vRootFolderOfProductObj = EAPLibEngine.Instance.CurSession.ObjectStore.NewObject("FolderOfProduct") as IGalvazoObject;

            EAPFolderOfProductEntity vNewRootFolderOfProduct = new EAPFolderOfProductEntity();
            // Init must bind the entity to the store object before the ObjectId check, because
            // setting Name writes through that object.
            vNewRootFolderOfProduct.Init(vRootFolderOfProductObj);

            // With an ObjectId of 0, the localized resource string is written into the object's
            // name field; any other ID keeps the stored name.
            if (vRootFolderOfProductObj.ObjectId == 0)
            {
                vNewRootFolderOfProduct.Name = LangHelper.GetString("EAPServiceCommonDoc");
            }
            vResult.Add(vNewRootFolderOfProduct);

            return vResult.ToArray();
        }

        /// <summary>
        /// Lists the drawings reached from a newly requested FolderOfProduct object through the
        /// FolderWithDocuments association. No parent links are recorded on the returned entities.
        /// </summary>
        static internal IEAPDrawingEntity[] GetAllRootDrawings()
        {
            IGalvazoObject vNewRootFolder = EAPLibEngine.Instance.CurSession.ObjectStore.NewObject("FolderOfProduct") as IGalvazoObject;
            IGalvazoReadOnlyCollection<IGalvazoObject> vAllRootDrawing = vNewRootFolder.RetrieveAssociatedObjects("FolderWithDocuments", null);

            // The array is created as EAPDrawingEntity[] but typed as the interface. Under array
            // covariance, each element stored must be an EAPDrawingEntity or null, or the store
            // throws ArrayTypeMismatchException.
            IEAPDrawingEntity[] vResult = new EAPDrawingEntity[vAllRootDrawing.Count];

            int index = 0;
            foreach (IGalvazoObject vIterator in vAllRootDrawing)
            {
                vResult[index] = EAPDrawingEntity.GetEntity(vIterator);
                ++index;
            }

            return vResult;
        }
        /// <summary>
        /// Runs the same root query as GetAllRootDrawings but keeps each link. Every
        /// CompositeEntity pairs the drawing, resolved from the related class and object IDs, with
        /// its link wrapped as an EAPFolder2DrawingEntity.
        /// </summary>
        static internal CompositeEntity[] GetAllRootDrawingLink()
        {
            IGalvazoObject vNewRootFolder = EAPLibEngine.Instance.CurSession.ObjectStore.NewObject("FolderOfProduct") as IGalvazoObject;
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> vAllRootDrawings = vNewRootFolder.RetrieveAssociatedObjectsAndLinks("FolderWithDocuments", null);

            CompositeEntity[] vResult = new CompositeEntity[vAllRootDrawings.Count];

            int index = 0;
            foreach (IGalvazoCompositeObject curCompositeIterator in vAllRootDrawings)
            {
                vResult[index++] = new CompositeEntity(
                    EAPDrawingEntity.GetEntity(curCompositeIterator.RelatedClassID, curCompositeIterator.RelatedObjectID),
                    EAPEntityFactory<EAPFolder2DrawingEntity>.GetEntity(curCompositeIterator.LinkObject));
            }

            return vResult;
        }

        /// <summary>
        /// Goes through the static GetEntity further down, so it returns null for any class ID
        /// other than the plain or 3D folder class, including the product folder class.
        /// </summary>
        public IEAPFolderEntity GetFolder(short ClassID,int ObjectID)
        {
            return GetEntity(ClassID,ObjectID);
        }
        #endregion

        #region 强数据属性
        /// <summary>
        /// Reads and writes the raw field keyed "name"; Description below uses the key
        /// "Description". Both keys are passed exactly as written.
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
                return RawObject.GetValueAsString("Description");
            }

            set
            {
                RawObject.SetValue("Description", value);
            }
        }
        /// <summary>
        /// Returns false for every instance of this class; nothing is read from the raw object.
        /// </summary>
        public Boolean Is3DFolder
        {
            get
            {
                return false;
            }
            set
            {
                // Not stored: a 3D folder is its own class (EAP3DFolderEntity), and the folder's
                // name stays as it is.
            }

        }

        #endregion

        #region 弱数据属性
        /// <summary>
        /// Queries the store under the ParentFolder relation on every read and builds new entity
        /// objects each time. Loops that read Children in both their bound and their body therefore
        /// repeat the query on each access.
        /// </summary>
        public IEAPFolderEntity[] Children
        {
            get
            {
                IGalvazoReadOnlyCollection<IGalvazoCompositeObject> vResult;
                try
                {
                    vResult = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                        ("ParentFolder", null);
                }
                catch
                {
                    // Any failure of the query yields an empty array instead of an exception.
                    return new IEAPFolderEntity[0];
                }
                List<IEAPFolderEntity> vList = new List<IEAPFolderEntity>();

                foreach (IGalvazoCompositeObject curCompositeObj in vResult)
                {
                    // The variable is typed EAPFolderEntity, so each branch must produce one; the
                    // plain, 3D and product folder entities all assign to it.
                    EAPFolderEntity vNewFolder = null;
                    if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPFolderEntity>.ClassID)
                    {
                        vNewFolder = EAPEntityFactory<EAPFolderEntity>
                            .GetEntity(curCompositeObj.RelatedOject);
                    }
                    else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAP3DFolderEntity>.ClassID)
                    {
                        vNewFolder = EAPEntityFactory<EAP3DFolderEntity>
                            .GetEntity(curCompositeObj.RelatedOject);
                    }
                    else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPFolderOfProductEntity>.ClassID)
                    {
                        vNewFolder = EAPEntityFactory<EAPFolderOfProductEntity>
                            .GetEntity(curCompositeObj.RelatedOject);
                    }
                    else
                    {
                        // Related objects of any other class are left out of the result.
                        continue;
                    }

                    // Stores this folder's link on the child entity. CutToMe and
                    // DeleteToParentLink on that child can only find a link recorded here or by
                    // InsertToParent.
                    vNewFolder.SetLinkObjectOfToParent(RawObject as IGalvazoObject, curCompositeObj.LinkObject);

                    vList.Add(vNewFolder);
                }

                return vList.ToArray();
            }
        }

        /// <summary>
        /// Variant that uses the FolderWithDocuments association directly. It resolves every object
        /// by class and object ID without filtering by type, records no parent links, and lets
        /// query exceptions propagate.
        /// </summary>
        public IEAPDrawingEntity[] GetAllMaterDrawing_Bak()
        {
            IGalvazoReadOnlyCollection<IGalvazoObject> vResult = (RawObject as IGalvazoObject).RetrieveAssociatedObjects("FolderWithDocuments", null);

            // The same covariance rule as GetAllRootDrawings applies: every element stored must be
            // an EAPDrawingEntity.
            IEAPDrawingEntity[] vDrawingList = new EAPDrawingEntity[vResult.Count];
            int index = 0;
            foreach (IGalvazoObject curIterator in vResult)
            {

                vDrawingList[index] = EAPDrawingEntity.GetEntity(curIterator.ClassId, curIterator.ObjectId);

                index++;
            }
            return vDrawingList;
        }

        /// <summary>
        /// Lists this folder's drawings together with their links under FolderWithDocuments. Every
        /// recursive action below starts from this list.
        /// </summary>
        public IEAPDrawingEntity[] GetAllMaterDrawing()
        {


            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> vResult;
            try
            {
                vResult = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                    ("FolderWithDocuments", null);
            }
            catch
            {
                // A failed query gives an empty list, so the recursive actions treat the folder as
                // having no drawings.
                return new IEAPDrawingEntity[0];
            }
            List<IEAPDrawingEntity> vList = new List<IEAPDrawingEntity>();

            foreach (IGalvazoCompositeObject curCompositeObj in vResult)
            {
                EAPDrawingEntity vNewRawing = null;
                // Accepts four drawing classes: plain, 2D, CAPP and 3D; anything else is skipped.
                // The 3D case goes through the shared EAPDrawingEntity.GetEntity resolver, and its
                // result is cast.
                if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAPDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAP2DDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAPCAPPDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPDrawingEntity.GetEntity(curCompositeObj.RelatedOject) as EAPDrawingEntity;
                }
                else
                {
                    continue;
                }


                // Hands the drawing this folder and its link, as Children does for folders;
                // CutToMe later calls the one-argument form with the parent to get the link it
                // moves.
                vNewRawing.LinkObjectOfToParent(RawObject as IGalvazoObject, curCompositeObj.LinkObject);

                vList.Add(vNewRawing);
            }

            return vList.ToArray();
        }

        /// <summary>
        /// Uses the same type dispatch as GetAllMaterDrawing but returns each drawing paired with
        /// its link wrapped as an EAPFolder2DrawingEntity. Here the 3D case goes through the typed
        /// factory.
        /// </summary>
        public CompositeEntity[] GetAllMasterDrawingLink()
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> vResult;
            try
            {
                vResult = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks
                    ("FolderWithDocuments", null);
            }
            catch
            {
                // A failed query returns an empty array.
                return new CompositeEntity[0];
            }
            List<CompositeEntity> vList = new List<CompositeEntity>();

            foreach (IGalvazoCompositeObject curCompositeObj in vResult)
            {
                EAPDrawingEntity vNewRawing = null;
                if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAPDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAP2DDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAPCAPPDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }

                else if (curCompositeObj.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    vNewRawing = EAPEntityFactory<EAP3DDrawingEntity>
                        .GetEntity(curCompositeObj.RelatedOject);
                }
                else
                {
                    continue;
                }


                vNewRawing.LinkObjectOfToParent(RawObject as IGalvazoObject, curCompositeObj.LinkObject);

                vList.Add(new CompositeEntity(vNewRawing,
                    EAPEntityFactory<EAPFolder2DrawingEntity>.GetEntity(curCompositeObj.LinkObject)));
            }

            return vList.ToArray();
        }
        #endregion

        #region 确省行为
        /// <summary>
        /// Downloads the current iteration of each drawing in this folder into TargetDirectory.
        /// With IsRecursive it also does this for every sub-folder at any depth.
        /// </summary>
        public Boolean DownLoadFile(string TargetDirectory, Boolean IsConvert, Boolean IsRecursive)
        {
            return RecursiveDownLoadFile(this, TargetDirectory, IsConvert, IsRecursive);
        }



        /// <summary>
        /// A failed download is only logged through Debug.Print, and the loop goes on. A sub-folder
        /// returning false ends the walk with false, and so does any exception. This method removes
        /// nothing already written.
        /// </summary>
        private Boolean RecursiveDownLoadFile(EAPFolderEntity FolderEntity, string TargetDirectory, Boolean IsConvert, Boolean IsRecursive)
        {
            try
            {
                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;
                    // The drawing's raw object is used as an IGalvazoMaster so that its
                    // CurrentIterator names the iteration to download.
                    IGalvazoMaster CurMaster = curDrawing.RawObject as IGalvazoMaster;
                    Boolean vDownOk = EAPLibEngine.Instance.CurSession.DocumentManager.DownloadIterationFile(CurMaster.CurrentIterator, TargetDirectory, IsConvert);

                    if (!vDownOk)
                    {
                        Debug.Print("存在文件没有成功下载!");
                    }
                }

                if (IsRecursive)
                {
                    // Children is read twice per step here, once for the bound and once for the
                    // item, and each read is a fresh store query.
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        // Children fills its list with EAPFolderEntity instances, so this cast
                        // keeps the object.
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveDownLoadFile(vIterator, TargetDirectory, IsConvert, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates and inserts a one-level link from this folder to SubFolder with an empty
        /// property list. InsertToParent passes the same 1031 value, so both build their link from
        /// the same first argument.
        /// </summary>
        public Boolean LinkSubFodler(IEAPFolderEntity SubFolder)
        {
            try
            {
                IGalvazoObject vParentObj = this.RawObject as IGalvazoObject;
                // SubFolder must be an EAPFolderEntity. For any other implementation, the cast
                // gives null, the dereference throws, and the catch turns that into false.
                IGalvazoObject vSubObj = (SubFolder as EAPFolderEntity).RawObject as IGalvazoObject;
                IGalvazoLinkObject vLinkObj
                    = EAPLibEngine.Instance.CurSession.ObjectStore.NewOneLevelLink((short)1031, vParentObj, vSubObj, new List<IGalvazoObjectProperty>());

                vLinkObj.Insert();

                return true;
            }
            catch (Exception)
            {
                return false;
            }


        }

        /// <summary>
        /// Looks up the stored link between this folder and SubFolder and calls Delete on that link
        /// object only. Any exception in the lookup or the delete gives false.
        /// </summary>
        public Boolean UnLinkSubFolder(IEAPFolderEntity SubFolder)
        {

            try
            {
                IGalvazoObject vParentObj = RawObject as IGalvazoObject;
                IGalvazoObject vSubObj = (SubFolder as EAPFolderEntity).RawObject as IGalvazoObject;

                IGalvazoLinkObject vLinkObj
                    = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(vParentObj, vSubObj);

                vLinkObj.Delete();

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Imports one local file as a new document under this folder and returns its entity, or
        /// null on any failure.
        /// </summary>
        public IEAPDrawingEntity AttachFile(DrawingType drawingType, string FileName, Boolean keepCheckout)
        {

            try
            {
                string vClassName = "";
                // The document class follows the drawing type: CAD gives "drawing", CAPP
                // "CappDocument", CAM3D "3DDocument", and every other value "Document". For
                // example, DrawingType.CAPP stores the file as a "CappDocument".
                if (drawingType == DrawingType.CAD)
                {
                    vClassName = "drawing";
                }
                else if (drawingType == DrawingType.CAPP)
                {
                    vClassName = "CappDocument";
                }
                else if (drawingType == DrawingType.CAM3D)
                {
                    vClassName = "3DDocument";
                }
                else
                {
                    vClassName = "Document";
                }
                // keepCheckout is passed straight to the import, which runs in transaction mode
                // NONE.
                IGalvazoMaster vNewDocument = EAPLibEngine.
                    Instance.CurSession.DocumentManager.InputFile((RawObject as IGalvazoObject), vClassName, FileName, keepCheckout, EnumTransactionMode.NONE);

                // Resolves the new document again by its class and object ID, so the returned
                // entity matches its drawing type.
                IEAPDrawingEntity vResult = EAPDrawingEntity.GetEntity(vNewDocument.ClassId, vNewDocument.ObjectId);

                // ChildrenChanged fires only after both the import and the lookup succeed.
                EventSender.ChildrenChanged();

                return vResult;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Imports several files in one LotInputFile call in ATOMIC transaction mode, using the
        /// same type-to-class mapping as AttachFile.
        /// </summary>
        public Boolean AttachFiles(DrawingType drawingType, string[] FileNames, Boolean keepCheckout)
        {

            try
            {
                string vClassName = "";
                if (drawingType == DrawingType.CAD)
                {
                    vClassName = "drawing";
                }
                else if (drawingType == DrawingType.CAPP)
                {
                    vClassName = "CappDocument";
                }
                else if (drawingType == DrawingType.CAM3D)
                {
                    vClassName = "3DDocument";
                }
                else
                {
                    vClassName = "Document";
                }

                // The array is boxed into an object because LotInputFile takes the file list by
                // ref as object.
                object vFileNames = FileNames;

                EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile
                    (RawObject as IGalvazoObject, vClassName, EnumTransactionMode.ATOMIC, ref vFileNames, keepCheckout);

                // True is returned once LotInputFile returns without throwing; vFileNames is not
                // read back.
                EventSender.ChildrenChanged();

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Attaches an existing drawing's file, taken from its Location, to this folder under the
        /// DocumentInFolder relation in mode NONE.
        /// </summary>
        public Boolean LinkDrawing(IEAPDrawingEntity CurDrawing)
        {

            try
            {
                string vClassName = "";
                // The class name comes from the drawing's class ID: plain and 2D drawings both map
                // to "drawing", CAPP to "CappDocument", 3D to "3DDocument", and anything else to
                // "Document".
                if (CurDrawing.ClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    vClassName = "drawing";
                }
                else if (CurDrawing.ClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    vClassName = "drawing";
                }
                else if (CurDrawing.ClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    vClassName = "CappDocument";
                }
                else if (CurDrawing.ClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    vClassName = "3DDocument";
                }
                else
                {
                    vClassName = "Document";
                }

                EAPLibEngine.Instance.CurSession.DocumentManager.AttachFile(RawObject as IGalvazoObject, vClassName, "DocumentInFolder", CurDrawing.Location, EnumTransactionMode.NONE);

                EventSender.ChildrenChanged();

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Removes the link between this folder and the drawing, found by the pair of objects, then
        /// raises ChildrenChanged; only the link's Delete is called.
        /// </summary>
        public Boolean UnLinkDrawing(IEAPDrawingEntity CurDrawing)
        {

            try
            {
                IGalvazoObject vParentObj = (RawObject as IGalvazoObject);
                // CurDrawing must be an EAPDrawingEntity to reach its raw object; otherwise the
                // dereference throws and the result is false.
                IGalvazoObject vDrawingObj = (CurDrawing as EAPDrawingEntity).RawObject as IGalvazoObject;

                IGalvazoLinkObject vLinkObject = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(vParentObj, vDrawingObj);
                vLinkObject.Delete();

                EventSender.ChildrenChanged();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Entry point for deletion: RecursiveDelete does the work, and an exception gives false.
        /// </summary>
        public Boolean DeleteCurFolder(Boolean IsRecursive)
        {

            try
            {
                return RecursiveDelete(this, IsRecursive);
            }
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// Calls Delete on every drawing entity in the folder, not just on its link. With
        /// IsRecursive it then handles each sub-folder the same way and finally deletes this
        /// folder. With IsRecursive false, only the drawings are deleted and the folder stays.
        /// </summary>
        private Boolean RecursiveDelete(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {
                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                // The drawings array is a snapshot taken before the loop, so deleting entries does
                // not change its indexing.
                for (int i = vAllMaterDrwingList.Length - 1; i >= 0; i--)
                {
                    EAPDrawingEntity _curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    //删除这个文件对象
                    _curDrawing.Delete();
                }

                if (IsRecursive)
                {
                    // Children is re-queried on each step. Counting down keeps i below the list's
                    // length as the list shrinks once each child folder has deleted itself.
                    for (int i = FolderEntity.Children.Length - 1; i >= 0; i--)
                    {
                        EAPFolderEntity vCurFolderEntity = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveDelete(vCurFolderEntity, IsRecursive);

                        // A failing sub-folder stops the walk with false; this method does not
                        // restore anything deleted before the failure.
                        if (!vReduceOk)
                        {
                            return false;
                        }

                    }

                    //最后删除自身这个节点
                    FolderEntity.Delete();
                }

                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Checks in the drawings of this folder, and of its sub-folders with IsRecursive, then
        /// raises AfterCheckIn through EventSender.
        /// </summary>
        public Boolean CheckIn(Boolean IsRecursive)
        {
            try
            {
                RecursiveCheckInFile(this, IsRecursive);

                EventSender.AfterCheckIn();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only drawings whose CheckInOutState is LockSelf are checked in; others are left alone. A
        /// failed check-in is logged and skipped, while a failing sub-folder or an exception gives
        /// false.
        /// </summary>
        private Boolean RecursiveCheckInFile(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {
                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    if (curDrawing.CheckInOutState == StateExtEnum.LockSelf)
                    {
                        Boolean vCheckInOk = curDrawing.CheckIn();

                        if (!vCheckInOk)
                        {
                            Debug.Print("存在文件没有检入成功!");
                        }
                    }

                }

                if (IsRecursive)
                {
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveCheckInFile(vIterator, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the check-out walk over this folder, and its sub-folders with IsRecursive, then
        /// raises an event through EventSender.
        /// </summary>
        public Boolean CheckOut(Boolean IsRecursive)
        {
            try
            {
                RecursiveCheckOutFile(this, IsRecursive);

                EventSender.AfterCheckIn();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only drawings in state UnLock are checked out. The string returned by CheckOut is
        /// discarded, so this walk cannot tell a failed check-out.
        /// </summary>
        private Boolean RecursiveCheckOutFile(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {
                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    if (curDrawing.CheckInOutState == StateExtEnum.UnLock)
                    {
                        String vCheckOutIte = curDrawing.CheckOut();
                    }
                }

                if (IsRecursive)
                {
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveCheckOutFile(vIterator, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cancels check-out across this folder, recursively with IsRecursive, and returns the
        /// helper's result; no event is raised here.
        /// </summary>
        public Boolean UnDoCheckOut(Boolean IsRecursive)
        {
            try
            {
                if (RecursiveCancelCheckOutFile(this, IsRecursive))
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// As in the check-in walk, only LockSelf drawings are handled. A failed undo is logged,
        /// and the loop continues with the next drawing.
        /// </summary>
        private Boolean RecursiveCancelCheckOutFile(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {
                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    if (curDrawing.CheckInOutState == StateExtEnum.LockSelf)
                    {
                        Boolean vUnDoOk = curDrawing.UnDoCheckOut();

                        if (!vUnDoOk)
                        {
                            Debug.Print("存在文件没有取消检出成功!");
                        }
                    }

                }

                if (IsRecursive)
                {
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveCancelCheckOutFile(vIterator, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Releases the drawings of this folder, and of its sub-folders with IsRecursive, and
        /// returns the helper's result.
        /// </summary>
        public Boolean Release(Boolean IsRecursive)
        {
            try
            {
                if (RecursiveReleaseFile(this, IsRecursive))
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike check-in and check-out, no state filter is applied: Release is called on each
        /// drawing, and a false result is only logged.
        /// </summary>
        private Boolean RecursiveReleaseFile(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {

                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    Boolean vReleaseOk = curDrawing.Release();

                    if (!vReleaseOk)
                    {
                        Debug.Print("存在文件没有取消检出成功!");
                    }

                }

                if (IsRecursive)
                {
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveReleaseFile(vIterator, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same walk as Release, but it calls NewRelease on each drawing.
        /// </summary>
        public Boolean NewRelease(Boolean IsRecursive)
        {
            try
            {
                if (RecursiveNewReleaseFile(this, IsRecursive))
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// NewRelease runs on every drawing regardless of its state. Failures are logged; a
        /// sub-folder failure or an exception returns false.
        /// </summary>
        private Boolean RecursiveNewReleaseFile(EAPFolderEntity FolderEntity, Boolean IsRecursive)
        {
            try
            {

                IEAPDrawingEntity[] vAllMaterDrwingList = FolderEntity.GetAllMaterDrawing();

                for (int i = 0; i < vAllMaterDrwingList.Length; i++)
                {
                    EAPDrawingEntity curDrawing = vAllMaterDrwingList[i] as EAPDrawingEntity;

                    Boolean vNewReleaseOk = curDrawing.NewRelease();

                    if (!vNewReleaseOk)
                    {
                        Debug.Print("存在文件没有取消检出成功!");
                    }

                }

                if (IsRecursive)
                {
                    for (int i = 0; i < FolderEntity.Children.Length; i++)
                    {
                        EAPFolderEntity vIterator = FolderEntity.Children[i] as EAPFolderEntity;
                        Boolean vReduceOk = RecursiveNewReleaseFile(vIterator, IsRecursive);

                        if (!vReduceOk)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }



        public override void FillDefaults()
        {

            base.FillDefaults();
        }

        public override void Retrieve()
        {
            base.Retrieve();
        }

        /// <summary>
        /// After the base refresh, clears the 2D, CAPP and sub-folder tags so the next matching
        /// Allow call asks the user's rights again.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            mAllowNew2DDrawingTag = false;
            mAllowNewCAPPDrawingTag = false;
            mAllowNewSubFolderTag = false;

        }
        #endregion

        #region actions

        #region 静态方法
        /// <summary>
        /// Resolves a folder entity by class and object ID. Only the plain and 3D folder classes
        /// are handled; every other class ID returns null.
        /// </summary>
        static internal EAPFolderEntity GetEntity(Int16 classid, Int32 objectid)
        {
            if (classid == EAPEntityFactory<EAPFolderEntity>.ClassID)
            {
                return EAPEntityFactory<EAPFolderEntity>.GetEntity(objectid);
            }
            else if (classid == EAPEntityFactory<EAP3DFolderEntity>.ClassID)
            {
                return EAPEntityFactory<EAP3DFolderEntity>.GetEntity(objectid);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// 从一个父节点把它剪切下来接到自己上面
        /// </summary>
        /// <param name="_SourceEntity"></param>
        /// <param name="_SourceParentEntity"></param>

        public bool CutToMe(IEAPEntityBase _SourceEntity, IEAPEntityBase _SourceParentEntity)
        {
            //判断是否为空
            if (_SourceEntity == null || _SourceParentEntity == null)
                return false;
            // A folder moves only when it holds a recorded link to the given parent, that is, when
            // it was obtained through that parent's Children or attached with InsertToParent;
            // otherwise the call falls through to false. A drawing moves under DocumentInFolder
            // using the link it reports for that parent. Both moves run in ATOMIC mode.
            try
            {
                //判断类型
                if (_SourceEntity is IEAPFolderEntity && (_SourceEntity as IEAPFolderEntity).IsContainToParentLink(_SourceParentEntity))
                {
                    //转移
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move
                        (RawObject as IGalvazoObject, "ChildFolder"
                        , (_SourceEntity as EAPEntityBase).RawObject as IGalvazoObject
                        , (_SourceEntity as EAPFolderEntity).GetLinkObjectOfToParent((_SourceParentEntity as EAPEntityBase).RawObject as IGalvazoObject), EnumTransactionMode.ATOMIC);

                }
                else if (_SourceEntity is IEAPDrawingEntity)
                {

                    //转移
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move
                        (RawObject as IGalvazoObject, "DocumentInFolder"
                        , (_SourceEntity as EAPEntityBase).RawObject as IGalvazoObject
                        , (_SourceEntity as EAPDrawingEntity).LinkObjectOfToParent((_SourceParentEntity as EAPEntityBase).RawObject as IGalvazoObject), EnumTransactionMode.ATOMIC);
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Errors are shown to the user in a modal warning box built from localized strings
                // plus the exception message. False is then returned, and no exception reaches the
                // caller.
                MessageBox.Show(LangHelper.GetString("EAPServiceCutPasteError") + e.Message + "】", LangHelper.GetString("EAPServiceCutPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

        }
        /// <summary>
        /// 把_PasteEntity拷贝到自己下面
        /// </summary>
        /// <param name="_PasteEntity"></param>
        public bool CopyToMe(IEAPEntityBase _PasteEntity)
        {
            //判断是否为空
            if (null == _PasteEntity)
                return false;

            // Copies the entity under this folder: folders under ChildFolder and drawings under
            // DocumentInFolder, both in ATOMIC mode. Other entity kinds return false.
            try
            {
                //判断类型
                if (_PasteEntity is IEAPFolderEntity)
                {
                    //拷贝
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy
                        (RawObject as IGalvazoObject, "ChildFolder"
                        , (_PasteEntity as EAPEntityBase).RawObject as IGalvazoObject, EnumTransactionMode.ATOMIC);

                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {

                    //拷贝
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy
                        (RawObject as IGalvazoObject, "DocumentInFolder"
                        , (_PasteEntity as EAPEntityBase).RawObject as IGalvazoObject, EnumTransactionMode.ATOMIC);

                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Uses the same modal warning path as CutToMe, with the copy-specific strings.
                MessageBox.Show
                    (LangHelper.GetString("EAPServiceCopyPasteError") + e.Message + "】", LangHelper.GetString("EAPServiceCopyPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        /// <summary>
        /// 把_PasteEntity引用到自己下面
        /// </summary>
        /// <param name="_PasteEntity"></param>
        public bool ReferenceToMe(IEAPEntityBase _PasteEntity)
        {
            //判断是否为空
            if (null == _PasteEntity)
                return false;

            // Adds a reference instead of a copy, under the same relation names and transaction
            // mode as CopyToMe.
            try
            {
                //判断类型
                if (_PasteEntity is IEAPFolderEntity)
                {
                    //引用
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference
                        (RawObject as IGalvazoObject, "ChildFolder"
                        , (_PasteEntity as EAPEntityBase).RawObject as IGalvazoObject, EnumTransactionMode.ATOMIC);

                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {

                    //引用
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference
                        (RawObject as IGalvazoObject, "DocumentInFolder"
                        , (_PasteEntity as EAPEntityBase).RawObject as IGalvazoObject, EnumTransactionMode.ATOMIC);

                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show
                    (LangHelper.GetString("EAPServiceRefPasteError") + e.Message + "】", LangHelper.GetString("EAPServiceRefPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Returns the link recorded for ParentObject, or null when none was recorded. The key must
        /// compare equal to the parent object given when the link was set.
        /// </summary>
        internal IGalvazoLinkObject GetLinkObjectOfToParent(IGalvazoObject ParentObject)
        {
            if (mLinkObjectOfToParents.ContainsKey(ParentObject))
            {
                return mLinkObjectOfToParents[ParentObject];
            }

            return null;
        }
        /// <summary>
        /// Adds or replaces the link for ParentObject, so a second call with the same parent
        /// overwrites the first. A null parent makes the dictionary throw ArgumentNullException.
        /// </summary>
        internal void SetLinkObjectOfToParent(IGalvazoObject ParentObject, IGalvazoLinkObject _LinkObject)
        {
            if (mLinkObjectOfToParents.ContainsKey(ParentObject))
            {
                mLinkObjectOfToParents[ParentObject] = _LinkObject;
            }
            else
            {
                mLinkObjectOfToParents.Add(ParentObject, _LinkObject);
            }
        }

        public Boolean IsContainToParentLink(IEAPEntityBase _OfParentEntity)
        {
            // True only if a link was recorded for this parent's raw object. _OfParentEntity must
            // be an EAPEntityBase; otherwise the null cast result is dereferenced and the
            // exception is not caught here.
            if (mLinkObjectOfToParents.ContainsKey((_OfParentEntity as EAPEntityBase).RawObject as IGalvazoObject))
            {
                return true;
            }

            return false;
        }

        public Boolean DeleteToParentLink(IEAPEntityBase _OfParentEntity)
        {
            try
            {
                // Deletes the link in the store before removing it from the map, so if Delete
                // throws, the entry stays and false is returned. With no recorded link, the result
                // is false.
                if (mLinkObjectOfToParents.ContainsKey((_OfParentEntity as EAPEntityBase).RawObject as IGalvazoObject))
                {
                    mLinkObjectOfToParents[(_OfParentEntity as EAPEntityBase).RawObject as IGalvazoObject].Delete();
                    mLinkObjectOfToParents.Remove((_OfParentEntity as EAPEntityBase).RawObject as IGalvazoObject);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts this folder, then links it under ParentFolderEntity using the same 1031 value as
        /// LinkSubFodler and a null property list.
        /// </summary>
        public bool InsertToParent(IEAPFolderEntity ParentFolderEntity)
        {
            try
            {
                if (Insert())
                {
                    IGalvazoLinkObject newLinkObject = EAPLibEngine.Instance.CurSession.ObjectStore.NewOneLevelLink
                        ((short)1031,
                        (ParentFolderEntity as EAPFolderEntity).RawObject as IGalvazoObject
                        , RawObject as IGalvazoObject, null);
                    // Only a link whose Insert reports success is recorded. True is returned once
                    // the folder itself is inserted, whether or not the link insert succeeded.
                    if (newLinkObject.Insert())
                    {
                        SetLinkObjectOfToParent((ParentFolderEntity as EAPFolderEntity).RawObject as IGalvazoObject, newLinkObject);
                    }

                    return true;
                }

            }
            catch
            {
            }
            // Reached when Insert returns false or anything throws.
            return false;
        }

        public bool LinkToProduct(IEAPProductEntity product)
        {
            try
            {
                // Inserts this folder first if it does not exist yet, because the link below needs
                // it. The link is built with LinkToRoleAObject, the value 3276 and an empty
                // property list.
                if (!this.Exists())
                    Insert();

                List<IGalvazoObjectProperty> vLinkPropertys = new List<IGalvazoObjectProperty>();

                (this.RawObject as IGalvazoObject).LinkToRoleAObject((short)3276, (product as EAPProductEntity).RawObject as IGalvazoObject, vLinkPropertys).Insert();

                return true;
            }
            catch
            {
                // Unlike the other actions, exceptions reach the caller; the bare rethrow keeps
                // the original stack trace.
                throw;
            }

        }


        /// <summary>
        /// 混合导入
        /// </summary>
        /// <returns></returns>
        public bool ImportLocalFolders()
        {

            // Shows a modal folder picker rooted at the Desktop. Cancel or an empty path returns
            // false; otherwise the chosen path is passed to InputFolder with this folder as the
            // target, in ATOMIC mode.
            try
            {
                List<string> vList = new List<string>();
                // WinForms dialogs need an STA UI thread, so this method must be called from one.
                FolderBrowserDialog vFolderBrowserDialog = new FolderBrowserDialog();

                vFolderBrowserDialog.RootFolder
                    = System.Environment.SpecialFolder.Desktop;
                vFolderBrowserDialog.ShowNewFolderButton = true;
                vFolderBrowserDialog.Description = LangHelper.GetString("EAPServiceDir");
                DialogResult vDialogResult = vFolderBrowserDialog.ShowDialog();

                if (vDialogResult == DialogResult.OK)
                {
                    if (vFolderBrowserDialog.SelectedPath != "")
                    {
                        EAPLibEngine.Instance.CurSession.DocumentManager.InputFolder((RawObject as IGalvazoObject), vFolderBrowserDialog.SelectedPath, EnumTransactionMode.ATOMIC);
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 创建一个子节点
        /// </summary>
        /// <returns></returns>
        public IEAPFolderEntity CreateChildFolder()
        {
            // Returns a new entity from the factory without linking it to this folder; calling
            // InsertToParent(this) on it inserts it and creates the link.
            return EAPEntityFactory<EAPFolderEntity>.NewEntity();
        }

        /// <summary>
        /// 将当前节点下面的文档输出到本地
        /// </summary>
        /// <param name="drawingClassName">文档类型</param>
        public void ExportDrawings(string drawingClassName)
        {
            try
            {
                EAPLibEngine.Instance.CurSession.DocumentManager.OutputFile(RawObject as IGalvazoObject, drawingClassName);
            }
            catch 
            {
                // Any failure is replaced by a new Exception with a localized message; the
                // original exception is not kept as the inner exception.
                throw new Exception(LangHelper.GetString("EAPServiceOutError"));
            }
        }

        #endregion

        #region 文档的动态创建

        /// <summary>
        /// 当前用户能否创建2维图
        /// </summary>
        /// <returns></returns>
        public Boolean AllowNew2DDrawing()
        {
            // The first call asks the current user's rights for a 2D drawing under
            // DocumentInFolder and caches the answer until Refresh clears the tag.
            if (!mAllowNew2DDrawingTag)
            {
                // The temporary 2D entity is built only to read its ClassID.
                mAllowNew2DDrawing =
                    //判断有无创建图档的权限
                EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(new EAP2DDrawingEntity().ClassID, RawObject as IGalvazoObject, "DocumentInFolder");
                mAllowNew2DDrawingTag = true;
            }
            //判断状态，如果是校审中、已发布不让创建节点
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                // The state override writes into the cached field. For example, with rights
                // granted the first call caches true; a call while OnRelease sets the field to
                // false; later calls then return false even after the state changes, until Refresh
                // clears the tag.
                mAllowNew2DDrawing = false;
            }
            return mAllowNew2DDrawing;
        }

        /// <summary>
        /// 当前用户能否创建CAPP图
        /// </summary>
        /// <returns></returns>
        public Boolean AllowNewCAPPDrawing()
        {
            // The CAPP check uses the same caching and state override as the 2D check, with the
            // CAPP class ID under DocumentInFolder.
            if (!mAllowNewCAPPDrawingTag)
            {
                mAllowNewCAPPDrawing =
                    //判断有无创建图档的权限
                EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(new EAPCAPPDrawingEntity().ClassID, RawObject as IGalvazoObject, "DocumentInFolder");


                mAllowNewCAPPDrawingTag = true;
            }
            //判断状态，如果是校审中、已发布不让创建节点
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                mAllowNewCAPPDrawing = false;
            }
            return mAllowNewCAPPDrawing;
        }

        /// <summary>
        /// 当前用户能否创建子节点
        /// </summary>
        /// <returns></returns>
        public Boolean AllowNewSubFolder()
        {
            if (!mAllowNewSubFolderTag)
            {
                // The sub-folder check uses the plain folder class ID under the ChildFolder
                // relation, with the same caching and state override.
                mAllowNewSubFolder =
                    //判断有无创建子节点的权限
                EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(EAPEntityFactory<EAPFolderEntity>.ClassID, RawObject as IGalvazoObject, "ChildFolder");

                mAllowNewSubFolderTag = true;
            }
            //判断状态，如果是校审中、已发布不让创建节点
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                mAllowNewSubFolder = false;
            }
            return mAllowNewSubFolder;
        }

        /// <summary>
        /// 当前用户能否创建3维子节点
        /// </summary>
        /// <returns></returns>
        public Boolean AllowNew3DFolder()
        {
            if (!mAllowNew3DFolderTag)
            {
                // The 3D folder check uses the 3D folder class ID under ChildFolder.
                mAllowNew3DFolder =
                    //判断有无创建子节点的权限
                EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(EAPEntityFactory<EAP3DFolderEntity>.ClassID, RawObject as IGalvazoObject, "ChildFolder");

                mAllowNew3DFolderTag = true;
            }
            //判断状态，如果是校审中、已发布不让创建节点
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                // Unlike the three checks above, a blocked state returns false directly and leaves
                // the cached value untouched.
                return false;
            }
            return mAllowNew3DFolder;
        }
        #endregion

        /// <summary>
        /// 批量打印图纸
        /// </summary>
        /// <param name="_PrintMode"></param>
        /// <param name="_DocumentClassName"></param>
        public void PrintDrawings(short _PrintMode, string _DocumentClassName)
        {
            try
            {
                // Prints this folder's documents of the given class in one batch, passing
                // _PrintMode through. Any exception is swallowed, so the caller gets no failure
                // signal.
                EAPLibEngine.Instance.CurSession.DocumentManager.LotPrintDocument(RawObject as IGalvazoObject, _DocumentClassName, _PrintMode);
            }
            catch
            {
            }
        }

    }
}
