/*
 * Wraps a link object whose role A and role B ends are drawings, exposing them as Parent and Child
 * drawing entities. Each side is read lazily from the stored role ID and cached, and setting a
 * side writes the drawing's raw object into that role.
 */
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.EAP.Service
{
    internal class EAPDocumentExternRefLink : EAPEntityBase<IEAPEntityBaseEvent>, IEAPDocumentExternRefLink
    {
        private IEAPDrawingEntity mParent;
        private IEAPDrawingEntity mChild;
        public IEAPDrawingEntity Parent
        {
            get {
                // The parent drawing is cached on first read, and the setter clears this
                // cache when it rewrites role A, so a later read returns the new drawing.
                if (null == mParent)
                    mParent = EAPEntityFactory<EAPDrawingEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleAObjectID);
                return mParent;
            }
            set
            {
                (RawObject as IGalvazoLinkObject).RoleAObject=(value as EAPDrawingEntity).RawObject as IGalvazoObject;
                mParent = null;
            }
        }

        public IEAPDrawingEntity Child
        {
            get
            {
                // Child caches the role B drawing the same way Parent caches role A, so only the
                // first read goes through the factory.
                if (null == mChild)
                    mChild = EAPEntityFactory<EAPDrawingEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleBObjectID);
                return mChild;
            }
            set
            {
                (RawObject as IGalvazoLinkObject).RoleBObject= (value as EAPDrawingEntity).RawObject as IGalvazoObject;
                mChild = null;
            }
        }

        public override short ClassID
        {
            get { return 1033; }
        }

        public EAPDocumentExternRefLink()
            : base()
        {
        }
    }
}
