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
        // The names 019 and 020 use: checked out (locked); checked in (writable); not stored.
        LOCK = CheckOut, LockSelf = CheckOut,
        WRITE = CheckIn, UnLock = CheckIn, CHECK_IN = CheckIn, IN = CheckIn,
        ERROR = NewFile,
        // The names the desktop (013) uses.
        New = NewFile, Create = NewFile, CheckInOut_New = NewFile, StateEnvelopeItemHasCreate = NewFile,
        CheckedIn = CheckIn, CheckInOut_In = CheckIn, StateEnvelopeItemHasCheckIn = CheckIn,
        CheckedOut = CheckOut, OnLocalEditState = CheckOut, CheckOutByOther = CheckOut, CheckInOut_Out = CheckOut,
        StateEnvelopeItemHasCheckOut = CheckOut
    }
}
