/*
 * Adapts an UltraTree to the DragDropManager drag-source contract. When a drag starts, only the
 * first selected node is examined, and the drag stays cancelled unless that node allows dragging
 * and has something to carry. The payload is the node's Tag when it has neither an entity nor a
 * link entity; otherwise it is a string built from the class and object IDs. Drag images come from
 * the selected nodes that currently have UI elements. The cursor properties return whatever was
 * passed in, which is null from the one-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
// 使用增强的TreeView控件
using Infragistics.Win.UltraWinTree;

namespace SYDATO.A5.EAP.ObjectTree
{
    public class WinTreeDragSource : DragDropManager.IDragSource
    {
        #region 构造函数      
        /// <summary>
        /// 创建WinTree拖动源 
        /// </summary>
        /// <param name="tree">拖动源所在的树控件</param>
        public WinTreeDragSource(UltraTree tree)
              : this(tree, null, null) { }
        #endregion

        #region 字段
        private UltraTree _tree = null;
        private Cursor _dragMoveCursor = null;
        private Cursor _dragCopyCursor = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 创建WinTree拖动源 
        /// </summary>
        /// <param name="tree">拖动源所在的树控件</param>
        /// <param name="dragMoveCursor">拖动时的鼠标样式</param>
        /// <param name="dragCopyCursor">按住Ctrl时拖动的鼠标样式</param> 
        public WinTreeDragSource(UltraTree tree, Cursor dragMoveCursor, Cursor dragCopyCursor)
        {
            // The tree must not be null; both cursors may be null.
            if (tree == null)
                throw new ArgumentNullException("tree  ");
            _tree = tree;

            _dragMoveCursor = dragMoveCursor;
            _dragCopyCursor = dragCopyCursor;
        }
        #endregion

        #region IDragSource 成员

        Infragistics.Win.UltraControlBase DragDropManager.IDragSource.Control
        {
            get { return _tree; }
        }

        Cursor DragDropManager.IDragSource.DragMoveCursor
        {
            get { return _dragMoveCursor; }
        }

        Cursor DragDropManager.IDragSource.DragCopyCursor
        {
            get { return _dragCopyCursor; }
        }

        System.Type DragDropManager.IDragSource.HitTestElementType
        {
            get { return typeof(TreeNodeUIElement); }
        }

        void DragDropManager.IDragSource.OnDragOperationStarting(DragDropManager.DragOperationStartingInfo info)
        {
            UltraTree tree = _tree;

            SelectedNodesCollection selectedItems = tree.SelectedNodes;
            UltraTreeNode[] items = new UltraTreeNode[selectedItems.Count];
            // The selected nodes are copied into an array so the same list feeds both the payload
            // choice and the drag images.
            selectedItems.CopyTo(items, 0);

            //	默认取消拖动
            info.Cancel = true;

            //判断设置drag和drop contorl，以及drag的数据类型
            foreach (UltraTreeNode item in items)
            {
                if (item is TreeNodeBase)
                {
                    TreeNodeBase node = item as TreeNodeBase;
                    if (null == node)
                    {
                        break;
                    }
                    // Returns before drag images are assigned, so a node that forbids dragging
                    // gets neither data nor images.
                    if (node.CanDragDrop == false)
                        return;

                    //树结构树
                    if ((node.Entity == null) && (node.LinkEntity == null))
                    {
                        // A node with no entity, no link entity and a null Tag stays cancelled.
                        if (node.Tag != null)
                        {
                            info.Cancel = false;
                            info.Data = node.Tag;
                        }
                        break;
                    }

                    //网络树
                    if (node.LinkEntity == null)
                    {
                        // Entity is non-null here, since the case with both entities null was
                        // handled above.
                        info.Cancel = false;

                        // For example, ClassID 12 and ObjectID 345 give "@:12|345".
                        info.Data = string.Format("{0}|{1}", "@:" + node.Entity.ClassID, node.Entity.ObjectID);
                        break;
                    }
                    else
                    {
                        info.Cancel = false;

                        // With a link entity of ClassID 7 and ObjectID 89 added, the example above
                        // becomes "@:12|345-7|89".
                        info.Data = string.Format("{0}|{1}-{2}|{3}", "@:" + node.Entity.ClassID, node.Entity.ObjectID,
                                                        node.LinkEntity.ClassID, node.LinkEntity.ObjectID);
                        break;
                    }

                }
                break;
            }

            info.DragImageElements = GetDragImageElements(items);
        }


        /// <summary>
        /// Returns null for a null or empty array. Otherwise it holds the selectable-area element
        /// of each node whose UIElement exists, in selection order.
        /// </summary>
        private static Infragistics.Win.UIElement[] GetDragImageElements(UltraTreeNode[] nodes)
        {
            //empty array check
            if (nodes != null && nodes.Length > 0)
            {
                ArrayList elements = new ArrayList(nodes.Length);
                Infragistics.Win.UIElement element = null;
                for (int loop = 0; loop < nodes.Length; loop++)
                {
                    //START: check and make sure treeview item's UIElement property isn't NULL due to
                    //		 a bug in the control that sometimes leaves the UIElement for a specific node
                    //		 null when it hasn't been scrolled into view
                    if (nodes[loop].UIElement == null)
                    {
                        continue;
                    }
                    //END:	check .UIElement property

                    //store the ultratreenodeuielement for the dragimage..
                    element = nodes[loop].UIElement;
                    element = element.GetDescendant(typeof(NodeSelectableAreaUIElement));
                    elements.Add(element);
                }

                return elements.ToArray(typeof(Infragistics.Win.UIElement)) as Infragistics.Win.UIElement[];
            }

            return null;
        }

        void DragDropManager.IDragSource.OnDragOperationContinuing(DragDropManager.DragOperationContinuingInfo info)
        {

        }

        void DragDropManager.IDragSource.OnDragOperationCompleting(DragDropManager.DragOperationCompletingInfo info)
        {
        }
        #endregion
    }
}
