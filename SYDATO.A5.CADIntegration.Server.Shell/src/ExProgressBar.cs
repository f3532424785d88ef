using System.Windows.Forms;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>A small window with a running progress bar, shown on its own thread while a long job runs.</summary>
    public class ExProgressBar
    {
        /// <summary>Shows the window until the thread is ended.</summary>
        public void Start()
        {
            Form form = new Form { Text = "SYDATO PLM", Width = 320, Height = 80, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ControlBox = false };
            form.Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
            Application.Run(form);
        }
    }
}
