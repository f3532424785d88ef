/*
 * Shows a modal dialog that lists every drawing below a chosen tree node that the current user has
 * checked out on this computer, and checks the ticked ones back in as one batch. Assigning
 * ParentTreeNodeOfDocuments does all the setup: it walks the subtree, builds one
 * CheckOutDoumentInfo per qualifying drawing, fills the list view and then blocks in ShowDialog.
 * The OK handler uses each row's fore colour as its state: black rows are still pending, blue rows
 * are done and red rows were refused, so a second press only retries black rows.
 * CheckOutDoumentInfo decides eligibility once in its constructor and reads the display strings
 * lazily.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.Integration.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    #region 待签入图纸集合
    /// <summary>
    /// 图纸批量签入对话框
    /// </summary>
    public class DocmentBatchCheckIn : Form
    {
        private ListView LVDocments;
        private Button btOk;
        private Button btCancel;
        private CheckBox AllUnCheck;
        private ColumnHeader DocumentID;
        private ColumnHeader DocumentName;
        private ColumnHeader FullPath;
        private ColumnHeader No;
        //把父节点
        private TreeNodeBase mParentTreeNodeOfDocuments = null;
        /// <summary>
        /// 把父节点
        /// </summary>
        public TreeNodeBase ParentTreeNodeOfDocuments
        {
            get
            {
                return mParentTreeNodeOfDocuments;
            }
            set
            {
                mParentTreeNodeOfDocuments = value;
                // The title is set before the null test below, so it reads the new node's Text
                // first.
                this.Text = LangHelper.GetString("UIBatchIn") + "[" + mParentTreeNodeOfDocuments.Text + "]";
                if (mParentTreeNodeOfDocuments != null)
                {
                    //......清除所有节点项                
                    LVDocments.Items.Clear();

                    if (LVDocments.SmallImageList == null)
                    {
                        LVDocments.SmallImageList = new ImageList();
                    }

                    // A fresh dictionary on every assignment means reassigning the property
                    // rebuilds the list rather than adding to it.
                    _AllCheckOutDoument = new Dictionary<string, CheckOutDoumentInfo>();
                    //...........遍历所有出库的节点
                    GetAllCheckOutDoument(value);
                    // Row numbers follow the dictionary's order, so three collected drawings
                    // become rows 1, 2 and 3.
                    int nIndex = 1;
                    foreach (KeyValuePair<string, CheckOutDoumentInfo> entryItem in _AllCheckOutDoument)
                    {
                        ListViewItem aListItem = new ListViewItem();
                        ListViewItem.ListViewSubItem SubItem = null;
                        aListItem.Text = nIndex.ToString();

                        // Icons are keyed by ClassID text, so drawings of the same class share one
                        // image and each class is added only once.
                        if (!LVDocments.SmallImageList.Images.ContainsKey(entryItem.Value.DrawingEntity.ClassID.ToString()))
                            LVDocments.SmallImageList.Images.Add(entryItem.Value.DrawingEntity.ClassID.ToString(), entryItem.Value.ClassIcon);

                        aListItem.ImageKey = entryItem.Value.DrawingEntity.ClassID.ToString();

                        SubItem = new ListViewItem.ListViewSubItem(aListItem, entryItem.Value.DocumentID);
                        aListItem.SubItems.Add(SubItem);
                        SubItem = new ListViewItem.ListViewSubItem(aListItem, entryItem.Value.DocumentFileName);
                        aListItem.SubItems.Add(SubItem);
                        SubItem = new ListViewItem.ListViewSubItem(aListItem, entryItem.Value.OwnerFullPath);
                        aListItem.SubItems.Add(SubItem);
                        // The whole key/value pair is stored, and btOk_Click casts Tag back to
                        // this exact type.
                        aListItem.Tag = entryItem;

                        // Every row starts ticked and black, which is the state btOk_Click and
                        // AllUnCheck_CheckedChanged treat as pending.
                        aListItem.Checked = true;
                        LVDocments.Items.Add(aListItem);
                        nIndex++;
                    }

                }

                // Assigning the property therefore blocks until the dialog is hidden or cancelled.
                this.ShowDialog();

            }
        }

        /// <summary>
        /// Keyed by ObjectKey, so a drawing reached through more than one tree node appears only
        /// once; the first node visited wins.
        /// </summary>
        private Dictionary<string, CheckOutDoumentInfo> _AllCheckOutDoument = null;


        /// <summary>
        /// 获取所有处于出库状态的图纸节点
        /// </summary>
        /// <param name="_TreeNode"></param>
        private void GetAllCheckOutDoument(TreeNodeBase _TreeNode)
        {
            // The walk is depth-first and includes the start node itself, which is listed too if
            // it is an eligible drawing.
            if (null == _TreeNode)
                return;

            CheckOutDoumentInfo checkOutDoc = new CheckOutDoumentInfo(_TreeNode);
            //......添加更图纸节点
            if (checkOutDoc.IsValidAllowCheckInDoc &&
                (!_AllCheckOutDoument.ContainsKey(checkOutDoc.DrawingEntity.ObjectKey)))
            {
                _AllCheckOutDoument.Add(checkOutDoc.DrawingEntity.ObjectKey, checkOutDoc);
            }

            //......检索所有孩子节点
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in _TreeNode.Nodes)
            {
                // A hidden node is skipped along with its whole subtree, because recursion stops
                // there.
                if ((!(node is TreeNodeBase)) || (!node.Visible))
                    continue;
                GetAllCheckOutDoument(node as TreeNodeBase);
            }
        }

        /// <summary>
        /// 图纸批量签入对话框
        /// </summary>
        public DocmentBatchCheckIn()
        {
            InitializeComponent();

            No.Text     = LangHelper.GetString("DMNo");
            DocumentID.Text = LangHelper.GetString("UIDocNumber");
            FullPath.Text   = LangHelper.GetString("UIDrawingPath");
            btOk.Text       = LangHelper.GetString("GlobalOK");
            btCancel.Text = LangHelper.GetString("GlobalCancel");
            AllUnCheck.Text = LangHelper.GetString("UIDefault");
            Text            = LangHelper.GetString("UIDrawingIn");
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOk_Click(object sender, EventArgs e)
        {
            int orgSucceedNumber = 0;
            int orgErrorNumber = 0;
            // Any refused or throwing row clears this, and that picks which message is shown at
            // the end.
            bool IsSucceed = true;
            IEAPService eapService = GlobalController.CurDesktopController.EAPService;
            // Silent mode stays on for the whole loop; every exception is caught inside it, so it
            // is always switched off again.
            eapService.SetSilentMode(true);
            foreach (ListViewItem lvi in LVDocments.Items)
            {
                // Only ticked black rows are processed; blue rows already succeeded and red rows
                // were refused, so neither is sent again.
                if (lvi.Checked && ((lvi.ForeColor.ToArgb() == Color.Black.ToArgb())))
                {
                    try
                    {
                        KeyValuePair<string, CheckOutDoumentInfo> keyValPair = (KeyValuePair<string, CheckOutDoumentInfo>)(lvi.Tag);
                        IEAPDrawingEntity checkOutDrawingEntity = keyValPair.Value.DrawingEntity;
                        if (GlobalController.CurDesktopController.IntegrationFacade is IIntegration3DFacade)
                        {
                            // With a 3D integration the entity is reloaded first, and a drawing
                            // that is no longer checked out counts as a success without calling
                            // Checkin.
                            checkOutDrawingEntity.Retrieve();
                            if (checkOutDrawingEntity.CheckInOutState != StateExtEnum.CheckOut)
                            {
                                ++orgSucceedNumber;
                                lvi.ForeColor = Color.Blue;
                                continue;
                            }
                        }
                        if (GlobalController.CurDesktopController.IntegrationFacade.Checkin(checkOutDrawingEntity))
                        {
                            ++orgSucceedNumber;
                            lvi.ForeColor = Color.Blue;
                        }
                        else
                        {
                            lvi.ForeColor = Color.Red;
                            IsSucceed = false;
                            ++orgErrorNumber;
                        }
                    }
                    catch
                    {
                        // A row that throws stays black and ticked, so pressing OK again retries
                        // it.
                        ++orgErrorNumber;
                        IsSucceed = false;
                        continue;
                    }
                }
            }
            eapService.SetSilentMode(false);

            // Any success refreshes the parent node, and its children are reloaded only if they
            // were loaded before, so the checked-in drawings show their new state.
            if (orgSucceedNumber > 0 )
            {
                mParentTreeNodeOfDocuments.ForceRefresh();
                if (mParentTreeNodeOfDocuments.IsLoaded)
                {
                    mParentTreeNodeOfDocuments.LoadChildren(true);
                }
            }
            // For example, three rows checked in and none refused shows the count 3 and closes the
            // dialog with OK.
            if (orgSucceedNumber > 0 && IsSucceed == true)
            {
                MessageBox.Show("【" + orgSucceedNumber + "】" + LangHelper.GetString("UIInSucceed"), LangHelper.GetString("GlobalEAP"));
                DialogResult = DialogResult.OK;
                this.Hide();
                return;
            }
            else if (orgErrorNumber > 0 && IsSucceed == false)
            {
                // The dialog stays open here so the red rows can be seen; the count shown is the
                // number that succeeded.
                MessageBox.Show("【" + orgSucceedNumber + "】" + LangHelper.GetString("UIInException"), LangHelper.GetString("GlobalEAP"));
            }
            else
            {
                // Reached when no row succeeded and none failed, for example when nothing was
                // ticked; the dialog closes with OK.
                DialogResult = DialogResult.OK;
                this.Hide();
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns Cancel from ShowDialog.
            DialogResult = DialogResult.Cancel;
        }

        private void ContainAllUnExpandNode_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 全选 全不选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllUnCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Only black (pending) rows follow the box; blue and red rows keep their current tick.
            if (AllUnCheck.Checked == true)
            {
                foreach (ListViewItem lvi in LVDocments.Items)
                {
                    if (lvi.ForeColor.ToArgb() == Color.Black.ToArgb())
                    {
                        lvi.Checked = true;
                    }
                }
            }
            else
            {
                foreach (ListViewItem lvi in LVDocments.Items)
                {
                    if (lvi.ForeColor.ToArgb() == Color.Black.ToArgb())
                    {
                        lvi.Checked = false;
                    }
                }
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocmentBatchCheckIn));
            this.LVDocments = new System.Windows.Forms.ListView();
            this.No = new System.Windows.Forms.ColumnHeader();
            this.DocumentID = new System.Windows.Forms.ColumnHeader();
            this.DocumentName = new System.Windows.Forms.ColumnHeader();
            this.FullPath = new System.Windows.Forms.ColumnHeader();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.AllUnCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // LVDocments
            // 
            this.LVDocments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LVDocments.CheckBoxes = true;
            this.LVDocments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.No,
            this.DocumentID,
            this.DocumentName,
            this.FullPath});
            this.LVDocments.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            this.LVDocments.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.LVDocments.Location = new System.Drawing.Point(12, 8);
            this.LVDocments.MultiSelect = false;
            this.LVDocments.Name = "LVDocments";
            this.LVDocments.Size = new System.Drawing.Size(613, 310);
            this.LVDocments.TabIndex = 6;
            this.LVDocments.UseCompatibleStateImageBehavior = false;
            this.LVDocments.View = System.Windows.Forms.View.Details;
            // 
            // No
            // 
            this.No.Text = "序号";
            // 
            // DocumentID
            // 
            this.DocumentID.Text = "文档编号";
            this.DocumentID.Width = 80;
            // 
            // DocumentName
            // 
            this.DocumentName.Text = "文档名称";
            this.DocumentName.Width = 80;
            // 
            // FullPath
            // 
            this.FullPath.Text = "图纸所属路径";
            this.FullPath.Width = 390;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(470, 327);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 27);
            this.btOk.TabIndex = 7;
            this.btOk.Text = "确定";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(551, 327);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 27);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // AllUnCheck
            // 
            this.AllUnCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AllUnCheck.AutoSize = true;
            this.AllUnCheck.Checked = true;
            this.AllUnCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AllUnCheck.Location = new System.Drawing.Point(12, 324);
            this.AllUnCheck.Name = "AllUnCheck";
            this.AllUnCheck.Size = new System.Drawing.Size(96, 16);
            this.AllUnCheck.TabIndex = 9;
            this.AllUnCheck.Text = "默认批量选择";
            this.AllUnCheck.UseVisualStyleBackColor = true;
            this.AllUnCheck.CheckedChanged += new System.EventHandler(this.AllUnCheck_CheckedChanged);
            // 
            // DocmentBatchCheckIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 362);
            this.Controls.Add(this.AllUnCheck);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.LVDocments);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocmentBatchCheckIn";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图纸批量入库 [零件-***]";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    }


    /// <summary>
    ///  图纸处于出库状态信息定义
    /// </summary>
    public class CheckOutDoumentInfo
    {
        // 图纸
        private TreeNodeBase mDocmentNode = null;
        /// <summary>
        /// Set only in the constructor; every lazy getter below returns its empty default while
        /// this is false.
        /// </summary>
        private bool mIsValidAllowCheckInDoc = false;
        private string mDocumentID = "";
        private string mDocumentFileName = "";
        private string mOwnerParent = "";
        private string mOwnerFullPath = "";

        /// <summary>
        ///  图纸处于出库状态信息定义
        /// </summary>
        /// <param name="_DocmentNode"></param>
        public CheckOutDoumentInfo(TreeNodeBase _DocmentNode)
        {
            mDocmentNode = _DocmentNode;
            // A node whose entity is not a drawing, or a null node, leaves the object marked as
            // not eligible.
            if (null != mDocmentNode && null != mDocmentNode.Entity && mDocmentNode.Entity is IEAPDrawingEntity)
            {
                IEAPDrawingEntity _checkOutDrawing = mDocmentNode.Entity as IEAPDrawingEntity;
                // Both conditions are needed: a drawing checked out by the same user on another
                // computer is not offered for check-in.
                if (_checkOutDrawing.IsCheckoutByCurrentUser && _checkOutDrawing.IsCheckoutInCurrentComputer)
                {
                    mIsValidAllowCheckInDoc = true;
                }
            }
        }

        /// <summary>
        ///  判断是否是出库有效的图纸
        /// </summary>
        public bool IsValidAllowCheckInDoc
        {
            get { return mIsValidAllowCheckInDoc; }
        }

        /// <summary>
        /// EAP实体信息
        /// </summary>
        public IEAPDrawingEntity DrawingEntity
        {
            // Returns null for an ineligible node, so callers such as the dialog only use it after
            // checking IsValidAllowCheckInDoc.
            get { return (mIsValidAllowCheckInDoc) ? mDocmentNode.Entity as IEAPDrawingEntity : null; }
        }

        /// <summary>
        /// 图标信息
        /// </summary>
        public Image ClassIcon
        {
            // Reuses the image already shown on the tree node, so the list icon matches the tree.
            get { return mDocmentNode.Override.NodeAppearance.Image as Image; }
        }


        /// <summary>
        /// 图纸编号
        /// </summary>
        public string DocumentID
        {
            get
            {
                // An empty string marks the value as not yet read; if the entity's DrawNo is
                // itself empty, it is read again on every call.
                if ("" == mDocumentID && mIsValidAllowCheckInDoc)
                {
                    mDocumentID = DrawingEntity.DrawNo;
                }
                return mDocumentID;
            }
        }

        /// <summary>
        /// 图纸名称
        /// </summary>
        public string DocumentFileName
        {
            get
            {
                if ("" == mDocumentFileName && mIsValidAllowCheckInDoc)
                {
                    mDocumentFileName = DrawingEntity.Name;
                }
                return mDocumentFileName;
            }
        }

        /// <summary>
        /// 图纸隶属PAM节点
        /// </summary>
        public string OwnerParent
        {
            get
            {
                if ("" == mOwnerParent && mIsValidAllowCheckInDoc)
                {
                    // The owner is taken from the tree's root node, not the direct parent; any
                    // root that is not a product falls back to a localized caption.
                    if (null != mDocmentNode.RootNode &&
                        mDocmentNode.RootNode is TreeNodeBase &&
                        null != (mDocmentNode.RootNode as TreeNodeBase).Entity &&
                        (mDocmentNode.RootNode as TreeNodeBase).Entity is IEAPProductEntity)
                    {
                        IEAPProductEntity _productEntity = (mDocmentNode.RootNode as TreeNodeBase).Entity as IEAPProductEntity;
                        // For example, identity number P-01 and name Shaft give "P-01 [Shaft]".
                        mOwnerParent = _productEntity.IdentityNo + " [" + _productEntity.Name + "]";
                    }
                    else
                    {
                        mOwnerParent = LangHelper.GetString("UITreeDrawing");
                    }
                }
                return mOwnerParent;
            }
        }

        /// <summary>
        /// 图纸所属路径(相对路径)
        /// </summary>
        public string OwnerFullPath
        {
            get
            {
                if ("" == mOwnerFullPath && mIsValidAllowCheckInDoc)
                {
                    // Only these two node types supply a path; a drawing under any other node type
                    // keeps an empty path column.
                    if (mDocmentNode is MasterDrawNode)
                    {
                        mOwnerFullPath = (mDocmentNode as MasterDrawNode).CurDrawingFullPathEx;
                    }
                    else if (mDocmentNode is MyDrawMasterNode)
                    {
                        mOwnerFullPath = (mDocmentNode as MyDrawMasterNode).FullParentPathCaption;
                    }
                }
                return mOwnerFullPath;
            }
        }
    }

    #endregion
}
