/*
 * Builds a fixed-size login form whose OK button calls TryLogin. TryLogin splits the Server field
 * into address and port and hands user and password to the session's UserLogin. It closes the form
 * with DialogResult.OK only on success; otherwise it shows a red message and stays open. Fill
 * presets the fields, and Message exposes the last error text.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>
    /// The login window of UserLoginWithUI: user, password and server (from the settings
    /// EAPServerAddress and EAPServerPort, default this machine). It stays open until the server
    /// accepts the user or the user cancels.
    /// </summary>
    internal class LoginDialog : Form
    {
        private readonly GalvazoSession mSession;
        private readonly TextBox mUser = new TextBox();
        private readonly TextBox mPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox mServer = new TextBox();
        private readonly Label mMessage = new Label { ForeColor = Color.Red, AutoSize = true };

        public LoginDialog(GalvazoSession session, string domainName)
        {
            mSession = session;
            Text = string.IsNullOrEmpty(domainName) ? "Login" : "Login - " + domainName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 150);
            // A missing setting falls back to "localhost" or port "0", so the field always starts
            // in address:port form.
            mServer.Text = string.Format("{0}:{1}", ConfigurationManager.AppSettings["EAPServerAddress"] ?? "localhost", ConfigurationManager.AppSettings["EAPServerPort"] ?? "0");
            var ok = new Button { Text = "OK", Location = new Point(130, 115) };
            // Cancel carries a DialogResult and closes the form by itself; OK has none, so only
            // TryLogin closes it.
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 115) };
            ok.Click += delegate { TryLogin(); };
            int y = 10;
            // Rows start at y 10 and step by 28, so the controls sit at 10, 38 and 66, and the
            // message at 94 lies below the last one.
            foreach (var row in new[] { Tuple.Create("User", (Control)mUser), Tuple.Create("Password", (Control)mPassword), Tuple.Create("Server", (Control)mServer) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(10, y + 3), AutoSize = true });
                row.Item2.SetBounds(90, y, 200, 20);
                Controls.Add(row.Item2);
                y += 28;
            }
            mMessage.Location = new Point(10, 94);
            Controls.AddRange(new Control[] { mMessage, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal void Fill(string user, string password)
        {
            mUser.Text = user;
            mPassword.Text = password;
        }

        internal string Message { get { return mMessage.Text; } }

        /// <summary>Logs on with the fields; closes with OK on success, otherwise shows why and stays.</summary>
        internal void TryLogin()
        {
            string user = mUser.Text, password = mPassword.Text;
            // "host:8080" gives two parts; a missing colon, or extra colons as in an IPv6 address,
            // gives another count and is rejected below.
            string[] server = mServer.Text.Split(':');
            int port;
            if (server.Length != 2 || !int.TryParse(server[1], out port))
            {
                mMessage.Text = "Server must be address:port.";
                return;
            }
            // User and password are local copies passed by ref, so UserLogin may replace them
            // without touching the text boxes.
            if (mSession.UserLogin(ref user, ref password, server[0], port))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                mMessage.Text = "Wrong user name or password.";
                // Only the password is cleared after a failure; the user name stays for the next
                // try.
                mPassword.Clear();
            }
        }
    }
}
