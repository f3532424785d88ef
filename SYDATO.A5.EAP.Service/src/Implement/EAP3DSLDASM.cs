/*
 * Represents an assembly document as an entity that lazily loads its related objects from the
 * underlying store. ASMChildren reads "SourceDocument" relations and fills the sub-assembly and
 * part caches together. Ref2DDraws reads "ReferenceDocument" associations and fills the 2D
 * drawing, parent-assembly and parent-link caches together. Every other property reaches these
 * caches through those two getters. Refresh clears all the caches so the next read queries the
 * store again. Check-out, check-in, download and the recursive child list all walk the cached
 * children.
 */
using System;
using System.Collections.Generic;

using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.Service.Implement
{
    /// <summary>
    /// SLDASM文件数据结构
    /// </summary>
    internal class EAP3DSLDASM : EAP3DDrawingEntity, IEAP3DSLDAssemblyEntity
    {
        /// <summary>
        /// 子部件
        /// </summary>
        IEAP3DSLDAssemblyEntity[] mASMChildren = null;
        /// <summary>
        /// 常见零件
        /// </summary>
        IEAP3DSLDPartEntity[] mPRTChildren = null;
        /// <summary>
        /// /相关的二维图
        /// </summary>
        IEAP3DSLDDrawingEntity[] mRef2DDraws = null;
        /// <summary>
        /// 与父类别的关系类别
        /// </summary>
        IGalvazoLinkObject mToParentLinkObject = null;
        /// <summary>
        /// 所有父装配
        /// </summary>
        IEAP3DSLDAssemblyEntity[] mASMParents = null;
        /// <summary>
        /// 父装配
        /// </summary>
        IEAP3DSLDAssemblyEntity mASMParent = null;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="obj"></param>
        public override void Init(IGalvazoObjectBase obj)
        {
            // The FileType setter ignores its value and always stores "SLDASM", so this assignment
            // only makes the base entity carry that type from the start.
            base.Init(obj);
            FileType = "SLDASM";
        }

        /// <summary>
        /// 文件类型，返回EAPDrawingEntity.DrawEtyCfg.FileType
        /// </summary>
        public override string FileType
        {
            get
            {
                // Restores the type if the base value was changed through a base-class path, so
                // readers always see "SLDASM".
                if (base.FileType != "SLDASM")
                {
                    base.FileType = "SLDASM";
                }
                return base.FileType;
            }
            set
            {
                base.FileType = "SLDASM";
            }
        }

        private string Cur3DFileName
        {
            get
            {
                // A name with no extension gets one added, for example "Top" becomes "Top.SLDASM",
                // while "Top.SLDASM" is left as it is.
                string curName = this.Name;
                if (!Path.HasExtension(curName))
                {
                    curName += ("." + this.FileType);
                }
                return curName;
            }
        }
        
        public override int ReferenceTypeInParent
        {
            get
            {
                // Stays -1 when there is no parent link. If a link exists but its value does not
                // parse, TryParse sets val to 0, so 0 and -1 mean different things.
                int val = -1;
                if (ToParentLinkObject != null)
                {
                    int.TryParse(ToParentLinkObject.GetValueAsString("ReferenceType"), out val);
                }
                return val;
            }
            set
            {
                // Without a single parent link the value is silently dropped; Update writes it to
                // the store.
                if (ToParentLinkObject != null)
                {
                    ToParentLinkObject.SetValue("ReferenceType", value);
                }
            }
        }

        /// <summary>
        /// 刷新相关数据
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Both child caches and all three parent caches are filled together by their getters,
            // so they must be cleared together to keep them consistent.
            mASMChildren = null;
            mPRTChildren = null;
            mRef2DDraws = null;
            mASMParents = null;
            mASMParent = null;
            mToParentLinkObject = null;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public override void Update()
        {
            base.Update();
            // The parent link holds ReferenceType, so saving it here persists changes made through
            // ReferenceTypeInParent.
            if (ToParentLinkObject != null)
            {
                ToParentLinkObject.Update();
            }
        }

        /// <summary>
        /// 子部件SLDASM
        /// </summary>
        public IEAP3DSLDAssemblyEntity[] ASMChildren
        {
            get
            {
                if (mASMChildren == null)
                {
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject> relations = null;
                    try
                    {
                        // Only relations whose related class is the generic 3D drawing class are
                        // kept, and each one is sorted by file type, compared without regard to
                        // case.
                        relations = (RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks("SourceDocument", null);
                        List<IEAP3DSLDAssemblyEntity> children = new List<IEAP3DSLDAssemblyEntity>();
                        List<IEAP3DSLDPartEntity> parts = new List<IEAP3DSLDPartEntity>();
                        //子装配图和零件图
                        {
                            IEAP3DSLDAssemblyEntity asmChild;
                            IEAP3DSLDPartEntity partChild;
                            IEAP3DDrawingEntity child;
                            foreach (IGalvazoCompositeObject item in relations)
                            {
                                asmChild = null;
                                partChild = null;
                                if (item.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                                {
                                    child = EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(item.RelatedOject);
                                    // The object is first loaded as a generic 3D drawing only to
                                    // read its file type, then loaded again through the specific
                                    // factory. Types other than SLDASM and SLDPRT are dropped.
                                    if (child.FileType.ToLower() == "SLDASM".ToLower())
                                    {
                                        asmChild = EAPEntityFactory<EAP3DSLDASM>.GetEntity(item.RelatedOject);
                                        children.Add(asmChild);
                                    }
                                    else if (child.FileType.ToLower() == "SLDPRT".ToLower())
                                    {
                                        partChild = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(item.RelatedOject);
                                        parts.Add(partChild);
                                    }
                                }
                            }
                        }
                        // The part cache is filled here as a side effect, which is why PRTChildren
                        // reads ASMChildren first.
                        mASMChildren = children.ToArray();
                        mPRTChildren = parts.ToArray();
                    }
                    catch
                    {
                        // On any failure both caches become empty arrays rather than null, so the
                        // query is not repeated until Refresh or a setter assigns null.
                        mASMChildren = new IEAP3DSLDAssemblyEntity[0];
						mPRTChildren = new IEAP3DSLDPartEntity[0];
                    }
                }
                return mASMChildren;
            }
            set
            {
                mASMChildren = value;
            }
        }

        /// <summary>
        /// 零件SLDPRT
        /// </summary>
        public IEAP3DSLDPartEntity[] PRTChildren
        {
            get
            {
                // Reading ASMChildren forces the shared load that also fills mPRTChildren.
                if (ASMChildren!=null)
                {
                    return mPRTChildren;
                }
                return null;
            }
            set
            {
                mPRTChildren = value;
            }
        }

        /// <summary>
        /// 相关的二维图
        /// </summary>
        public IEAP3DSLDDrawingEntity[] Ref2DDraws
        {
            get
            {
                if (mRef2DDraws == null)
                {
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject> relations = null;
                    try
                    {
                        // Associated SLDASM documents count as parent assemblies and SLDDRW
                        // documents as related 2D drawings.
                        relations = (RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("ReferenceDocument", null);
                        List<IEAP3DSLDDrawingEntity> children = new List<IEAP3DSLDDrawingEntity>();
                        //装配图
                        List<IEAP3DSLDAssemblyEntity> asmToParents = new List<IEAP3DSLDAssemblyEntity>();
                        {
                            IEAP3DSLDDrawingEntity child;
                            IEAP3DSLDAssemblyEntity asmToParent;
                            IEAP3DDrawingEntity newChild;
                            foreach (IGalvazoCompositeObject item in relations)
                            {
                                child = null;
                                asmToParent = null;
                                if (item.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                                {
                                    newChild = EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(item.RelatedOject);
                                    if (newChild.FileType.ToLower() == "SLDASM".ToLower())
                                    {
                                        asmToParent = EAPEntityFactory<EAP3DSLDASM>.GetEntity(item.RelatedOject);
                                        // With several parent assemblies this keeps the link of
                                        // the last one found, but ToParentLinkObject only returns
                                        // it when exactly one parent exists.
                                        mToParentLinkObject = item.LinkObject;
                                        asmToParents.Add(asmToParent);
                                    }
                                    else if (newChild.FileType.ToLower() == "SLDDRW".ToLower())
                                    {
                                        child = EAPEntityFactory<EAP3DSLDDRW>.GetEntity(item.RelatedOject);
                                        children.Add(child);
                                    }
                                }
                            }
                        }
                        mRef2DDraws = children.ToArray();
                        mASMParents = asmToParents.ToArray();
						// A parent is chosen only when it is unique. With zero or two or more
						// parents mASMParent stays null, so ASMParent and the parent link both
						// read null.
						if(mASMParents.Length == 1)
						{
							mASMParent = mASMParents.GetValue(0) as IEAP3DSLDAssemblyEntity;
						}
                    }
                    catch
                    {
                        // mASMParent and mToParentLinkObject are not reset here.
                        mRef2DDraws = new IEAP3DSLDDrawingEntity[0];
						mASMParents = new IEAP3DSLDAssemblyEntity[0];
                    }
                }
                return mRef2DDraws;
            }
            set
            {
                mRef2DDraws = value;
            }
        }

        /// <summary>
        /// 与父类别的关系类别
        /// </summary>
        IGalvazoLinkObject ToParentLinkObject
        {
            get
            {
                // Reading ASMParent triggers the Ref2DDraws load. For example, with two parent
                // assemblies ASMParent is null, so the stored link is discarded and
                // ReferenceTypeInParent returns -1.
                if (ASMParent == null)
                {
                    mToParentLinkObject = null;
                }
                return mToParentLinkObject;
            }
        }

        /// <summary>
        /// 父装配
        /// </summary>
        public IEAP3DSLDAssemblyEntity ASMParent
        {
            get
            {
                // Ref2DDraws is read only for its side effect of filling mASMParent.
                if (Ref2DDraws!=null)
                {
                    return mASMParent;
                }
                return null;
            }
            set
            {
                mASMParent = value;
            }
        }

        public override string TempFilePath
        {
            get
            {
                string curName = this.Name;
                if (!Path.HasExtension(curName))
                {
                    curName += ("." + this.FileType);
                }
                try
                {
                    // The file always lands in the shared server directory joined with a
                    // backslash. If building the path throws, an empty string is returned instead
                    // of an exception.
                    return string.Format("{0}\\{1}", EAP3DSLDCommonController.EAP3DSLDCommonPath, curName);
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 从服务器端下载SLD实体文件至服务器端
        /// </summary>
        /// <param name="filepath"></param>
        public override bool DownLoadFile(string filepath, bool IsConvert)
        {
            bool result = true;
            try
            {
                // Children are fetched with an empty path so each one places itself, and the
                // assembly's own file goes to TempFilePath. Because && short-circuits, after the
                // first failed download the remaining downloads are skipped.
                foreach (IEAP3DSLDAssemblyEntity item in ASMChildren)
                {
                    result = result && item.DownLoadFile("", IsConvert); 
                }
                foreach (IEAP3DSLDPartEntity item in PRTChildren)
                {
                    result = result && item.DownLoadFile("",IsConvert);
                }
                result = result && base.DownLoadFile(TempFilePath, IsConvert);
            }
            catch
            {
                // An exception from any step, including loading the child lists, turns the whole
                // result into false.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 更新子零件版本信息
        /// </summary>
        private void UpdateChildren()
        {
            try
            {
                // Each child is cast to EAPDrawingEntity to reach its EventSender and raise
                // UpdateAfter. Any exception is swallowed, so check-in and undo results never
                // depend on the notifications.
                foreach (IEAP3DSLDAssemblyEntity item in ASMChildren)
                {
                    (item as EAPDrawingEntity).EventSender.UpdateAfter();
                }
                foreach (IEAP3DSLDPartEntity item in PRTChildren)
                {
                    (item as EAPDrawingEntity).EventSender.UpdateAfter();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 检出零件
        /// </summary>
        /// <returns></returns>
        public override string CheckOut()
        {
            bool cancel = false;
            // A handler can set cancel to abort the check-out; the empty string then tells the
            // caller that nothing was checked out.
            EventSender.OnBeforeCheckOut(ref cancel);
            if (cancel)
            {
                return string.Empty;
            }
            IGalvazoMaster master = RawObject as IGalvazoMaster;
            //检出文件至服务器端专门目录，用于解决多个客户端共享一个服务器端导致客户端1得到了客户端2检出的文件
            {
                if (master.CheckOut(EAP3DSLDCommonController.EAP3DSLDCommonPath, false, EnumTransactionMode.Versioning))
                {
                    // CheckOutPath is read before Refresh clears the cached relations, which are
                    // re-read lazily afterwards because versioning can change them.
                    string result = CheckOutPath;
                    Refresh();
                    EventSender.OnAfterCheckOut(result);
                    return result;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 检入零件
        /// </summary>
        /// <returns></returns>
        public override bool CheckIn()
        {
            // Children are notified after the base operation whether it succeeded or not.
            bool result = base.CheckIn();
            UpdateChildren();
            return result;
        }

        /// <summary>
        /// 撤销检出
        /// </summary>
        /// <returns></returns>
        public override bool UnDoCheckOut()
        {
            bool result = base.UnDoCheckOut();
            UpdateChildren();
            return result;
        }

        public void GetLastestChildren(string path)
        {
            // Only direct children in the CHECK_IN state are fetched, without conversion;
            // checked-out children are skipped so their local copies are not overwritten.
            foreach (IEAP3DSLDAssemblyEntity item in ASMChildren)
            {
                if (item.CheckInOutState == StateExtEnum.CHECK_IN)
                {
                    item.DownLoadFile(path, false);
                }
            }
            foreach (IEAP3DSLDPartEntity item in PRTChildren)
            {
                if (item.CheckInOutState == StateExtEnum.CHECK_IN)
                {
                    item.DownLoadFile(path, false);
                }
            }
        }

        public void GetLastestChildren()
        {
            // Uses this assembly's own TempFilePath as the target for every child.
            GetLastestChildren(this.TempFilePath);
        }

		/// <summary>
		/// 关联子图
		/// </summary>
		/// <param name="newDrawing"></param>
		/// <returns></returns>
		public IEAPDocumentExternRefLink LinkNewChild(IEAPDrawingEntity newDrawing)
		{
			// The link is only built and returned, and no Update is called on it here.
			IEAPDocumentExternRefLink link = EAPEntityFactory<EAPDocumentExternRefLink>.NewEntity();
			link.Parent = this;
			link.Child = newDrawing;
			return link;
		}

        public override List<IEAP3DDrawingEntity> AllChildren3DFiles
        {
            get
            {
                // The list is rebuilt on every read. Each direct sub-assembly is added and then
                // followed by its own recursive list, and direct parts are added after all of
                // that.
                base.AllChildren3DFiles = new List<IEAP3DDrawingEntity>();
                //子部件
                {
                    List<IEAP3DDrawingEntity> children;
                    IEAP3DDrawingEntity tmp;
                    foreach (IEAP3DSLDAssemblyEntity item in ASMChildren)
                    {
                        // Contains removes duplicates. For example, if sub-assembly B and this
                        // assembly both use part P, the list becomes B, P, and the direct P is
                        // then skipped.
                        if (!base.AllChildren3DFiles.Contains(item))
                        {
                            base.AllChildren3DFiles.Add(item);
                        }
                        children = item.AllChildren3DFiles;
                        foreach (IEAP3DDrawingEntity item1 in children)
                        {
                            tmp = item1;
                            if (!base.AllChildren3DFiles.Contains(tmp))
                            {
                                base.AllChildren3DFiles.Add(tmp);
                            }
                        }
                    }
                }
                //常用零件
                {
                    List<IEAP3DDrawingEntity> children;
                    IEAP3DDrawingEntity tmp;
                    foreach (IEAP3DSLDPartEntity item in PRTChildren)
                    {
                        if (!base.AllChildren3DFiles.Contains(item))
                        {
                            base.AllChildren3DFiles.Add(item);
                        }
                        // A part's own AllChildren3DFiles is merged too, with the same duplicate
                        // check.
                        children = item.AllChildren3DFiles;
                        foreach (IEAP3DDrawingEntity item1 in children)
                        {
                            tmp = item1;
                            if (!base.AllChildren3DFiles.Contains(tmp))
                            {
                                base.AllChildren3DFiles.Add(tmp);
                            }
                        }
                    }
                }
                return base.AllChildren3DFiles;
            }
            set
            {
                base.AllChildren3DFiles = value;
            }
        }
    }
}
