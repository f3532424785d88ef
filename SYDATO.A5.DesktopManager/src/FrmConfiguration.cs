/*
 * Edits the desktop options in a modal dialog built entirely in code. UpdateInitConfiguration must
 * run first: it takes the current DesktopConfiguration and fills the controls.
 * ShowConfigurationInfo later writes back into that same object. On OK, plain settings are copied
 * over and four display settings are compared with their old values. The configuration is then
 * saved, and only after that is one update event raised per changed setting. Cancel leaves the
 * configuration untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.Helper;

namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// 桌面的选项：服务器、登录、文件类型和树的显示方式；确定后保存配置并通知各节点
    /// </summary>
    internal class FrmConfiguration : Form
    {
        private readonly TextBox txtServerIP = new TextBox();
        private readonly TextBox txtServerPort = new TextBox();
        private readonly TextBox txtUnDrawingFileTypes = new TextBox();
        private readonly CheckBox chkAutoLogin = new CheckBox { Text = "自动登录" };
        private readonly CheckBox chkSaveUserName = new CheckBox { Text = "保存用户名" };
        private readonly CheckBox chkSavePassword = new CheckBox { Text = "保存密码" };
        private readonly CheckBox chkShowDrawingHistory = new CheckBox { Text = "显示图纸的历史版本" };
        private readonly CheckBox chkTreeNodeExpand = new CheckBox { Text = "允许展开目录树节点" };
        private readonly CheckBox chkAutoSaveExpanded = new CheckBox { Text = "保存目录树的展开状态" };
        private readonly CheckBox chkShowBorrowChildren = new CheckBox { Text = "显示外借和借用的子项" };
        private readonly CheckBox chkAllowOthersFileType = new CheckBox { Text = "显示其他类型的文件" };
        private readonly CheckBox chkReCheckin = new CheckBox { Text = "入库时更新明细表" };

        /// <summary>
        /// Set by UpdateInitConfiguration; it must be set before ShowConfigurationInfo runs.
        /// </summary>
        private DesktopConfiguration mConfiguration;

        public FrmConfiguration()
        {
            this.Text = "选项";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            // Two columns: each label shares a row with its text box, and each check box spans
            // both columns on a row of its own.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            AddRow(table, "服务器地址", txtServerIP);
            AddRow(table, "服务器端口", txtServerPort);
            AddRow(table, "不显示的文件类型", txtUnDrawingFileTypes);
            foreach (CheckBox box in new CheckBox[] { chkAutoLogin, chkSaveUserName, chkSavePassword, chkShowDrawingHistory, chkTreeNodeExpand,
                chkAutoSaveExpanded, chkShowBorrowChildren, chkAllowOthersFileType, chkReCheckin })
            {
                box.AutoSize = true;
                table.Controls.Add(box);
                table.SetColumnSpan(box, 2);
            }
            this.Controls.Add(table);
            DialogButtons.AddOkCancel(this);
            this.ClientSize = new Size(340, 380);
        }

        private static void AddRow(TableLayoutPanel table, string text, TextBox box)
        {
            box.Width = 180;
            table.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
        }

        /// <summary>
        /// 把当前配置填入窗口
        /// </summary>
        public void UpdateInitConfiguration()
        {
            // The same instance held by the controller is edited in place later, not a copy made
            // here.
            mConfiguration = (DesktopConfiguration)DesktopMain.Instance.CurDesktopController.Configuration;
            txtServerIP.Text = mConfiguration.ServerIP;
            txtServerPort.Text = mConfiguration.ServerPort.ToString();
            // File types are shown joined by commas, so a list of dwg and exb appears as dwg,exb;
            // ShowConfigurationInfo compares against this same format.
            txtUnDrawingFileTypes.Text = string.Join(",", mConfiguration.UnDrawingFileTypes.ToArray());
            chkAutoLogin.Checked = mConfiguration.IsAutoLogin;
            chkSaveUserName.Checked = mConfiguration.SaveLoginUserName;
            chkSavePassword.Checked = mConfiguration.SaveLoginPassWord;
            chkShowDrawingHistory.Checked = mConfiguration.IsShowDrawingHistory;
            chkTreeNodeExpand.Checked = mConfiguration.TreeNodeIsAllowToExpand;
            chkAutoSaveExpanded.Checked = mConfiguration.AutoSaveExpandedBusinessTree;
            chkShowBorrowChildren.Checked = mConfiguration.IsShowBorrowChildren;
            chkAllowOthersFileType.Checked = mConfiguration.AllowOthersFileType;
            chkReCheckin.Checked = mConfiguration.ReCheckinDrawingToUpdateBOM;
        }

        /// <summary>
        /// 显示选项；确定后保存配置，按改动的项通知各节点
        /// </summary>
        public void ShowConfigurationInfo()
        {
            // Shown modally over the CAD host window; any result other than OK returns before
            // anything is changed.
            if (ShowDialog(new SYDATO.A5.Collection.WindowWrapper(DesktopMain.Instance.IntegrationFacade.WindowHandler)) != DialogResult.OK)
            {
                return;
            }
            List<EnumConfigurationEventTypes> changes = new List<EnumConfigurationEventTypes>();
            int port;
            mConfiguration.ServerIP = txtServerIP.Text.Trim();
            // A port that does not parse keeps the previous value; for example, an empty box
            // leaves ServerPort as it was.
            if (int.TryParse(txtServerPort.Text.Trim(), out port))
            {
                mConfiguration.ServerPort = port;
            }
            // These settings are stored without raising any update event.
            mConfiguration.IsAutoLogin = chkAutoLogin.Checked;
            mConfiguration.SaveLoginUserName = chkSaveUserName.Checked;
            mConfiguration.SaveLoginPassWord = chkSavePassword.Checked;
            mConfiguration.ReCheckinDrawingToUpdateBOM = chkReCheckin.Checked;
            mConfiguration.AutoSaveExpandedBusinessTree = chkAutoSaveExpanded.Checked;

            // The list is rebuilt only when the text differs from the stored list joined with
            // commas, or when the allow-others box changed. Any difference in the text counts,
            // such as an added space after a comma.
            string fileTypes = string.Join(",", mConfiguration.UnDrawingFileTypes.ToArray());
            if (fileTypes != txtUnDrawingFileTypes.Text.Trim() || mConfiguration.AllowOthersFileType != chkAllowOthersFileType.Checked)
            {
                mConfiguration.UnDrawingFileTypes.Clear();
                // Splits on commas and spaces and drops empty parts, then normalizes each part:
                // *.DWG loses the star, the dot and its upper case to become dwg.
                foreach (string type in txtUnDrawingFileTypes.Text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    mConfiguration.UnDrawingFileTypes.Add(type.TrimStart('*').TrimStart('.').ToLower());
                }
                mConfiguration.AllowOthersFileType = chkAllowOthersFileType.Checked;
                changes.Add(EnumConfigurationEventTypes.FileTypeUpdateAfter);
            }
            // Each of these is compared with the stored value before it is assigned, so an event
            // is queued only for a real change.
            if (mConfiguration.IsShowDrawingHistory != chkShowDrawingHistory.Checked)
            {
                mConfiguration.IsShowDrawingHistory = chkShowDrawingHistory.Checked;
                changes.Add(EnumConfigurationEventTypes.ShowDrawHistoryUpdateAfter);
            }
            if (mConfiguration.TreeNodeIsAllowToExpand != chkTreeNodeExpand.Checked)
            {
                mConfiguration.TreeNodeIsAllowToExpand = chkTreeNodeExpand.Checked;
                changes.Add(EnumConfigurationEventTypes.TreeNodeIsAllowToExpandUpdateAfter);
            }
            if (mConfiguration.IsShowBorrowChildren != chkShowBorrowChildren.Checked)
            {
                mConfiguration.IsShowBorrowChildren = chkShowBorrowChildren.Checked;
                changes.Add(EnumConfigurationEventTypes.ShowBorrowChildrenUpdateAfter);
            }
            // Saved before any event is raised, so handlers read the new values.
            mConfiguration.Save();
            foreach (EnumConfigurationEventTypes change in changes)
            {
                // One event per changed setting, in the order of the checks above: file types,
                // history, expansion, borrowed children.
                mConfiguration.RaiseConfigurationUpdate(change);
            }
        }
    }
}
