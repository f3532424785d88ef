namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    partial class FrmMyFavoriteFolders
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private SYDATO.A5.EAP.ObjectTree.EAPObjectTree FavoriteFolderTree;
        private System.Windows.Forms.CheckBox CheckIsShowDraw;
        private System.Windows.Forms.ContextMenuStrip FavoriteFolderMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandOrCollaps;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSubFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveDraw;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuModifyName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshFavoriteFolder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMyFavoriteFolders));
            SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter treeNodesDrawFilter1 = new SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.CheckIsShowDraw = new System.Windows.Forms.CheckBox();
            this.FavoriteFolderMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExpandOrCollaps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAddSubFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveDraw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuModifyName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRefreshFavoriteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.FavoriteFolderTree = new SYDATO.A5.EAP.ObjectTree.EAPObjectTree();
            this.FavoriteFolderMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FavoriteFolderTree)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdOk.Enabled = false;
            this.cmdOk.Location = new System.Drawing.Point(415, 374);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 29);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "确定";
            this.cmdOk.UseCompatibleTextRendering = true;
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.Location = new System.Drawing.Point(496, 374);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 29);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.UseCompatibleTextRendering = true;
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // CheckIsShowDraw
            // 
            this.CheckIsShowDraw.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.CheckIsShowDraw.AutoSize = true;
            this.CheckIsShowDraw.Location = new System.Drawing.Point(7, 379);
            this.CheckIsShowDraw.Name = "CheckIsShowDraw";
            this.CheckIsShowDraw.Size = new System.Drawing.Size(98, 19);
            this.CheckIsShowDraw.TabIndex = 4;
            this.CheckIsShowDraw.Text = "显示收藏图纸";
            this.CheckIsShowDraw.UseCompatibleTextRendering = true;
            this.CheckIsShowDraw.UseVisualStyleBackColor = true;
            this.CheckIsShowDraw.Visible = false;
            this.CheckIsShowDraw.CheckedChanged += new System.EventHandler(this.CheckIsShowDraw_CheckedChanged);
            // 
            // FavoriteFolderMenu
            // 
            this.FavoriteFolderMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExpandOrCollaps,
            this.toolStripMenuItem1,
            this.mnuAddSubFolder,
            this.mnuRemoveDraw,
            this.toolStripSeparator5,
            this.mnuDeleteFolder,
            this.mnuModifyName,
            this.toolStripSeparator14,
            this.mnuRefreshFavoriteFolder});
            this.FavoriteFolderMenu.Name = "FolderMenu";
            this.FavoriteFolderMenu.Size = new System.Drawing.Size(161, 154);
            // 
            // mnuExpandOrCollaps
            // 
            this.mnuExpandOrCollaps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.mnuExpandOrCollaps.Name = "mnuExpandOrCollaps";
            this.mnuExpandOrCollaps.Size = new System.Drawing.Size(160, 22);
            this.mnuExpandOrCollaps.Text = "全部展开";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuAddSubFolder
            // 
            this.mnuAddSubFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSubFolder.Image")));
            this.mnuAddSubFolder.Name = "mnuAddSubFolder";
            this.mnuAddSubFolder.Size = new System.Drawing.Size(160, 22);
            this.mnuAddSubFolder.Text = "添加子文件夹";
            // 
            // mnuRemoveDraw
            // 
            this.mnuRemoveDraw.Name = "mnuRemoveDraw";
            this.mnuRemoveDraw.Size = new System.Drawing.Size(160, 22);
            this.mnuRemoveDraw.Text = "清除已收藏图纸";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuDeleteFolder
            // 
            this.mnuDeleteFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuDeleteFolder.Image")));
            this.mnuDeleteFolder.Name = "mnuDeleteFolder";
            this.mnuDeleteFolder.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuDeleteFolder.Size = new System.Drawing.Size(160, 22);
            this.mnuDeleteFolder.Text = "删除";
            // 
            // mnuModifyName
            // 
            this.mnuModifyName.Name = "mnuModifyName";
            this.mnuModifyName.Size = new System.Drawing.Size(160, 22);
            this.mnuModifyName.Text = "重命名";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuRefreshFavoriteFolder
            // 
            this.mnuRefreshFavoriteFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuRefreshFavoriteFolder.Image")));
            this.mnuRefreshFavoriteFolder.Name = "mnuRefreshFavoriteFolder";
            this.mnuRefreshFavoriteFolder.Size = new System.Drawing.Size(160, 22);
            this.mnuRefreshFavoriteFolder.Text = "刷新(&R)";
            // 
            // FavoriteFolderTree
            // 
            this.FavoriteFolderTree.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.FavoriteFolderTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.FavoriteFolderTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            treeNodesDrawFilter1.SearchText = null;
            this.FavoriteFolderTree.DrawFilter = treeNodesDrawFilter1;
            this.FavoriteFolderTree.Location = new System.Drawing.Point(7, 7);
            this.FavoriteFolderTree.Name = "FavoriteFolderTree";
            _override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            this.FavoriteFolderTree.Override = _override1;
            this.FavoriteFolderTree.Size = new System.Drawing.Size(564, 361);
            this.FavoriteFolderTree.TabIndex = 1;
            // 
            // FrmMyFavoriteFolders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 410);
            this.Controls.Add(this.FavoriteFolderTree);
            this.Controls.Add(this.CheckIsShowDraw);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMyFavoriteFolders";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收藏图纸 [...]";
            this.Load += new System.EventHandler(this.FrmMyFavoriteFolders_Load);
            this.FavoriteFolderMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FavoriteFolderTree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
