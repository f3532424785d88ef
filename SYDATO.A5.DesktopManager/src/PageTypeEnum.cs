namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// 烟道配置的当前阶段
    /// </summary>
    public enum PageTypeEnum
    {
        /// <summary>
        /// 首次运行阶段
        /// </summary>
        FirstRun,
        /// <summary>
        /// 登陆配置阶段
        /// </summary>
        Login,
        /// <summary>
        /// 桌面烟道容器配置阶段
        /// </summary>
        Container,
        /// <summary>
        /// 联网配置阶段
        /// </summary>
        Connect
    }
}
