/*
 * Puts a single reconnect button on a fixed-size WinForms user control. The constructor builds the
 * layout through InitializeComponent. Each click creates a new Commands.ReConnectServer and calls
 * Run, so the control keeps no connection state of its own.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 服务器连接控件
    /// </summary>
    public class ConnectServerControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This field is assigned only in InitializeComponent, which the constructor calls.
        /// </summary>
        private Button btnReConnect;

        public ConnectServerControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// components may be null, so it is disposed only when present, before the base releases
        /// the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnReConnect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 重新连接按钮
            // 
            this.btnReConnect.Location = new System.Drawing.Point(89, 140);
            this.btnReConnect.Name = "btnReConnect";
            this.btnReConnect.Size = new System.Drawing.Size(75, 23);
            this.btnReConnect.TabIndex = 0;
            this.btnReConnect.Text = "重新连接";
            this.btnReConnect.UseVisualStyleBackColor = true;
            this.btnReConnect.Click += (sender, e) => new Commands.ReConnectServer().Run();
            // 
            // 自身
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReConnect);
            this.Name = "ConnectServerControl";
            this.Size = new System.Drawing.Size(277, 259);
            this.ResumeLayout(false);
        }
    }
}
