/*
 * Page shown when the connection is lost, with a message and a reconnect button. It never reports
 * CanSwitch, so it is reached only by an explicit Switch(PageTypeEnum.Connect). The button retries
 * network recovery and then database recovery through the EAP service. On success it restores the
 * connected state and asks DesktopMain to switch pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.UIControl
{
    public class ConnectState : System.Windows.Forms.UserControl, ISwitchable
    {

        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button btnReConnect;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.btnReConnect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label.Location = new System.Drawing.Point(17, 100);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(224, 43);
            this.label.TabIndex = 0;
            this.label.Text = "当前数据库连接已断开，点击“重新连接”按钮可以尝试重新连接数据库！";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnReConnect
            // 
            this.btnReConnect.Location = new System.Drawing.Point(69, 169);
            this.btnReConnect.Name = "btnReConnect";
            this.btnReConnect.Size = new System.Drawing.Size(96, 32);
            this.btnReConnect.TabIndex = 1;
            this.btnReConnect.Text = "重新连接";
            this.btnReConnect.UseVisualStyleBackColor = true;
            this.btnReConnect.Click += new System.EventHandler(this.btnReConnect_Click);
            // 
            // ConnectState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReConnect);
            this.Controls.Add(this.label);
            this.Name = "ConnectState";
            this.Size = new System.Drawing.Size(254, 314);
            this.ResumeLayout(false);

        }
        #endregion

        System.ComponentModel.IContainer components = null;
        public ConnectState()
        {
            InitializeComponent();
            // Localised texts replace the designer's fixed captions.
            label.Text = LangHelper.GetString("DMNoConnect");
            btnReConnect.Text = LangHelper.GetString("DMReConnect");
        }

        #region ISwitchable 成员

        PageTypeEnum ISwitchable.SwitchPageType
        {
            get { return PageTypeEnum.Connect; }
        }

        void ISwitchable.Active()
        {
        }

        void ISwitchable.Init()
        {
        }

        /// <summary>
        /// Always false, so Switch() and the initial page choice in DesktopControl pass over this
        /// page.
        /// </summary>
        bool ISwitchable.CanSwitch
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// The button is disabled during the attempt to block repeated clicks. Database recovery
        /// runs only after network recovery succeeds. A failure at either step just restores the
        /// button and leaves this page in place.
        /// </summary>
        private void btnReConnect_Click(object sender, EventArgs e)
        {
            btnReConnect.Enabled = false;
            btnReConnect.Text = LangHelper.GetString("DMTryConnect");
            if (DesktopMain.Instance.IntegrationFacade.EAPService.DoWhenNetworkFailure())
            {
                if (DesktopMain.Instance.IntegrationFacade.EAPService.DoWhenDatabaseShutdown())
                {
                    // Reverses the disconnect steps DesktopControl takes on server-down events.
                    DesktopMain.Instance.IntegrationFacade.IsConnect = true;
                    DesktopMain.Instance.IntegrationFacade.RefreshMenus(null);
                    DesktopMain.Instance.Switch();
                    btnReConnect.Enabled = true;
                    btnReConnect.Text = LangHelper.GetString("DMReConnect");
                    return;
                }
            }
            btnReConnect.Enabled = true;
            btnReConnect.Text = LangHelper.GetString("DMReConnect");
        }
    }
}
