/*
 * Builds the product structure page: a caption strip above a tree that shows one root product at a
 * time, chosen from the list ProductStructureController supplies. InitUIData prefers the product
 * whose object ID matches the saved expanded state and otherwise takes the first in the list.
 * ShowProduct then rebuilds the tree for that product and records it in GlobalController and on
 * the desktop controller. Locate events may switch the shown product before the favourite path is
 * located. The user can also switch products through ProductSelectForm, a list dialog of the same
 * products.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 产品结构树页：当前产品及其零部件、文件夹和图纸
    /// </summary>
    [DesktopControlAttribute(EnumDesktopControlType.ProductStructure, EnumDesktopApplicationType.Cad)]
    public class DesktopProductStructure : UserControl, IDesktopControl
    {
        private readonly EAPObjectTree mProductBOMTree = new EAPObjectTree();
        private readonly Label mProductCaption = new Label();
        /// <summary>
        /// Created by InitUIData or, if the user switches product first, by SwitchToOtherProdcut.
        /// While it is still null, OnDesktopEvents skips switching products.
        /// </summary>
        private ProductStructureController mController;
        private IDesktopController mCurDesktopController;

        public DesktopProductStructure()
        {
            mProductBOMTree.Name = "ProductBOMTree";
            mProductBOMTree.Dock = DockStyle.Fill;
            mProductCaption.Dock = DockStyle.Top;
            mProductCaption.Height = 20;
            mProductCaption.TextAlign = ContentAlignment.MiddleLeft;
            // The fill-docked tree is added before the top-docked caption. WinForms docks the
            // later-added control first, so the caption takes its 20-pixel strip and the tree
            // fills the rest.
            this.Controls.Add(mProductBOMTree);
            this.Controls.Add(mProductCaption);
            GlobalController.ProductStructureTab = this;
            mProductBOMTree.RegisterContextMenu<ProductNode>(DesktopTreeMenus.ProductMenu());
            mProductBOMTree.RegisterContextMenu<PartNode>(DesktopTreeMenus.PartMenu());
            mProductBOMTree.RegisterContextMenu<FolderNode>(DesktopTreeMenus.ProductFolderMenu());
            mProductBOMTree.RegisterContextMenu<MasterDrawNode>(DesktopTreeMenus.MasterDrawMenu());
            mProductBOMTree.RegisterContextMenu<NewMasterDrawNode>(DesktopTreeMenus.NewMasterDrawMenu());
            mProductBOMTree.RegisterContextMenu<VersionDrawNode>(DesktopTreeMenus.HistoryDrawingMenu());
        }

        /// <summary>
        /// 产品结构树
        /// </summary>
        public EAPObjectTree ProductBOMTree
        {
            get { return mProductBOMTree; }
        }

        /// <summary>
        /// 树已按当前用户的数据建好
        /// </summary>
        public bool Inited { get; set; }

        public EnumDesktopControlType DesktopControlType
        {
            get { return EnumDesktopControlType.ProductStructure; }
        }

        public EnumDesktopApplicationType DesktopApplicationType
        {
            get { return EnumDesktopApplicationType.Cad; }
        }

        public short LoadingSort
        {
            get { return 2; }
        }

        public string TabPageText
        {
            get { return LangHelper.GetString("DMProductStructure"); }
        }

        public string TabPageToolTipText
        {
            get { return LangHelper.GetString("DMProductStructure"); }
        }

        public IDesktopController CurDesktopController
        {
            get { return mCurDesktopController; }
            set
            {
                mCurDesktopController = value;
                if (null != value)
                {
                    // As on the document tree page, removing before adding leaves a single
                    // subscription when the same controller is assigned again.
                    value.OnDesktopEvents -= new DesktopEventHandler(OnDesktopEvents);
                    value.OnDesktopEvents += new DesktopEventHandler(OnDesktopEvents);
                }
            }
        }

        /// <summary>
        /// 显示上次的产品（没有则第一个产品）
        /// </summary>
        public void InitUIData()
        {
            if (this.Inited)
            {
                return;
            }
            try
            {
                // A fresh controller is made on every build attempt, including a retry after a
                // failure, and its AllRootProductItems list is read once here.
                mController = new ProductStructureController(this);
                List<RootProductItem> products = mController.AllRootProductItems;
                RootProductItem item = null;
                // item stays null when there is no saved state or no product has its object ID.
                // The first product is then taken; with an empty list, ShowProduct(null) leaves an
                // empty tree and caption.
                MyExpandedNodeOf(GlobalController.MyPartTreeRootNode, products, ref item);
                if (null == item && products.Count > 0)
                {
                    item = products[0];
                }
                ShowProduct(item);
                // Set only after ShowProduct returns, so an exception inside it leaves the page to
                // be built again on the next locate event.
                this.Inited = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                this.Inited = false;
            }
        }

        /// <summary>
        /// Matches by ObjectID, not by key or text. The first match wins, and the ref argument is
        /// left unchanged when nothing matches.
        /// </summary>
        private static void MyExpandedNodeOf(UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode state, List<RootProductItem> products, ref RootProductItem item)
        {
            if (null == state)
            {
                return;
            }
            foreach (RootProductItem product in products)
            {
                if (product.RawProductEntity.ObjectID == state.ExpandedNodeObjectID)
                {
                    item = product;
                    return;
                }
            }
        }

        /// <summary>
        /// 选择其他产品
        /// </summary>
        public void SwitchToOtherProdcut()
        {
            // Covers the user switching product before any locate event or InitUIData has created
            // the controller.
            if (null == mController)
            {
                mController = new ProductStructureController(this);
            }
            // The dialog is disposed when the using block ends. The shown product changes only on
            // OK with a row selected; Cancel, or OK with nothing selected, keeps the current tree.
            using (ProductSelectForm form = new ProductSelectForm(mController.AllRootProductItems))
            {
                if (form.ShowDialog(this) == DialogResult.OK && null != form.SelectedProduct)
                {
                    ShowProduct(form.SelectedProduct);
                }
            }
        }

        private void ShowProduct(RootProductItem item)
        {
            // The tree is cleared even for a null item, so ShowProduct(null) empties the page.
            mProductBOMTree.Nodes.Clear();
            if (null == item)
            {
                mProductCaption.Text = string.Empty;
                return;
            }
            IEAPProductEntity product = item.RawProductEntity;
            mProductCaption.Text = item.ComboCaption;
            // OnDesktopEvents compares against this key so it does not rebuild the tree for the
            // product already shown.
            GlobalController.CurProductNodeFullPath = product.ObjectKey;
            mCurDesktopController.CurSelectProductEntity = product;
            ProductNode root = new ProductNode(product);
            mProductBOMTree.AddRootNode(root);
            // The root is expanded before the state is reapplied. Saved expansion is used only
            // when the configuration enables it and the saved state belongs to this same product
            // by object ID.
            root.Expanded = true;
            UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode state = GlobalController.MyPartTreeRootNode;
            if (mCurDesktopController.Configuration.AutoSaveExpandedBusinessTree && null != state && state.ExpandedNodeObjectID == product.ObjectID)
            {
                root.SetExpandedNode(state);
            }
        }

        private void OnDesktopEvents(EnumDesktopEventTypes e)
        {
            if (e != EnumDesktopEventTypes.LocateToProduct && e != EnumDesktopEventTypes.LocateTo)
            {
                return;
            }
            if (!this.Inited)
            {
                InitUIData();
            }
            // For LocateToProduct the key comes from the product of the current drawing. For
            // LocateTo it is cut from the favourite path.
            IEAPProductEntity product = mCurDesktopController.ProductOfCurDrawing;
            // LocateTo names the root product as the first key of its root-first path.
            string productKey = e == EnumDesktopEventTypes.LocateToProduct ? (null == product ? null : product.ObjectKey)
                : (mCurDesktopController.CurDrawingFavoritePath ?? string.Empty).Split(new string[] { "@@" }, StringSplitOptions.None)[0];
            // Example: for LocateTo with the path "P1@@F2@@D3", productKey is "P1". If the shown
            // product's key differs, the tree is rebuilt for the product whose key is "P1"; if no
            // product has that key, the current tree stays. For LocateToProduct with no product,
            // productKey is null and no switch happens.
            if (null != productKey && null != mController && productKey != GlobalController.CurProductNodeFullPath)
            {
                foreach (RootProductItem item in mController.AllRootProductItems)
                {
                    if (item.RawProductEntity.ObjectKey == productKey)
                    {
                        ShowProduct(item);
                        break;
                    }
                }
            }
            // Locating uses the whole path, including the product key, against the tree as it
            // stands after any switch.
            if (DesktopTreeMenus.Locate(mProductBOMTree, mCurDesktopController.CurDrawingFavoritePath))
            {
                mCurDesktopController.CurDesktopControl = this;
            }
        }
    }

    /// <summary>
    /// 产品选择窗口
    /// </summary>
    internal class ProductSelectForm : Form
    {
        private readonly ListView mList = new ListView();

        public ProductSelectForm(List<RootProductItem> products)
        {
            this.Text = "选择产品";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Size = new Size(360, 320);
            mList.Dock = DockStyle.Fill;
            mList.View = View.Details;
            mList.FullRowSelect = true;
            mList.MultiSelect = false;
            mList.HideSelection = false;
            mList.Columns.Add("产品代号", 120);
            mList.Columns.Add("产品名称", 200);
            foreach (RootProductItem item in products)
            {
                // Each row keeps its RootProductItem in Tag, which SelectedProduct reads back.
                mList.Items.Add(new ListViewItem(new string[] { item.ProductId, item.ProductName }) { Tag = item });
            }
            // Setting DialogResult on a modal form closes it, so a double-click confirms the
            // clicked row just as OK does.
            mList.DoubleClick += delegate { this.DialogResult = DialogResult.OK; };
            this.Controls.Add(mList);
            DialogButtons.AddOkCancel(this);
        }

        internal RootProductItem SelectedProduct
        {
            // MultiSelect is off, so at most one row is selected. The result is null when no row
            // is selected or when its Tag is not a RootProductItem.
            get { return mList.SelectedItems.Count == 0 ? null : mList.SelectedItems[0].Tag as RootProductItem; }
        }
    }
}
