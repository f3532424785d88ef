namespace SYDATO.A5.DesktopManager.Common.Interface
{
    /// <summary>
    /// 异步执行的委托执行
    /// </summary>
    public delegate void AsyncProcessDelegate();

    /// <summary>
    /// 用户异步操作的接口
    /// </summary>
    public interface IAsyncOperation
    {
        /// <summary>
        /// 异步操作是否忙
        /// </summary>
        bool IsAsyncBusy { get;}

        /// <summary>
        /// 开始一个异步操作指示
        /// </summary>
        void BeginAsyncIndication();

        /// <summary>
        /// 执行一个异步函数
        /// </summary>
        void RunAsyncOperation(AsyncProcessDelegate d);

        /// <summary>
        /// 异步操作完成
        /// </summary>
        void EndAsyncIndication();
    }
}
