namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 系统交互时事件类型
    /// </summary>
    public enum EnumIntegrationEventTypes
    {
        /// <summary>
        /// 成功登录后，系统向应用发出事件类型
        /// </summary>
        LogInAfter = 0,

        /// <summary>
        /// 用户退出系统的动作完成后，系统向应用发出事件类型
        /// </summary>
        LogOutAfter = 1,

        /// <summary>
        /// 用户退出系统的动作发生前，系统向应用发出事件类型
        /// </summary>
        LogOutBefore = 2,

        /// <summary>
        /// 触发系统登录
        /// </summary>
        DoLogIn = 3,

        /// <summary>
        /// Values jump from 3 to 10, so 4 to 9 are unused. The numbers are explicit and must stay
        /// fixed for any code that stores or compares them as integers.
        /// </summary>
        ApplicationClosingBefore = 10,//用户关闭系统动作发生前，系统向应用发出事件类型
        DatebaseShutdown = 11,//连接的服务器所对应的数据库被关闭，系统向应用发出事件类型
        IdleReached = 12,//系统进入待机模式/状态，系统向应用发出事件类型
        NetworkFailure = 13,//系统所在的网络发生故障时，系统向应用发出事件类型
        ServerBusy = 14,//系统的Server端达到并发上限时，系统向应用发出事件类型
        ServerShutdown = 15,//连接的服务器宕机时，系统向应用发出事件类型
        /// <summary>
        /// The highest defined value. Any value not listed here, apart from -1, has no meaning in
        /// this enum.
        /// </summary>
        ReConnectService = 16, //尝试重新连接服务器时，系统向应用发出事件类型

        /// <summary>
        /// Names the 2D facade (020) raises and the desktop panel (012, 013) listens for; each is
        /// the member above of the same meaning, so sender and listener meet on one value.
        /// </summary>
        SHOWLOGIN = DoLogIn,
        INIT = LogInAfter,
        EventLogin = LogInAfter,
        Logined = LogInAfter,
        QUIT = LogOutBefore,
        QUITED = LogOutAfter,
        EventLogout = LogOutAfter,
        EventServerDown = ServerShutdown,
        EventDbServerDown = DatebaseShutdown,
        EventFaultExit = NetworkFailure,

        /// <summary>
        /// 未知的系统与应用交互事件
        /// </summary>
        UnkownEvent = -1,

        // Login failure, which the desktop (012) also listens for.
        EventLoginFail = 4
    }


}
