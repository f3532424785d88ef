/*
 * A tree root node that lists the drawings checked out to the local work directory. It builds its
 * child items from checkout.xml under the EAP config path and keeps two lookups of the created
 * drawing nodes, one keyed by object key and one keyed by file path. Children is built once and
 * cached; CreateNode then turns each LocalCheckOutItem into a MyLocalCheckOutDrawNode and fills in
 * the path lookup. While the node sits in a tree collection it is registered for CAD events.
 * Opening a file from a "checkout~~" directory runs on the UI thread and either reloads the whole
 * list or appends a single node. GetExpandedNode and SetExpandedNode save and restore the expand
 * and selection state, matching nodes by their text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.LanguageHelper;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using System.Data;
using System.IO;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Service.Client;
using Infragistics.Win;
using SYDATO.A5.EAP.ObjectTree.RightMenu;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    /// <summary>
    /// 工作目录下所有检出节点集合节点类
    /// </summary>
    class MyLocalCheckOutRootNode : TreeNodeBase, ICADInterfaceEvent
    {
        /// <summary>
        /// 子节点集合
        /// </summary>
        private Dictionary<string, object> mChildren = null;

        /// <summary>
        /// 所有本机检出图纸节点的字典。以节点id为key
        /// </summary>
        private Dictionary<string, MyLocalCheckOutDrawNode> mAllLocalCheckOutNodes = new Dictionary<string, MyLocalCheckOutDrawNode>();
        /// <summary>
        /// 所有图纸节点的字典。以图纸路径为key
        /// </summary>
        private Dictionary<string, MyLocalCheckOutDrawNode> mAllLocalCheckOutNodesExt = new Dictionary<string, MyLocalCheckOutDrawNode>();


        /// <summary>
        /// 构造函数
        /// </summary>
        public MyLocalCheckOutRootNode()
        {
            // Fixed key that identifies this root node.
            this.ObjectKey = "MyLocalCheckOutRootNode";
        }

        public override bool CanDragDrop
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 加载图标
        /// </summary>
        /// <returns>返回图片对象</returns>
        public override Image LoadClassIcon()
        {
            return GlobalController.CurDesktopController.Configuration.RootLocalCheckOutIcon;
        }

        /// <summary>
        /// 加载节点显示名。从配置读取
        /// </summary>
        /// <returns>节点标示文字</returns>
        public override string LoadDisplayText()
        {
            return LangHelper.GetString("UICheckOut");
        }

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            // The node receives CAD events only while it is in a tree. OnRemovedFromCollection
            // unregisters before the base removal runs.
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.AddEventHandler(this);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.RemoveEventHandler(this);
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// 子节点集合
        /// </summary>
        /// <returns>字典类结构，以对象编码为key【GetChildrenObjectKeys】，根据key获取数项的具体对象【GetEntityByObjectKey】</returns>
        public override Dictionary<string, object> Children
        {
            get
            {
                // Built only on first access. ClickMenuItem and DoCADEvent set it back to null to
                // force the file to be read again.
                if (mChildren == null)
                {
                    mChildren = new Dictionary<string, object>();
                    try
                    {
                        //读取本地检出目录下的checkout.xml文件，通过解析将检出的图纸存放在treeview中
                        string iFilePath = GlobalController.CurDesktopController.IntegrationFacade.EAPService.EAPConfigPath + "\\checkout~~\\checkout.xml";
                        // When checkout.xml does not exist, Children stays an empty dictionary.
                        if (File.Exists(iFilePath))
                        {
                            XmlDocument tempXmlDoc = new XmlDocument();
                            // With no resolver, the loader does not fetch external resources that
                            // the XML file refers to.
                            tempXmlDoc.XmlResolver = null;
                            tempXmlDoc.Load(iFilePath);
                            // A file without a Checkout element makes SelectSingleNode return
                            // null. The resulting exception is caught below and rethrown as the
                            // configuration error.
                            XmlNodeList iNodeList = tempXmlDoc.SelectSingleNode("Checkout").ChildNodes;
                            if (iNodeList != null && iNodeList.Count > 0)
                            {
                                //循环读取检出的图纸，依次添加到treeview中
                                foreach (XmlElement item in iNodeList)
                                {
                                    // An exception while building one entry is swallowed, so a bad
                                    // entry is skipped and the rest still load.
                                    try
                                    {
                                        // 创建本地检出项对象
                                        LocalCheckOutItem iLocalCheckOutItem = new LocalCheckOutItem(item);
                                        // 排除无文档实体的情况
                                        if (iLocalCheckOutItem.CheckOutEntity != null && !mChildren.ContainsKey(iLocalCheckOutItem.ObjectKey))
                                        {
                                            if (!mAllLocalCheckOutNodesExt.ContainsKey(iLocalCheckOutItem.FilePath))
                                            {
                                                mChildren.Add(iLocalCheckOutItem.ObjectKey, iLocalCheckOutItem);
                                                // Reserves the path with a null value; CreateNode
                                                // later replaces it with the real node. Until then,
                                                // lookups by this path return null.
                                                mAllLocalCheckOutNodesExt.Add(iLocalCheckOutItem.FilePath, null);
                                            }                              
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine("SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.MyLocalCheckOutRootNode Error".PadLeft(50, '*'));
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                        // mChildren was assigned before the try, so after this exception later
                        // reads return the partly filled dictionary and do not read the file
                        // again.
                        throw new Exception("文仓配置错误!请检查文仓服务器地址是否正确。");
                    }
                }
                return mChildren;
            }
        }

        /// <summary>
        /// 获取当前节点应有的菜单状态
        /// </summary>
        /// <param name="caption">菜单标题</param>
        /// <param name="enable">启用／禁用此菜单</param>
        /// <param name="visible">显示／隐藏此菜单</param>
        /// <param name="menu">菜单项对象</param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Every menu item is shown and enabled, whatever its name.
            visible = true;
            enable = true;
        }

        /// <summary>
        /// 菜单点击方法
        /// </summary>
        /// <param name="name">菜单项名</param>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                // Both lookups must be cleared before LoadChildren, because CreateNode uses Add on
                // mAllLocalCheckOutNodes and would throw on keys left from the previous load.
                case "mnuRefreshCheckoutList":
                    // 清除树子节点集合
                    mChildren = null;
                    // 清除记录所有图纸节点的字典
                    mAllLocalCheckOutNodes.Clear();
                    mAllLocalCheckOutNodesExt.Clear();
                    // 主动刷新树
                    LoadChildren(true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Values can be null for paths whose items have not yet been turned into nodes by
        /// CreateNode.
        /// </summary>
        internal Dictionary<string, MyLocalCheckOutDrawNode> AllLocalCheckOutNodesExt
        {
            get { return mAllLocalCheckOutNodesExt; }
        }

        /// <summary>
        /// 节点对象实例工厂方法
        /// </summary>
        /// <param name="key">字典Key【实体对象编码】</param>
        /// <param name="value">字典Value【数据实体对象】</param>
        /// <returns>返回节点对象</returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase iNode = null;
            // Any value that is not a LocalCheckOutItem yields a null node.
            if (value != null && value is LocalCheckOutItem)
            {
                MyLocalCheckOutDrawNode p_MyLocalCheckOutDrawNode = new MyLocalCheckOutDrawNode(value as LocalCheckOutItem);
                mAllLocalCheckOutNodes.Add(p_MyLocalCheckOutDrawNode.Entity.ObjectKey, p_MyLocalCheckOutDrawNode);
                // Only paths reserved by Children are updated, so the path lookup never gains keys
                // here.
                if (mAllLocalCheckOutNodesExt.ContainsKey((value as LocalCheckOutItem).FilePath))
                {
                    mAllLocalCheckOutNodesExt[(value as LocalCheckOutItem).FilePath] = p_MyLocalCheckOutDrawNode;
                }
                iNode = p_MyLocalCheckOutDrawNode;
            }
            return iNode;
        }

        public override bool IsAllowToExpandTag
        {
            get
            {
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }

        #region ICADInterfaceEvent 成员

        public void OnCreateNewFile(ICADFile file)
        {
            
        }

        public void OnDocumentActive(ICADFile file)
        {
            
        }

        public void OnDocumentSaved(ICADFile file)
        {
            
        }
        #region 委托处理MessageBox弹出框
        /// <summary>
        /// Used with Control.Invoke so that DoCADEvent runs on the thread that created the tree
        /// control.
        /// </summary>
        public delegate void ThreadDelegate(ICADFile _LocalCADFile);
        private void DoCADEvent(ICADFile _LocalCADFile)
        {
            string sCheckOutFilePath = _LocalCADFile.FilePath;
            if (sCheckOutFilePath == null) return;
            // A path that is already listed under this root is ignored.
            if (mAllLocalCheckOutNodesExt.ContainsKey(sCheckOutFilePath))
                return; // 更改的图纸文件在此检出根节点下已经有了，就不增加了
            IEAPDrawingEntity iDrawingEntity = GlobalController.CurDesktopController.IntegrationFacade.GetDrawingByFilePath(sCheckOutFilePath);
            if (iDrawingEntity == null)
                return;
            // A reference comparison. A different drawing means the list is reloaded instead of a
            // single node being appended.
            if (GlobalController.CurDesktopController.CurDrawingEntity != iDrawingEntity) // 出现换图
            {
                // 新打开的图纸非当前用户检出图纸时，需要重新加载个人检出目录下所有图纸
                // 此处是进行了换图操作
                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                try
                {
                    // 清除树子节点集合
                    mChildren = null;
                    // 清除记录所有图纸节点的字典
                    mAllLocalCheckOutNodes.Clear();
                    mAllLocalCheckOutNodesExt.Clear();

                    // 主动刷新树
                    LoadChildren(true);
                }
                finally
                {
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                }
            }
            else
            {
                // A node is appended only for drawings checked out by the current user on this
                // computer.
                if (!(iDrawingEntity.IsCheckoutByCurrentUser && iDrawingEntity.IsCheckoutInCurrentComputer))
                    return;
                string sCurDrawingFavoritePath = "";
                string sCurDrawingFavoritePathExt = "";

                // 获取当前图纸收藏夹目录
                sCurDrawingFavoritePath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                sCurDrawingFavoritePathExt = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;
                // Only an empty string stops here; a null favorite path carries on.
                if (sCurDrawingFavoritePath == "")
                {
                    //基本上不会走到这
                    // 未选择文件夹或未选择图纸，则不处理
                    return;
                }
                // These read the same two values as the variables above. They are copied onto the
                // new node as its full paths.
                string sClassName = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                string sObjectName = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;
                LocalCheckOutItem iLocalCheckOutItem = new LocalCheckOutItem(iDrawingEntity);
                if (null != iLocalCheckOutItem)
                {
                    this.Expanded = true;
                    MyLocalCheckOutDrawNode p_MyLocalCheckOutDrawNode = new MyLocalCheckOutDrawNode(iLocalCheckOutItem);

                    p_MyLocalCheckOutDrawNode.CurDrawingFullPath = sClassName;
                    p_MyLocalCheckOutDrawNode.CurDrawingFullPathEx = sObjectName;
                    // The node is added straight to Nodes and not to mChildren, so it survives
                    // only until the next reload from checkout.xml.
                    this.Nodes.Add(p_MyLocalCheckOutDrawNode);

                    // The path key is known to be absent because of the check above, so both Adds
                    // succeed whenever the object key is new.
                    if (!mAllLocalCheckOutNodes.ContainsKey(p_MyLocalCheckOutDrawNode.Entity.ObjectKey))
                    {
                        mAllLocalCheckOutNodes.Add(p_MyLocalCheckOutDrawNode.Entity.ObjectKey, p_MyLocalCheckOutDrawNode);
                        mAllLocalCheckOutNodesExt.Add(_LocalCADFile.FilePath, p_MyLocalCheckOutDrawNode);
                    }

                    this.Expanded = true;
                }
            }
        }
        #endregion
        public void OnOpenExistFile(ICADFile file)
        {
            // Null files and empty paths are ignored.
            if (file == null || string.IsNullOrEmpty(file.FilePath)) return;
            
            FileInfo fi = new FileInfo(file.FilePath);
            // Only files in a directory whose full path contains "checkout~~", in any letter case,
            // are handled.
            if (!fi.Directory.FullName.ToLower().Contains("checkout~~")) return;
            // Without a tree control the event is dropped. Invoke blocks until DoCADEvent has
            // finished on the control's thread.
            if (this.Control != null)
            {
                this.Control.Invoke(new ThreadDelegate(DoCADEvent), file); //inovke方法，主要是使用创建控件的线程执行某方法
                
            }
           
        }
        #endregion
        #region 节点折叠
        /// <summary>
        /// 获取当前树节点的折叠信息,在下一次打开器加载的时候，再把已经折叠的节点刷新到相应的位置上去
        /// </summary>
        internal MyExpandedNode GetExpandedNode()
        {
            // Records text, selection and expansion. Children are recorded only when this node is
            // expanded, and only visible children of the two drawing node types are included.
            MyExpandedNode myExpandedNode = new MyExpandedNode();
            myExpandedNode.ExpandedNodeText = this.Text;
            myExpandedNode.ExpandedChildrenNode = new List<MyExpandedNode>();
            myExpandedNode.IsSelectedNode = this.Selected;
            if (this.Expanded)
            {
                myExpandedNode.IsExpandedNode = this.Expanded;
                foreach (UltraTreeNode temp in this.Nodes)
                {
                    if (temp.Visible)
                    {
                        if (temp is MyLocalCheckOutDrawNode)
                        {
                            myExpandedNode.ExpandedChildrenNode.Add(((MyLocalCheckOutDrawNode)temp).GetExpandedNode());
                        }
                        else if (temp is MasterDrawNode)
                        {
                            myExpandedNode.ExpandedChildrenNode.Add(((MasterDrawNode)temp).GetExpandedNode());
                        }
                    }
                }
            }
            return myExpandedNode;
        }
        /// <summary>
        /// 根据存储的节点信息设置文档加载以后树节点的折叠位置
        /// </summary>
        /// <param name="_ExpandedNode">节点对象</param>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            // Restores the selection and also makes this node the control's active node.
            if (_ExpandedNode.IsSelectedNode)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
            if (_ExpandedNode.IsExpandedNode)
            {
                this.Expanded = _ExpandedNode.IsExpandedNode;
                Dictionary<string, MyExpandedNode> childNode = new Dictionary<string, MyExpandedNode>();
                foreach (MyExpandedNode temp in _ExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        // A repeated text makes Add throw, which is swallowed, so the first saved
                        // child with that text wins.
                        childNode.Add(temp.ExpandedNodeText, temp);
                    }
                    catch
                    {
                    }
                }
                // Live children are matched to saved entries by Text. Children with no matching
                // saved entry keep their current state.
                foreach (UltraTreeNode temp in this.Nodes)
                {
                    if (childNode.ContainsKey(temp.Text))
                    {
                        MyExpandedNode tempNode = childNode[temp.Text];
                        if (temp is MyLocalCheckOutDrawNode)
                        {
                            ((MyLocalCheckOutDrawNode)temp).SetExpandedNode(tempNode);
                        }
                        else if (temp is MasterDrawNode)
                        {
                            ((MasterDrawNode)temp).SetExpandedNode(tempNode);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
