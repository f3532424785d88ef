/*
 * Defines the CAPP drawing revision entity, which reuses all revision properties and persistence
 * from EAPDrawingRevisionEntity and differs only by reporting class ID 3228.
 */
namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// CAPP 图纸实体类
    /// </summary>
    public class EAPCAPPDrawingRevisionEntity:EAPDrawingRevisionEntity,EAP.Common.IEAPCAPPDrawingRevisionEntity
    {
        #region 构造函数
        public EAPCAPPDrawingRevisionEntity()
            : base()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 类ID
        /// </summary>
        public override short ClassID
        {
            get { return 3228; }

        }
        #endregion
    }
}
