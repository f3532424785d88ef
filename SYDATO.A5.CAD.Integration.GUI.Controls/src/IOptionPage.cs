/*
 * Options page contract: the hosted control, its context menu and a Changed flag, with bool
 * results from InitializeUI, Save and Cancel.
 */
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 选项菜单页接口
    /// </summary>
    interface IOptionPage
    {
        Control Control { get; }
        bool InitializeUI();
        ContextMenuStrip ContextMenu { get; }
        void Refresh();
        bool Save();
        bool Cancel();
        bool Changed { get; set; }
    }
}
