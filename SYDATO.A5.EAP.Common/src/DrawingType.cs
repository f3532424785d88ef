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
        Document,
        // The names 019 and 020 use, by meaning.
        CAD = Drawing2D, DWG = Drawing2D, dt_Drawing = Drawing2D,
        CAM3D = Drawing3D, HIT3D = Drawing3D, dt_3DDrawing = Drawing3D,
        CAPP = DrawingCAPP, dt_CappDocument = DrawingCAPP,
        dt_OtherDocument = Document
    }
}
