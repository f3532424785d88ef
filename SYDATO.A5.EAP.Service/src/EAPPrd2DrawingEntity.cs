using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 产品与图纸的关联关系 (link class 1062, DocumentInProduct: the PLM stand-in's id, as no id for it is
    /// in the code), written like EAPPart2DrawingEntity.
    /// </summary>
    public class EAPPrd2DrawingEntity : EAPEntityBase<IEAPEntityBaseEvent>, IEAPPrd2DrawingEntity
    {
        private IEAPProductEntity mProduct;
        private IEAPDrawingEntity mDrawing;

        public override short ClassID
        {
            get { return 1062; }
        }

        public IEAPProductEntity Product
        {
            get
            {
                if (null == mProduct) mProduct = EAPEntityFactory<EAPProductEntity>.GetEntity((RawObject as IGalvazoLinkObject).RoleAObjectID);
                return mProduct;
            }
            set { mProduct = value; }
        }

        public IEAPDrawingEntity Drawing
        {
            get
            {
                if (null == mDrawing) mDrawing = EAPDrawingEntity.GetEntity((RawObject as IGalvazoLinkObject).RoleBClassID, (RawObject as IGalvazoLinkObject).RoleBObjectID);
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
