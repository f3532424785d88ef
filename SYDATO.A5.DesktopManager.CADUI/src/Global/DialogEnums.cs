namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    /// <summary>
    /// 桌面对话框的用途
    /// </summary>
    public enum DialogTypeEnum
    {
        /// <summary>
        /// Explicit values let callers cast to and from int.
        /// </summary>
        OpenOption = 0,     //打开
        SaveOption = 1,     //保存到服务器
    }

    /// <summary>
    /// 保存的文档与目标对象的关系
    /// </summary>
    public enum AddDocmentTypeEnum
    {
        AttachDocment = 0,  //作为目标的文档
        NewDocment = 1,     //作为目标的子件（新建子零件）
    }
}
