namespace SYDATO.A5.DesktopManager
{
    partial class DesktopContainer
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopContainer));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ContainerTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.QuickSearch = new SYDATO.A5.DesktopManager.CADUI.DestopDrawQuickSearch();
            this.FirstPage = new SYDATO.A5.DesktopManager.CADUI.DesktopFirstPage();
            this.ProductStructure = new SYDATO.A5.DesktopManager.CADUI.DesktopProductStructure();
            this.DocumentsTree = new SYDATO.A5.DesktopManager.CADUI.DesktopDocumentsTree();
            this.SearchResult = new SYDATO.A5.DesktopManager.CADUI.DesktopSearchResult();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerTab)).BeginInit();
            this.ContainerTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.FirstPage);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 25);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(340, 584);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ProductStructure);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(340, 584);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.DocumentsTree);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(340, 584);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.SearchResult);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(340, 584);
            // 
            // ContainerTab
            // 
            this.ContainerTab.AutoSelect = true;
            this.ContainerTab.AutoSelectDelay = 500;
            this.ContainerTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ContainerTab.Controls.Add(this.ultraTabPageControl2);
            this.ContainerTab.Controls.Add(this.ultraTabPageControl1);
            this.ContainerTab.Controls.Add(this.ultraTabPageControl3);
            this.ContainerTab.Controls.Add(this.ultraTabPageControl4);
            this.ContainerTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerTab.Location = new System.Drawing.Point(4, 35);
            this.ContainerTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ContainerTab.Name = "ContainerTab";
            this.ContainerTab.ScrollArrowStyle = Infragistics.Win.UltraWinTabs.ScrollArrowStyle.VisualStudio;
            this.ContainerTab.ScrollButtons = Infragistics.Win.UltraWinTabs.TabScrollButtons.None;
            this.ContainerTab.ScrollButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            appearance1.BackColor = System.Drawing.Color.White;
            this.ContainerTab.SelectedTabAppearance = appearance1;
            this.ContainerTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ContainerTab.Size = new System.Drawing.Size(342, 610);
            this.ContainerTab.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            this.ContainerTab.TabIndex = 2;
            appearance3.Image = resources.GetObject("appearance3.Image");
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraTab1.Appearance = appearance3;
            ultraTab1.Key = "HOME";
            ultraTab1.TabPage = this.ultraTabPageControl2;
            ultraTab1.Text = "";
            ultraTab2.Key = "PRODUCTTREE";
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "产品结构树";
            ultraTab3.Key = "DOCUMENTTREE";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "文档树";
            ultraTab4.Key = "SEARCHRESULT";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "搜索结果";
            this.ContainerTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.ContainerTab.TabSize = new System.Drawing.Size(0, 24);
            this.ContainerTab.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(340, 584);
            // 
            // QuickSearch
            // 
            this.QuickSearch.CurDesktopController = null;
            this.QuickSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.QuickSearch.Font = new System.Drawing.Font("Tahoma", 8F);
            this.QuickSearch.Location = new System.Drawing.Point(4, 0);
            this.QuickSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.QuickSearch.Name = "QuickSearch";
            this.QuickSearch.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.QuickSearch.Size = new System.Drawing.Size(342, 35);
            this.QuickSearch.TabIndex = 3;
            // 
            // FirstPage
            // 
            this.FirstPage.CurDesktopController = null;
            this.FirstPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FirstPage.Location = new System.Drawing.Point(0, 0);
            this.FirstPage.Name = "FirstPage";
            this.FirstPage.Size = new System.Drawing.Size(340, 584);
            this.FirstPage.TabIndex = 0;
            // 
            // ProductStructure
            // 
            this.ProductStructure.CurDesktopController = null;
            this.ProductStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProductStructure.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ProductStructure.Location = new System.Drawing.Point(0, 0);
            this.ProductStructure.Name = "ProductStructure";
            this.ProductStructure.Size = new System.Drawing.Size(340, 584);
            this.ProductStructure.TabIndex = 0;
            // 
            // DocumentsTree
            // 
            this.DocumentsTree.CurDesktopController = null;
            this.DocumentsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocumentsTree.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DocumentsTree.Location = new System.Drawing.Point(0, 0);
            this.DocumentsTree.Name = "DocumentsTree";
            this.DocumentsTree.Size = new System.Drawing.Size(340, 584);
            this.DocumentsTree.TabIndex = 0;
            // 
            // SearchResult
            // 
            this.SearchResult.CurDesktopController = null;
            this.SearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SearchResult.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SearchResult.Location = new System.Drawing.Point(0, 0);
            this.SearchResult.Name = "SearchResult";
            this.SearchResult.Size = new System.Drawing.Size(340, 584);
            this.SearchResult.TabIndex = 0;
            // 
            // DesktopContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContainerTab);
            this.Controls.Add(this.QuickSearch);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DesktopContainer";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 5);
            this.Size = new System.Drawing.Size(350, 650);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ContainerTab)).EndInit();
            this.ContainerTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ContainerTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private SYDATO.A5.DesktopManager.CADUI.DestopDrawQuickSearch QuickSearch;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private SYDATO.A5.DesktopManager.CADUI.DesktopFirstPage FirstPage;
        private SYDATO.A5.DesktopManager.CADUI.DesktopProductStructure ProductStructure;
        private SYDATO.A5.DesktopManager.CADUI.DesktopDocumentsTree DocumentsTree;
        private SYDATO.A5.DesktopManager.CADUI.DesktopSearchResult SearchResult;
    }
}
