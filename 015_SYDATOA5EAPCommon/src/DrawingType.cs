namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 图纸类型枚举定义
    /// </summary>
    public enum DrawingType
    {
        /// <summary>
        /// 2D图纸
        /// </summary>
        Drawing2D,
        /// <summary>
        /// 3D图纸
        /// </summary>
        Drawing3D,
        /// <summary>
        /// 工艺过程卡(PCD)
        /// </summary>
        DrawingCAPP,
        /// <summary>
        /// 非CAD文档
        /// </summary>
        Document
    }
}
