/*
 * Wraps a stored link object between a product and a part, exposing its fields as typed properties
 * that read and write RawObject by attribute name. The product is the link's role-A end and the
 * part its role-B end; each getter resolves its end through the entity factory from the stored
 * object ID. The quantity and ratio getters fall back to 0 when the stored text does not convert.
 * The qualification and reference getters let parse errors reach the caller.
 */
using System;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.Common;
namespace SYDATO.A5.EAP.Service
{
/// <summary>
/// 产品零部件实体
/// </summary>
internal class EAPPrd2PartEntity : EAPEntityBase<IEAPEntityBaseEvent>, IEAPPrd2PartEntity
{
public EAPPrd2PartEntity(): base()
{ }
#region IEAPPrd2PartEntity 成员

/// <summary>
/// 类ID
/// </summary>
public override short ClassID
{
    get
    {
        return 1036;
    }
}

public string AssemblyLocation
{
    get
    {
        return RawObject.GetValueAsString("AssemblyLocation");
    }
    set
    {
        RawObject.SetValue("AssemblyLocation", value);
    }
}

public int QulificationID
{
    get
    {
        // Converts the stored object through ToString before parsing, so a null value or
        // non-integer text throws instead of defaulting.
        return Int32.Parse(RawObject.GetValue("QUALIFICATION_ID").ToString());
    }
    set
    {
        RawObject.SetValue("QUALIFICATION_ID", value);
    }
}

public int AssemblyQuantity
{
    get
    {
        try
        {

            string v = RawObject.GetValueAsString("AssemblyQuantity");
            // Convert.ToInt32 turns null into 0, and the catch makes unparsable text such as "2.5"
            // read as 0 as well.
            return Convert.ToInt32(v);
        }
        catch
        {
            return 0;
        }
    }
    set
    {
        RawObject.SetValue("AssemblyQuantity", value);
    }
}

public float BackupRatio
{
    get
    {
        try
        {
            string v = RawObject.GetValueAsString("BackupRatio");
            return (float)Convert.ToDouble(v);
        }
        catch
        {
            return 0;
        }
    }
    set
    {
        RawObject.SetValue("BackupRatio", value);
    }
}

/// <summary>
/// 是否是配置新零件
/// </summary>
public Boolean Reference
{
    get
    {
        // bool.Parse accepts "true" or "false" in any letter case and throws on anything else,
        // including null.
        return bool.Parse(RawObject.GetValueAsString("reference"));
    }
    set
    {
        RawObject.SetValue("Reference", value);
    }
}

public IEAPProductEntity RefProduct
{
    get
    {
        return EAPEntityFactory<EAPProductEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleAObjectID);
    }
    set
    {
        EAPProductEntity entity = value as EAPProductEntity;
        // A value that is not an EAPProductEntity, null included, is ignored and leaves the link
        // unchanged; the part setter below behaves the same way.
        if (null == entity) return;
        (RawObject as IGalvazoLinkObject).RoleAObject = entity.RawObject as IGalvazoObject;
    }
}

public IEAPPartEntity RefPart
{
    get
    {
        return EAPEntityFactory<EAPPartEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleBObjectID);
    }
    set
    {
        EAPPartEntity entity = value as EAPPartEntity;
        if (null == entity) return;
        (RawObject as IGalvazoLinkObject).RoleBObject = entity.RawObject as IGalvazoObject;
    }
}


#endregion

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
    base.Refresh();
}
}
}
