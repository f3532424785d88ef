namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// 作用方法类型 -- 0：作用于类对象
    ///                1：作用于关系对象
    ///                2：作用于类对象和关系对象
    /// </summary>
    public enum EnumBehaviorApplyTypes
    {
        /// <summary>
        /// Values 0 to 2 are fixed by number; APPLY_CLASSAndRELATION covers both targets, not a
        /// flag combination.
        /// </summary>
        APPLY_CLASS = 0,
        APPLY_RELATION,
        APPLY_CLASSAndRELATION
    }

    /// <summary>
    /// 作用方法类型 -- 0：作用于类对象
    ///                1：作用于域对象
    /// </summary>
    public enum EnumBehaviorTypes
    {
        /// <summary>
        /// Explicit numbers are kept so stored values stay stable.
        /// </summary>
        CLASS_BEHAVIOR=0,
        DOMAIN_BEHAVIOR=1
    }
}
