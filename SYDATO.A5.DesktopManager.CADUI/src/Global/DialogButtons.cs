using System.Windows.Forms;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    /// <summary>
    /// The 确定/取消 bar at the bottom of the desktop's plain dialogs.
    /// </summary>
    public static class DialogButtons
    {
        /// <summary>
        /// Adds the bar after the form's content (so the content fills what the bar leaves): 确定 closes
        /// the form with OK and is its accept button, 取消 with Cancel and is its cancel button.
        /// </summary>
        public static void AddOkCancel(Form form)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.Controls.Add(buttons);
        }
    }
}
