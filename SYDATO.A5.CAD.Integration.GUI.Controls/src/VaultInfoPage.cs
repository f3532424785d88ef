/*
 * Shows an options page for a server address and port, stored as the ip and port attributes of the
 * Vault/SERVER_VAULT node in Vault.xml under the configuration directory. InitializeUI rebuilds
 * the whole panel from the file each time it runs, and construction, Refresh and Cancel all get
 * their content this way. Editing either text box sets Changed and asks the workbench to update
 * its tool menus. Save reads both boxes back by control name through GetText, writes the
 * attributes and clears the flag.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core;

using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using System.Drawing;
using System.Xml;
using SYDATO.A5.EAP.CommonLibrary;
using System.IO;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 密级服务器设置类.
    /// </summary>
    class VaultInfoPage : IOptionPage
    {
        /// <summary>
        /// Set by edits in either text box and cleared only by a successful Save or by Cancel.
        /// </summary>
        bool mChanged = false;

        /// <summary>
        /// 按钮状态记录值.
        /// </summary>
        public bool Changed
        {
            get { return mChanged; }
            set { mChanged = value; }
        }

        /// <summary>
        /// Vault.xml的存储路径.
        /// </summary>
        private static string VaultPath
        {
            // The path is the configuration directory followed by the fixed relative path shown.
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory + @"\Syscfg\Commcfg\Vault.xml"); }
        }

        /// <summary>
        /// 密级服务器设置窗口.
        /// </summary>
        public VaultInfoPage()
        {
            InitializeUI();

        }

        /// <summary>
        /// 页面.
        /// </summary>
        private Panel panel { get; set; }

        /// <summary>
        /// 页面显示.
        /// </summary>
        public Control Control
        {
            get { return panel; }
        }

        /// <summary>
        /// 初始化界面.
        /// </summary>
        /// <returns></returns>
        public bool InitializeUI()
        {
            // On the first call from the constructor no panel exists yet, so one is created. Later
            // calls reuse the panel and drop its old controls.
            if (Control != null)
                panel.Controls.Clear();
            else
                panel = new Panel();

            panel.Dock = DockStyle.Fill;
            XmlDocument doc = new XmlDocument();
            XmlNode serviceNode = null;
            // If the file is missing, serviceNode stays null and both boxes start empty.
            if (File.Exists(VaultPath))
            {
                doc.Load(VaultPath);
                serviceNode = doc.SelectSingleNode("Vault/SERVER_VAULT");
            }
            #region 构建设置界面
            Label label1 = new Label();
            TextBox txtIP = new TextBox();
            Label label2 = new Label();
            TextBox txtPort = new TextBox();
            GroupBox groupBox = new GroupBox();

            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(120, 120);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 12);
            label1.TabIndex = 0;
            label1.Text = "地址：";
            txtIP.AutoSize = true;
            txtIP.Location = new System.Drawing.Point(200, 120);
            txtIP.Name = "txtIP";
            txtIP.Size = new System.Drawing.Size(180, 12);
            txtIP.TabIndex = 0;
            // Text is assigned before the TextChanged handler is attached, so filling the box from
            // the file does not mark the page as changed. A missing attribute gives an empty box.
            txtIP.Text = serviceNode != null && serviceNode.Attributes["ip"] != null ? serviceNode.Attributes["ip"].Value : "";
            txtIP.TextChanged += new System.EventHandler(this.txtIP_CheckedChanged);
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(120, 200);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 12);
            label2.TabIndex = 2;
            label2.Text = "端口：";
            txtPort.AutoSize = true;
            txtPort.Location = new System.Drawing.Point(200, 200);
            txtPort.Name = "txtPort";
            txtPort.Size = new System.Drawing.Size(180, 12);
            txtPort.TabIndex = 1;
            txtPort.Text = serviceNode != null && serviceNode.Attributes["port"] != null ? serviceNode.Attributes["port"].Value : "";
            txtPort.TextChanged += new System.EventHandler(this.txtIP_CheckedChanged);
            groupBox.Controls.Add(label1);
            groupBox.Controls.Add(txtIP);
            groupBox.Controls.Add(label2);
            groupBox.Controls.Add(txtPort);
            groupBox.Location = new System.Drawing.Point(12, 12);
            groupBox.Name = "groupBox1";
            groupBox.Size = new System.Drawing.Size(520, 367);
            groupBox.Dock = DockStyle.Fill;
            groupBox.TabIndex = 3;
            groupBox.TabStop = false;
            panel.Controls.Add(groupBox);
            #endregion

            return true;
        }

        /// <summary>
        /// The handler is shared by both boxes; refreshing the tool menus lets the workbench react
        /// to the new Changed value.
        /// </summary>
        private void txtIP_CheckedChanged(object sender, EventArgs e)
        {
            Changed = true;
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
        }

        /// <summary>
        /// 得到指定文本框中的text
        /// </summary>
        /// <param name="controlName">文本框name</param>
        /// <returns></returns>
        public string GetText(string controlName)
        {
            string text = "";
            TextBox controlNode = new TextBox();
            foreach (Control control in panel.Controls)
            {
                GroupBox groupNode = new GroupBox();
                if (control is GroupBox)
                    groupNode = (GroupBox)control;
                foreach (Control control2 in groupNode.Controls)
                {
                    if (control2.Name == controlName)
                    {
                        controlNode = (TextBox)control2;
                        break;
                    }
                }
            }
            // The name check tells a real match from the unnamed placeholder TextBox, so a name
            // that is not found yields an empty string.
            if (controlNode.Name == controlName)
                text = controlNode.Text;
            return text;
        }

        /// <summary>
        /// 刷新按钮功能.
        /// </summary>
        public void Refresh()
        {
            // The page is rebuilt from the file but Changed is not reset, so the flag can stay set
            // after the edits are gone.
            InitializeUI();
        }

        /// <summary>
        /// 保存按钮功能.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // The file, the SERVER_VAULT node and both attributes must already exist. Any of
                // them missing throws, which the catch turns into an error message with Changed
                // left set.
                doc.Load(VaultPath);
                XmlNode serviceNode = doc.SelectSingleNode("Vault/SERVER_VAULT");
                serviceNode.Attributes["ip"].Value = GetText("txtIP");
                serviceNode.Attributes["port"].Value = GetText("txtPort");
                doc.Save(VaultPath);
                ExMessage.Warn("保存成功!");
                Changed = false;
                return true;
            }
            catch
            {
                // Every failure, including load, lookup and write, ends here and returns false.
                ExMessage.Error("保存失败!");
                return false;
            }
        }

        /// <summary>
        /// 取消按钮功能.
        /// </summary>
        /// <returns></returns>
        public bool Cancel()
        {
            // Edits are discarded by rebuilding the boxes from the file; the method returns false
            // even when this succeeds.
            Changed = false;
            InitializeUI();
            return false;
        }


        /// <summary>
        /// 右键菜单.
        /// </summary>
        public ContextMenuStrip ContextMenu
        {
            get { return null; }
        }
    }
}
