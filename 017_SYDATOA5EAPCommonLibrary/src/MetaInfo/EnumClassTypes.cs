namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// 实体类型
    /// </summary>
    public enum EnumClassTypes
    {
        /// <summary>
        /// 正常类，无特殊特性
        /// </summary>
        CLASS_NORMAL = 0,
        /// <summary>
        /// 路由类，需要License
        /// </summary>
        CLASS_LOOKUP,
        /// <summary>
        /// 知识类，进入知识库
        /// </summary>
        CLASS_KNOWLEDGE,
        /// <summary>
        /// 超类，没有实例
        /// </summary>
        CLASS_SUPER,
        /// <summary>
        /// 连接类：链接其他类实例，需要License
        /// </summary>
        CLASS_LINK

    };
}
