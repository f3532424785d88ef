namespace SYDATO.A5.EAP.ObjectTree.WaitCursor
{
    /// <summary>
    /// 异步回调的方式
    /// </summary>
    public interface IDelayedCallbackHandler
    {
        /// <summary>
        /// 开始异步回调
        /// </summary>
        void Start();

        /// <summary>
        /// 异步回调结束
        /// </summary>
        void Finish();
    }
}
