/*
 * Plain int constants, grouped in static classes, for the state, status and application-type codes
 * the desktop's CAD UI compares.
 */
namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 对象的生命周期状态（IEAPEntityBase.State）：1 设计，2 发布，3 废弃
    /// </summary>
    internal static class StateEnum
    {
        /// <summary>
        /// Available and Edit share the value 1, so a check against either name accepts the same
        /// state.
        /// </summary>
        public const int Available = 1;
        public const int Edit = 1;
        public const int Release = 2;
        /// <summary>
        /// Obsolete and Archieve both equal 3, so the two names are interchangeable in comparisons.
        /// </summary>
        public const int Obsolete = 3;
        public const int Archieve = 3;
    }

    /// <summary>
    /// 可以出库、入库的状态（设计中）
    /// </summary>
    internal static class State
    {
        public const int CheckOut = 1;
    }

    /// <summary>
    /// 对象状态：Local 及以下为尚未发布
    /// </summary>
    internal static class EAPEntityStatus
    {
        public const int Local = 1;
    }

    /// <summary>
    /// CAD 应用类型（ICADInterface.ApplicationType）
    /// </summary>
    internal static class EnumTargetApplicationTypes
    {
        public const int CAD = 2;
    }

    internal static class CADAppTypeEnum
    {
        public const int CADAPP_3D = 3;
    }
}
