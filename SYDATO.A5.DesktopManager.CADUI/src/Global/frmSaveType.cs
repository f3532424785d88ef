/*
 * A small modal picker for the kind of file being added: a fixed drop-down of four types with OK
 * and Cancel, whose chosen position is read back through SaveType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    /// <summary>
    /// 选择加入的文件的类型（二维图纸、三维图纸、工艺文件、文档）
    /// </summary>
    public class frmSaveType : Form
    {
        private readonly ComboBox cmbSaveType = new ComboBox();

        public frmSaveType()
        {
            this.Text = "文件类型";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(260, 90);
            Label label = new Label { Text = "文件类型", Location = new Point(12, 16), AutoSize = true };
            // DropDownList stops typed text, so the selection is one of the four items unless
            // SaveType is set to -1.
            cmbSaveType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSaveType.Location = new Point(80, 12);
            cmbSaveType.Width = 168;
            cmbSaveType.Items.AddRange(new object[] { "二维图纸", "三维图纸", "工艺文件", "文档" });
            // Items sit in the same order as their positions, so the starting selection is the
            // item whose position equals DrawingType.Drawing2D's value.
            cmbSaveType.SelectedIndex = (int)DrawingType.Drawing2D;
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(92, 52) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(173, 52) };
            this.Controls.AddRange(new Control[] { label, cmbSaveType, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        /// <summary>
        /// 选中的类型（DrawingType 的值）
        /// </summary>
        public int SaveType
        {
            get { return cmbSaveType.SelectedIndex; }
            // Accepts -1, which clears the selection, or 0 to 3; any other number makes the
            // ComboBox throw ArgumentOutOfRangeException.
            set { cmbSaveType.SelectedIndex = value; }
        }
    }
}
