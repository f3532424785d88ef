/*
 * Closes the owning workbench after the user confirms an exit question; any answer other than OK
 * leaves it open.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;


namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class CloseCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            IWorkbench workbench = this.Owner as IWorkbench;
            if (DialogResult.OK == ExMessage.Question("确定要退出对话框吗？"))
                workbench.Close();
        }
    }
}
