namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 逻辑运算符号
    /// </summary>
    public enum EnumLogicSymbol
    {
        /// <summary>
        /// Combines successive where-conditions; values are numbered from 0.
        /// </summary>
        LogicAnd = 0,
        LogicOr
    };

    /// <summary>
    /// 查询角色类型
    /// </summary>
    public enum EnumQueryRoleTypes
    {
        /// <summary>
        /// 角色A
        /// </summary>
        QueryRoleA = 0,
        /// <summary>
        /// 角色B
        /// </summary>
        QueryRoleB,
        /// <summary>
        /// 链接
        /// </summary>
        QueryLink,
        /// <summary>
        /// 任意角色
        /// </summary>
        QueryAll,
        // The names 019 uses for a condition on the link's attribute.
        CQR_LINK = QueryLink, RELATION_COMPLEX = QueryLink
    }

    /// <summary>
    /// Order defines the stored numeric codes; OP_Between takes a range, while the Contain variants
    /// do pattern matching on text.
    /// </summary>
    public enum EnumWhereOperatorTypes
    {
        /// <summary>
        /// 大于
        /// </summary>
        OP_Great = 0,
        /// <summary>
        /// 小于
        /// </summary>
        OP_Lesser,
        /// <summary>
        /// 大于等于
        /// </summary>
        OP_GreatAndEqual,
        /// <summary>
        /// 小于等于
        /// </summary>
        OP_LesserAndEqual,
        /// <summary>
        /// 等于
        /// </summary>
        OP_Equal,
        /// <summary>
        /// 不等于
        /// </summary>
        OP_NotEqual,
        /// <summary>
        /// 位于
        /// </summary>
        OP_Between,
        /// <summary>
        /// 包含
        /// </summary>
        OP_Contain,
        /// <summary>
        /// 不包含
        /// </summary>
        OP_NotContain,
        /// <summary>
        /// 前向模糊对比
        /// </summary>
        OP_PreContain,
        /// <summary>
        /// 后向模糊对比
        /// </summary>
        OP_PostContain,
        // The names 019 uses.
        WO_EQUAL = OP_Equal, OPERATOR_EQUAL = OP_Equal
    };
}
