/*
 * A fixed-size modal form that asks for a drawing name, prefilled from the constructor argument,
 * and a save type index chosen from four items. Both buttons carry their DialogResult, so OK
 * closes the form without checking the name. The caller reads FileName and SaveType afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.DesktopManager.UIControl
{
    /// <summary>
    /// 保存到已选目标时输入图纸名称和文件类型
    /// </summary>
    internal class frmDrawingName : Form
    {
        private readonly TextBox txtFileName = new TextBox();
        private readonly ComboBox cmbSaveType = new ComboBox();

        public frmDrawingName(string fileName)
        {
            this.Text = "图纸名称";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(320, 110);
            Label name = new Label { Text = "图纸名称", Location = new Point(12, 16), AutoSize = true };
            txtFileName.Location = new Point(80, 12);
            txtFileName.Width = 228;
            txtFileName.Text = fileName;
            Label type = new Label { Text = "文件类型", Location = new Point(12, 46), AutoSize = true };
            cmbSaveType.Location = new Point(80, 42);
            cmbSaveType.Width = 228;
            cmbSaveType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSaveType.Items.AddRange(new object[] { "二维图纸", "三维图纸", "工艺文件", "文档" });
            // Index 0 is preselected so SaveType starts at the first item rather than -1.
            cmbSaveType.SelectedIndex = 0;
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(152, 76) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(233, 76) };
            this.Controls.AddRange(new Control[] { name, txtFileName, type, cmbSaveType, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public string FileName
        {
            // The name is trimmed, and a blank entry comes back as an empty string without being
            // rejected here.
            get { return txtFileName.Text.Trim(); }
        }

        /// <summary>
        /// 文件类型（DrawingType 的值）
        /// </summary>
        public int SaveType
        {
            get { return cmbSaveType.SelectedIndex; }
            // Out-of-range values fall back to 0; for example, 7 selects the first item.
            set { cmbSaveType.SelectedIndex = value >= 0 && value < cmbSaveType.Items.Count ? value : 0; }
        }
    }
}
