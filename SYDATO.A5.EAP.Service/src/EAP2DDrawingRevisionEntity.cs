/*
 * Specializes the base drawing-revision entity only by overriding ClassID to return 3220;
 * construction and all other behaviour come from the base class.
 */
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Event;
namespace SYDATO.A5.EAP.Service
{
/// <summary>
/// 四维设计和图纸的版次实体
/// </summary>
public class EAP2DDrawingRevisionEntity : EAPDrawingRevisionEntity, IEAPDrawingRevisionEntity
{
public EAP2DDrawingRevisionEntity()
: base()
{ }
public override short ClassID
{
    get
    {
        return 3220;
    }
}
}
}
