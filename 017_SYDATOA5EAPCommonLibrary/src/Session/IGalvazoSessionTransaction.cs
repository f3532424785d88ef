/*
 * Declares the begin, commit and roll-back steps of a session transaction, and each step returns a
 * bool for success.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    public interface IGalvazoSessionTransaction
    {
        /// <summary>
        /// 打开一个事务用户
        /// </summary>
        /// <remarks>GalvazoSession的开启事务调用方法，如果返回成功，则标示该CaxSession是一个事务Session</remarks>
        bool BeginTransaction();
        /// <summary>
        /// Pairs with BeginTransaction, whose true result marks the session as transactional.
        /// </summary>
        bool CommitTransaction();

        /// <summary>
        /// 事务回滚
        /// </summary>
        /// <remarks>PDM提供回滚操作</remarks>
        bool RollBackTransaction();

    }
}
