/*
 * Specializes the base drawing-iterator entity only by overriding ClassID to return 3237;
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
public class EAP3DDrawingIteratorEntity : EAPDrawingIteratorEntity, IEAP3DDrawingIteratorEntity
{
public EAP3DDrawingIteratorEntity()
: base()
{ }
public override short ClassID
{
    get
    {
        return 3237;
    }
}
}
}
