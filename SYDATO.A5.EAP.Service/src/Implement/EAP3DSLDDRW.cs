/*
 * Wraps a drawing object as a 3D drawing entity whose file type is pinned to "SLDDRW", and finds
 * the SLDASM or SLDPRT document it is linked to. SLD3DParent queries the raw object's
 * "SourceDocument" associations once and caches the matching parents. When exactly one parent
 * matches, it also caches that parent and its link object. ToParentLinkObject and
 * ReferenceTypeInParent read through SLD3DParent, so either one can trigger that query. Update
 * also saves the link, and Refresh clears all three caches so the next read queries again.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;


namespace SYDATO.A5.EAP.Service.Implement
{
    /// <summary>
    /// The Entity represents 3D SLDDRW file. 
    /// It provide many Interfaces for operating SLDDRW file.
    /// 
    /// 
    /// 本类表示3D SLDDRW文件类型的工程图文件实体，提供各种操作3D SLDDRW文件的接口
    /// </summary>
    internal class EAP3DSLDDRW : EAP3DDrawingEntity, IEAP3DSLDDrawingEntity
    {
        #region 属性数据

        /// <summary>
        /// 父对象是ASM或者PRT时表示关联的link对象
        /// </summary>
        private IGalvazoLinkObject mToParentLinkObject = null;
        /// <summary>
        /// 父对象是ASM或者PRT时表示与父对象的对象的数组
        /// </summary>
        private IEAP3DDrawingEntity[] mSLD3DParents = null;
        /// <summary>
        /// 父对象是SLD时表示与父对象的对象
        /// </summary>
        private IEAP3DDrawingEntity mSLD3DParent = null;


        #endregion
        #region 构造函数和初始化

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public EAP3DSLDDRW()
        {

        }
       
        /// <summary>
        /// 初始化方法
        /// </summary>
        public override void Init(IGalvazoObjectBase obj)
        {
            // base.Init runs first, so the file type set here replaces whatever the base
            // initialisation stored.
            base.Init(obj);
            base.FileType = "SLDDRW";
        }


        #endregion

        #region 属性们

        /// <summary>
        /// 文件类型
        /// 范围为：所有的支持的3D类型和EAP真实自身支持的2d类型
        /// </summary>
        public override string FileType
        {
            get
            {
                // Any other stored value is rewritten before it is returned, so readers always see
                // "SLDDRW" even if base state was changed elsewhere.
                if (base.FileType != "SLDDRW")
                {
                    base.FileType = "SLDDRW";
                }
                return base.FileType;
            }
            // The incoming value is ignored; assigning any type still stores "SLDDRW".
            set
            {
                // 强制类型规制为SLDDRW
                base.FileType = "SLDDRW";
            }
        }


        /// <summary>
        /// 返回父对象对于本文件的引用类型
        /// </summary>
        public override int ReferenceTypeInParent
        {
            get
            {
                // Stays -1 only when there is no link. If a link exists but "ReferenceType" does
                // not parse, TryParse sets the result to 0 instead.
                int reference = -1;

                if (null != ToParentLinkObject)
                {
                    int.TryParse(ToParentLinkObject.GetValueAsString("ReferenceType"), out reference);
                }

                return reference;

            }
            set
            {
                // Without a single linked parent the value is silently dropped.
                if (null != ToParentLinkObject)
                {
                    ToParentLinkObject.SetValue("ReferenceType", value);
                }
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update()
        {
            base.Update();
            // The link object is saved after the entity itself and only when a parent link was
            // resolved.
            if (null != ToParentLinkObject)
            {
                ToParentLinkObject.Update();
            }
        }
        /// <summary>
        /// 刷新各个属性数据
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Nulling mSLD3DParents is what makes the next SLD3DParent read run the association
            // query again.
            mToParentLinkObject = null;
            mSLD3DParents = null;
            mSLD3DParent = null;

        }
        /// <summary>
        /// 父对象的link对象
        /// </summary>
        private IGalvazoLinkObject ToParentLinkObject
        {
            get
            {
                // Reading SLD3DParent may fill mToParentLinkObject. If it yields no single parent,
                // a link left over from a multi-match query is discarded here.
                if (null == SLD3DParent)
                {
                    mToParentLinkObject = null;
                }
                return mToParentLinkObject;
            }
        }

        /// <summary>
        /// 获取父对象是SLD时返回的父对象，为单个对象
        /// </summary>
        public IEAP3DDrawingEntity SLD3DParent
        {
            get
            {
                // The cache is keyed on the array, so an empty or multi-parent result is reused
                // without querying again until Refresh.
                if (null == mSLD3DParents)
                {
                    IGalvazoReadOnlyCollection<IGalvazoCompositeObject> collections = null;
                    try
                    {
                        IGalvazoObject rawObject = RawObject as IGalvazoObject;
                        //获得所有的关系和对象  从文档的角度来看 提供的接口非常方便
                        collections = rawObject.RetrieveAssociatedObjectsAndLinks("SourceDocument", null); 

                        List<IEAP3DDrawingEntity> foundObjs = new List<IEAP3DDrawingEntity>();

                        foreach (IGalvazoCompositeObject item in collections)
                        {
                            IEAP3DDrawingEntity sldEntity = null;
                            // Only associated 3D drawing entities are examined. Their file type is
                            // compared case-insensitively, and types other than SLDASM and SLDPRT
                            // are skipped.
                            if (item.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                            {
                                IEAP3DDrawingEntity entity = EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(item.RelatedOject);
                                if (entity.FileType.ToLower() == "SLDASM".ToLower())
                                {
                                    sldEntity = EAPEntityFactory<EAP3DSLDASM>.GetEntity(item.RelatedOject); 
                                    // Each match overwrites the link, so with several matches it
                                    // holds the last one's link.
                                    mToParentLinkObject = item.LinkObject;
                                    foundObjs.Add(sldEntity);
                                }
                                else if (entity.FileType.ToLower() == "SLDPRT".ToLower())
                                {
                                    sldEntity = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(item.RelatedOject);
                                    mToParentLinkObject = item.LinkObject;
                                    foundObjs.Add(sldEntity);
                                }

                            }

                        }

                        mSLD3DParents = foundObjs.ToArray();

                        //如果返回的结果为1，则限定父对象为单个对象
                        if (mSLD3DParents.Length == 1)
                        {
                            // With zero or two or more matches, mSLD3DParent keeps its previous
                            // value, which is null after Refresh.
                            mSLD3DParent = mSLD3DParents.GetValue(0) as IEAP3DDrawingEntity;
                        }
                    }
                    catch
                    {
                        // A failed query is cached as an empty parent list until Refresh, and any
                        // link assigned before the failure remains.
                        mSLD3DParents = new IEAP3DDrawingEntity[] { };
                    }


                }
               
                return mSLD3DParent;

            }
            // Setting the parent leaves the cached array and link object unchanged.
            set { mSLD3DParent = value; }

        }


        #endregion
    }
}
