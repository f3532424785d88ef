namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 图档状态
    /// </summary>
    public enum StateExtEnum
    {
        /// <summary>
        /// 新建未保存
        /// </summary>
        NewFile,

        /// <summary>
        /// 检入
        /// </summary>
        CheckIn,

        /// <summary>
        /// 检出
        /// </summary>
        CheckOut,

        /// <summary>
        /// 已入库（020的名称）
        /// </summary>
        IN = CheckIn
    }
}
