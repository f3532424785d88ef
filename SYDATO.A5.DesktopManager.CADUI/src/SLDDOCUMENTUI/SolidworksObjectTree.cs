/*
 * A Windows Forms user control that shows a CAD 3D file as a node tree and gives each node kind
 * its own context menu. The constructor builds the designer controls, gives the four menus the
 * same renderer, and registers each menu with the tree by node class: root, assembly, part and
 * drawing. Init rebuilds the tree from one file path. It adds a single root node when the CAD
 * interface resolves that path to an ICAD3DFile. InitFacade separately stores an integration
 * facade.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.Integration.Common;
using SYDATO.A5.DesktopManager.CADUI.SLD3DDocumentUI;

namespace SYDATO.A5.DesktopManager.CADUI.SLDDOCUMENTUI
{
    /// <summary>
    /// ObjectTree 摘要说明。
    /// </summary>
    public class SolidworksObjectTree : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Tree control that hosts the nodes; InitializeComponent docks it to fill the whole
        /// control.
        /// </summary>
        private EAPObjectTree ObjectTree;

        /// <summary>
        /// Menu shown for SLDAssemblyNode; its item order is set in InitializeComponent.
        /// </summary>
        private ContextMenuStrip AssemblyMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuAssemblyDetails;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshAssembly;
        private System.Windows.Forms.ToolStripMenuItem mnuDelAssembly;

        private ContextMenuStrip PartMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuDeletePart;
        private System.Windows.Forms.ToolStripMenuItem mnuPartDetails;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshPart;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenAssembly;

        private ContextMenuStrip DrawingMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuDrawingDetail;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDrawing;

        /// <summary>
        /// Menu shown for SLDRootNode: locate, save all, check-in/check-out, paste, refresh and
        /// get-latest items.
        /// </summary>
        private ContextMenuStrip RootMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckIn;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuLocate;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateAssembly;
        private System.Windows.Forms.ToolStripMenuItem mnuEditAssembly;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mnuFileDetail;
        private System.Windows.Forms.ToolStripMenuItem mnuLocatePart;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenPart;
        private System.Windows.Forms.ToolStripMenuItem mnuEditPart;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenDrawing;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem mnuSaveAssembly;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem mnuSavePart;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem cmiGetLastDrawing;
        private ToolStripMenuItem mnuPaste;
        private ToolStripMenuItem mnuPasteToPart;
        private ToolStripMenuItem mnuPasteToRoot;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing field for Facade; stays null until InitFacade runs, and also when the given
        /// facade does not implement IIntegration3DFacade.
        /// </summary>
        IIntegration3DFacade mFacade;

        public SolidworksObjectTree()
        {
            // Must run first, because the menus and the tree are created here; the renderer and
            // registration lines below would otherwise dereference null fields.
            InitializeComponent();
			AssemblyMenu.Renderer = new Office2007Renderer();
			PartMenu.Renderer = new Office2007Renderer();
			DrawingMenu.Renderer = new Office2007Renderer();
			RootMenu.Renderer = new Office2007Renderer();
			// The generic type argument maps a node class to its menu, so the tree picks the menu
			// from the class of the node it acts on.
			ObjectTree.RegisterContextMenu<SLDAssemblyNode>(AssemblyMenu);
			ObjectTree.RegisterContextMenu<SLDDrawingNode>(DrawingMenu);
			ObjectTree.RegisterContextMenu<SLDPartNode>(PartMenu);
			ObjectTree.RegisterContextMenu<SLDRootNode>(RootMenu);
        }

        private IIntegration3DFacade Facade
        {
            get
            {
                return mFacade;
            }
            set
            {
                mFacade = value;
            }
        }

        /// <summary>
        /// 初始化节点树
        /// </summary>
        /// <param name="cadinterface"></param>
        /// <param name="filepath"></param>
        public void Init( ICADInterface cadinterface, string filepath )
        {
            // Clearing before the null check means a null interface leaves an empty tree rather
            // than the previous file's nodes.
            ObjectTree.Nodes.Clear();

            if(cadinterface == null)
            {
                return;
            }
            // BeginUpdate and EndUpdate batch the node changes; EndUpdate runs whether or not a
            // file was found.
            ObjectTree.BeginUpdate();
			// The as-cast turns any result that is not an ICAD3DFile into null, which leaves the
			// tree empty.
			ICAD3DFile sldobject = cadinterface.GetFileByName(filepath) as ICAD3DFile;
			if ( null != sldobject )
			{
				// Keeps the selected row highlighted after the tree loses focus.
				ObjectTree.HideSelection = false;
				ObjectTree.FullRowSelect = true;

				ObjectTree.Nodes.Add(new SLDRootNode(sldobject));
				// Index 0 is the root just added, because the collection was cleared above and
				// this is the only node added.
				ObjectTree.Nodes[0].Selected = true;
				ObjectTree.Nodes[0].Expanded = true;
			}
            ObjectTree.EndUpdate();
            // Runs after EndUpdate and expands every level, not only the root expanded above.
            ObjectTree.ExpandAll();
        }

        public void InitFacade(IIntegrationFacade facade)
        {
            // The as-cast stores null when the facade does not implement the 3D interface, so no
            // cast exception is raised.
            Facade = facade as IIntegration3DFacade;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			// When disposing is false, the call comes from a finalizer, so managed components are
			// left alone and only the base cleanup runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
        }

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidworksObjectTree));
			SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter treeNodesDrawFilter1 = new SYDATO.A5.EAP.ObjectTree.TreeNodesDrawFilter();
			Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
			this.AssemblyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuLocateAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOpenAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSaveAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDelAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRefreshAssembly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAssemblyDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.PartMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuLocatePart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOpenPart = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditPart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSavePart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuPasteToPart = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDeletePart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRefreshPart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuPartDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.DrawingMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuOpenDrawing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRefreshDrawing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDrawingDetail = new System.Windows.Forms.ToolStripMenuItem();
			this.RootMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuLocate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSaveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCheckIn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCheckOut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuPasteToRoot = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiGetLastDrawing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileDetail = new System.Windows.Forms.ToolStripMenuItem();
			this.ObjectTree = new SYDATO.A5.EAP.ObjectTree.EAPObjectTree();
			this.AssemblyMenu.SuspendLayout();
			this.PartMenu.SuspendLayout();
			this.DrawingMenu.SuspendLayout();
			this.RootMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ObjectTree)).BeginInit();
			this.SuspendLayout();
			// 
			// AssemblyMenu
			// 
			this.AssemblyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLocateAssembly,
            this.toolStripSeparator14,
            this.mnuOpenAssembly,
            this.mnuEditAssembly,
            this.toolStripSeparator1,
            this.mnuSaveAssembly,
            this.toolStripSeparator16,
            this.mnuPaste,
            this.mnuDelAssembly,
            this.toolStripSeparator12,
            this.mnuRefreshAssembly,
            this.toolStripSeparator4,
            this.mnuAssemblyDetails});
			this.AssemblyMenu.Name = "FolderMenu";
			this.AssemblyMenu.Size = new System.Drawing.Size(152, 210);
			// 
			// mnuLocateAssembly
			// 
			this.mnuLocateAssembly.Name = "mnuLocateAssembly";
			this.mnuLocateAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuLocateAssembly.Text = "定位所选装配";
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(148, 6);
			// 
			// mnuOpenAssembly
			// 
			this.mnuOpenAssembly.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.mnuOpenAssembly.Name = "mnuOpenAssembly";
			this.mnuOpenAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuOpenAssembly.Text = "打开装配体(&O)";
			// 
			// mnuEditAssembly
			// 
			this.mnuEditAssembly.Name = "mnuEditAssembly";
			this.mnuEditAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuEditAssembly.Text = "编辑装配体(&E)";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(148, 6);
			// 
			// mnuSaveAssembly
			// 
			this.mnuSaveAssembly.Image = ((System.Drawing.Image)(resources.GetObject("mnuSaveAssembly.Image")));
			this.mnuSaveAssembly.Name = "mnuSaveAssembly";
			this.mnuSaveAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuSaveAssembly.Text = "保存装配体(&S)";
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(148, 6);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Name = "mnuPaste";
			this.mnuPaste.Size = new System.Drawing.Size(151, 22);
			this.mnuPaste.Text = "粘贴";
			this.mnuPaste.ToolTipText = "插入复制的图纸";
			// 
			// mnuDelAssembly
			// 
			this.mnuDelAssembly.Image = ((System.Drawing.Image)(resources.GetObject("mnuDelAssembly.Image")));
			this.mnuDelAssembly.Name = "mnuDelAssembly";
			this.mnuDelAssembly.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnuDelAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuDelAssembly.Text = "删除";
			this.mnuDelAssembly.ToolTipText = "在当前打开的图纸中删除所选装配件";
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(148, 6);
			// 
			// mnuRefreshAssembly
			// 
			this.mnuRefreshAssembly.Image = ((System.Drawing.Image)(resources.GetObject("mnuRefreshAssembly.Image")));
			this.mnuRefreshAssembly.Name = "mnuRefreshAssembly";
			this.mnuRefreshAssembly.Size = new System.Drawing.Size(151, 22);
			this.mnuRefreshAssembly.Text = "刷新(&R)";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(148, 6);
			this.toolStripSeparator4.Visible = false;
			// 
			// mnuAssemblyDetails
			// 
			this.mnuAssemblyDetails.Name = "mnuAssemblyDetails";
			this.mnuAssemblyDetails.Size = new System.Drawing.Size(151, 22);
			this.mnuAssemblyDetails.Text = "查看属性";
			this.mnuAssemblyDetails.Visible = false;
			// 
			// PartMenu
			// 
			this.PartMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLocatePart,
            this.toolStripSeparator5,
            this.mnuOpenPart,
            this.mnuEditPart,
            this.toolStripSeparator3,
            this.mnuSavePart,
            this.toolStripSeparator17,
            this.mnuPasteToPart,
            this.mnuDeletePart,
            this.toolStripSeparator8,
            this.mnuRefreshPart,
            this.toolStripSeparator7,
            this.mnuPartDetails});
			this.PartMenu.Name = "FolderMenu";
			this.PartMenu.Size = new System.Drawing.Size(149, 210);
			// 
			// mnuLocatePart
			// 
			this.mnuLocatePart.Name = "mnuLocatePart";
			this.mnuLocatePart.Size = new System.Drawing.Size(148, 22);
			this.mnuLocatePart.Text = "定位所选零件";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuOpenPart
			// 
			this.mnuOpenPart.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.mnuOpenPart.Name = "mnuOpenPart";
			this.mnuOpenPart.Size = new System.Drawing.Size(148, 22);
			this.mnuOpenPart.Text = "打开零件(&O)";
			// 
			// mnuEditPart
			// 
			this.mnuEditPart.Name = "mnuEditPart";
			this.mnuEditPart.Size = new System.Drawing.Size(148, 22);
			this.mnuEditPart.Text = "编辑零件(&E)";
			this.mnuEditPart.Visible = false;
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuSavePart
			// 
			this.mnuSavePart.Image = ((System.Drawing.Image)(resources.GetObject("mnuSavePart.Image")));
			this.mnuSavePart.Name = "mnuSavePart";
			this.mnuSavePart.Size = new System.Drawing.Size(148, 22);
			this.mnuSavePart.Text = "保存零件(&S)";
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuPasteToPart
			// 
			this.mnuPasteToPart.Name = "mnuPasteToPart";
			this.mnuPasteToPart.Size = new System.Drawing.Size(148, 22);
			this.mnuPasteToPart.Text = "粘贴";
			this.mnuPasteToPart.ToolTipText = "插入复制的图纸";
			// 
			// mnuDeletePart
			// 
			this.mnuDeletePart.Image = ((System.Drawing.Image)(resources.GetObject("mnuDeletePart.Image")));
			this.mnuDeletePart.Name = "mnuDeletePart";
			this.mnuDeletePart.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnuDeletePart.Size = new System.Drawing.Size(148, 22);
			this.mnuDeletePart.Text = "删除";
			this.mnuDeletePart.ToolTipText = "在当前打开的图纸中删除所选零件图纸";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuRefreshPart
			// 
			this.mnuRefreshPart.Image = ((System.Drawing.Image)(resources.GetObject("mnuRefreshPart.Image")));
			this.mnuRefreshPart.Name = "mnuRefreshPart";
			this.mnuRefreshPart.Size = new System.Drawing.Size(148, 22);
			this.mnuRefreshPart.Text = "刷新(&R)";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(145, 6);
			this.toolStripSeparator7.Visible = false;
			// 
			// mnuPartDetails
			// 
			this.mnuPartDetails.Name = "mnuPartDetails";
			this.mnuPartDetails.Size = new System.Drawing.Size(148, 22);
			this.mnuPartDetails.Text = "查看属性";
			this.mnuPartDetails.Visible = false;
			// 
			// DrawingMenu
			// 
			this.DrawingMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenDrawing,
            this.toolStripSeparator2,
            this.mnuRefreshDrawing,
            this.toolStripSeparator10,
            this.mnuDrawingDetail});
			this.DrawingMenu.Name = "FolderMenu";
			this.DrawingMenu.Size = new System.Drawing.Size(152, 82);
			// 
			// mnuOpenDrawing
			// 
			this.mnuOpenDrawing.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.mnuOpenDrawing.Name = "mnuOpenDrawing";
			this.mnuOpenDrawing.Size = new System.Drawing.Size(151, 22);
			this.mnuOpenDrawing.Text = "打开工程图(&O)";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(148, 6);
			// 
			// mnuRefreshDrawing
			// 
			this.mnuRefreshDrawing.Image = ((System.Drawing.Image)(resources.GetObject("mnuRefreshDrawing.Image")));
			this.mnuRefreshDrawing.Name = "mnuRefreshDrawing";
			this.mnuRefreshDrawing.Size = new System.Drawing.Size(151, 22);
			this.mnuRefreshDrawing.Text = "刷新(&R)";
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(148, 6);
			this.toolStripSeparator10.Visible = false;
			// 
			// mnuDrawingDetail
			// 
			this.mnuDrawingDetail.Name = "mnuDrawingDetail";
			this.mnuDrawingDetail.Size = new System.Drawing.Size(151, 22);
			this.mnuDrawingDetail.Text = "查看属性";
			this.mnuDrawingDetail.Visible = false;
			// 
			// RootMenu
			// 
			this.RootMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLocate,
            this.toolStripSeparator11,
            this.mnuSaveAll,
            this.toolStripSeparator13,
            this.mnuCheckIn,
            this.mnuCheckOut,
            this.mnuUndoCheckOut,
            this.toolStripSeparator9,
            this.mnuPasteToRoot,
            this.mnuRefresh,
            this.cmiGetLastDrawing,
            this.toolStripSeparator6,
            this.mnuFileDetail});
			this.RootMenu.Name = "FolderMenu";
			this.RootMenu.Size = new System.Drawing.Size(149, 226);
			// 
			// mnuLocate
			// 
			this.mnuLocate.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.mnuLocate.Name = "mnuLocate";
			this.mnuLocate.Size = new System.Drawing.Size(148, 22);
			this.mnuLocate.Text = "定位所选文件";
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuSaveAll
			// 
			this.mnuSaveAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuSaveAll.Image")));
			this.mnuSaveAll.Name = "mnuSaveAll";
			this.mnuSaveAll.Size = new System.Drawing.Size(148, 22);
			this.mnuSaveAll.Text = "保存所有(&E)";
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuCheckIn
			// 
			this.mnuCheckIn.Name = "mnuCheckIn";
			this.mnuCheckIn.Size = new System.Drawing.Size(148, 22);
			this.mnuCheckIn.Text = "文件入库";
			// 
			// mnuCheckOut
			// 
			this.mnuCheckOut.Name = "mnuCheckOut";
			this.mnuCheckOut.Size = new System.Drawing.Size(148, 22);
			this.mnuCheckOut.Text = "文件出库";
			// 
			// mnuUndoCheckOut
			// 
			this.mnuUndoCheckOut.Name = "mnuUndoCheckOut";
			this.mnuUndoCheckOut.Size = new System.Drawing.Size(148, 22);
			this.mnuUndoCheckOut.Text = "取消出库";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(145, 6);
			// 
			// mnuPasteToRoot
			// 
			this.mnuPasteToRoot.Name = "mnuPasteToRoot";
			this.mnuPasteToRoot.Size = new System.Drawing.Size(148, 22);
			this.mnuPasteToRoot.Text = "粘贴";
			this.mnuPasteToRoot.ToolTipText = "插入复制的图纸";
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.Image = ((System.Drawing.Image)(resources.GetObject("mnuRefresh.Image")));
			this.mnuRefresh.Name = "mnuRefresh";
			this.mnuRefresh.Size = new System.Drawing.Size(148, 22);
			this.mnuRefresh.Text = "刷新(&R)";
			// 
			// cmiGetLastDrawing
			// 
			this.cmiGetLastDrawing.Name = "cmiGetLastDrawing";
			this.cmiGetLastDrawing.Size = new System.Drawing.Size(148, 22);
			this.cmiGetLastDrawing.Text = "获取最新版本";
			this.cmiGetLastDrawing.ToolTipText = "重新获取未出库图纸的最新版本，并刷新当前装配图纸";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(145, 6);
			this.toolStripSeparator6.Visible = false;
			// 
			// mnuFileDetail
			// 
			this.mnuFileDetail.Name = "mnuFileDetail";
			this.mnuFileDetail.Size = new System.Drawing.Size(148, 22);
			this.mnuFileDetail.Text = "查看属性";
			this.mnuFileDetail.Visible = false;
			// 
			// ObjectTree
			// 
			this.ObjectTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ObjectTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
			this.ObjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
			treeNodesDrawFilter1.SearchText = null;
			this.ObjectTree.DrawFilter = treeNodesDrawFilter1;
			this.ObjectTree.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ObjectTree.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ObjectTree.Indent = 24;
			this.ObjectTree.Location = new System.Drawing.Point(0, 0);
			this.ObjectTree.Name = "ObjectTree";
			this.ObjectTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
			override1.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			override1.NodeSpacingBefore = 4;
			override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
			this.ObjectTree.Override = override1;
			this.ObjectTree.Size = new System.Drawing.Size(294, 433);
			this.ObjectTree.TabIndex = 0;
			// 
			// SolidworksObjectTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ObjectTree);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "SolidworksObjectTree";
			this.Size = new System.Drawing.Size(294, 433);
			this.AssemblyMenu.ResumeLayout(false);
			this.PartMenu.ResumeLayout(false);
			this.DrawingMenu.ResumeLayout(false);
			this.RootMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ObjectTree)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion
    }
}
