/*
 * Dialog that shows a tree of favourite folders and lets the user file the current drawing into
 * one of them. Setting RootFavoriteFolder rebuilds the tree from that folder and attaches the
 * context menu, so it must be set before the dialog is shown. The mouse-up and selection handlers
 * enable OK only when a drawing is open, the active folder node is the first selected node, and
 * that folder does not already hold a drawing with the same object ID. OK then adds the drawing to
 * that folder and hides the dialog with DialogResult.OK, so the single instance can be reused.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;


namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    internal partial class FrmMyFavoriteFolders:Form
    {
        #region - - - - - - - - 属性信息 - - - - - - - 

        /// <summary>
        /// 目录数据实体
        /// </summary>
        internal FavoriteFolder RootFavoriteFolder
        {
            get
            {
                return mRootFavoriteFolder;
            }
            set
            {
                mRootFavoriteFolder = value;
                // Old nodes are cleared first so that assigning a new root replaces the tree
                // instead of adding a second root.
                FavoriteFolderTree.Nodes.Clear();
                FavoriteFolderNode RootNode = new FavoriteFolderNode(mRootFavoriteFolder);
                FavoriteFolderTree.AddRootNode(RootNode);
                RootNode.Expanded = true;

                FavoriteFolderMenu.Renderer = new Office2007Renderer();
                // The menu is registered for FavoriteFolderNode items, which the tree's
                // RegisterContextMenu takes as a type argument.
                FavoriteFolderTree.RegisterContextMenu<FavoriteFolderNode>(this.FavoriteFolderMenu);
            }
        }
        private FavoriteFolder mRootFavoriteFolder = null;

        
        /// <summary>
        /// 单件
        /// </summary>
        public static FrmMyFavoriteFolders Instance
        {
            get
            {
                // The form is created lazily. Cancel and OK only hide it, so the same form and its
                // tree are reused between calls.
                if (null == mInstance)
                {
                    mInstance = new FrmMyFavoriteFolders();
                }
                return mInstance;
            }
        }
        private static FrmMyFavoriteFolders mInstance = null;


        /// <summary>
        /// 是否需要显示显示收藏图纸
        /// </summary>
        public  bool IsShowFavoriteDraw
        {
            get
            {
                bool _Return = true;

                return _Return;
            }
        }

        #endregion - - - - - 属性 - - - - - 

        #region - - - - - - 构造函数 - - - - - - 
        /// <summary>
        /// 构造函数
        /// </summary>
        private FrmMyFavoriteFolders()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            components = null;
            mRootFavoriteFolder = null;
            // The controls exist only after InitializeComponent, so the localized texts must be
            // set after it.
            InitializeComponent();

            //
            // 设置对话框文字
            this.cmdOk.Text = LanguageHelper.LangHelper.GetString("GlobalOK");
            this.cmdCancel.Text = LanguageHelper.LangHelper.GetString("GlobalCancel");
            this.CheckIsShowDraw.Text = LanguageHelper.LangHelper.GetString("UIShowSC");

            //
            // 设置菜单语言
            this.mnuExpandOrCollaps.Text = LanguageHelper.LangHelper.GetString("UIExpandAll");
            this.mnuAddSubFolder.Text = LanguageHelper.LangHelper.GetString("UIAddChildFolder");
            this.mnuRemoveDraw.Text = LanguageHelper.LangHelper.GetString("UIClearSC");
            this.mnuDeleteFolder.Text = LanguageHelper.LangHelper.GetString("GlobalDelete");
            this.mnuModifyName.Text = LanguageHelper.LangHelper.GetString("UIRename");
            this.mnuRefreshFavoriteFolder.Text = LanguageHelper.LangHelper.GetString("UIRefresh");

            //
            // 语言设置
            this.Text = LanguageHelper.LangHelper.GetString("UISC");
            //
            this.FavoriteFolderTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Default;

            // The mouse-up handler is attached in code here, alongside the event wiring done in
            // InitializeComponent.
            this.FavoriteFolderTree.MouseUp += new MouseEventHandler(FavoriteFolderTree_MouseUp);
        }


        void FavoriteFolderTree_MouseUp(object sender, MouseEventArgs e)
        {
            // OK starts disabled, and each early return below leaves it disabled.
            cmdOk.Enabled = false;

            bool _IsRightDesktop = false;

            if ((null != GlobalController.CurDesktopController.CurDrawingEntity)
                && (null != this.FavoriteFolderTree.SelectedNodes)
                && (0 != this.FavoriteFolderTree.SelectedNodes.Count))
            {

                _IsRightDesktop = true;
            }
            else
            {
                _IsRightDesktop = false;
            }

            if (!_IsRightDesktop)
            {
                return;
            }
            else
            {
                if ((null != this.FavoriteFolderTree.ActiveNode)
                    && (this.FavoriteFolderTree.ActiveNode is FavoriteFolderNode)
                    && ((this.FavoriteFolderTree.ActiveNode as FavoriteFolderNode).RefFavoriteFolder != null)
                    && (this.FavoriteFolderTree.SelectedNodes[0] == this.FavoriteFolderTree.ActiveNode && (this.FavoriteFolderTree.ActiveNode is FavoriteFolderNode)))
                {
                    FavoriteFolder _FavFolder = (this.FavoriteFolderTree.ActiveNode as FavoriteFolderNode).RefFavoriteFolder;
                    foreach (SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyDrawMaster FavoriteDrw in _FavFolder.RefDrawingMasters)
                    {
                        // Duplicates are matched only on ObjectID here, while AddFavoriteDrawing
                        // also compares ClassID.
                        if (FavoriteDrw.RawDrawObjectID == GlobalController.CurDesktopController.CurDrawingEntity.ObjectID)
                        {
                            cmdOk.Enabled = false;
                            return;
                        }
                    }
                    cmdOk.Enabled = true;
                }
            }

        }
        #endregion - - - - - 构造函数 - - - - - 

        #region - - - - - - 方法 - - - - - - 

        /// <summary>
        /// 取消
        /// </summary>
        private  void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// 确定
        /// </summary>
        private  void cmdOk_Click(object sender, EventArgs e)
        {
            // The same node check as in the enable logic is repeated, so AddFavoriteDrawing only
            // runs on a folder node.
            if ((this.FavoriteFolderTree.SelectedNodes[0] == this.FavoriteFolderTree.ActiveNode )
                && (this.FavoriteFolderTree.ActiveNode is FavoriteFolderNode))
            {
                //
                // 执行收藏
                short _DrawClassID = GlobalController.CurDesktopController.CurDrawingEntity.ClassID;
                int _DrawObjectID = GlobalController.CurDesktopController.CurDrawingEntity.ObjectID;
                string _FullPathTag = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                string _FullPathCaption = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;

                (this.FavoriteFolderTree.ActiveNode as FavoriteFolderNode).RefFavoriteFolder.AddFavoriteDrawing(_DrawClassID, _DrawObjectID, _FullPathTag, _FullPathCaption);

                this.DialogResult = DialogResult.OK;
                // Hide keeps the singleton alive; DialogResult carries the choice back to whoever
                // showed the dialog.
                this.Hide();
            }
        }
        /// <summary>
        /// 节点选择后事件
        /// </summary>
        private  void eapObjectTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            // Uses the same enabling rules as the mouse-up handler, so clicking and selecting give
            // the same OK state.
            cmdOk.Enabled = false;
            

            bool _IsRightDesktop = false;

            if ((null != GlobalController.CurDesktopController.CurDrawingEntity)
                && (null != this.FavoriteFolderTree.SelectedNodes)
                && (0 != this.FavoriteFolderTree.SelectedNodes.Count))
            {
                _IsRightDesktop = true;
            }
            else
            {
                _IsRightDesktop = false;
            }

            if (!_IsRightDesktop)
            {
                return;
            }
            else
            {
                if ((null != this.FavoriteFolderTree.ActiveNode)
                    && (this.FavoriteFolderTree.ActiveNode is FavoriteFolderNode)
                    && ((this.FavoriteFolderTree.ActiveNode as FavoriteFolderNode).RefFavoriteFolder != null)
                    && (this.FavoriteFolderTree.SelectedNodes[0] == this.FavoriteFolderTree.ActiveNode && (this.FavoriteFolderTree.ActiveNode is FavoriteFolderNode))
                    )
                {
                    FavoriteFolder _FavFolder = (this.FavoriteFolderTree.ActiveNode as FavoriteFolderNode).RefFavoriteFolder;
                    foreach (SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyDrawMaster FavoriteDrw in _FavFolder.RefDrawingMasters)
                    {
                        if (FavoriteDrw.RawDrawObjectID == GlobalController.CurDesktopController.CurDrawingEntity.ObjectID)
                        {
                            cmdOk.Enabled = false;
                            return;
                        }
                    }
                    cmdOk.Enabled = true;
                }
            }
        }
        /// <summary>
        /// 窗体载入完成事件
        /// </summary>
        private  void FrmMyFavoriteFolders_Load(object sender, EventArgs e)
        {
            //
            // 修改窗体标题
            if (null != GlobalController.CurDesktopController.CurDrawingEntity)
            {
                IEAPDrawingEntity _CurDrawing = GlobalController.CurDesktopController.CurDrawingEntity;

                // Trim removes the padding if IteratorNo adds nothing. For example, Name "Plan"
                // with IteratorNo "2" gives "[Plan    2]", while an empty IteratorNo gives
                // "[Plan]".
                this.Text = LanguageHelper.LangHelper.GetString("UIDrawingSC") + "[" + (_CurDrawing.Name + "    " + _CurDrawing.IteratorNo).Trim() + "]";              
            }
            else
            {
                this.Text = LanguageHelper.LangHelper.GetString("UIDrawingSC");            
            }
        }

        private  void CheckIsShowDraw_CheckedChanged(object sender, EventArgs e)
        {
            // Nodes[0] is the root node that the RootFavoriteFolder setter adds, so the root must
            // be set before this check box can change.
            if( this.FavoriteFolderTree.Nodes[0] is FavoriteFolderNode)
            {
                (this.FavoriteFolderTree.Nodes[0] as FavoriteFolderNode).ForceRefresh();
            }        
        }

        #endregion - - - - - 方法 - - - - - 
    }
}
