namespace SYDATO.A5.DesktopManager
{
    partial class DesktopControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.DesktopCtrl = new SYDATO.A5.DesktopManager.DesktopContainer();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.connectStateControl = new SYDATO.A5.DesktopManager.UIControl.ConnectState();
            this.MainContainer = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainContainer)).BeginInit();
            this.MainContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.DesktopCtrl);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(266, 372);
            // 
            // DesktopCtrl
            // 
            this.DesktopCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DesktopCtrl.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DesktopCtrl.Location = new System.Drawing.Point(0, 0);
            this.DesktopCtrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DesktopCtrl.Name = "DesktopCtrl";
            this.DesktopCtrl.Padding = new System.Windows.Forms.Padding(4, 0, 4, 5);
            this.DesktopCtrl.Size = new System.Drawing.Size(266, 372);
            this.DesktopCtrl.TabIndex = 0;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.connectStateControl);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(266, 372);
            // 
            // connectStateControl
            // 
            this.connectStateControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectStateControl.Location = new System.Drawing.Point(0, 0);
            this.connectStateControl.Name = "connectStateControl";
            this.connectStateControl.Size = new System.Drawing.Size(266, 372);
            this.connectStateControl.TabIndex = 0;
            // 
            // MainContainer
            // 
            this.MainContainer.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.None;
            this.MainContainer.Controls.Add(this.ultraTabSharedControlsPage1);
            this.MainContainer.Controls.Add(this.ultraTabPageControl2);
            this.MainContainer.Controls.Add(this.ultraTabPageControl3);
            this.MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainContainer.Location = new System.Drawing.Point(0, 0);
            this.MainContainer.Name = "MainContainer";
            this.MainContainer.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.MainContainer.Size = new System.Drawing.Size(266, 372);
            this.MainContainer.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.MainContainer.TabIndex = 0;
            ultraTab1.Key = "Container";
            ultraTab1.TabPage = this.ultraTabPageControl2;
            ultraTab1.Text = "Container";
            ultraTab2.Key = "Connect";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Connect";
            this.MainContainer.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.MainContainer.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.MainContainer_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(266, 372);
            // 
            // DesktopControl
            // 
            this.Controls.Add(this.MainContainer);
            this.Name = "DesktopControl";
            this.Size = new System.Drawing.Size(266, 372);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainContainer)).EndInit();
            this.MainContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl MainContainer;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private SYDATO.A5.DesktopManager.UIControl.ConnectState connectStateControl;
        private SYDATO.A5.DesktopManager.DesktopContainer DesktopCtrl;
    }
}
