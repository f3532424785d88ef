/*
 * Represents a part document of file type SLDPRT and lazily builds its relations from the stored
 * object. Child part documents come from the SourceDocument role-B relation. The ReferenceDocument
 * association supplies both its SLDDRW drawings and its SLDASM or SLDPRT parents. One pass of the
 * Ref2DDraws getter fills the drawing, parent-list, single-parent and parent-link caches, so
 * SLD3DParent and ToParentLinkObject read it before returning their fields. Refresh clears all
 * five caches; CheckOut calls it after a successful server check-out, and downloads and the
 * recursive child walk descend through PRTChildren.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.PropertyCommand;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.Common;
namespace SYDATO.A5.EAP.Service.Implement
{
internal class EAP3DSLDPRT : EAP3DDrawingEntity, IEAP3DSLDPartEntity
{
#region 成员变量
/// <summary>
/// 3DSLDPRT文件
/// </summary>
private IEAP3DSLDPartEntity[] mPRTChildren = null;

/// <summary>
/// 零件对应的工程图有哪些
/// </summary>
private IEAP3DSLDDrawingEntity[] mRef2DDraws = null;
/// <summary>
/// 到父件的关联
/// </summary>
private IGalvazoLinkObject mToParentLinkObject = null;

private IEAP3DDrawingEntity[] mSLD3DParents = null;
private IEAP3DDrawingEntity mSLD3DParent = null;
#endregion
public EAP3DSLDPRT() : base() { }
#region 重载的方法

/// <summary>
/// 重写init 初始化零件类， 后缀名为.SLDPRT
/// </summary>
/// <param name="obj"></param>
public override void Init(IGalvazoObjectBase obj)
{
    base.Init(obj);
    // Set after base.Init so the part type replaces whatever value initialization left.
    base.FileType = "SLDPRT";
}

public override string FileType
{
    get
    {
        // The getter and the setter both force SLDPRT, so assigning any other type has no effect.
        if (base.FileType != "SLDPRT")
        {
            base.FileType = "SLDPRT";
        }
        return base.FileType;
    }
        set
    {
        base.FileType = "SLDPRT";
    }
}


public override int ReferenceTypeInParent
{
    get
    {
        // The result is -1 when there is no parent link. TryParse sets ref_type to 0 when a link
        // exists but its ReferenceType text is not an integer.
        int ref_type = -1;
        if (ToParentLinkObject != null)
        {
            int.TryParse(ToParentLinkObject.GetValueAsString("ReferenceType"), out ref_type);
        }
        return ref_type;
    }
    set
    {
        // Without a parent link the assigned value is dropped.
        if (ToParentLinkObject != null)
        {
            ToParentLinkObject.SetValue("ReferenceType", value);
        }
    }
}



/// <summary>
/// 更新，并更新到父件的关联，重写基类
/// </summary>
public override void Update()
{
    base.Update();
    if (ToParentLinkObject != null)
    {
        // Saves the parent link after the part itself, so a ReferenceType set through the link is
        // stored as well.
        ToParentLinkObject.Update();
    }
}
/// <summary>
/// 刷新并清空缓存。重写基类
/// </summary>
public override void Refresh()
{
    base.Refresh();
    // Clearing these makes the next access of PRTChildren or Ref2DDraws query the relations again.
    mPRTChildren = null;
    mRef2DDraws = null;
    mToParentLinkObject = null;
    mSLD3DParents = null;
    mSLD3DParent = null;
}

#endregion

/// <summary>
/// 文件3DSLD
/// </summary>
public IEAP3DSLDPartEntity[] PRTChildren
{
    get
    {
        if (mPRTChildren == null)
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> coll = null;
            try
            {
                // Keeps only related objects of the base 3D drawing class whose file type is
                // SLDPRT, compared case-insensitively. It then wraps each one again through the
                // factory as a part entity.
                coll = (this.RawObject as IGalvazoObject).RetrieveRoleBRelationAndLinks("SourceDocument", null);

                List<IEAP3DSLDPartEntity> all3DDrws = new List<IEAP3DSLDPartEntity>();
                IEAP3DSLDPartEntity prt3DDrw = null;
                foreach (IGalvazoCompositeObject 文档 in coll)
                {
                    prt3DDrw = null;
                    if (文档.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                    {
                        IEAP3DDrawingEntity doc = EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(文档.RelatedOject);
                        if (doc.FileType.ToLower() == "SLDPRT".ToLower())
                        {
                            prt3DDrw = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(文档.RelatedOject);
                            all3DDrws.Add(prt3DDrw);
                        }
                    }
                }
                mPRTChildren = all3DDrws.ToArray();
            }
            catch
            {
                // Any failure yields an empty array, and that array is cached, so the query is not
                // retried until Refresh.
                mPRTChildren = new IEAP3DSLDPartEntity[0];
            }
        }
        return mPRTChildren;

    }
    set
    {
        mPRTChildren = value;
    }
}


/// <summary>
/// 相关工程图
/// </summary>
public IEAP3DSLDDrawingEntity[] Ref2DDraws
{
    get
    {
        if (mRef2DDraws == null)
        {
            IGalvazoReadOnlyCollection<IGalvazoCompositeObject> coll = null;
            try
            {
                // One ReferenceDocument query serves three caches: SLDDRW documents become
                // drawings, and SLDASM or SLDPRT documents are collected as parents together with
                // their link objects.
                coll = (this.RawObject as IGalvazoObject).RetrieveAssociatedObjectsAndLinks("ReferenceDocument", null);

                List<IEAP3DSLDDrawingEntity> all3DDrws = new List<IEAP3DSLDDrawingEntity>();
                List<IEAP3DDrawingEntity> all3DDraws = new List<IEAP3DDrawingEntity>();
                IEAP3DSLDDrawingEntity prt3DDrw = null;
                IEAP3DDrawingEntity drw = null, doc = null;
                foreach (IGalvazoCompositeObject 文档 in coll)
                {
                    prt3DDrw = null;
                    drw = null;
                    if (文档.RelatedClassID == EAPEntityFactory<EAP3DDrawingEntity>.ClassID)
                    {
                        doc = EAPEntityFactory<EAP3DDrawingEntity>.GetEntity(文档.RelatedOject);
                        if (doc.FileType.ToLower() == "SLDDRW".ToLower())
                        {
                            prt3DDrw = EAPEntityFactory<EAP3DSLDDRW>.GetEntity(文档.RelatedOject);
                            all3DDrws.Add(prt3DDrw);
                        }
                        else if (doc.FileType.ToLower() == "SLDASM".ToLower())
                        {
                            drw = EAPEntityFactory<EAP3DSLDASM>.GetEntity(文档.RelatedOject);
                            // Each parent found overwrites this field, so with several parents the
                            // link kept is that of the last one seen.
                            mToParentLinkObject = 文档.LinkObject;
                            all3DDraws.Add(drw);
                        }
                        else if (doc.FileType.ToLower() == "SLDPRT".ToLower())
                        {
                            drw = EAPEntityFactory<EAP3DSLDPRT>.GetEntity(文档.RelatedOject);
                            mToParentLinkObject = 文档.LinkObject;
                            all3DDraws.Add(drw);
                        }
                    }
                }
                mRef2DDraws = all3DDrws.ToArray();
                mSLD3DParents = all3DDraws.ToArray();
                // The single parent is assigned only when exactly one is found; with zero or
                // several, mSLD3DParent keeps its previous value, which is null after Refresh.
                if (mSLD3DParents.Length == 1)
                {
                    mSLD3DParent = mSLD3DParents.GetValue(0) as IEAP3DDrawingEntity;
                }
            }
            catch
            {
                mRef2DDraws = new IEAP3DSLDDrawingEntity[0];
                mSLD3DParents = new IEAP3DDrawingEntity[0];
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
/// 到父件的关联
/// </summary>
private IGalvazoLinkObject ToParentLinkObject
{
    get
    {
        // Reading SLD3DParent runs the Ref2DDraws getter, which fills mToParentLinkObject; without
        // a single parent the link is discarded.
        if (SLD3DParent == null)
        {
            mToParentLinkObject = null;
        }
        return mToParentLinkObject;
    }
}

public IEAP3DDrawingEntity SLD3DParent
{
    get
    {
        // Accessing Ref2DDraws is what loads mSLD3DParent on first use.
        if (Ref2DDraws != null)
        {
            return mSLD3DParent;
        }
        else
        {
            return null;
        }
    }
    set
    {
        mSLD3DParent = value;
    }
}

/// <summary>
/// 当前3DSLD文件本文件名
/// </summary>
private string Cur3DFileName
{
    get
    {
        // A name such as "bracket" becomes "bracket.SLDPRT", and a name that already has any
        // extension is kept as it is.
        string filename = this.Name;
        if (!System.IO.Path.HasExtension(filename))
        {
            filename = filename + "." + this.FileType;
        }
        return filename;
    }
}

public override string TempFilePath
{
    get
    {
        string filename = this.Name;
        if (!System.IO.Path.HasExtension(filename))
        {
            filename = filename + "." + this.FileType;
        }
        try
        {
            // Every part maps into the one shared folder, e.g.
            // <config>\checkout~~\3DSLDCommonPath\bracket.SLDPRT, so parts with the same file name
            // share a temp path.
            return string.Format("{0}\\{1}", EAP3DSLDCommonController.EAP3DSLDCommonPath, filename);
        }
        catch
        {
            return "";
        }
    }
}

public override bool DownLoadFile(string filepath, bool IsConvert)
{
    bool ret = true;
    try
    {
        //更新子节点
        foreach (var 零件 in PRTChildren)
        {
            // Children download first with an empty path. Once one returns false, && skips the
            // remaining downloads, and any exception turns the whole result false.
            ret = ret && 零件.DownLoadFile("", IsConvert);
        }

        //更新自身
        ret = ret && base.DownLoadFile(this.TempFilePath, IsConvert);
    }
    catch
    { ret = false; }
    return ret;
}


public override string CheckOut()
{
    bool isCancel = false;
    // Event handlers may set isCancel to veto the check-out, and in that case an empty string is
    // returned.
    EventSender.OnBeforeCheckOut(ref isCancel);
    if (isCancel) return string.Empty;
    IGalvazoMaster entityMaster = this.RawObject as IGalvazoMaster;
    // Checks out into the shared common folder and not into a per-document folder.
    if (entityMaster.CheckOut(EAP3DSLDCommonController.EAP3DSLDCommonPath, false, EnumTransactionMode.GALVAZO_TRANSACTION_NORMAL))
    {
        // The path is captured before Refresh clears the cached state, and this is the value the
        // after-checkout event receives.
        string checkOutPath = CheckOutPath;
        Refresh();
        EventSender.OnAfterCheckOut(checkOutPath);
        return checkOutPath;
    }
    else
    {
        return string.Empty;
    }

}

/// <summary>
/// 获取所有
/// </summary>
/// <param name="path"></param>
public void GetLastestChildren(string path)
{
    IEAP3DSLDPartEntity child;
    foreach (var item in PRTChildren)
    {
        child = item as IEAP3DSLDPartEntity;
        // Children whose state is anything other than CheckIn are skipped.
        if ((child).CheckInOutState != StateExtEnum.CheckIn) continue;
        child.DownLoadFile(path, false);
    }

}

/// <summary>
/// 所有子集
/// </summary>
public override List<IEAP3DDrawingEntity> AllChildren3DFiles
{
    get
    {
        // The base list is rebuilt on every read from the current PRTChildren. Each child's own
        // list is then merged in recursively, and Contains skips entries already present.
        base.AllChildren3DFiles = new List<IEAP3DDrawingEntity>();
        foreach (var item in this.PRTChildren)
        {
            if (!base.AllChildren3DFiles.Contains(item))
            {
                base.AllChildren3DFiles.Add(item);
            }
            List<IEAP3DDrawingEntity> all3dFiles = item.AllChildren3DFiles;
            foreach (var sub in all3dFiles)
            {
                if (!base.AllChildren3DFiles.Contains(sub))
                {
                    base.AllChildren3DFiles.Add(sub);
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
