using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.Integration.Common
{
    /// <summary>
    /// 集成门户向上层应用（桌面控件）发出的事件
    /// </summary>
    public interface IIntegrationEvent
    {
        /// <summary>
        /// CAD接口初始化完成
        /// </summary>
        void OnInitializedCADInterface();

        /// <summary>
        /// 打开文件
        /// </summary>
        void OnOpenFile();

        /// <summary>
        /// 保存文件到集成门户前选择保存目标、文件名、保存方式与图纸类型
        /// </summary>
        void OnSaveFile(ref IEAPEntityBase target, ref string filename, ref bool bAsChild, ref bool cancel, ref int extType, ref int SaveType);

        /// <summary>
        /// 设置了CAD窗体句柄
        /// </summary>
        void OnSetWindowHandlerOfCAD();

        /// <summary>
        /// 显示选项对话框
        /// </summary>
        void OnShowOption();
    }
}
