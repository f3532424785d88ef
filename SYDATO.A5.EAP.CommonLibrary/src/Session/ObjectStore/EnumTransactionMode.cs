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
        UserCurrent = 2,
        // The names 019 uses, by meaning: no transaction; one of the call's own; the caller's.
        NONE = None, NO_TRANSACTION = None,
        INTERNAL_TRANSACTION = RequireNew, ATOMIC = RequireNew, TM_EXCLUSIVE = RequireNew, SINGLE = RequireNew,
        DOUBLE = RequireNew, GALVAZO_TRANSACTION_NORMAL = RequireNew, Versioning = RequireNew, WITHEVENTS = RequireNew,
        StayConnect = UserCurrent, USER_TRANSACTION = UserCurrent, TM_EXPLICIT = UserCurrent
    }
}
