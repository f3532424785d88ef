/*
 * A modal form that collects a file name, a save type index and a target entity picked from a
 * tree, for saving to the server. Each time the form becomes visible, it rebuilds the tree from
 * the current desktop controller's EAP service, with one group node for products and one for root
 * folders. Every entity node gets a blank placeholder child. Expanding the node replaces that
 * child with the real children: a product's root parts and folders, a part's sub parts, or a
 * folder's sub folders. OK stores the selected node's entity in TargetEntity. The form closes with
 * OK only when both a name and a target are present.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// 保存到服务器：文件名、文件类型，以及目标（产品、零部件或文件夹）
    /// </summary>
    internal class OpenSaveDialog : Form
    {
        private readonly TextBox txtFileName = new TextBox();
        private readonly ComboBox cmbSaveType = new ComboBox();
        /// <summary>
        /// The check box drives AddDocmentType: checked gives NewDocment, unchecked gives
        /// AttachDocment.
        /// </summary>
        private readonly CheckBox chkAsChild = new CheckBox { Text = "作为子件保存", AutoSize = true };
        private readonly TreeView tvTarget = new TreeView();

        public OpenSaveDialog()
        {
            this.Text = "保存到服务器";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Size = new Size(420, 480);
            // extType defaults to 1 here; the caller may change it after construction.
            this.extType = 1;
            // The table fills its two columns in the order controls are added. Each label lands
            // left of its field, and the check box, spanning both columns, takes the third row.
            TableLayoutPanel top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 88, Padding = new Padding(6) };
            txtFileName.Width = 260;
            cmbSaveType.Width = 260;
            cmbSaveType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSaveType.Items.AddRange(new object[] { "二维图纸", "三维图纸", "工艺文件", "文档" });
            // Index 0 is preselected so SaveType does not read -1 from a fresh dialog.
            cmbSaveType.SelectedIndex = 0;
            top.Controls.Add(new Label { Text = "文件名", AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(txtFileName);
            top.Controls.Add(new Label { Text = "文件类型", AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(cmbSaveType);
            top.Controls.Add(chkAsChild);
            top.SetColumnSpan(chkAsChild, 2);
            tvTarget.Dock = DockStyle.Fill;
            // With HideSelection off, the chosen target stays highlighted while focus is in the
            // text box or on the buttons.
            tvTarget.HideSelection = false;
            tvTarget.BeforeExpand += OnBeforeExpand;
            // A click on a node chooses it as the target.
            tvTarget.MouseDown += delegate (object sender, MouseEventArgs e)
            {
                TreeNode node = tvTarget.GetNodeAt(e.Location);
                if (null != node) tvTarget.SelectedNode = node;
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            // The OK button carries no DialogResult, so the form stays open until OnOk has
            // validated the input and set DialogResult itself.
            Button ok = new Button { Text = "确定" };
            ok.Click += OnOk;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            // The fill-docked tree is added first, so it is laid out last and takes the space left
            // between the top panel and the button row.
            this.Controls.Add(tvTarget);
            this.Controls.Add(top);
            this.Controls.Add(buttons);
            // The tree is rebuilt on every show, so a reopened dialog loses its earlier expansion
            // and selection.
            this.VisibleChanged += delegate { if (this.Visible) LoadTargets(); };
        }

        public DialogTypeEnum DialogType { get; set; }

        public string FileName
        {
            // The name is trimmed, so a name of only spaces counts as empty in OnOk.
            get { return txtFileName.Text.Trim(); }
            set { txtFileName.Text = value; }
        }

        /// <summary>
        /// 文件类型（DrawingType 的值）
        /// </summary>
        public int SaveType
        {
            get { return cmbSaveType.SelectedIndex; }
            // An out-of-range value falls back to the first item instead of throwing; for example,
            // 4 with four items selects index 0.
            set { cmbSaveType.SelectedIndex = value >= 0 && value < cmbSaveType.Items.Count ? value : 0; }
        }

        /// <summary>
        /// 保存的格式：1 图纸，0 图片
        /// </summary>
        public int extType { get; set; }

        /// <summary>
        /// 选中的目标对象
        /// </summary>
        public IEAPEntityBase TargetEntity { get; private set; }

        public AddDocmentTypeEnum AddDocmentType
        {
            get { return chkAsChild.Checked ? AddDocmentTypeEnum.NewDocment : AddDocmentTypeEnum.AttachDocment; }
        }

        /// <summary>
        /// 目标树：产品及其零部件和文件夹，根文件夹及其子文件夹
        /// </summary>
        private void LoadTargets()
        {
            tvTarget.Nodes.Clear();
            // The service comes from the DesktopMain singleton, which must hold a current desktop
            // controller before the dialog is shown.
            IEAPService service = DesktopMain.Instance.CurDesktopController.EAPService;
            TreeNode products = tvTarget.Nodes.Add("产品");
            // A null answer from the service is treated as empty, so the group node still appears,
            // just without children.
            foreach (IEAPProductEntity product in service.GetAllProducts() ?? new IEAPProductEntity[0])
            {
                AddNode(products.Nodes, product.Name, product);
            }
            TreeNode folders = tvTarget.Nodes.Add("文档");
            foreach (IEAPFolderEntity folder in service.GetAllRootFolders() ?? new IEAPFolderEntity[0])
            {
                AddNode(folders.Nodes, folder.Name, folder);
            }
            // Expanding the group nodes loads nothing, because they have no Tag and OnBeforeExpand
            // returns at once.
            products.Expand();
            folders.Expand();
        }

        private static void AddNode(TreeNodeCollection nodes, string text, IEAPEntityBase entity)
        {
            TreeNode node = nodes.Add(text);
            node.Tag = entity;
            // The placeholder is a TreeNode with no text and no tag. It makes the expand sign
            // appear, and OnBeforeExpand recognises it by exactly this shape.
            node.Nodes.Add(new TreeNode());
        }

        private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            IEAPEntityBase entity = e.Node.Tag as IEAPEntityBase;
            // Loading happens only when the node has an entity and its sole child is the
            // placeholder. Once real children replace it, later expansions return here, so each
            // node is loaded once.
            if (null == entity || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null || e.Node.Nodes[0].Text != "")
            {
                return;
            }
            e.Node.Nodes.Clear();
            if (entity is IEAPProductEntity)
            {
                // A product node lists its root parts first, then its folders. Each link node
                // shows and tags the part that the link references.
                foreach (IEAPPrd2PartEntity link in ((IEAPProductEntity)entity).RelatedRootParts((IEAPPrd2PartEntity)null) ?? new IEAPPrd2PartEntity[0])
                {
                    AddNode(e.Node.Nodes, link.RefPart.Name, link.RefPart);
                }
                foreach (IEAPFolderEntity folder in ((IEAPProductEntity)entity).RelatedFolders() ?? new IEAPFolderEntity[0])
                {
                    AddNode(e.Node.Nodes, folder.Name, folder);
                }
            }
            else if (entity is IEAPPartEntity)
            {
                // A part node lists the sub parts referenced by its child links.
                foreach (IEAPPart2PartEntity link in ((IEAPPartEntity)entity).GetChildren(null) ?? new IEAPPart2PartEntity[0])
                {
                    AddNode(e.Node.Nodes, link.RefSubPart.Name, link.RefSubPart);
                }
            }
            else if (entity is IEAPFolderEntity)
            {
                // A folder lists its sub folders. Any other entity kind gets no children, so after
                // the placeholder is cleared the node loses its expand sign.
                foreach (IEAPFolderEntity folder in ((IEAPFolderEntity)entity).Children ?? new IEAPFolderEntity[0])
                {
                    AddNode(e.Node.Nodes, folder.Name, folder);
                }
            }
        }

        private void OnOk(object sender, EventArgs e)
        {
            // Selecting a group node yields a null TargetEntity, because those nodes have no Tag;
            // the warning below then shows.
            TargetEntity = null == tvTarget.SelectedNode ? null : tvTarget.SelectedNode.Tag as IEAPEntityBase;
            if (FileName.Length == 0 || null == TargetEntity)
            {
                MessageBox.Show(this, "请输入文件名并选择保存的位置", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting DialogResult closes the modal form. On the warning path the form stays open,
            // and TargetEntity may remain null.
            this.DialogResult = DialogResult.OK;
        }
    }
}
