namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// ISwitchable对于桌面切换功能而言是一个标识接口，只有实现该接口的组件才能进行桌面间的切换
    /// </summary>
    public interface ISwitchable
    {
        /// <summary>
        /// 切换桌面的类型
        /// </summary>
        PageTypeEnum SwitchPageType { get;  }
		
		/// <summary>
        /// 激活方法
        /// </summary>
		void Active();
		
        /// <summary>
        /// 初始化方法
        /// </summary>
        void Init();
		
        /// <summary>
        /// 是否可以进行组件切换
        /// </summary>
        bool CanSwitch
        {
            get;
        }
    }
}
