using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.UI.CustomDialog
{
    /// <summary>The standard buttons shown under the command buttons.</summary>
    public enum eTaskDialogButtons
    {
        None,
        OKCancel,
        Cancel
    }

    /// <summary>The system icon shown beside the main instruction and the footer.</summary>
    public enum eSysIcons
    {
        Information,
        Question,
        Warning
    }

    /// <summary>
    /// A task dialog: a main instruction, content text and a column of command buttons given as one
    /// '|'-separated string. Clicking a command button closes the dialog with OK and leaves its index
    /// (from 0) in CommandButtonResult; the standard buttons and closing the window leave -1.
    /// The dialog is always drawn by this class (emulation), whatever ForceEmulationMode says.
    /// </summary>
    public static class cTaskDialog
    {
        /// <summary>Callers set it to ask for the emulated dialog; the dialog here is always emulated.</summary>
        public static bool ForceEmulationMode { get; set; }

        /// <summary>The index of the command button that closed the last dialog, or -1.</summary>
        public static int CommandButtonResult { get; private set; }

        /// <summary>
        /// Shows the dialog modally. Empty strings leave their part out; the callers here pass no
        /// radio buttons and no verification text, so those two are not drawn.
        /// </summary>
        public static DialogResult ShowTaskDialogBox(string title, string mainInstruction, string content, string expandedInfo,
            string footer, string verificationText, string radioButtons, string commandButtons,
            eTaskDialogButtons buttons, eSysIcons mainIcon, eSysIcons footerIcon)
        {
            CommandButtonResult = -1;
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.FlowDirection = FlowDirection.TopDown;
                panel.AutoSize = true;
                panel.Padding = new Padding(10);
                form.Controls.Add(panel);

                Label instruction = AddText(panel, mainInstruction);
                if (instruction != null)
                {
                    instruction.Font = new Font(form.Font.FontFamily, form.Font.Size + 2, FontStyle.Bold);
                    instruction.Image = IconOf(mainIcon).ToBitmap();
                    instruction.ImageAlign = ContentAlignment.MiddleLeft;
                    instruction.Padding = new Padding(36, 8, 0, 8);
                }
                AddText(panel, content);
                AddText(panel, expandedInfo);

                string[] commands = string.IsNullOrEmpty(commandButtons) ? new string[0] : commandButtons.Split('|');
                for (int i = 0; i < commands.Length; i++)
                {
                    int index = i;
                    Button command = new Button();
                    command.Text = commands[i];
                    command.AutoSize = true;
                    command.MinimumSize = new Size(300, 30);
                    command.TextAlign = ContentAlignment.MiddleLeft;
                    command.Click += delegate
                    {
                        CommandButtonResult = index;
                        form.DialogResult = DialogResult.OK;
                    };
                    panel.Controls.Add(command);
                }

                FlowLayoutPanel standard = new FlowLayoutPanel();
                standard.AutoSize = true;
                standard.Anchor = AnchorStyles.Right;
                if (buttons == eTaskDialogButtons.OKCancel)
                    standard.Controls.Add(StandardButton(form, "OK", DialogResult.OK));
                if (buttons == eTaskDialogButtons.OKCancel || buttons == eTaskDialogButtons.Cancel)
                    form.CancelButton = StandardButton(form, "Cancel", DialogResult.Cancel);
                if (form.CancelButton != null)
                    standard.Controls.Add((Button)form.CancelButton);
                panel.Controls.Add(standard);

                Label footerLabel = AddText(panel, footer);
                if (footerLabel != null)
                {
                    footerLabel.Image = IconOf(footerIcon).ToBitmap();
                    footerLabel.ImageAlign = ContentAlignment.MiddleLeft;
                    footerLabel.Padding = new Padding(36, 8, 0, 8);
                }

                DialogResult result = form.ShowDialog();
                return result == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        private static Label AddText(Control panel, string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.MaximumSize = new Size(480, 0);
            panel.Controls.Add(label);
            return label;
        }

        private static Button StandardButton(Form form, string text, DialogResult result)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            return button;
        }

        private static Icon IconOf(eSysIcons icon)
        {
            switch (icon)
            {
                case eSysIcons.Question:
                    return SystemIcons.Question;
                case eSysIcons.Warning:
                    return SystemIcons.Warning;
                default:
                    return SystemIcons.Information;
            }
        }
    }
}
