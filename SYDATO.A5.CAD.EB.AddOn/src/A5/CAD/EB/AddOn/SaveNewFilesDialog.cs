/*
 * Builds a fixed-size modal form whose OK and Cancel buttons close it with their own results;
 * Enter and Esc press them. SaveFile fills the text box, shows the form modally, then stores the
 * trimmed entry in FileName.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.EB.AddOn
{
    /// <summary>
    /// Asks for the name under which a new, never-saved drawing is saved. SaveFile shows it with
    /// the drawing's name filled in; FileName is the name entered (without extension).
    /// </summary>
    public class SaveNewFilesDialog : Form
    {
        private readonly TextBox name = new TextBox();

        public SaveNewFilesDialog()
        {
            Text = "保存新图纸";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 100);
            var label = new Label { Text = "图纸名称：" };
            label.SetBounds(12, 16, 80, 20);
            name.SetBounds(96, 12, 252, 20);
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            ok.SetBounds(180, 62, 80, 26);
            cancel.SetBounds(268, 62, 80, 26);
            Controls.AddRange(new Control[] { label, name, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string FileName { get; private set; }

        public DialogResult SaveFile(string fileName)
        {
            name.Text = fileName;
            DialogResult result = ShowDialog();
            // FileName is set even when the user cancels, so callers must check the returned
            // result before using it.
            FileName = name.Text.Trim();
            // A blank entry counts as cancelled, e.g. "  " trims to "" and OK becomes Cancel.
            if (result == DialogResult.OK && FileName.Length == 0) result = DialogResult.Cancel;
            // Keeps the form's DialogResult equal to the returned value after that change.
            DialogResult = result;
            return result;
        }
    }
}
