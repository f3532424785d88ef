/*
 * A drawing entity whose only own behaviour is reporting class ID 1003; everything else comes from
 * the base drawing entity.
 */
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
namespace SYDATO.A5.EAP.Service
{
internal class EAPCAPPDrawingEntity : EAPDrawingEntity, IEAPCAPPDrawingEntity
{
public EAPCAPPDrawingEntity()
: base()
{
}

#region IEAPDrawingEntity 成员

public override short ClassID
{
get
{
    return 1003;
}
}
#endregion
}
}
