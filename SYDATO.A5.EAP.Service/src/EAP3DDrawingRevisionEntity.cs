/*
 * Drawing revision entity for 3D drawings that inherits EAPDrawingRevisionEntity and overrides
 * only ClassID, returning 3236.
 */
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.Common;
namespace SYDATO.A5.EAP.Service
{
   public class EAP3DDrawingRevisionEntity : EAPDrawingRevisionEntity, IEAP3DDrawingRevisionEntity
    {
        public EAP3DDrawingRevisionEntity()
            : base()
        { 
        }
        public override short ClassID
        {
            get
            {
                return 3236;
            }
        }
    }



}
