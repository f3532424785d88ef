/*
 * Provides the tree node for a product classification folder, whose children are its subfolders
 * followed by the products related to it. The tree asks for Children, a dictionary of entities
 * keyed by ObjectKey, and then CreateNode turns each entity into a folder node or a product node,
 * passing on the AllowChildren flag. While the node is in a tree collection it listens for
 * configuration updates and refreshes when the workpiece display setting changes. A forced refresh
 * also moves every product child after the folder children.
 */
using System.Text;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.ProductClassification
{
	/// <summary>
	/// ProclassficationNode 产品分类树节点操作
	/// </summary>
	internal class ProductClassficationNode : TreeNodeBase
	{
		public ProductClassficationNode(IEAPProductFolderEntity _PrdFolderEntity)
			: base(_PrdFolderEntity)
		{
		}

		/// <summary>
		/// Subscribes each time the node is added to a collection and unsubscribes when it is removed,
		/// so re-adding a node keeps a single handler.
		/// </summary>
		protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
		{
			base.OnAddedToCollection(primaryCollection);
			// The handler is attached here rather than in the constructor, so a node that is built
			// but never added to a tree holds no subscription.
			GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
		}

		protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
		{
			// Removing a newly created delegate works because delegate equality compares target
			// and method.
			GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
			base.OnRemovedFromCollection(primaryCollection);
		}

		public override bool CanDragDrop
		{
			get
			{
				// Folder nodes can never be dragged or dropped onto.
				return false;
			}
		}

		private void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
		{
            if (e == EnumConfigurationEventTypes.CET_ClassificationWorkpieceDisplayEvent)
            {
                //工号显示事件 在工号制定后 显示
                Refresh();
            }
		}

        private bool al = false;

        /// <summary>
        /// Only passed on to the child nodes created in CreateNode; this class does not read it
        /// anywhere else.
        /// </summary>
        public bool AllowChildren
        {
            get { return al; }
            set { al = value; }
        }

		public IEAPProductFolderEntity Entity
		{
			get
			{
				return base.Entity as IEAPProductFolderEntity;
			}
		}

		public override bool IsAllowToExpandTag
		{
			get
			{
				return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
			}
		}


		public override System.Collections.Generic.Dictionary<string, object> Children
		{
			get
			{				
                // Subfolders are added before products, and one dictionary holds both, so keys
                // must be unique across both lists; Dictionary.Add throws on a repeated key.
                System.Collections.Generic.Dictionary<string, object> children =
                    new System.Collections.Generic.Dictionary<string, object>();

				foreach (IEAPProductFolderEntity aPrdFolderEntity in Entity.Children)
				{
					children.Add(aPrdFolderEntity.ObjectKey, aPrdFolderEntity);
				}

                foreach (IEAPProductEntity aPrdEntity in Entity.RelatedProducts)
				{
					children.Add(aPrdEntity.ObjectKey, aPrdEntity);
				}

				return children;
			}
		}

        public override TreeNodeBase CreateNode(string key, object value)
        {
            if (value is IEAPProductFolderEntity)
            {
                ProductClassficationNode aProductClassficationNode
                    = new ProductClassficationNode(value as IEAPProductFolderEntity);
                // Passing the flag on keeps the same AllowChildren setting at every depth of the
                // subtree.
                aProductClassficationNode.AllowChildren = AllowChildren;
                return aProductClassficationNode;
            }
            else if (value is IEAPProductEntity)
            {
                DisplayProductNode aProductNode = new DisplayProductNode(value as IEAPProductEntity);
                aProductNode.AllowChildren = AllowChildren;
                return aProductNode;
            }
            else
            {
                // Any other entity type gets no node.
                return null;
            }
        }

        public override string LoadDisplayText()
		{
			// For example, identity number C1 and name Gears display as "[C1] Gears".
			return "[" + Entity.IdentityNo + "] " + Entity.Name;
		}

        public override Image LoadClassIcon()
        {
            // Sets the class caption as a side effect of loading the icon.
            ClassInfo = LangHelper.GetString("GlobalProductDL");

			return GlobalController.CurDesktopController.Configuration.ProductFolderClassIcon;
        }

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            // Every menu item is made visible; caption and enable are left as the caller passed
            // them.
            visible = true;
        }

		public override void ClickMenuItem(string name)
		{

		}

        #region 未知

        /// <summary>
        /// 重新加载并排序子节点(产品节点放最后)
        /// </summary>
        private void ReLoadChildrenNodes()
        {
            // 将所有产品实体排序到最后
            System.Collections.Generic.List<TreeNodeBase> lstProdNodes = new System.Collections.Generic.List<TreeNodeBase>();
            // Product nodes are gathered into a list before any are removed, because changing
            // Nodes while it is being enumerated would break the loop.
            foreach (UltraTreeNode _node in Nodes)
            {
                if (_node is DisplayProductNode)
                {
                    lstProdNodes.Add(_node as TreeNodeBase);
                }
            }

            foreach (TreeNodeBase _node in lstProdNodes)
            {
                Nodes.Remove(_node);
            }

            foreach (TreeNodeBase _node in lstProdNodes)
            {
                // Adding the nodes back appends them at the end in their old order, so [P1, F1,
                // P2] becomes [F1, P1, P2].
                Nodes.Add(_node);
            }
        }

        /// <summary>
        /// 强制刷新节点
        /// </summary>
        public override void ForceRefresh()
        {
            base.ForceRefresh();
            // Reordering runs after the base refresh, so it works on the children as they stand
            // after that refresh.
            ReLoadChildrenNodes();
        }

        #endregion
	}
}
