/*
 * Wraps one stored part object (RawObject) as an entity that exposes its properties and its place
 * in the product structure. Child and parent queries pull composite objects, each pairing a link
 * with its related object, from the object store by relation role name. Each result is wrapped
 * through EAPEntityFactory into link entities, and child results also get their sub part attached
 * as RefSubPart. Attach, link, paste and delete operations go through the session's
 * DocumentManager, ObjectStore or LifecycleControl and raise EventSender.ChildrenChanged
 * afterwards. A cached parent, the parent signature list and three per-instance permission answers
 * are kept in fields until Refresh clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Text;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;
using System.Windows.Forms;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// Entity for the part class; RawObject, GetValue, State and EventSender used throughout come
    /// from the inherited base.
    /// </summary>
    public class EAPPartEntity : EAPEntityBase<IEAPEntityBaseEvent>, IEAPPartEntity
    {
        //上级零件中用来判断有无循环环的签名
        private List<string> mAllParentsTag = null;

        //本零件对象与上级零件对象之间联系对象的缓存
        private IEAPPart2PartEntity mToParentLink = null;

        //上级零件实体对象的缓存
        private IEAPPartEntity mParent = null;

        //是否允许新建工艺文件的标识
        private bool mAllowNewCAPPDrawing = true;
        //是否已经产点了工艺文件的标识
        private bool mAllowNewCAPPDrawingTag = false;

        //是否允许新建二维文件的标识
        private bool mAllowNew2DDrawing = true;
        //是否已经产点了二维文件的标识
        private bool mAllowNew2DDrawingTag = false;

        //是否允许新建子级零件
        private bool mAllowNewSubPart = true;
        //是否已经产点了新建子级零件的标识
        private bool mAllowNewSubPartTag = false;

        /// <summary>
        /// Instances are also made by EAPEntityFactory&lt;EAPPartEntity&gt;.GetEntity, and
        /// AllowNewSubPart builds a throwaway one only to read ClassID.
        /// </summary>
        public EAPPartEntity()
        {
        }

        public override short ClassID
        {
            get
            {
                // Fixed class id for this entity type; AllowNewSubPart passes it to the permission
                // check for new sub parts.
                return 1019;
            }
        }

        internal List<string> AllParentsTag
        {
            get
            {
                // Created on first access, so callers never get null; Refresh sets the field back
                // to null, so the next access after a refresh yields a new empty list.
                if (null == mAllParentsTag)
                {
                    mAllParentsTag = new List<string>();
                }
                return mAllParentsTag;
            }
        }

        //对应Part对象的NAME属性
        [ReadOnly(true)]
        [Description("零件名称")]
        [DisplayName("名称")]
        [Browsable(true)]
        public string Name
        {
            // The attributes only make a PropertyGrid show this as read-only; the setter still
            // writes "name" on the raw object.
            get
            {
                return this.RawObject.GetValueAsString("name");
            }
            set
            {
                this.RawObject.SetValue("name", value);
            }
        }

        //对应Part对象的DESCRIPTION属性
        public string Description
        {
            get
            {
                return this.RawObject.GetValueAsString("description");
            }
            set
            {
                this.RawObject.SetValue("description", value);
            }
        }
        public string IdentityNo
        {
            get
            {
                // Read through the entity's own GetValue, not RawObject; the string cast passes
                // null through but throws InvalidCastException if the stored value is another
                // type.
                return (string)this.GetValue("IdentityNo");
            }
            set
            {
                this.SetValue("IdentityNo", value); 
            }
        }
        public int SourceType
        {
            get
            {
                // Unboxing cast: the stored value must be a boxed int, otherwise
                // InvalidCastException, and null throws NullReferenceException.
                return (int)this.GetValue("SourceType");
            }
            set
            {
                this.SetValue("SourceType", value); 
            }
        }
        public string SourceTypeExt
        {
            get
            {
                // Reads the same "SourceType" key as SourceType, but as text, so it works even
                // when the value is not a boxed int.
                return this.GetValueAsString("SourceType");
            }
        }
        public int AssemblyType
        {
            get
            {
                // Same unboxing rule as SourceType: only a boxed int succeeds.
                return (int)this.GetValue("AssemblyType");
            }
            set
            {
                this.SetValue("AssemblyType", value); 
            }
        }
        public string AssemblyTypeExt
        {
            get
            {
                // Text form of the "AssemblyType" key read by AssemblyType.
                return this.GetValueAsString("AssemblyType");
            }
        }
        public string MaterialNo
        {
            get
            {
                return this.RawObject.GetValueAsString("MaterialNo");
            }
            set
            {
                this.RawObject.SetValue("MaterialNo", value); 
            }
        }

        public string ProcessType
        {
            get
            {
                return this.RawObject.GetValueAsString("ProcessType");
            }
            set
            {
                this.RawObject.SetValue("ProcessType", value); 
            }
        }

        public string Specification
        {
            get
            {
                return this.RawObject.GetValueAsString("Specification");
            }
            set
            {
                this.RawObject.SetValue("Specification", value); 
            }
        }
        public float Weight
        {
            get
            {
                // The value is read back as text and parsed, so a float stored by the setter
                // round-trips through its string form.
                string str = this.RawObject.GetValueAsString("Weight");
                try
                {
                    // Parsed with the current culture; "12.5" gives 12.5f, a null string gives 0
                    // from Convert itself, and an empty or non-numeric string throws and falls to
                    // the catch.
                    return (float)Convert.ToDouble(str);
                }
                catch
                {
                    // Any parse failure, such as FormatException or OverflowException, is reported
                    // as weight 0, not as an error.
                    return 0;
                }
            }
            set
            {
                this.RawObject.SetValue("Weight", value);
            }
        }
        public string Material
        {
            get
            {
                return this.RawObject.GetValueAsString("Material");
            }
            set
            {
                this.RawObject.SetValue("Material", value);
            }
        }

        
        /// <summary>
        /// 获取所有下级零件对象组成的数组
        /// </summary>
        /// <param name="LinkCondition">零件的条件</param>
        /// <returns>零件参考数组</returns>
        public IEAPPart2PartEntity[] GetChildren(IEAPPart2PartEntity LinkCondition)
        {
            // The query condition qc built from LinkCondition is not handed to the retrieval: the
            // store does not apply it. The child links are filtered below by QUALIFICATION_ID.
            IGalvazoQueryCondition qc = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryCondition();

            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;

            // With a condition, a where clause on the PartPartLink link class is built that
            // compares QUALIFICATION_ID with the condition's QulificationID.
            if (null != LinkCondition)//查询条件不为空
            {
                IGalvazoQueryWhere qw = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryWhere();
                qw.ClassName = "PartPartLink";
                qw.QueryRoleType = EnumQueryRoleTypes.CQR_LINK;
                qw.PropertyName = "QUALIFICATION_ID";
                qw.OperatorType = EnumWhereOperatorTypes.WO_EQUAL;
                object QualificationID = LinkCondition.QulificationID;
                qw.OperatorValue = QualificationID;

                qc.AddWhere(qw);
            }
            try
            {
                // Debug.WriteLine is conditional on DEBUG, so these timestamps exist only in debug
                // builds.
                System.Diagnostics.Debug.WriteLine("GetChildren3:" + System.DateTime.Now);
                // Fetches every child link of role "ParentAssemblyPart" with no filter; if this
                // throws, the catch issues the same call once more, and a second exception
                // propagates to the caller.
                cos =
                    (this.RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks("ParentAssemblyPart", null) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;
                System.Diagnostics.Debug.WriteLine("GetChildren4:" + System.DateTime.Now);
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine("GetChildren5:" + System.DateTime.Now);
                cos =
                    (this.RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks("ParentAssemblyPart", null) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;

                System.Diagnostics.Debug.WriteLine("GetChildren6:" + System.DateTime.Now);
            }
            List<IEAPPart2PartEntity> IEAPPart2PartList = new List<IEAPPart2PartEntity>();
            foreach (IGalvazoCompositeObject cco in cos)
            {
                // In-memory filter: with QulificationID 3 and links carrying 3, 5 and 3, only the
                // two links with 3 are kept; a null condition keeps every link.
                if (null != LinkCondition && LinkCondition.QulificationID != Convert.ToInt32(cco.LinkObject.GetValue("QUALIFICATION_ID")))
                {
                    continue;
                }
                // The link is wrapped as a part-to-part entity and its related part is attached as
                // RefSubPart, so callers reach the child part through the link.
                IEAPPart2PartEntity eeb2 = EAPEntityFactory<EAPPart2PartEntity>.GetEntity(cco.LinkObject);
                IEAPPart2PartList.Add(eeb2);
                eeb2.RefSubPart = (IEAPPartEntity)EAPEntityFactory<EAPPartEntity>.GetEntity(cco.RelatedOject);
            }

            return IEAPPart2PartList.ToArray();
        }

        /// <summary>
        /// 获取所有下级零件对象组成的数组
        /// </summary>
        /// <param name="conditionString">零件的条件</param>
        /// <returns>零件参考数组</returns>
        public IEAPPart2PartEntity[] Children(string conditionString)
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;

            // A null or empty condition is replaced by a default that keeps only links whose role
            // B class is Part; any other text is passed to the store as is.
            if (string.IsNullOrEmpty(conditionString))
            {
                cos = (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("ParentAssemblyPart", "@ROLEB_CLASS_NAME = Part");
            }
            else
            {
                cos =
                    (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("ParentAssemblyPart", conditionString) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;

            }
            // The array is sized from cos.Count and filled in enumeration order, so its length
            // equals the number of links the store returned.
            IEAPPart2PartEntity[] IEAPPart2PartList = new IEAPPart2PartEntity[cos.Count];
            int i = 0;
            foreach (IGalvazoCompositeObject cco in cos)
            {
                IEAPPart2PartEntity IEAPPart2PartEntity = EAPEntityFactory<EAPPart2PartEntity>.GetEntity(cco.LinkObject);
                // Same pairing as in GetChildren: each returned link entity carries its child part
                // in RefSubPart.
                IEAPPart2PartEntity.RefSubPart = (IEAPPartEntity)EAPEntityFactory<EAPPartEntity>.GetEntity(cco.RelatedOject);

                IEAPPart2PartList[i] = IEAPPart2PartEntity;
                i++;
            }

            return IEAPPart2PartList;
        }
        internal IEAPPart2PartEntity ToParentLink
        {
            get
            {
                // The link half of the pair stored by SetParent; null until SetParent runs and
                // again after Refresh.
                return mToParentLink;
            }
        }
        /// <summary>
        /// 获取上级的零件对象
        /// </summary>
        /// <param name="LinkCondition">指定的Link条件，获取指定连接下的上级零件</param>
        /// <returns>IEAPPartEntity</returns>
        public IEAPPartEntity Parent(IEAPPart2PartEntity LinkCondition)
        {
            // Returns only what SetParent last cached; LinkCondition is not consulted and nothing
            // is fetched from the store, so the result is null before SetParent and after Refresh.
            if (null == mParent)
            {
            }
            return mParent;
        }
        public void SetParent(IEAPPartEntity ParentPart, IEAPPart2PartEntity ToParentLink)
        {
            // Link and parent are stored together so ToParentLink and Parent describe the same
            // relation; Refresh clears both.
            mToParentLink = ToParentLink;
            mParent = ParentPart;
        }

        /// <summary>
        /// 获取所有的设计图对象组成的数组
        /// </summary>
        /// <returns>设计图数组</returns>
        public CompositeEntity[] GetAllMaterDrawing()
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;
            try
            {
                // Reads every link of role "PartWithDrawings"; if the retrieval throws, the method
                // returns an empty array, not an exception.
                cos = (this.RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks("PartWithDrawings", null) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;
            }
            catch
            {
                return new CompositeEntity[0];
            }
            List<CompositeEntity> EAPDrawingEntityList = new List<CompositeEntity>();
            foreach (IGalvazoCompositeObject cco in cos)
            {
                EAPDrawingEntity d = null;
                // The related object is mapped to an entity type by its class id. A class id
                // matching none of the four branches is skipped.
                if (cco.RelatedClassID == EAPEntityFactory<EAPDrawingEntity>.ClassID)
                {
                    d = EAPEntityFactory<EAPDrawingEntity>.GetEntity(cco.RelatedOject);
                }
                else if (cco.RelatedClassID == EAPEntityFactory<EAP2DDrawingEntity>.ClassID)
                {
                    d = EAPEntityFactory<EAP2DDrawingEntity>.GetEntity(cco.RelatedOject);
                }
                else if (cco.RelatedClassID == EAPEntityFactory<EAPCAPPDrawingEntity>.ClassID)
                {
                    d = EAPEntityFactory<EAPCAPPDrawingEntity>.GetEntity(cco.RelatedOject);
                }
                else if (cco.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                {
                    // The 3D case goes through the static EAPDrawingEntity.GetEntity and an as
                    // cast instead of the typed factory used by the other three branches.
                    d = EAPDrawingEntity.GetEntity(cco.RelatedOject) as EAPDrawingEntity;
                }
                else
                {
                    continue;
                }
                // Hands this part's raw object and the connecting link to the drawing, so the
                // drawing can later give back its link to this parent, as CutToMe uses it.
                d.LinkObjectOfToParent(this.RawObject as IGalvazoObject, cco.LinkObject);
                // The link is wrapped as a part-to-drawing entity and paired with the drawing in a
                // CompositeEntity; its Drawing property is set to the same drawing object.
                EAPPart2DrawingEntity eeoe = EAPEntityFactory<EAPPart2DrawingEntity>.GetEntity(cco.LinkObject);
                EAPDrawingEntityList.Add(new CompositeEntity(d, eeoe));
                eeoe.Drawing = d;
            }
            return EAPDrawingEntityList.ToArray();
        }
        public IEAPPart2PartEntity IsLinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition)
        {
            return null;
        }
        public IEAPPart2PartEntity LinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition)
        {
            IEAPPart2PartEntity eeboa = null;
            // A sub part whose ObjectKey is among this part's parent signatures is one of its
            // ancestors; linking it would form a cycle, so the user is told and null is returned.
            if (AllParentsTag.Contains(SubPart.ObjectKey))
            {
                MessageBox.Show(LanguageHelper.LangHelper.GetString("EAPServiceIteratorError")/*"无法将指定的零件作为子级零件连接到当前零件上！指定的零件是当前零件的上级零件!"*/);
                return null;
            }
            // Direct cast to the concrete class: any other IEAPPartEntity implementation throws
            // InvalidCastException here.
            EAPPartEntity temp = (EAPPartEntity)SubPart;
            temp.SetParent(this, eeboa);

            return null;
        }
        public bool UnLinkParentPart(IEAPPart2PartEntity LinkCondition)
        {
            return false;
        }
        public bool UnLinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition)
        {
            try
            {
                IGalvazoObject GalvazoObject1 = (IGalvazoObject)(this.RawObject);
                // Both sides must be EAPPartEntity instances whose raw objects are IGalvazoObject,
                // otherwise the cast throws and the method returns false.
                IGalvazoObject GalvazoObject2 = (IGalvazoObject)(((EAPPartEntity)SubPart).RawObject);
                // Collects every link the store holds between this part and the sub part, so one
                // pair of parts can have several links that differ by qualification.
                IGalvazoReadOnlyCollection<IGalvazoLinkObject> cos = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveAllLinks(GalvazoObject1, GalvazoObject2);
                foreach (IGalvazoLinkObject item in cos)
                {
                    // Deletion needs a condition with QulificationID above -1; with a null
                    // condition or -1 nothing is deleted, yet the method still returns true.
                    if (null!=LinkCondition&&LinkCondition.QulificationID>-1)
                    {
                        // Only the first link whose QUALIFICATION_ID equals the condition is
                        // deleted, then the loop stops; the value must be a boxed int for the cast
                        // to succeed.
                        if (LinkCondition.QulificationID == (int)item.GetValue("QUALIFICATION_ID"))
                        {
                            item.Delete();
                            break;
                        }
                    }

                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }
        public IEAPDrawingEntity AttachFile(DrawingType drawingType, string FilePath, bool UpdatePartStructure, bool KeepCheckout)
        {
            try
            {
                string type = "";

                // The drawing type picks the document class name passed to InputFileToPart, and
                // for some types overrides the caller's UpdatePartStructure flag.
                if (drawingType == DrawingType.dt_Drawing)
                {
                    type = "drawing";
                }
                else if (drawingType == DrawingType.dt_CappDocument)
                {
                    type = "CappDocument";
                    UpdatePartStructure = false;

                    // For a CAPP request the file extension decides: a path with no dot stays
                    // "CappDocument"; otherwise the text after the last dot is compared
                    // case-insensitively.
                    if (FilePath != null && FilePath.Contains("."))
                    {
                        // Example: "D:\\work\\p1.CXP" yields "cxp" and stays a CAPP document;
                        // "D:\\work\\p1.dwg" yields "dwg" and is sent as "drawing", still with
                        // structure update off.
                        int point = FilePath.LastIndexOf(".");
                        //扩展名为cxp时，即为工艺文件
                        if (FilePath.Substring(point + 1).ToLower() == "cxp")
                        {
                            type = "CappDocument";
                            UpdatePartStructure = false;
                        }
                        else
                        {
                            //其他扩展名时，做为二维图纸处理
                            type = "drawing";
                        }
                    }
                }
                else if (drawingType == DrawingType.dt_3DDrawing)
                {
                    // 3D files always update the part structure; the other non-drawing types
                    // always turn it off, and only dt_Drawing keeps the caller's value.
                    type = "3DDocument";
                    UpdatePartStructure = true;
                }
                else
                {
                    type = "Document";
                    UpdatePartStructure = false;
                }

                // Imports the file under this part in an exclusive transaction and returns the
                // master it created, or null.
                IGalvazoMaster temp = EAPLibEngine.Instance.CurSession.DocumentManager.InputFileToPart(this.RawObject as IGalvazoObject, type, FilePath, UpdatePartStructure, KeepCheckout, CommonLibrary.Session.ObjectStore.EnumTransactionMode.TM_EXCLUSIVE);
                if (null != temp)
                {
                    // The new document is wrapped by its class id and object id, the change is
                    // announced, and it is returned directly.
                    IEAPDrawingEntity d = EAPDrawingEntity.GetEntity(temp.ClassId, temp.ObjectId);
                    EventSender.ChildrenChanged();
                    return d;
                }
                // Without a returned master the method still raises ChildrenChanged, then looks
                // for an already attached drawing matching the request.
                EventSender.ChildrenChanged();
                CompositeEntity[] ce = this.GetAllMaterDrawing();
                for (int i = 0; i < ce.Length; i++)
                {
                    IEAPDrawingEntity d = ce[i].Entity as IEAPDrawingEntity;
                    // A drawing matches when its ClassID is the one paired with the requested type
                    // in the branches below and its Name equals the file name of FilePath.
                    if (drawingType == DrawingType.dt_Drawing && d.ClassID == 1002)//二维图纸
                    {
                        // The file name is the text after the last backslash: "C:\\a\\p1.dwg"
                        // gives "p1.dwg"; with no backslash LastIndexOf is -1, so the whole path
                        // is compared.
                        if (d.Name == FilePath.Substring(FilePath.LastIndexOf("\\") + 1))
                        {
                            return d;
                        }
                    }
                    else if (drawingType == DrawingType.dt_CappDocument && d.ClassID == 1003)//工艺文件
                    {
                        if (d.Name == FilePath.Substring(FilePath.LastIndexOf("\\") + 1))
                        {
                            return d;
                        }
                    }
                    else if (drawingType == DrawingType.dt_3DDrawing && d.ClassID == 1004)//三维图
                    {
                        if (d.Name == FilePath.Substring(FilePath.LastIndexOf("\\") + 1))
                        {
                            return d;
                        }
                    }
                    else if (drawingType == DrawingType.dt_OtherDocument && d.ClassID == 1001)//其他文件
                    {
                        if (d.Name == FilePath.Substring(FilePath.LastIndexOf("\\") + 1))
                        {
                            return d;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public void AttachFileAsChild(DrawingType drawingType, string FilePath, bool UpdatePartStructure, bool KeepCheckout, out IEAPDrawingEntity NewDocumnet, out IEAPPart2PartEntity LinkEntity)
        {
            try
            {
                // Same type-to-class-name mapping as AttachFile but without the extension check,
                // and UpdatePartStructure is not adjusted here.
                string type = "";

                if (drawingType == DrawingType.dt_Drawing)
                {
                    type = "drawing";
                }
                else if (drawingType == DrawingType.dt_CappDocument)
                {
                    type = "CappDocument";
                }
                else if (drawingType == DrawingType.dt_3DDrawing)
                {
                    type = "3DDocument";
                }
                else
                {
                    type = "Document";
                }

                IGalvazoMaster Master = null;
                IGalvazoObject NewPart = null;
                // Creates a new part under this part and imports the file into it; both the
                // document master and the new part come back through out parameters.
                EAPLibEngine.Instance.CurSession.DocumentManager.InputFileToNewPart(this.RawObject as IGalvazoObject, type, FilePath, KeepCheckout, CommonLibrary.Session.ObjectStore.EnumTransactionMode.TM_EXCLUSIVE, out Master, out NewPart);
                // ChildrenChanged is raised whether or not a master was created.
                EventSender.ChildrenChanged();
                // Without a master both outputs are null even if a new part was returned.
                if (null == Master)
                {
                    NewDocumnet = null;
                    LinkEntity = null;
                }
                else
                {
                    NewDocumnet = EAPDrawingEntity.GetEntity(Master.ClassId, Master.ObjectId);
                    // Looks up the link between this part and the new part so the caller gets the
                    // part-to-part link entity; a missing link gives a null LinkEntity.
                    IGalvazoLinkObject LinkObject = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(this.RawObject as IGalvazoObject, NewPart);
                    if (null != LinkObject)
                    {
                        LinkEntity = EAPEntityFactory<EAPPart2PartEntity>.GetEntity(LinkObject);
                    }
                    else
                    {
                        LinkEntity = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Out parameters must be assigned on every path, so the catch sets both to null
                // before returning.
                NewDocumnet = null;
                LinkEntity = null;
            }
        }
        public bool LinkDrawing(IEAPDrawingEntity RefDrawing)
        {
            try
            {
                // Creates a one-level link of class id 1068 from this part to the drawing, with no
                // extra properties, and inserts it; a RefDrawing that is not an EAPDrawingEntity
                // throws and yields false.
                IGalvazoLinkObject lo = EAPLibEngine.Instance.CurSession.ObjectStore.NewOneLevelLink((short)1068, this.RawObject as IGalvazoObject, ((EAPDrawingEntity)RefDrawing).RawObject as IGalvazoObject, new List<IGalvazoObjectProperty>());
                lo.Insert();
                EventSender.ChildrenChanged();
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

        public override void Refresh()
        {
            // After the base refresh, clearing the three tags makes each Allow method query
            // permissions again on its next call.
            base.Refresh();
            mAllowNew2DDrawingTag = false;
            mAllowNewCAPPDrawingTag = false;
            mAllowNewSubPartTag = false;
            // Parent signatures and the cached parent pair are dropped too, so Parent returns null
            // until SetParent is called again.
            mAllParentsTag = null;
            mParent = null;
            mToParentLink = null;

        }

        /// <summary>
        /// 获取所有的父级零件参考对象组成的数组
        /// </summary>
        public IEAPPart2PartEntity[] ParentParts(string conditionString)
        {
            List<IEAPPart2PartEntity> retPartEntity = new List<IEAPPart2PartEntity>();

            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;

            // Looks up links of role "SubAssemblyPart" toward this part; an empty condition
            // defaults to links whose role A class is Part.
            if (string.IsNullOrEmpty(conditionString))
            {
                cos = (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("SubAssemblyPart", "@ROLEA_CLASS_NAME = Part ");
            }
            else
            {
                cos =
                    (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("SubAssemblyPart", conditionString) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;

            }

            // A null result from the store gives an empty array, not null.
            if (null != cos)
            {
                foreach (IGalvazoCompositeObject cco in cos)
                {
                    // Only the link entities are returned; unlike Children, no related part is
                    // attached to them.
                    retPartEntity.Add(EAPEntityFactory<EAPPart2PartEntity>.GetEntity(cco.LinkObject));
                }
            }
            return retPartEntity.ToArray();
        }

        public IEAPPrd2PartEntity[] ParentProducts(string conditionString)
        {
            List<IEAPPrd2PartEntity> retPrdEntity = new List<IEAPPrd2PartEntity>();

            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;

            if (string.IsNullOrEmpty(conditionString))
            {
                // Same pattern as ParentParts, but through role "TopAssemblyInProd" with a default
                // condition that keeps Product parents.
                cos = (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("TopAssemblyInProd", "@ROLEA_CLASS_NAME = Product ");
            }
            else
            {
                cos =
                    (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("TopAssemblyInProd", conditionString) as
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject>;

            }
            if (null != cos)
            {
                foreach (IGalvazoCompositeObject cco in cos)
                {
                    // Each product-to-part link is wrapped as a link entity; the product itself is
                    // not attached.
                    retPrdEntity.Add(EAPEntityFactory<EAPPrd2PartEntity>.GetEntity(cco.LinkObject));
                }
            }
            return retPrdEntity.ToArray();
        }


        /// <summary>
        /// 剪切-粘贴操作
        /// </summary>
        public bool CutToMe(IEAPEntityBase _SourceEntity, IEAPEntityBase _SourceParentEntity)
        {
            // Both the moved object and the link to its old parent are required; a missing one
            // returns false without touching the store.
            if (null == _SourceEntity || null == _SourceParentEntity)
                return false;
            try
            {
                // A part can be moved when its old parent link is a part-to-part link or a
                // product-to-part link.
                if ((_SourceEntity is IEAPPartEntity) && (_SourceParentEntity is IEAPPart2PartEntity || _SourceParentEntity is EAPPrd2PartEntity))
                {
                    // Moves the part under this part through role "SubAssemblyPart"; the old
                    // parent link's raw object tells LifecycleControl which link to take the part
                    // out of.
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move((IGalvazoObject)(this.RawObject), "SubAssemblyPart", (IGalvazoObject)((EAPEntityBase)_SourceEntity).RawObject, (IGalvazoLinkObject)((EAPEntityBase)_SourceParentEntity).RawObject, EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else if ((_SourceEntity is IEAPDrawingEntity) && ((IEAPDrawingEntity)_SourceEntity).IsContainToParentLink(_SourceParentEntity))
                {
                    // A drawing is moved only if it reports a link to the given parent; that link,
                    // obtained from LinkObjectOfToParent with the old parent's raw object, is the
                    // one the move replaces.
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Move((IGalvazoObject)(this.RawObject), "DrawingInPart", (IGalvazoObject)((EAPEntityBase)_SourceEntity).RawObject, ((EAPDrawingEntity)_SourceEntity).LinkObjectOfToParent((IGalvazoObject)(((EAPEntityBase)_SourceParentEntity).RawObject)), EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    // Any other combination of source and parent is refused with false.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // Errors are shown to the user as a warning with the localized text, the exception
                // message and a closing bracket, and the method returns false.
                MessageBox.Show(LanguageHelper.LangHelper.GetString("EAPServiceCutPasteError") + e.Message + "】", LanguageHelper.LangHelper.GetString("EAPServiceCutPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// 复制-粘贴操作
        /// </summary>
        public bool CopyToMe(IEAPEntityBase _PasteEntity)
        {
            if (null == _PasteEntity)
                return false;
            try
            {
                // Parts are copied under this part through role "SubAssemblyPart" and drawings
                // through "DrawingInPart"; other entity types give false.
                if (_PasteEntity is IEAPPartEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy((IGalvazoObject)(this.RawObject), "SubAssemblyPart", (IGalvazoObject)((EAPEntityBase)_PasteEntity).RawObject, EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Copy((IGalvazoObject)(this.RawObject), "DrawingInPart", (IGalvazoObject)((EAPEntityBase)_PasteEntity).RawObject, EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Same error handling as CutToMe: a warning box and false.
                MessageBox.Show(LanguageHelper.LangHelper.GetString("EAPServiceCopyPasteError") + e.Message + "】", LanguageHelper.LangHelper.GetString("EAPServiceCopyPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public bool ReferenceToMe(IEAPEntityBase _PasteEntity)
        {
            if (null == _PasteEntity)
                return false;
            try
            {
                // Same dispatch as CopyToMe, but LifecycleControl.Reference is used, so the pasted
                // object is linked under this part through the same role.
                if (_PasteEntity is IEAPPartEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference((IGalvazoObject)(this.RawObject), "SubAssemblyPart", (IGalvazoObject)((EAPEntityBase)_PasteEntity).RawObject, EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else if (_PasteEntity is IEAPDrawingEntity)
                {
                    EAPLibEngine.Instance.CurSession.LifecycleControl.Reference((IGalvazoObject)(this.RawObject), "DrawingInPart", (IGalvazoObject)((EAPEntityBase)_PasteEntity).RawObject, EnumTransactionMode.TM_EXPLICIT);
                    EventSender.ChildrenChanged();
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // Failures are reported with the reference-paste message and return false.
                MessageBox.Show(LanguageHelper.LangHelper.GetString("EAPServiceRefPasteError") + e.Message + "】", LanguageHelper.LangHelper.GetString("EAPServiceRefPaste"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        #region//權限：增加、修改、删除

        /// <summary>
        /// 权限：是否可以增加工艺图纸？
        /// 判断相应角色下相应对象类有无操作权限，相应操作权限有插入操作权限返回TRUE，无操作权限返回false。
        /// True:Insert
        /// Flase:CantInsert
        /// </summary>
        public bool AllowNewCAPPDrawing()
        {
            // The permission answer is fetched once per instance and kept until Refresh clears the
            // tag.
            if (!mAllowNewCAPPDrawingTag)
            {
                // Asks the current user whether a new CAPP drawing may be created under this part
                // through "DrawingInPart"; the class id is read from a throwaway
                // EAPCAPPDrawingEntity.
                mAllowNewCAPPDrawing = EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(
                        new EAPCAPPDrawingEntity().ClassID,
                        this.RawObject as IGalvazoObject,
                        "DrawingInPart");

                mAllowNewCAPPDrawingTag = true;
            }
            // An obsolete or in-release part never allows new drawings; this overwrites the cached
            // answer, so it stays false until Refresh resets the tag even if the state later
            // changes.
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                mAllowNewCAPPDrawing = false;
            }

            return mAllowNewCAPPDrawing;
        }
        /// <summary>
        /// 权限：是否可以增加二维图纸？
        /// 判断相应角色下相应对象类有无操作权限，相应操作权限有插入操作权限返回TRUE，无操作权限返回false。
        /// True:Insert
        /// Flase:CantInsert
        /// </summary>
        public bool AllowNew2DDrawing()
        {

            if (!mAllowNew2DDrawingTag)
            {
                // Same check as AllowNewCAPPDrawing, for the 2D drawing class id.
                mAllowNew2DDrawing = EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(
                        new EAP2DDrawingEntity().ClassID,
                        this.RawObject as IGalvazoObject,
                        "DrawingInPart");

                mAllowNew2DDrawingTag = true;
            }
            // Same state override, with the same cached false until Refresh.
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                mAllowNew2DDrawing = false;
            }
            return mAllowNew2DDrawing;
        }
        /// <summary>
        /// 权限：是否可以新建零件？
        /// 判断相应角色下相应对象类有无操作权限，相应操作权限有插入操作权限返回TRUE。
        /// </summary>
        public bool AllowNewSubPart()
        {
            if (!mAllowNewSubPartTag)
            {
                // Checks creation of a new part under this part through "SubAssemblyPart", using
                // this class's own class id.
                mAllowNewSubPart = EAPLibEngine.Instance.CurSession.CurUser.CheckAllowedNewObject(
                        new EAPPartEntity().ClassID,
                        this.RawObject as IGalvazoObject,
                        "SubAssemblyPart");

                mAllowNewSubPartTag = true;
            }
            // Obsolete or in-release parts refuse new sub parts, and the cached false persists
            // until Refresh.
            if (State == GalvazoLifecycleState.Obsolete || State == GalvazoLifecycleState.OnRelease)
            {
                mAllowNewSubPart = false;
            }
            return mAllowNewSubPart;
        }

        #endregion


        /// <summary>
        /// 根据零件号批量打印当前零件中的图纸
        /// </summary>
        /// <param name="_PrintMode">打印模式（0：仅打印该零件下的图纸；1：打印该零件下及所有下级零件的图纸）</param>
        /// <param name="_DocumentClassName">要打印的图纸类型</param>
        public void PrintDrawings(short _PrintMode, string _DocumentClassName)
        {
            try
            {
                // Sends the part and its document class name to the batch print of the
                // DocumentManager; any failure is ignored without notice.
                EAPLibEngine.Instance.CurSession.DocumentManager.LotPrintDocument(this.RawObject as IGalvazoObject, _DocumentClassName, (short)_PrintMode);
            }
            catch
            { }
        }

        public bool IsBorrowed
        {
            get
            {
                IGalvazoReadOnlyCollection<IGalvazoCompositeObject> cos = null;
                bool bBorrowed = false;
                //先判断是否是上下级的BOM中在多处被引用
                string[] s={"SubAssemblyPart","TopAssemblyInProd"};//相应的关系集合
                // Both relation sets are always queried; each is fetched with an empty condition,
                // so every parent link of that role counts.
                foreach (string item in s)
                {
                    cos = (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks(item, string.Empty);
                    // More than one link in either set means the part is used in several places:
                    // two parent parts give true, while one parent part plus one product gives 1
                    // and 1 and so false.
                    if (null != cos && cos.Count>1)
                    {
                        bBorrowed = true;
                    }
                }
                if (bBorrowed)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// 判断是否有已发布的子项，
        /// 用于判断该零件下或该零件的子项的子项等是否已经有子项被发布或带着图纸被发布
        /// </summary>
        public bool HasPublishedChildren()
        {
            // Walks the whole subtree depth-first, using every child link without a qualification
            // filter.
            IEAPPart2PartEntity[] entitys = this.GetChildren(null);

            foreach (var var in entitys)
            {
                // Stops at the first sub part whose State is above 1, before looking further into
                // the tree.
                if (var.RefSubPart.State > 1)//如果该零件的状态是已发布(2)或已废弃(3)状态 
                    return true;

                // Recurses into the child, so each level issues its own store retrieval; a
                // published part anywhere below makes the whole call true.
                if (var.RefSubPart.HasPublishedChildren())//检查其子项如果有就检查其子项中有没有已发布的
                    return true;
            }
            return false;
        }

    }
}
