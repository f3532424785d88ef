/*
 * Builds the personal-settings option page: a panel holding one group box with an auto-login check
 * box and three check boxes for add-on flags. Initial states come from two stores. Auto-login
 * comes from the current user's element in an XML user config, and the other flags come from an
 * INI file beside the assembly, in a section named after the application. Save looks the check
 * boxes up by name and writes each value back to its store. Changed is set when any box is toggled
 * and cleared by each write. InitializeUI must run before Control returns a panel and before Save
 * or IsChecked is used.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;
using System.Xml;
using System.Runtime.InteropServices;
using System.Text;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    internal class PersonalOptionPage : IOptionPage
    {
        public PersonalOptionPage()
        {
        }

        #region IOptionPage 成员
        /// <summary>
        /// Null until InitializeUI first runs; later calls reuse it.
        /// </summary>
        private Panel panel { get; set; }
        bool mChanged = false;



        public Control Control
        {
            get
            {
                return panel;
            }
        }

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        private bool AutoLogin { get; set; }
        private bool Create3Dxml { get; set; }

        /// <summary>
        /// Returns true if any user element whose UserName matches the session user has AutoLogin
        /// equal to "true", ignoring case. The flag is never reset, so a later matching element
        /// cannot turn it off.
        /// </summary>
        private bool InitialChkAutoLoginChecked()
        {
            bool flag = false;
            foreach (XmlNode node in GetXmlNodeList())
            {
                XmlElement xe = ((XmlElement)node);
                if (xe.GetAttribute("UserName") == EAPEntry.Instance.CurrentSession.CurUser.Name)
                {
                    if (String.Compare(xe.GetAttribute("AutoLogin"), "true", true) == 0)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Reads the key into a 512-character buffer with an empty default. Only the exact
        /// lowercase text "true" counts, so "True" or a missing key yields false.
        /// </summary>
        private bool InitialChkConfigChecked(string key)
        {
            bool flag = false;
            StringBuilder temp = new StringBuilder(512);
            GetPrivateProfileString(SectionNameOfParas, key, "", temp, 512, IniFilePath);
            if (temp.ToString() == "true")
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Shared handler for all four check boxes: it marks the page dirty and refreshes the
        /// workbench menus.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            Changed = true;
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
        }

        /// <summary>
        /// Searches one level inside each GroupBox on the panel. Children that are not group boxes
        /// are replaced by an empty GroupBox, so they contribute nothing. The fallback unnamed
        /// CheckBox makes the result false when no control with that name is found.
        /// </summary>
        private bool IsChecked(string controlName)
        {
            bool flag = false;
            CheckBox temControlCheckBox = new CheckBox();
            foreach (Control control in panel.Controls)
            {
                GroupBox temControl = new GroupBox();
                if (control is GroupBox)
                {
                    temControl = (GroupBox)control;
                }
                foreach (Control c in temControl.Controls)
                {
                    if (c.Name == controlName)
                    {
                        // The cast assumes that a control found under this name is a CheckBox; the
                        // callers pass only check box names.
                        temControlCheckBox = (CheckBox)c;
                        break;
                    }

                }
            }
            if ((temControlCheckBox.Name == controlName) && (temControlCheckBox.Checked == true))
            {
                flag = true;
            }

            return flag;
        }
        private void SetXml(string config)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            xml.XmlResolver = null;
            xml.Load(XmlFilePath);
            // Only the first element with the current user's name is updated; if none matches, the
            // file is saved unchanged.
            foreach (XmlNode node in xml.DocumentElement.SelectSingleNode("Users").ChildNodes)
            {
                XmlElement xe = ((XmlElement)node);
                if (xe.GetAttribute("UserName") == EAPEntry.Instance.CurrentSession.CurUser.Name)
                {
                    xe.SetAttribute("AutoLogin", config);
                    break;
                }
            }
            xml.Save(XmlFilePath);
            Changed = false;
        }
        private System.Xml.XmlNodeList GetXmlNodeList()
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(XmlFilePath);
            // Callers cast each child to XmlElement, so the Users node must contain only elements.
            return xml.DocumentElement.SelectSingleNode("Users").ChildNodes;
        }

        public void SetProfile(string key, string val)
        {
            WritePrivateProfileString(SectionNameOfParas, key, val, IniFilePath);
            // Changed is cleared after every single write, not only after the last one.
            Changed = false;
        }

        private static string XmlFilePath
        {
            get
            {
                // The user config lives under the application's config directory, in
                // Config\UserConfigs.xml.
                return Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, @"Config\UserConfigs.xml");
            }
        }
        private string IniFilePath
        {
            get
            {
                // The INI file sits in the folder of the assembly that defines this class, not in
                // the process's working directory.
                return Path.Combine(Directory.GetParent(this.GetType().Assembly.Location).FullName, "SYDATO.A5.AddOn.ini");
            }
        }
        /// <summary>
        /// Spaces in the application name become underscores; for example, "A B" gives the section
        /// "A_B".
        /// </summary>
        private string SectionNameOfParas { get { return string.Join("_", EAPEntry.Instance.ApplicationName.Split(' ')); } }

        public void Refresh()
        {
            InitializeUI();
        }

        /// <summary>
        /// Each call, including calls from Refresh and Cancel, rebuilds every control and rereads
        /// both stores, so unsaved check states are discarded.
        /// </summary>
        public bool InitializeUI()
        {
            if (Control != null)
            {
                panel.Controls.Clear();
            }
            else
            {
                panel = new System.Windows.Forms.Panel();
            }
            panel.Dock = DockStyle.Fill;

            Label lblStart = new Label();
            CheckBox chkAutoLogin = new CheckBox();
            CheckBox chkPrintToolLotinput = new CheckBox();
            Label lblTiqu = new Label();
            CheckBox chkPrintCADRetrieve = new CheckBox();
            CheckBox chkCreate3DXML = new CheckBox();
            Label lblDescr = new Label();
            GroupBox groupBox = new GroupBox();


            lblStart.AutoSize = true;
            lblStart.Location = new System.Drawing.Point(20, 28);
            lblStart.Name = "label1";
            lblStart.Size = new System.Drawing.Size(65, 12);
            lblStart.TabIndex = 0;
            lblStart.Text = "启动和登录";
            //
            // 是否自动登录模块
            //
            chkAutoLogin.AutoSize = true;
            chkAutoLogin.Location = new System.Drawing.Point(52, 63);
            chkAutoLogin.Name = "chkAutoLogin";
            chkAutoLogin.Size = new System.Drawing.Size(96, 16);
            chkAutoLogin.TabIndex = 1;
            chkAutoLogin.Text = "为我自动登录";
            chkAutoLogin.UseVisualStyleBackColor = true;
            // Checked is set before the handler is attached, so loading the initial state does not
            // mark the page as changed.
            chkAutoLogin.Checked = InitialChkAutoLoginChecked();
            chkAutoLogin.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            //
            // 是否打印提取组件生成的ICxToolLotinputResult信息模块
            //
            chkPrintToolLotinput.AutoSize = true;
            chkPrintToolLotinput.Location = new System.Drawing.Point(52, 211);
            chkPrintToolLotinput.Name = "chkPrintToolLotinput";
            chkPrintToolLotinput.Size = new System.Drawing.Size(408, 16);
            chkPrintToolLotinput.TabIndex = 1;
            chkPrintToolLotinput.Text = "是否打印提取组件生成的ICxToolLotinputResult的信息（默认不打印）";
            chkPrintToolLotinput.UseVisualStyleBackColor = true;
            chkPrintToolLotinput.Checked = (InitialChkConfigChecked("PrintICxToolLotinputResult"));
            chkPrintToolLotinput.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);


            //
            // 提取打印Group
            //
            lblTiqu.AutoSize = true;
            lblTiqu.Location = new System.Drawing.Point(20, 176);
            lblTiqu.Name = "label3";
            lblTiqu.Size = new System.Drawing.Size(53, 12);
            lblTiqu.TabIndex = 2;
            lblTiqu.Text = "提取";
            //
            // 是否打印提取组件生成的CADRetrieveResult信息模块
            //

            chkPrintCADRetrieve.AutoSize = true;
            chkPrintCADRetrieve.Location = new System.Drawing.Point(52, 250);
            chkPrintCADRetrieve.Name = "chkPrintCADRetrieve";
            chkPrintCADRetrieve.Size = new System.Drawing.Size(402, 16);
            chkPrintCADRetrieve.TabIndex = 1;
            chkPrintCADRetrieve.Text = "是否打印提取组件生成的ICxCADRetrieveResult的信息（默认不打印）";
            chkPrintCADRetrieve.UseVisualStyleBackColor = true;
            chkPrintCADRetrieve.Checked = (InitialChkConfigChecked("PrintICxCADRetrieveResult"));
            chkPrintCADRetrieve.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            //
            // 是否自动生成轻量化文件（Save 读取 chkCreate3DXML）
            //
            chkCreate3DXML.AutoSize = true;
            // The 3D XML box sets only its location, name and text, so the other layout properties
            // keep their defaults.
            chkCreate3DXML.Location = new System.Drawing.Point(52, 98);
            chkCreate3DXML.Name = "chkCreate3DXML";
            chkCreate3DXML.Text = "自动生成轻量化文件";
            chkCreate3DXML.Checked = (InitialChkConfigChecked("AutoCreateLightWeightFile"));
            chkCreate3DXML.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);


            //
            //提示信息
            //
            lblDescr.AutoSize = true;
            lblDescr.Location = new System.Drawing.Point(52, 320);
            lblDescr.Name = "label4";
            lblDescr.Size = new System.Drawing.Size(371, 12);
            lblDescr.TabIndex = 3;
            lblDescr.Text = "*注意：当前页所有选项的设置均需要在重新启动协同管理集成时生效";

            // 
            // groupBox1
            // 
            groupBox.Controls.Add(lblStart);
            groupBox.Controls.Add(lblTiqu);
            groupBox.Controls.Add(chkAutoLogin);
            groupBox.Controls.Add(chkPrintToolLotinput);
            groupBox.Controls.Add(chkPrintCADRetrieve);
            groupBox.Controls.Add(chkCreate3DXML);
            groupBox.Controls.Add(lblDescr);
            groupBox.Location = new System.Drawing.Point(12, 36);
            groupBox.Name = "groupBox1";
            groupBox.Size = new System.Drawing.Size(520, 367);
            // Dock Fill overrides the Location and Size set around it, so the box fills the panel.
            groupBox.Dock = DockStyle.Fill;
            groupBox.TabIndex = 3;
            groupBox.TabStop = false;



            panel.Controls.Add(groupBox);

            return true;
        }

        /// <summary>
        /// The four writes run in order. If one throws, the error is shown and false is returned,
        /// while the writes that already ran stay saved.
        /// </summary>
        public bool Save()
        {
            try
            {
                if (IsChecked("chkAutoLogin"))
                {
                    SetXml("true");
                }
                else
                {
                    SetXml("false");
                }

                if (IsChecked("chkCreate3DXML"))
                {
                    SetProfile("AutoCreateLightWeightFile", "true");
                }
                else
                {
                    SetProfile("AutoCreateLightWeightFile", "false");
                }

                if (IsChecked("chkPrintToolLotinput"))
                {
                    SetProfile("PrintICxToolLotinputResult", "true");
                }
                else
                {
                    SetProfile("PrintICxToolLotinputResult", "false");
                }

                if (IsChecked("chkPrintCADRetrieve"))
                {
                    SetProfile("PrintICxCADRetrieveResult", "true");
                }
                else
                {
                    SetProfile("PrintICxCADRetrieveResult", "false");
                }
                return true;
            }
            catch
            {
                ExMessage.Error("保存失败!");
                return false;
            }
        }

        public bool Cancel()
        {
            // Changed is cleared and the controls are rebuilt from the stored values; Cancel
            // always returns false.
            Changed = false;
            InitializeUI();
            return false;
        }

        public bool Changed
        {
            get { return mChanged; }
            set { mChanged = value; }
        }

        public ContextMenuStrip ContextMenu
        {
            // This page supplies no context menu.
            get { return null; }
        }

        #endregion
    }
}
