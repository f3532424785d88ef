/*************************************
 * 图纸类型：
 *    DWG类型；DWGv
 *    EXB类型
 *    共享类型折 CXP类型
 *    其他类型
 * 
 */   

namespace SYDATO.A5.DesktopManager.CommonEntity.CommonEnum
{
    /// <summary>
    /// Only DWGDrawing is numbered; the rest count on from it, giving EXB 2, CXP 3, Others 4 and
    /// OfficeFile 5, the same as EnumDrawingType.
    /// </summary>
    public enum DrawingType
    {
        UnkownDrawing = -1,
        DWGDrawing = 1,
        EXBDrawing,
        CXPDrawing,
        OthersDrawing,
        OfficeFile,
    }
}
