/*
 * A WinForms quick-search box for the drawing-management desktop, built on an Infragistics combo
 * editor and tagged by its attribute as a Tree control. Each text change copies the text into
 * GlobalController.CurDesktopController.SearchText and raises PreviewSearch, then ConfirmSearch.
 * The Search button or Enter runs StartSearch, which raises ApplySearch and FinishSearch. The
 * Cancel button or Escape sets SearchCanceld and clears the box. A context menu opened from the
 * left Scope button sets SearchScope and relabels that button.
 */
#region
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using SYDATO.A5.LanguageHelper;
#endregion
namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    ///   图档管理中的快速搜索控件
    /// </summary>
    [DesktopControlAttribute(EnumDesktopControlType.Tree, EnumDesktopApplicationType.DrawManage)]
    public class DestopDrawQuickSearch : UserControl, IDesktopControl
    {
        private UltraComboEditor cmbSearch;
        private System.Windows.Forms.ContextMenuStrip ScopeMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuSearchAll;
        private System.Windows.Forms.ToolStripMenuItem mnuSearchInCurrentProduct;
        private System.Windows.Forms.ToolStripMenuItem mnuSearchInCurrentFolder;
        /// <summary>
        /// Left-hand "Scope" button; its Key is matched in OnSearchEditorButtonClick and looked up
        /// by that key in OnScopeMenuItemClicked.
        /// </summary>
        private DropDownEditorButton dropDownEditorButton1;

        /// <summary>
        /// Backing field for Inited; nothing in this class sets it except that property.
        /// </summary>
        private bool mInited; //是否已初始化

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components such as the ScopeMenu container are released only when disposing
            // is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dropDownEditorButton1 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("Scope");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Cancel");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DestopDrawQuickSearch));
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("Search");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.cmbSearch = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ScopeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSearchAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSearchInCurrentProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSearchInCurrentFolder = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearch)).BeginInit();
            this.ScopeMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbSearch
            // 
            this.cmbSearch.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmbSearch.AutoSize = false;
            this.cmbSearch.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            appearance15.TextHAlignAsString = "Center";
            this.dropDownEditorButton1.Appearance = appearance15;
            this.dropDownEditorButton1.Key = "Scope";
            this.dropDownEditorButton1.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.dropDownEditorButton1.Tag = "搜索范围";
            this.dropDownEditorButton1.Text = "全部内容";
            this.dropDownEditorButton1.Width = 88;
            this.cmbSearch.ButtonsLeft.Add(this.dropDownEditorButton1);
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
            editorButton1.Appearance = appearance17;
            editorButton1.Key = "Cancel";
            editorButton1.Tag = "取消搜索";
            editorButton1.Text = "";
            editorButton1.Visible = false;
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
            editorButton2.Appearance = appearance16;
            editorButton2.Key = "Search";
            editorButton2.Tag = "开始搜索";
            editorButton2.Text = "";
            this.cmbSearch.ButtonsRight.Add(editorButton1);
            this.cmbSearch.ButtonsRight.Add(editorButton2);
            this.cmbSearch.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            valueListItem1.DataValue = "exb";
            valueListItem1.DisplayText = "exb";
            valueListItem2.DataValue = "dwg";
            valueListItem2.DisplayText = "dwg";
            valueListItem3.DataValue = "cxp";
            valueListItem3.DisplayText = "cxp";
            valueListItem4.DataValue = "txt";
            valueListItem4.DisplayText = "txt";
            this.cmbSearch.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.cmbSearch.Location = new System.Drawing.Point(0, 5);
            this.cmbSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSearch.Name = "cmbSearch";
            this.cmbSearch.NullText = " 请输入搜索内容";
            appearance18.ForeColor = System.Drawing.Color.Silver;
            this.cmbSearch.NullTextAppearance = appearance18;
            this.cmbSearch.Size = new System.Drawing.Size(613, 25);
            this.cmbSearch.TabIndex = 5;
            this.cmbSearch.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.cmbSearch.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnSearchEditorButtonClick);
            this.cmbSearch.TextChanged += new EventHandler(this.OnSearchTextChanged);
            this.cmbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnQuickSearchKeyPress);
            // 
            // ScopeMenu
            // 
            this.ScopeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSearchAll,
            this.mnuSearchInCurrentProduct,
            this.mnuSearchInCurrentFolder});
            this.ScopeMenu.Name = "ScopeMenu";
            this.ScopeMenu.Size = new System.Drawing.Size(153, 92);
            this.ScopeMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnScopeMenuItemClicked);
            // 
            // mnuSearchAll
            // 
            this.mnuSearchAll.Checked = true;
            this.mnuSearchAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSearchAll.Name = "mnuSearchAll";
            this.mnuSearchAll.Size = new System.Drawing.Size(152, 22);
            this.mnuSearchAll.Text = "全部内容";
            // 
            // mnuSearchInCurrentProduct
            // 
            this.mnuSearchInCurrentProduct.Name = "mnuSearchInCurrentProduct";
            this.mnuSearchInCurrentProduct.Size = new System.Drawing.Size(152, 22);
            this.mnuSearchInCurrentProduct.Text = "当前产品";
            // 
            // mnuSearchInCurrentFolder
            // 
            this.mnuSearchInCurrentFolder.Name = "mnuSearchInCurrentFolder";
            this.mnuSearchInCurrentFolder.Size = new System.Drawing.Size(152, 22);
            this.mnuSearchInCurrentFolder.Text = "当前文件夹";
            // 
            // DestopDrawQuickSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbSearch);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DestopDrawQuickSearch";
            this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.Size = new System.Drawing.Size(613, 35);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearch)).EndInit();
            this.ScopeMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region IDesktopControl 成员

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Backing field for CurDesktopController; the search handlers below use
        /// GlobalController.CurDesktopController instead of this field.
        /// </summary>
        private IDesktopController mCurDesktopController = null; //桌面控制器

        /// <summary>
        ///   构造函数
        /// </summary>
        public DestopDrawQuickSearch()
        {
            // Must run first so that cmbSearch, ScopeMenu and the buttons exist before the filter,
            // renderer and texts below are set.
            InitializeComponent();

            // 设置快速搜索组合框的控件创建过滤器
            this.cmbSearch.CreationFilter = new ComboEditorCreationFilter();
            this.ScopeMenu.Renderer = new Office2007Renderer();

            // 初始化本文控件中的界面语言
            dropDownEditorButton1.Text = LangHelper.GetString("UISearchAll");
            // The Chinese labels set by the designer are replaced here with localized strings, so
            // the scope button and the first menu item start with the same "UISearchAll" text.
            mnuSearchAll.Text = LangHelper.GetString("UISearchAll");
            cmbSearch.NullText = LangHelper.GetString("UISearch");
            mnuSearchInCurrentFolder.Text = LangHelper.GetString("UISearchInCurrentFolder");
            mnuSearchInCurrentProduct.Text = LangHelper.GetString("UISearchInCurrentProduct");
        }

        /// <summary>
        ///   是否已初始化
        /// </summary>
        public bool Inited
        {
            get { return mInited; }
            set { mInited = value; }
        } 

        /// <summary>
        ///   桌面控件类型
        /// </summary>
        public EnumDesktopControlType DesktopControlType
        {
            // Matches the type given in the DesktopControlAttribute on the class.
            get { return EnumDesktopControlType.Tree; }
        }

        /// <summary>
        ///   桌面应用类型
        /// </summary>
        public EnumDesktopApplicationType DesktopApplicationType
        {
            get { return EnumDesktopApplicationType.DrawManage; }
        }

        /// <summary>
        ///   加载排序
        /// </summary>
        public short LoadingSort
        {
            get { return 0; }
        }

        /// <summary>
        ///   标签页名称
        /// </summary>
        public string TabPageText
        {
            get { return LangHelper.GetString("UIQuickSearch"); }
        }

        /// <summary>
        ///   标签页提示
        /// </summary>
        public string TabPageToolTipText
        {
            get { return LangHelper.GetString("UINotice5"); }
        }

        /// <summary>
        ///   当前桌面控制器
        /// </summary>
        public IDesktopController CurDesktopController
        {
            get { return mCurDesktopController; }
            set { mCurDesktopController = value; }
        } 

        /// <summary>
        ///   初始化界面数据
        /// </summary>
        public void InitUIData()
        {
            // Resets the shared controller to scope All with empty search text; the combo, the
            // menu checks and the scope label are left as they are.
            GlobalController.CurDesktopController.SearchScope = SearchScopeEnum.All;
            GlobalController.CurDesktopController.SearchText = "";
        } 
        #endregion
        /// <summary>
        ///   快速搜索快捷按钮点击响应
        /// </summary>
        private void OnSearchEditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // The combo's location (0,5) is relative to this control, so it is converted to screen
            // coordinates for showing the menu.
            Point point = this.PointToScreen(this.cmbSearch.Location);
            switch (e.Button.Key)
            {
                case "Cancel":
                    CancelSearch();
                    break;
                case "Search":
                    GlobalController.CurDesktopController.SearchText = this.cmbSearch.Text;
                    StartSearch();
                    break;
                case "Scope":
                    // Moves the point down by the combo height so the menu opens right under the
                    // box; with a height of 25 it appears 30 pixels below the control's top.
                    point.Offset(0, this.cmbSearch.Height);
                    this.ScopeMenu.Show(point);
                    break;
            }
        }
        /// <summary>
        /// 搜索文本框中的内容发生变化
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Fires on typing and also on programmatic changes; when CancelSearch clears non-empty
            // text, this raises both events with an empty SearchText.
            GlobalController.CurDesktopController.SearchText = this.cmbSearch.Text;
            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.PreviewSearch);
            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.ConfirmSearch);
        }

        /// <summary>
        ///   按键处理
        /// </summary>
        private void OnQuickSearchKeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape and Enter are ignored while the box is empty, so an empty search is never
            // applied from the keyboard.
            if (this.cmbSearch.Text != string.Empty)
            {
                // 如果是取消键，取消原有内容
                if (e.KeyChar == (char)Keys.Escape)
                {
                    CancelSearch();
                }
                else if (e.KeyChar == '\r')
                {
                    // '\r' is the Enter key; it does the same as the Search button.
                    GlobalController.CurDesktopController.SearchText = this.cmbSearch.Text;
                    StartSearch();
                }
            }
        }
        /// <summary>
        ///   取消搜寻
        /// </summary>
        public void CancelSearch()
        {
            // Set before the text is cleared, so the Preview/Confirm events raised by the
            // resulting TextChanged already see the canceled flag.
            GlobalController.CurDesktopController.SearchCanceld = true;
            this.cmbSearch.Text = "";
        }
        /// <summary>
        ///   开始搜寻
        /// </summary>
        public void StartSearch()
        {
            // The Search button is swapped for Cancel and the box is made read-only only while the
            // ApplySearch handlers run; both are restored after DoDesktopEvent returns, and only
            // then is FinishSearch raised.
            GlobalController.CurDesktopController.SearchCanceld = false;
            this.cmbSearch.ButtonsRight["Search"].Visible = false;
            this.cmbSearch.ButtonsRight["Cancel"].Visible = true;
            this.cmbSearch.ReadOnly = true;
            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.ApplySearch);
            this.cmbSearch.ButtonsRight["Search"].Visible = true;
            this.cmbSearch.ButtonsRight["Cancel"].Visible = false;
            this.cmbSearch.ReadOnly = false;
            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.FinishSearch);
        }
        /// <summary>
        /// 搜索范围菜单项被选中
        /// </summary>
        private void OnScopeMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every item in ScopeMenu is a ToolStripMenuItem, so the cast holds; unchecking them
            // all keeps exactly one scope checked.
            foreach (System.Windows.Forms.ToolStripMenuItem menuItem in this.ScopeMenu.Items)
            {
                menuItem.Checked = false;
            }
            (e.ClickedItem as System.Windows.Forms.ToolStripMenuItem).Checked = true;
            // Matches on the designer names; an unknown name moves the check mark but leaves
            // SearchScope and the label unchanged.
            switch (e.ClickedItem.Name)
            {
                case "mnuSearchAll":
                    // The label uses the "UIAll" key, while the constructor uses "UISearchAll" for
                    // the same starting scope.
                    GlobalController.CurDesktopController.SearchScope = SearchScopeEnum.All;
                    (this.cmbSearch.ButtonsLeft["Scope"] as DropDownEditorButton).Text = LangHelper.GetString("UIAll");
                    break;
                case "mnuSearchInCurrentProduct":
                    GlobalController.CurDesktopController.SearchScope = SearchScopeEnum.CurrentProject;
                    (this.cmbSearch.ButtonsLeft["Scope"] as DropDownEditorButton).Text = LangHelper.GetString("UICurrentProduct");
                    break;
                case "mnuSearchInCurrentFolder":
                    GlobalController.CurDesktopController.SearchScope = SearchScopeEnum.CurrentFolder;
                    (this.cmbSearch.ButtonsLeft["Scope"] as DropDownEditorButton).Text = LangHelper.GetString("UICurrentFolder");
                    break;
                default:
                    break;
            }
        }
    }
}
