/*
 * Provides the shared base for Infragistics tree nodes that display an EAP entity, optionally with
 * a link entity that ties the node to its parent. The constructors set the expansion indicator and
 * default icon. They then call InitializeNode, which takes the text and icons from overridable
 * Load* hooks. LoadChildren reconciles the visible children with the abstract Children dictionary
 * by ObjectKey: it removes stale nodes, refreshes matching ones, creates missing ones through
 * CreateNode, and then reapplies the saved selection and expansion from ChildrenState. While a
 * node sits in a collection it is registered as the entity's event handler, and the callbacks
 * UpdateAfter, DeleteAfter and ChildrenChanged map to Refresh, Remove and ForceRefresh.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;

using SYDATO.A5.EAP.ObjectTree.WaitCursor;

namespace SYDATO.A5.EAP.ObjectTree
{
    /// <summary>
    /// Subclasses supply the child data (Children), the child factory (CreateNode) and whether the
    /// node can expand (IsAllowToExpandTag); everything else here has a working default.
    /// </summary>
    public abstract class TreeNodeBase : UltraTreeNode, ITreeNode, IEAPEntityBaseEvent
    {
        #region 成员定义
        /// <summary>
        /// Cache for the backslash path built by ToString; the initial placeholder value means it
        /// has not been computed yet, and InitializeNode puts the placeholder back so the path is
        /// rebuilt after the text changes.
        /// </summary>
        private string mToString = "未加载";

        /// <summary>
        /// The key LoadChildren compares with the keys of the parent's Children dictionary; the
        /// constructors take it from the entity, or from the link entity when one is given.
        /// </summary>
        private String p_ObjectKey;
        private String p_ClassInfo;

        private Color p_IconBorderColor;
        private bool p_HasIconBorder;
        /// <summary>
        /// Read once by the constructors to decide whether to install a FormattedLinkEditor.
        /// </summary>
        private bool p_SupportFormatedText;
        private String p_StateInfo;
        private String p_ExtraInfo;
        private bool p_IsLoding;
        private bool p_IsError;
        private bool p_IsClone;                     //是否拷贝结点
        /// <summary>
        /// Set by LoadChildren; while true and no reload is requested, LoadChildren skips the child
        /// reconciliation.
        /// </summary>
        private bool p_bLoaded;                     //已经加载
        private bool p_bHasConfigButton;            //是否配置

        private IEAPEntityBase mEntity;             //树结点实体对象
        private IEAPEntityBase mLinkEntity;         //树结点与父亲结点之间的关联对象
        /// <summary>
        /// Backing field of ChildrenState: the saved NodeState of each child, keyed by child
        /// ObjectKey, used after a load to restore selection and expansion.
        /// </summary>
        private Dictionary<string, NodeState> parent_NodeName;
        private Image mConfigIcon;
        #endregion

        #region 接口定义区
        /// <summary>
        /// Read once per LoadChildren call; a null or empty dictionary removes every TreeNodeBase
        /// child.
        /// </summary>
        public abstract Dictionary<string, object> Children { get; }
        /// <summary>
        /// Called only for keys that have no child node yet; a null result is skipped rather than
        /// added.
        /// </summary>
        public abstract TreeNodeBase CreateNode(string key, object value);
        /// <summary>
        /// Read from the constructors to choose between CheckOnExpand and Never for the expansion
        /// indicator.
        /// </summary>
        public abstract bool IsAllowToExpandTag { get;}

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entity"></param>
        public TreeNodeBase(IEAPEntityBase entity):base()
        {
            // Created before anything else so that any code that runs from this point on finds a
            // usable dictionary.
            ChildrenState = new Dictionary<string, NodeState>();
            // IsAllowToExpandTag is abstract and is read here from the base constructor, so an
            // override runs before the derived class's own constructor and field initialisers. It
            // must not depend on them. Entity is set first, as in the two-entity constructor, since
            // the overrides ask about it.
            Entity = entity;
            // CheckOnExpand shows the indicator until an expansion finds no children; Never hides
            // it for good.
            if (IsAllowToExpandTag)
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            }
            else
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            }

            // The default configuration icon; subclasses or callers may replace it through
            // ConfigIcon.
            this.ConfigIcon = global::SYDATO.A5.EAP.ObjectTree.Properties.Resources.wrench;
            
            // With a null entity the node keeps a null ObjectKey and skips InitializeNode, so Text
            // and icons stay at their control defaults.
            if (null != entity)
            {
                Entity = entity;
                p_ObjectKey = entity.ObjectKey;
                InitializeNode();
            }

            // Checked after InitializeNode so the editor is installed on a node whose text is
            // already set.
            if (SupportFormatedText)
            {
                FormattedLinkEditor editor = new FormattedLinkEditor(false);
                Override.Editor = editor;
            }
            
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TreeNodeBase()
            : base()
        {
            // Parameterless form for nodes without an entity; InitializeNode still runs, so the
            // base LoadDisplayText yields an empty text unless it is overridden.
            ChildrenState = new Dictionary<string, NodeState>();
            if (IsAllowToExpandTag)
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            }
            else
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            }
            this.ConfigIcon = global::SYDATO.A5.EAP.ObjectTree.Properties.Resources.wrench;
            InitializeNode();
        }
        /// <summary>
        /// The node key comes from the link entity rather than the entity, and InitializeNode runs
        /// only when both are non-null.
        /// </summary>
        public TreeNodeBase(IEAPEntityBase entity, IEAPEntityBase linkentity) : base()
        {

            this.LinkEntity = linkentity;
            this.Entity = entity;

            if (IsAllowToExpandTag)
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            }
            else
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            }
            // Here ChildrenState is created after IsAllowToExpandTag is read, so in this
            // constructor an override must not use ChildrenState.
            ChildrenState = new Dictionary<string, NodeState>();

            this.ConfigIcon = global::SYDATO.A5.EAP.ObjectTree.Properties.Resources.wrench;

            if (null != entity && null != linkentity)
            {
                p_ObjectKey = linkentity.ObjectKey;
                InitializeNode();
            }

            if (SupportFormatedText)
            {
                FormattedLinkEditor editor = new FormattedLinkEditor(false);
                Override.Editor = editor;
            }
        }

        #region 重载函数区

        #region 事件注册
        /// <summary>
        /// Subscribing on insertion and unsubscribing on removal (below) limits the entity's
        /// callbacks to the time the node is actually in a tree.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            
            if (null != Entity)
            {
                Entity.AddEventHandler(this);
            }
            base.OnAddedToCollection(primaryCollection);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            
            if (null !=Entity)
            {
                Entity.RemoveEventHandler(this);
            }
            base.OnRemovedFromCollection(primaryCollection);
        }
        #endregion
        /// <summary>
        /// The neighbour to activate must be found while this node is still in its collection;
        /// after removal it is scrolled into view and selected.
        /// </summary>
        public virtual void Remove()
        {
            UltraTreeNode mNode = TreeHelper.GetNewNodeToActivate(this);
            base.Remove();
            if( mNode!=null )
            {
                mNode.BringIntoView();
                mNode.Selected = true;
            }
        }

        #endregion

        #region 	ObjectKey:String 对象唯一标识
        public String ObjectKey
        {
        	get
        	{
        		return p_ObjectKey;
        	}
        	set
        	{
        		p_ObjectKey = value;
        	}
        }
        #endregion

        #region 	ClassInfo:String 类的标识 Virtual
        public virtual String ClassInfo
        {
            get
            {
                return p_ClassInfo;
            }
            set
            {
                p_ClassInfo = value;
            }
        }
        #endregion
        #region     IconBorderColor:Color  图标边框的颜色 Virtual
        public virtual Color IconBorderColor
        {
            get { return p_IconBorderColor; }
            set { p_IconBorderColor = value; }
        }
        #endregion

        #region     HasIconBorder:bool  图标边框建否显示 Virtual
        public virtual bool HasIconBorder
        {
            get { return p_HasIconBorder; }
            set { p_HasIconBorder = value; }
        }
        #endregion
        #region     SupportFormatedText:bool  是否支持文本的格式化 Virtual
        public virtual bool SupportFormatedText
        {
            get { return p_SupportFormatedText; }
            private set { p_SupportFormatedText = value; }
        }

        #endregion
        #region     StateInfo:String  结点的状态标识 Virtual
        public virtual String StateInfo
        {
            get { return p_StateInfo; }
            set { p_StateInfo = value; }
        }
        #endregion
        #region     ExtraInfo:String  其它信息标识 Virtual
        public virtual String ExtraInfo
        {
            get { return p_ExtraInfo; }
            set { p_ExtraInfo = value; }
        }
        #endregion
        #region     ForeColor:Color  前景色 Virtual
        /// <summary>
        /// Maps onto the node's override appearance and writes only when the colour actually
        /// changes.
        /// </summary>
        public virtual Color ForeColor
        {
            get
            {
                return this.Override.NodeAppearance.ForeColor;
            }
            set
            {
                if (this.Override.NodeAppearance.ForeColor != value)
                    this.Override.NodeAppearance.ForeColor = value;
            }
        }

        #endregion
        #region     FirstNode:TreeNodeBase  第一个节点 Virtual

        /// <summary>
        /// Casts the first child, so a child that is not a TreeNodeBase raises
        /// InvalidCastException.
        /// </summary>
        public virtual TreeNodeBase FirstNode
        {
            get
            {
                if (Nodes.Count == 0) return null;
                else return (TreeNodeBase)Nodes[0];
            }
        }
        #endregion
        #region     NextNode:TreeNodeBase  下一个节点 Virtual

        /// <summary>
        /// Linear scan of the siblings. For siblings A, B, C, the call on B matches at i=1 and
        /// returns C; on C the loop stops at i&lt;2 and returns null; a node without a Parent also
        /// gets null.
        /// </summary>
        public virtual TreeNodeBase NextNode
        {
            get
            {
                for (int i = 0; null != Parent && i < Parent.Nodes.Count - 1; i ++)
                {
                    if (Parent.Nodes[i] == this)
                    {
                        return (TreeNodeBase)Parent.Nodes[i + 1];
                    }
                }
                return null;
            }
        }
        #endregion
        #region     LastNode:TreeNodeBase  最后一个节点 Virtual
        /// <summary>
        /// Same cast rule as FirstNode, applied to the last child.
        /// </summary>
        public virtual TreeNodeBase LastNode
        {
             get
            {
                 if (Nodes.Count == 0) return null;
                 else return (TreeNodeBase)Nodes[Nodes.Count - 1]; 
             }
        }
        #endregion

        #region     IsLoding:bool  是否正在加载
        public bool IsLoding
        {
        	get { return p_IsLoding; }
            set { p_IsLoding = value; }
        }
        #endregion
        #region     IsError:bool  是否加载失败
        public bool IsError
        {
        	get { return p_IsError; }
            set { p_IsError = value; }
        }
        #endregion

        #region     IsClone:bool  是否是一个克隆的结点
        public bool IsClone
        {
        	get { return p_IsClone; }
            set { p_IsClone = value; }
        }
        #endregion


        #region     IsLoaded:bool  是否已经加载过
        public bool IsLoaded
        {
            get { return p_bLoaded; }
            set { p_bLoaded = value; }
        }
        #endregion
        /// <summary>
        /// 判断该结点是否需要隐藏
        /// </summary>
        public virtual bool IsHided
        {
            // Simply the inverse of Visible, so InitializeNode's Visible = !IsHided leaves
            // visibility unchanged unless a subclass overrides this.
            get
            {
                if (Visible)
                {
                    return false;
                }
                return true;
            }
        }

        #region     HasConfigButton:bool  已续删除 是否配置
        public bool HasConfigButton
        {
            get { return p_bHasConfigButton; }
            set { p_bHasConfigButton = value; }
        }
        #endregion
        /// <summary>
        /// 判断该节点是否支持被拖拽
        /// </summary>
        public virtual bool CanDragDrop
        {
            // Every node may be dragged unless a subclass overrides this.
            get
            {
                return true;
            }
        }
        #region     DataKey:String  Key; 节点的DataKey
        /// <summary>
        /// Exposes the base object-typed DataKey as a string; a non-string key reads as null.
        /// </summary>
        public virtual string DataKey
        {
            get
            {
                return base.DataKey as String;
            }
            set
            {
                base.DataKey = value;
            }
        }
        #endregion

        public virtual IEAPEntityBase Entity { get => mEntity; set => mEntity = value; }
        /// <summary>
        /// Only the two-entity constructor sets it; elsewhere it stays null.
        /// </summary>
        public virtual IEAPEntityBase LinkEntity { get => mLinkEntity; private set => mLinkEntity = value; }
        public Dictionary<string, NodeState> ChildrenState { get => parent_NodeName; private set => parent_NodeName = value; }

        /// <summary>
        /// The base version only shows the wait cursor after a 1000 ms delay; subclasses do the
        /// actual configuration.
        /// </summary>
        public virtual void Config()
        {
            ApplicationWaitCursor.Cursor = Cursors.WaitCursor;
            ApplicationWaitCursor.Delay = new TimeSpan(0, 0, 0, 0, 1000);
        }

        /// <summary>
        /// The entities are refreshed first so that InitializeNode reads their current values;
        /// children are not touched, since ForceRefresh handles those.
        /// </summary>
        public virtual void Refresh()
        {
           if (Entity != null)
            {
                Entity.Refresh();
            }
            if (LinkEntity != null)
            {
                LinkEntity.Refresh();
            }
            InitializeNode();
        }

        /// <summary>
        /// Delegates saving of the parent–child link to the node's own entity, which must be
        /// non-null.
        /// </summary>
        public virtual void OnSave(IEAPEntityBase SubEntity, ref IEAPEntityBase LinkEntity)
        {
            Entity.SaveLinkToObject(SubEntity, ref LinkEntity);
        }
        /// <summary>
        /// 统一节点外观的构造
        /// </summary>
        private void InitializeNode()
        {
            // These hooks are virtual and run from the base constructors, so overrides execute
            // before the derived constructor body.
            Text = LoadDisplayText();
            Image classIcon = LoadClassIcon();
            Override.NodeAppearance.Image = classIcon;

            Image stateIcon = LoadStateIcon();
            Image extraIcon;
            // The left and right images are replaced only when a hook returns one; a null result
            // leaves the previous image in place.
            if (stateIcon != null)
            {
                LeftImages.Clear();
                LeftImages.Add(stateIcon);
            }

            extraIcon = LoadExtraIcon();
            if (extraIcon != null)
            {
                RightImages.Clear();
                RightImages.Add(extraIcon);
            }
            Visible = !IsHided;
            // Resets the cached path because Text may have changed.
            mToString = "未加载";
        }

        /// <summary>
        /// Captures Expanded before Refresh. An expanded node, or one without an indicator, reloads
        /// its children at once; otherwise it is only marked unloaded, so its next expansion
        /// reloads it.
        /// </summary>
        public virtual void ForceRefresh()
        {
            bool ck = Expanded;
            Refresh();
            if (ck || !HasExpansionIndicator)
            {
                LoadChildren(true);
            }
            else
            {
                IsLoaded = false;
            }
        }

        /// <summary>
        /// The base text is the entity's ObjectKey, or an empty string when there is no entity.
        /// </summary>
        public virtual string LoadDisplayText()
        {
            if (null != Entity)
            {
                return Entity.ObjectKey;
            }
            return "";
        }

        /// <summary>
        /// Default hooks for the class, state and extra icons return null, so the node shows no
        /// images.
        /// </summary>
        public virtual Image LoadClassIcon()
        {
            return null;
        }

        public virtual Image LoadStateIcon()
        {
            return null;
        }

        public virtual Image LoadExtraIcon()
        {
            return null;
        }

        public Image ConfigIcon { get => mConfigIcon; set => mConfigIcon = value; }


        /// <summary>
        /// Rebuilds the children when the node is not loaded or when reload is true, and in every
        /// case ends with IsLoaded set and a return of true. Example: existing children A and B
        /// with Children {B, C} leaves A removed, B refreshed and C created.
        /// </summary>
        public bool LoadChildren(bool reload)
        {
            ApplicationWaitCursor.Cursor = Cursors.WaitCursor;
            ApplicationWaitCursor.Delay = new TimeSpan(0, 0, 0, 0, 1000);


            
            if (!IsLoaded || reload)
            {
                Dictionary<string, object> values = Children;

                // The count is taken before any change; a value of zero later lets every key
                // create a node without a search.
                int curCount = Nodes.Count;
                if (curCount > 0)
                {
                    List<TreeNodeBase> delItems = new List<TreeNodeBase>();
                    for (int i = 0; i < curCount; i++)
                    {
                        // Children that are not TreeNodeBase are neither matched nor removed.
                        TreeNodeBase node = Nodes.GetItem(i) as TreeNodeBase;
                        if (null != node)
                        {
                            bool exist = false;

                            // A linear search over the keys; a matching node is refreshed in place
                            // so that its expanded subtree survives.
                            if (null != values && values.Count > 0)
                            {
                                foreach (string key in values.Keys)
                                {
                                    if (node.ObjectKey == key)
                                    {
                                        node.Refresh();
                                        exist = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                exist = false;
                            }
                            if (!exist)
                            {
                                delItems.Add(node);
                            }
                        }
                    }

                    // Removal is deferred to this point so that the index loop above runs over an
                    // unchanged collection.
                    if (delItems.Count > 0)
                    {
                        foreach (TreeNodeBase delItem in delItems)
                        {
                            delItem.Remove();
                        }
                    }
                }

                // Creates a node for each key that no existing child carries; dictionary keys are
                // unique, so one key never creates two nodes.
                if (null != values && values.Count > 0)
                {
                    foreach (string key in values.Keys)
                    {
                        bool exist = false;

                        if (curCount > 0)
                        {
                            foreach (TreeNodeBase node in Nodes)
                            {
                                if (node.ObjectKey == key)
                                {
                                    exist = true;
                                    break;
                                }
                            }
                        }

                        if (!exist)
                        {
                            TreeNodeBase s = CreateNode(key, values[key]);
                            if (null != s)
                            {
                                Nodes.Add(s);
                            }
                        }
                    }
                }

                // Reapplies the saved state to each child whose key has an entry in ChildrenState.
                foreach (UltraTreeNode node in Nodes)
                {
                    TreeNodeBase tn = node as TreeNodeBase;
                    if (null != tn)
                    {
                        if (ChildrenState.ContainsKey(tn.ObjectKey))
                        {
                            NodeState ntemp = ChildrenState[tn.ObjectKey];
                            // Selecting the child and making it active happens only when this node
                            // is not itself selected.
                            if (ntemp.Selected && !Selected)
                            {
                                node.Selected = true;
                                Control.ActiveNode = node;
                                node.BringIntoView();
                            }
                            node.Expanded = ntemp.Expanded;
                            // On reload each child is marked unloaded and, if it was saved as
                            // expanded, reloaded recursively, so the refresh reaches as deep as
                            // the tree was open.
                            if (reload)
                            {
                                ((ITreeNode)node).IsLoaded = false;
                                if (ntemp.Expanded)
                                {
                                    ((ITreeNode)node).LoadChildren(reload);
                                }
                            }
                            // Applied again after the recursive load, since that load can itself
                            // collapse the child (see the check near the end of LoadChildren).
                            node.Expanded = ntemp.Expanded;
                        }
                        
                        
                    }
                }
            }

            // A node that has children but shows no expansion indicator is collapsed.
            if (HasNodes && Expanded && !HasExpansionIndicator)
            {
                Expanded = false;
            }
            IsLoaded = true;


            return true;
        }

        public virtual void NodeAllowToExpand()
        {
            try
            {
            }
            catch
            {
                Override.ShowExpansionIndicator = ShowExpansionIndicator.Default;
            }
        }

        /// <summary>
        /// By default a double click permits expansion; overrides may clear allowexpand to block
        /// it.
        /// </summary>
        public virtual void DoubleClickNode(ref bool allowexpand)
        {
            allowexpand = true;
        }

        #region IEAPPartioner

        /// <summary>
        /// No-op default; the ref parameters let overrides change the caption, the enabled state,
        /// the visibility or the menu item itself.
        /// </summary>
        public virtual void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
        }

        public virtual void ClickMenuItem(string name)
        {
        }

        public virtual void UpdateBefore()
        {

        }

        /// <summary>
        /// Entity callback: after an update the node reloads its text and icons.
        /// </summary>
        public virtual void UpdateAfter()
        {
            this.Refresh();
        }

        public virtual void DeleteBefore()
        {

        }

        /// <summary>
        /// Entity callback: after a delete the node removes itself and activates a neighbour.
        /// </summary>
        public virtual void DeleteAfter()
        {
            this.Remove();
        }

        /// <summary>
        /// Entity callback: a change in children triggers ForceRefresh.
        /// </summary>
        public virtual void ChildrenChanged()
        {
            ForceRefresh();
        }

        #endregion
        public bool IsMatch(string condition)
        {
            // An exact, case-sensitive comparison against the displayed text.
            return Text == condition;
        }

        /// <summary>
        /// Builds and caches a backslash path from the root. With root "A" and child "B", the
        /// result is "A\B". A node that has no Parent and is not at root level keeps the
        /// placeholder value.
        /// </summary>
        public virtual string ToString()
        {
            if (mToString == "未加载")
            {
                if (null != Parent)
                {
                    if (Parent is TreeNodeBase)
                    {
                        mToString = ((TreeNodeBase)Parent).ToString() + "\\" + Text;
                    }
                    else
                    {
                        mToString = Text;
                    }
                }
                else if (IsRootLevelNode)
                {
                    mToString = Text;
                }
            }
            return mToString;
        }


        public virtual void OnAfterNodeTextEdit()
        {

        }

        public virtual void OnAfterNodeSelect()
        {
        }


        public void Invoke(InvokeDelegate dlg)
        {
            // Marshals dlg onto the tree control's thread with this node as the argument; with no
            // control it does nothing.
            if (null != Control)
            {
                Control.Invoke(dlg, this);
            }
        }

        /// <summary>
        /// 完整的EAP路径 以“@@”符号分割
        /// </summary>
        public virtual string EAPPath
        {
            get
            {
                // A parent's segment is added only when the parent is a TreeNodeBase whose entity
                // has an ObjectID above zero. Example: parent "P" with ObjectID 5 and child "C"
                // give "P@@C"; under a parent with ObjectID 0 the result is just "C".
                if (this.Parent is TreeNodeBase && (this.Parent as TreeNodeBase).Entity != null && (this.Parent as TreeNodeBase).Entity.ObjectID > 0)
                {
                    return (this.Parent as TreeNodeBase).EAPPath + TreeNodeBase.EAPPathSplit + this.Entity.ObjectKey;
                }
                return this.Entity.ObjectKey;
            }
        }

        /// <summary>
        /// 节点之间的分隔符
        /// </summary>
        public static string EAPPathSplit
        {
            get { return "@@"; }
        }

        public delegate void InvokeDelegate(TreeNodeBase node);


    }

    /// <summary>
    /// A node type with no children that can never expand; CreateNode always returns null.
    /// </summary>
    class EmptyNode : TreeNodeBase
    {
        public EmptyNode():base()
        {
        }

        public override Dictionary<string, object> Children
        {
            get
            {
                 // A fresh empty dictionary on each call, so LoadChildren on this node removes any
                 // TreeNodeBase children it holds.
                 return new Dictionary<string,object>();
            }
        }

        #region TreeNodeBase 成员
        public override bool IsAllowToExpandTag
        {
            get {return false;}
        }
        public override TreeNodeBase CreateNode(string key, object value)
        {
            return null;
        }
        #endregion

    }


}
