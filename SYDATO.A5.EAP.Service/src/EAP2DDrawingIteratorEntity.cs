/*
 * Defines the 2D drawing iteration entity, which takes all storage and behavior from
 * EAPDrawingIteratorEntity and differs only by reporting class ID 3221, the value used in factory
 * cache keys and class ID dispatch.
 */
namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 中文名：2D标准库图纸基对象迭代
    /// 英文名：EAP2DDrawingIterator
    /// 父类：EAP.Kernel.Service.DataSet.EAPDrawingIterator
    /// 类ID：3221
    /// </summary>
    public class EAP2DDrawingIteratorEntity : EAPDrawingIteratorEntity, EAP.Common.IEAP2DDrawingIteratorEntity
    {
        #region 构造函数
        public EAP2DDrawingIteratorEntity()
            : base()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 类ID
        /// </summary>
        public override short ClassID
        {
            get { return 3221; }
        }
        #endregion
    }
}
