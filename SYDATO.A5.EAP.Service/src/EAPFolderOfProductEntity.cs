/*
 * Gives the product-pool folder its own fixed class identifier and a helper that makes plain
 * folder entities to be added beneath it as children.
 */
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 产品池容器特有的数据结构
    /// </summary>
    internal class EAPFolderOfProductEntity : SYDATO.A5.EAP.Service.EAPFolderEntity, SYDATO.A5.EAP.Common.IEAPFolderOfProductEntity
    {
        public override short ClassID
        {
            get { return 3278; }
        }
        /// <summary>
        /// 在给容器增加子对象时使用
        /// </summary>
        /// <returns></returns>
        public IEAPFolderEntity CreateChildFolder()
        {
            // The new folder comes from the factory unattached; linking it under this container is
            // left to the caller.
            return EAPEntityFactory<EAPFolderEntity>.NewEntity();
        }
    }
}
