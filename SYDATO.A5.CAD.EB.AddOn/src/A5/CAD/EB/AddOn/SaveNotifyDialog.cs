using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.EB.AddOn
{
    /// <summary>
    /// Auto-save prompt: asks whether a changed drawing (filename) is to be saved now. Yes saves,
    /// No skips it this time. Left unanswered for the notify interval (ms, from AutoSave.xml) it
    /// answers Yes itself; an interval of 0 waits for the user.
    /// </summary>
    public class SaveNotifyDialog : Form
    {
        private readonly Label message = new Label();
        private readonly Timer countdown = new Timer();
        private readonly bool answersItself;

        public string filename;

        public SaveNotifyDialog(int notifyInterval)
        {
            Text = "自动保存";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            TopMost = true;
            ClientSize = new Size(360, 110);
            message.SetBounds(12, 12, 336, 48);
            var yes = new Button { Text = "是(&Y)", DialogResult = DialogResult.Yes };
            var no = new Button { Text = "否(&N)", DialogResult = DialogResult.No };
            yes.SetBounds(180, 72, 80, 26);
            no.SetBounds(268, 72, 80, 26);
            Controls.AddRange(new Control[] { message, yes, no });
            AcceptButton = yes;
            CancelButton = no;
            answersItself = notifyInterval > 0;
            if (answersItself)
            {
                countdown.Interval = notifyInterval;
                countdown.Tick += (s, e) => { countdown.Stop(); DialogResult = DialogResult.Yes; };
            }
        }

        protected override void OnShown(EventArgs e)
        {
            message.Text = string.Format("图纸“{0}”已修改，是否现在保存？", filename);
            if (answersItself) countdown.Start();
            base.OnShown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            countdown.Stop();
            base.OnFormClosed(e);
        }
    }
}
