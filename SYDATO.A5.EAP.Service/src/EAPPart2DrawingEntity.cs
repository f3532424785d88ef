/*
 * Wraps a link object whose role A end is a part and whose role B end is a drawing, and exposes
 * both ends plus a reference flag. Part and Drawing are resolved from the raw link object's role
 * IDs on first read and cached in the fields. Their setters replace only the cached entity and
 * leave the raw object unchanged. Reference reads and writes the raw object's "reference" value.
 */
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.Service
{
    public class EAPPart2DrawingEntity : EAPEntityBase<IEAPEntityBaseEvent>,IEAPPart2DrawingEntity
    {
        private IEAPPartEntity mPart;
        private IEAPDrawingEntity mDrawing;
        public EAPPart2DrawingEntity()
            : base()
        {

        }

        public override short ClassID
        {
            get { return 1068; }
        }

        public IEAPPartEntity Part
        {
            get
            {
                if(null==mPart)mPart= EAPEntityFactory<EAPPartEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleAObjectID);
                return mPart;
            }
            set
            {
                mPart = value;
            }
        }

        public IEAPDrawingEntity Drawing
        {
            get
            {
                // Unlike Part, the drawing lookup passes both the role B class ID and the role B
                // object ID.
                if (null == mDrawing) mDrawing =EAPDrawingEntity.GetEntity( (RawObject as IGalvazoLinkObject).RoleBClassID, (RawObject as IGalvazoLinkObject).RoleBObjectID);
                return mDrawing;
            }
            set
            {
                mDrawing=value;
            }
        }

        public bool Reference
        {
            get
            {
                return (bool)RawObject.GetValue("reference");
            }
            set
            {
                // The flag is written as the string "1" or "0".
                RawObject.SetValue("reference", value ? "1" : "0");
            }
        }
    }
}
