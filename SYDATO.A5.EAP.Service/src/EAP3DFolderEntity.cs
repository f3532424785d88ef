/*
 * Defines the 3D folder entity, which reports class ID 1007 and creates child folders through the
 * generic entity factory.
 */
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 3D 文件夹实体
    /// </summary>
    public class EAP3DFolderEntity : EAPFolderEntity, EAP.Common.IEAP3DFolderEntity
    {
        #region 构造函数
        public EAP3DFolderEntity()
            : base()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 类ID
        /// </summary>
        public override short ClassID
        {
            get { return 1007; }
        }
        #endregion

        /// <summary>
        /// 创建子文件夹
        /// </summary>
        /// <returns>新建的子文件夹</returns>
        public IEAPFolderEntity CreateChildFolder()
        {
            // Returns a new 3D folder that is registered in the cache under class ID 1007 and a
            // fresh GUID; this method itself sets no parent relation.
            return EAPEntityFactory<EAP3DFolderEntity>.NewEntity();
        }
    }
}
