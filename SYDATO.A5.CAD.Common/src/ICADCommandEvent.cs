using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Common
{
    /// <summary>
    /// Application-level command callbacks, apart from per-file events. Several members fire before
    /// the built-in action runs, and OnAbout, OnDragDrop and OnSaveAs are the points where a
    /// handler replaces the default dialog or behaviour. Keep the member order, because dual COM
    /// interfaces dispatch by slot.
    /// </summary>
    [Guid("0D2A7ED9-8CE1-4A07-B45C-4613977C2A0F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICADCommandEvent
    {
        /// <summary>
        /// 登录成功后触发
        /// </summary>
        void OnLogin();

        /// <summary>
        /// 注销后触发
        /// </summary>
        void OnLogout();
        /// <summary>
        /// A6用于保存异形件。
        /// </summary>
        void OnSave();

        /// <summary>
        /// 取消后触发
        /// </summary>
        void OnCancelCheckOut();
        /// <summary>
        /// 检出之前触发。
        /// </summary>
        void OnCheckOut();
        /// <summary>
        /// 检入之前触发
        /// </summary>
        void OnCheckIn();
        /// <summary>
        /// 触发帮助前
        /// </summary>
        void OnHelp();
        /// <summary>
        /// 触发设置前
        /// </summary>
        void OnOption();
        /// <summary>
        /// 如果要覆盖关于对话框，处理本事件
        /// </summary>
        void OnAbout();
        /// <summary>
        /// 如果要覆盖拖拽事件，处理本事件
        /// </summary>
        void OnDragDrop();
        /// <summary>
        /// 如果要覆盖另存为，处理本事件
        /// </summary>
        void OnSaveAs();
    }
}
