namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Edit comes first, then either Save or Cancel ends the editing state.
    /// </summary>
    public interface IEntityEditable
    {
        /// <summary>
        /// 切换当前的实体到可编辑状态
        /// </summary>
        void Edit();
       
        ///<summary>
        /// 保存当前编辑的实体
        /// </summary>
        void Save();
        /// <summary>
        /// 取消编辑
        /// </summary>
        void Cancel();
    }
}
