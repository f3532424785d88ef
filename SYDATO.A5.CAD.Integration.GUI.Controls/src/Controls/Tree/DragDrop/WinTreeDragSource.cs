/*
 * Adapts an UltraTree to the DragDropManager drag-source contract by supplying the tree, the
 * optional move and copy cursors, and the tree-node hit-test type. When a drag starts, the first
 * selected node decides whether the drag is allowed and what tag or string it carries. When the
 * drag completes, that data is handed to the active file of the RetrieveEngine. Beyond the tree
 * and the two cursors, the class keeps no state between these two steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls.Tree.DragDrop
{
    /// <summary>
    /// UltraTree的拖动源。
    /// </summary>
    public class WinTreeDragSource : DragDropManager.IDragSource
    {
        #region Fields

        //拖动移动时的光标。
        private Cursor _dragMoveCursor;
        //拖动复制时的光标。
        private Cursor _dragCopyCursor;

        //作为拖动源的TreeView控件。
        private UltraTree _tree;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tree">拖动源UltraTree。</param>
        /// <remarks>除tree参数外，该构造函数将使用默认的dragMoveCursor和dragCopyCursor</remarks>
        public WinTreeDragSource(UltraTree tree)
            : this(tree, null, null)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tree">拖动源UltraTree。</param>
        /// <param name="dragMoveCursor">拖动移动光标。</param>
        /// <param name="dragCopyCursor">拖动复制光标。</param>
        /// <exception cref="System.ArgumentNullException">tree为null时抛出</exception>
        public WinTreeDragSource(UltraTree tree, Cursor dragMoveCursor, Cursor dragCopyCursor)
        {
            if (tree == null)
            {
                throw new System.ArgumentNullException("tree  ");
            }

            this._tree = tree;
            this._dragMoveCursor = dragMoveCursor;
            this._dragCopyCursor = dragCopyCursor;
        }

        #endregion

        #region IDragSource 成员

        System.Windows.Forms.Cursor DragDropManager.IDragSource.DragCopyCursor
        {
            get
            {
                return _dragCopyCursor;
            }
        }

        System.Windows.Forms.Cursor DragDropManager.IDragSource.DragMoveCursor
        {
            get
            {
                return _dragMoveCursor;
            }
        }

        Infragistics.Win.UltraControlBase DragDropManager.IDragSource.Control
        {
            get
            {
                return _tree;
            }
        }

        Type DragDropManager.IDragSource.HitTestElementType
        {
            get { return typeof(TreeNodeUIElement); }
        }

        void DragDropManager.IDragSource.OnDragOperationStarting(DragDropManager.DragOperationStartingInfo info)
        {
            // Copies the selection into an array so that the loop and the drag images work on one
            // fixed snapshot.
            SelectedNodesCollection nodeCollection = _tree.SelectedNodes;
            UltraTreeNode[] nodes = new UltraTreeNode[nodeCollection.Count];
            nodeCollection.CopyTo(nodes, 0);
            // The drag stays cancelled unless a branch below sets Cancel to false. Every branch
            // breaks or returns, so only the first selected node is examined.
            info.Cancel = true;
            foreach (var node in nodes)
            {
                if (!(node is TreeNodeBase)) break;
                var tn = node as TreeNodeBase;
                if (null == tn) break;
                //模型树节点
                if (tn.Entity == null && tn.Link == null)
                {
                    // Such nodes drag their Tag object directly; a null Tag leaves the drag
                    // cancelled.
                    if (tn.Tag == null) break;
                    info.Cancel = false;
                    info.Data = tn.Tag;
                    break;
                }
                // Entity nodes drag only when their class id is 1019, a RetrieveEngine exists, the
                // node allows dragging and at least one file is open. These early returns also
                // skip setting the drag images.
                if (tn.Entity == null || tn.Entity.ClassId != 1019) return;
                if (SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine == null) return;
                if (!tn.CanDragDrop || SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.OpendFiles.Length == 0) return;

                if (tn.Link == null)
                {
                    info.Cancel = false;
                    // Example: entity class 1019 with object id 42 gives "@:1019|42".
                    info.Data = string.Format("{0}|{1}", string.Format("@:{0}", tn.Entity.ClassId), tn.Entity.ObjectId);
                    break;
                }

                info.Cancel = false;
                // With a link, both pairs are joined: entity 1019/42 linked to class 7, object 9
                // gives "@:1019|42-7|9".
                info.Data = string.Format("{0}|{1}-{2}|{3}", string.Format("@:{0}", tn.Entity.ClassId), tn.Entity.ObjectId, tn.Link.ClassId, tn.Link.ObjectId);
                break;
            }
            info.DragImageElements = GetDragImageElements(nodes);
        }

        /// <summary>
        /// Collects each node's selectable-area element for the drag image. Nodes with no UIElement
        /// are skipped, and a null or empty array yields null.
        /// </summary>
        private static UIElement[] GetDragImageElements(UltraTreeNode[] nodes)
        {
            if (nodes == null || nodes.Length == 0)
                return null;
            ArrayList ae = new ArrayList(nodes.Length);
            UIElement element = null;
            for (int i = 0; i < nodes.Length; i++)
            {
                TreeNodeUIElement eNodeElement = nodes[i].UIElement;
                if (null != eNodeElement)
                {
                    element = eNodeElement.GetDescendant(typeof(NodeSelectableAreaUIElement));
                    ae.Add(element);
                }
            }

            return ae.ToArray(typeof(UIElement)) as UIElement[];
        }

        void DragDropManager.IDragSource.OnDragOperationContinuing(DragDropManager.DragOperationContinuingInfo info)
        {
        }

        /// <summary>
        /// 释放时处理
        /// </summary>
        /// <param name="info"></param>
        void DragDropManager.IDragSource.OnDragOperationCompleting(DragDropManager.DragOperationCompletingInfo info)
        {
            // Stores the data on the active file, then passes the same data to its DragDrop.
            // RetrieveEngine and ActiveFile must be non-null here. The start-time RetrieveEngine
            // checks apply only to entity drags, not to model-tree Tag drags.
            SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.ActiveFile.DragData = info.Data;

            SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.ActiveFile.DragDrop(info.Data);
        }

        #endregion
    }
}
