namespace SYDATO.A5.DesktopManager.CADUI
{
    partial class DesktopFirstPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
       #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopFirstPage));
            SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter treeNodesDrawFilter1 = new SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            this.LocalDrawFileMenu = new System.Windows.Forms.ContextMenuStrip( this.components);
            this.mnuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLocateToOS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MyDrawMasterMenu = new System.Windows.Forms.ContextMenuStrip( this.components);
            this.mnuContinuCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrintDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveDrawFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseDrawFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuLocateToTree = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCancelFavorite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.HistoryDrawingMenu = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuViewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHistoryFileProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.FavoriteFolderMenu = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuExpandOrCollaps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAddSubFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveDraw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuModifyName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshFavoriteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.DefaultMenu = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOption = new System.Windows.Forms.ToolStripMenuItem();
            this.LocalCheckOutFileMenu = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuContinuCheckOut1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrintDrawing1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveDrawFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseDrawFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCheckIn1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndoCheckOut1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLocateToTree1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshDrawing1 = new System.Windows.Forms.ToolStripMenuItem();
            this.HistoryCacheMenu = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuRemoveDesktopLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRefreshHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshCheckoutList = new System.Windows.Forms.ContextMenuStrip ( this.components);
            this.mnuRefreshCheckoutList = new System.Windows.Forms.ToolStripMenuItem();
            this.FirstPageTree = new SYDATO.A5.EAP.ObjectTree.EAPObjectTree();
            this.LocalDrawFileMenu.SuspendLayout();
            this.MyDrawMasterMenu.SuspendLayout();
            this.HistoryDrawingMenu.SuspendLayout();
            this.FavoriteFolderMenu.SuspendLayout();
            this.DefaultMenu.SuspendLayout();
            this.LocalCheckOutFileMenu.SuspendLayout();
            this.HistoryCacheMenu.SuspendLayout();
            this.RefreshCheckoutList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FirstPageTree)).BeginInit();
            this.SuspendLayout();
            this.LocalDrawFileMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenFile,
            this.mnuLocateToOS,
            this.toolStripSeparator1,
            this.mnuSaveFile,
            this.mnuCloseFile} );
            this.LocalDrawFileMenu.Name = "FolderMenu";
            this.LocalDrawFileMenu.Size = new System.Drawing.Size ( 143, 98 );
            // 
            // mnuOpenFile
            this.mnuOpenFile.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuOpenFile.Image" )));
            this.mnuOpenFile.Name = "mnuOpenFile";
            this.mnuOpenFile.Size = new System.Drawing.Size ( 142, 22 );
            this.mnuOpenFile.Text = "激活为当前" ;
            // 
            // mnuLocateToOS
            // 
            this.mnuLocateToOS.Name = "mnuLocateToOS";
            this.mnuLocateToOS.Size = new System.Drawing.Size ( 142, 22 );
            this.mnuLocateToOS.Text = "打开文件位置" ;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size ( 139, 6 );
            // 
            // mnuSaveFile
            this.mnuSaveFile.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuSaveFile.Image" )));
            this.mnuSaveFile.Name = "mnuSaveFile";
            this.mnuSaveFile.Size = new System.Drawing.Size ( 142, 22 );
            this.mnuSaveFile.Text = "保存图纸" ;
            // 
            // mnuCloseFile
            // 
            this.mnuCloseFile.Name = "mnuCloseFile";
            this.mnuCloseFile.Size = new System.Drawing.Size ( 142, 22 );
            this.mnuCloseFile.Text = "关闭图纸" ;
            // 
            // MyDrawMasterMenu
            // 
            this.MyDrawMasterMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuContinuCheckOut,
            this.mnuPrintDrawing,
            this.toolStripSeparator2,
            this.mnuSaveDrawFile,
            this.mnuCloseDrawFile,
            this.toolStripSeparator3,
            this.mnuCheckIn,
            this.mnuCheckOut,
            this.mnuUndoCheckOut,
            this.toolStripSeparator4,
            this.mnuLocateToTree,
            this.mnuCancelFavorite,
            this.toolStripSeparator7,
            this.mnuDetails,
            this.mnuRefreshDrawing} );
            this.MyDrawMasterMenu.Name = "FolderMenu";
            this.MyDrawMasterMenu.Size = new System.Drawing.Size ( 119, 270 );
            // 
            // mnuContinuCheckOut
            // 
            this.mnuContinuCheckOut.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuContinuCheckOut.Image" )));
            this.mnuContinuCheckOut.Name = "mnuContinuCheckOut";
            this.mnuContinuCheckOut.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuContinuCheckOut.Text = "打开文件" ;
            // 
            // mnuPrintDrawing
            // 
            this.mnuPrintDrawing.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuPrintDrawing.Image" )));
            this.mnuPrintDrawing.Name = "mnuPrintDrawing";
            this.mnuPrintDrawing.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuPrintDrawing.Text = "图纸打印" ;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuSaveDrawFile
            this.mnuSaveDrawFile.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuSaveDrawFile.Image" )));
            this.mnuSaveDrawFile.Name = "mnuSaveDrawFile";
            this.mnuSaveDrawFile.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuSaveDrawFile.Text = "保存图纸" ;
            // 
            // mnuCloseDrawFile
            // 
            this.mnuCloseDrawFile.Name = "mnuCloseDrawFile";
            this.mnuCloseDrawFile.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuCloseDrawFile.Text = "关闭图纸" ;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuCheckIn
            this.mnuCheckIn.Name = "mnuCheckIn";
            this.mnuCheckIn.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuCheckIn.Text = "文件入库" ;
            // 
            // mnuCheckOut
            this.mnuCheckOut.Name = "mnuCheckOut";
            this.mnuCheckOut.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuCheckOut.Text = "文件出库" ;
            // 
            // mnuUndoCheckOut
            this.mnuUndoCheckOut.Name = "mnuUndoCheckOut";
            this.mnuUndoCheckOut.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuUndoCheckOut.Text = "取消出库" ;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuLocateToTree
            // 
            this.mnuLocateToTree.Name = "mnuLocateToTree";
            this.mnuLocateToTree.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuLocateToTree.Text = "图纸定位" ;
            // 
            // mnuCancelFavorite
            // 
            this.mnuCancelFavorite.Name = "mnuCancelFavorite";
            this.mnuCancelFavorite.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuCancelFavorite.Text = "取消收藏" ;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuDetails
            // 
            this.mnuDetails.Name = "mnuDetails";
            this.mnuDetails.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuDetails.Text = "查看属性" ;
            // 
            // mnuRefreshDrawing
            this.mnuRefreshDrawing.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuRefreshDrawing.Image" )));
            this.mnuRefreshDrawing.Name = "mnuRefreshDrawing";
            this.mnuRefreshDrawing.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuRefreshDrawing.Text = "刷新(&R)" ;
            // 
            // HistoryDrawingMenu
            // 
        
            this.HistoryDrawingMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewFile,
            this.toolStripSeparator11,
            this.mnuHistoryFileProperties} );
            this.HistoryDrawingMenu.Name = "FolderMenu";
            this.HistoryDrawingMenu.Size = new System.Drawing.Size ( 119, 54 );
            // 
            // mnuViewFile
            this.mnuViewFile.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuViewFile.Image" )));
            this.mnuViewFile.Name = "mnuViewFile";
            this.mnuViewFile.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuViewFile.Text = "打开文件" ;
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuHistoryFileProperties
            this.mnuHistoryFileProperties.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuHistoryFileProperties.Image" )));
            this.mnuHistoryFileProperties.Name = "mnuHistoryFileProperties";
            this.mnuHistoryFileProperties.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuHistoryFileProperties.Text = "文件属性" ;
            // 
            // FavoriteFolderMenu
            // 
            this.FavoriteFolderMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuExpandOrCollaps,
            this.toolStripMenuItem1,
            this.mnuAddSubFolder,
            this.mnuRemoveDraw,
            this.toolStripSeparator5,
            this.mnuDeleteFolder,
            this.mnuModifyName,
            this.toolStripSeparator14,
            this.mnuView,
            this.mnuRefreshFavoriteFolder} );
            this.FavoriteFolderMenu.Name = "FolderMenu";
            this.FavoriteFolderMenu.Size = new System.Drawing.Size ( 155, 176 );
            // 
            // mnuExpandOrCollaps
            this.mnuExpandOrCollaps.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.mnuExpandOrCollaps.Name = "mnuExpandOrCollaps";
            this.mnuExpandOrCollaps.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuExpandOrCollaps.Text = "全部展开" ;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size ( 151, 6 );
            // 
            // mnuAddSubFolder
            this.mnuAddSubFolder.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuAddSubFolder.Image" )));
            this.mnuAddSubFolder.Name = "mnuAddSubFolder";
            this.mnuAddSubFolder.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuAddSubFolder.Text = "添加子文件夹" ;
            // 
            // mnuRemoveDraw
            // 
            this.mnuRemoveDraw.Name = "mnuRemoveDraw";
            this.mnuRemoveDraw.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuRemoveDraw.Text = "清除已收藏图纸" ;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size ( 151, 6 );
            // 
            // mnuDeleteFolder
            this.mnuDeleteFolder.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuDeleteFolder.Image" )));
            this.mnuDeleteFolder.Name = "mnuDeleteFolder";
            this.mnuDeleteFolder.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuDeleteFolder.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuDeleteFolder.Text = "删除" ;
            // 
            // mnuModifyName
            // 
            this.mnuModifyName.Name = "mnuModifyName";
            this.mnuModifyName.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuModifyName.Text = "重命名" ;
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size ( 151, 6 );
            // 
            // mnuView
            // 
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuView.Text = "查看属性" ;
            // 
            // mnuRefreshFavoriteFolder
            this.mnuRefreshFavoriteFolder.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuRefreshFavoriteFolder.Image" )));
            this.mnuRefreshFavoriteFolder.Name = "mnuRefreshFavoriteFolder";
            this.mnuRefreshFavoriteFolder.Size = new System.Drawing.Size ( 154, 22 );
            this.mnuRefreshFavoriteFolder.Text = "刷新(&R)" ;
           
            // 
            // DefaultMenu
            // 
          
            this.DefaultMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuLogout,
            this.toolStripSeparator6,
            this.mnuOption} );
            this.DefaultMenu.Name = "FolderMenu";
            this.DefaultMenu.Size = new System.Drawing.Size ( 95, 54 );
            // 
            // mnuLogout
            // 
            this.mnuLogout.Name = "mnuLogout";
            this.mnuLogout.Size = new System.Drawing.Size ( 94, 22 );
            this.mnuLogout.Text = "注销" ;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size ( 91, 6 );
            // 
            // mnuOption
            this.mnuOption.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuOption.Image" )));
            this.mnuOption.Name = "mnuOption";
            this.mnuOption.Size = new System.Drawing.Size ( 94, 22 );
            this.mnuOption.Text = "选项" ;
            // 
            // LocalCheckOutFileMenu
            // 
        
            this.LocalCheckOutFileMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuContinuCheckOut1,
            this.mnuPrintDrawing1,
            this.toolStripSeparator8,
            this.mnuSaveDrawFile1,
            this.mnuCloseDrawFile1,
            this.toolStripSeparator9,
            this.mnuCheckIn1,
            this.mnuUndoCheckOut1,
            this.mnuLocateToTree1,
            this.toolStripSeparator12,
            this.mnuViewDrawing,
            this.mnuRefreshDrawing1} );
            this.LocalCheckOutFileMenu.Name = "FolderMenu";
            this.LocalCheckOutFileMenu.Size = new System.Drawing.Size ( 153, 242 );
            // 
            // mnuContinuCheckOut1
            this.mnuContinuCheckOut1.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuContinuCheckOut1.Image" )));
            this.mnuContinuCheckOut1.Name = "mnuContinuCheckOut1";
            this.mnuContinuCheckOut1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuContinuCheckOut1.Text = "打开文件" ;
            // 
            // mnuPrintDrawing1
            // 
            this.mnuPrintDrawing1.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuPrintDrawing1.Image" )));
            this.mnuPrintDrawing1.Name = "mnuPrintDrawing1";
            this.mnuPrintDrawing1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuPrintDrawing1.Text = "图纸打印" ;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size ( 149, 6 );
            // 
            // mnuSaveDrawFile1
            this.mnuSaveDrawFile1.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuSaveDrawFile1.Image" )));
            this.mnuSaveDrawFile1.Name = "mnuSaveDrawFile1";
            this.mnuSaveDrawFile1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuSaveDrawFile1.Text = "保存图纸" ;
            // 
            // mnuCloseDrawFile1
            // 
            this.mnuCloseDrawFile1.Name = "mnuCloseDrawFile1";
            this.mnuCloseDrawFile1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuCloseDrawFile1.Text = "关闭图纸";
            this.mnuCloseDrawFile1.Visible = false;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size ( 149, 6 );
            // 
            // mnuCheckIn1
            this.mnuCheckIn1.Name = "mnuCheckIn1";
            this.mnuCheckIn1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuCheckIn1.Text = "文件入库" ;
            // 
            // mnuUndoCheckOut1
            // 
            this.mnuUndoCheckOut1.Name = "mnuUndoCheckOut1";
            this.mnuUndoCheckOut1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuUndoCheckOut1.Text = "取消出库" ;
            // 
            // mnuLocateToTree1
            // 
            this.mnuLocateToTree1.Name = "mnuLocateToTree1";
            this.mnuLocateToTree1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuLocateToTree1.Text = "图纸定位" ;
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size ( 149, 6 );
            // 
            // mnuViewDrawing
            // 
            this.mnuViewDrawing.Name = "mnuViewDrawing";
            this.mnuViewDrawing.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuViewDrawing.Text = "查看属性" ;
            // 
            // mnuRefreshDrawing1
            this.mnuRefreshDrawing1.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuRefreshDrawing1.Image" )));
            this.mnuRefreshDrawing1.Name = "mnuRefreshDrawing1";
            this.mnuRefreshDrawing1.Size = new System.Drawing.Size ( 152, 22 );
            this.mnuRefreshDrawing1.Text = "刷新(&R)" ;
            // 
            // HistoryCacheMenu
            // 
        
            this.HistoryCacheMenu.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuRemoveDesktopLink,
            this.toolStripSeparator13,
            this.mnuRefreshHistory} );
            this.HistoryCacheMenu.Name = "FolderMenu";
            this.HistoryCacheMenu.Size = new System.Drawing.Size ( 119, 54 );
            // 
            // mnuRemoveDesktopLink
            this.mnuRemoveDesktopLink.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuRemoveDesktopLink.Image" )));
            this.mnuRemoveDesktopLink.Name = "mnuRemoveDesktopLink";
            this.mnuRemoveDesktopLink.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuRemoveDesktopLink.Text = "删除历史";
            // 
            // toolStripSeparator13
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size ( 115, 6 );
            // 
            // mnuRefreshHistory
            this.mnuRefreshHistory.Image = ((System.Drawing.Image)(resources.GetObject ( "mnuRefreshHistory.Image" )));
            this.mnuRefreshHistory.Name = "mnuRefreshHistory";
            this.mnuRefreshHistory.Size = new System.Drawing.Size ( 118, 22 );
            this.mnuRefreshHistory.Text = "刷新(&R)";
            // 
            // RefreshCheckoutList
            // 
         
            this.RefreshCheckoutList.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this.mnuRefreshCheckoutList} );
            this.RefreshCheckoutList.Name = "RefreshCheckoutList";
            this.RefreshCheckoutList.Size = new System.Drawing.Size ( 95, 26 );
            // 
            // mnuRefreshCheckoutList
            // 
            this.mnuRefreshCheckoutList.Name = "mnuRefreshCheckoutList";
            this.mnuRefreshCheckoutList.Size = new System.Drawing.Size ( 94, 22 );
            this.mnuRefreshCheckoutList.Text = "刷新" ;
            // 
            // FirstPageTree
            // 
            this.FirstPageTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.FirstPageTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            this.FirstPageTree.Dock = System.Windows.Forms.DockStyle.Fill;
            treeNodesDrawFilter1.SearchText = null;
            this.FirstPageTree.DrawFilter = treeNodesDrawFilter1;
            this.FirstPageTree.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FirstPageTree.FullRowSelect = true;
            this.FirstPageTree.HideSelection = false;
            this.FirstPageTree.Indent = 24;
            this.FirstPageTree.Location = new System.Drawing.Point(0, 0);
            this.FirstPageTree.Name = "FirstPageTree";
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            this.FirstPageTree.Override = override1;
            this.FirstPageTree.Size = new System.Drawing.Size(366, 466);
            this.FirstPageTree.TabIndex = 0;
            // 
            // DesktopFirstPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FirstPageTree);
            this.Name = "DesktopFirstPage";
            this.Size = new System.Drawing.Size(366, 466);
            this.LocalDrawFileMenu.ResumeLayout(false);
            this.MyDrawMasterMenu.ResumeLayout(false);
            this.HistoryDrawingMenu.ResumeLayout(false);
            this.FavoriteFolderMenu.ResumeLayout(false);
            this.DefaultMenu.ResumeLayout(false);
            this.LocalCheckOutFileMenu.ResumeLayout(false);
            this.HistoryCacheMenu.ResumeLayout(false);
            this.RefreshCheckoutList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FirstPageTree)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal SYDATO.A5.EAP.ObjectTree.EAPObjectTree FirstPageTree;
        private System.Windows.Forms.ContextMenuStrip LocalDrawFileMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveFile;
        private System.Windows.Forms.ContextMenuStrip MyDrawMasterMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuContinuCheckOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveDrawFile;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuCancelFavorite;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoCheckOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateToOS;
        private System.Windows.Forms.ContextMenuStrip HistoryDrawingMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuViewFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem mnuHistoryFileProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuCloseFile;
    
        
        private System.Windows.Forms.ContextMenuStrip FavoriteFolderMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSubFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveDraw;
        private System.Windows.Forms.ToolStripMenuItem mnuModifyName;
        private System.Windows.Forms.ContextMenuStrip DefaultMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuLogout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuOption;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandOrCollaps;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuCloseDrawFile;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateToTree;
        private System.Windows.Forms.ToolStripMenuItem mnuPrintDrawing;
    
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDrawing;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ContextMenuStrip LocalCheckOutFileMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuContinuCheckOut1;
        private System.Windows.Forms.ToolStripMenuItem mnuPrintDrawing1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveDrawFile1;
        private System.Windows.Forms.ToolStripMenuItem mnuCloseDrawFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckIn1;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoCheckOut1;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateToTree1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDrawing1;
        private System.Windows.Forms.ContextMenuStrip HistoryCacheMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveDesktopLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshFavoriteFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshHistory;
        private System.Windows.Forms.ToolStripMenuItem mnuDetails;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuViewDrawing;
        private System.Windows.Forms.ContextMenuStrip RefreshCheckoutList;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshCheckoutList;
    }
}
