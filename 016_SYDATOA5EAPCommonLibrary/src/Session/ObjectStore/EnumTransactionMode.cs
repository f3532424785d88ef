namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 交易模式，在类的数据操作中，如果存在子对象，
    /// 是否一起更新或者更新时是否启用独立的Session
    /// </summary>
    public enum EnumTransactionMode
    {
        /// <summary>
        /// Passed to every lifecycle, check-out and document call that changes data.
        /// </summary>
        None = 0,
        RequireNew = 1,
        UserCurrent = 2
    }
}
