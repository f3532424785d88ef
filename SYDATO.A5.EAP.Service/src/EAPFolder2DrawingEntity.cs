using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 文件夹与图纸的关联关系 (link class 1032, DocumentInFolder), written like EAPPart2DrawingEntity.
    /// </summary>
    public class EAPFolder2DrawingEntity : EAPEntityBase<IEAPEntityBaseEvent>, IEAPFolder2DrawingEntity
    {
        private IEAPFolderEntity mFolder;
        private IEAPDrawingEntity mDrawing;

        public override short ClassID
        {
            get { return 1032; }
        }

        public IEAPFolderEntity Folder
        {
            get
            {
                if (null == mFolder) mFolder = EAPFolderEntity.GetEntity((RawObject as IGalvazoLinkObject).RoleAClassID, (RawObject as IGalvazoLinkObject).RoleAObjectID);
                return mFolder;
            }
            set { mFolder = value; }
        }

        public IEAPDrawingEntity Drawing
        {
            get
            {
                // By the object at role B: the link's class names only Document there, not the drawing's class.
                if (null == mDrawing) mDrawing = EAPDrawingEntity.GetEntity((RawObject as IGalvazoLinkObject).RoleBObject);
                return mDrawing;
            }
            set { mDrawing = value; }
        }

        public bool Reference
        {
            get { return (bool)RawObject.GetValue("reference"); }
            set { RawObject.SetValue("reference", value ? "1" : "0"); }
        }
    }
}
