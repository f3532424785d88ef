/*
 * Chooses how an object-store operation takes part in a transaction.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 事务方式
    /// </summary>
    public enum EnumTransactionMode
    {
        /// <summary>
        /// Value 0 is the enum default, so a mode that was never set reads as None.
        /// </summary>
        None = 0,
        RequireNew = 1,
        UserCurrent = 2
    }
}
