using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.UnifiedCAD;
using SYDATO.A5.EAP.CommonLibrary.UnifiedCAD.Collections;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 表示一个2D工程图文件的类
    /// 提供各种操作2D工程图文件的接口
    /// 
    /// Represents 2D drawing file entity.
    /// It provide many Interfaces for operating 2D drawing file.
    /// 
    /// </summary>
    public class EAP2DDrawingEntity : EAPDrawingEntity, IEAP2DDrawingEntity
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// Default Constructor
        /// </summary>
        public EAP2DDrawingEntity()
            : base()
        {
        }
        #endregion
      


        #region 属性们

        /// <summary>
        /// 实体类型ID
        /// </summary>
        public override short ClassID
        {
            // This fixed ID identifies the 2D drawing class and must stay distinct from the other
            // entity class IDs.
            get
            {
                return 1002;
            }
        }
        #endregion
    }
}
