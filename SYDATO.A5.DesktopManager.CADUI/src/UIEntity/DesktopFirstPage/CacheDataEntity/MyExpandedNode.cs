/*
 * Holds a serializable snapshot of one tree node's saved state: the folder's class and object IDs,
 * the linked drawing's class and object IDs, the display text, the selected and expanded flags,
 * and a list of child snapshots that makes the saved state a recursive tree. The tree nodes fill
 * it through GetExpandedNode and read it back through SetExpandedNode, which matches children by
 * ExpandedNodeText. Every property only reads or writes its backing field, except ExpandedNodeKey,
 * which is computed. Because the type is marked Serializable, field-based serializers store the
 * private fields, so renaming them changes the stored form.
 */
using System;
using System.Collections.Generic;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 树型节点缓存对象
    /// </summary>
    [Serializable]
    public class MyExpandedNode
    {
        /// <summary>
        /// 图纸文件夹ClassID
        /// </summary>
        private short mExpandedNodeClassID = 0;
        /// <summary>
        /// 图纸文件夹ObjectID
        /// </summary>
        private int mExpandedNodeObjectID = 0;
        /// <summary>
        /// 收藏的图纸ClassID
        /// </summary>
        private short mExpandedNodeLinkClassID = 0;
        /// <summary>
        /// 收藏的图纸ObjectID
        /// </summary>
        private int mExpandedNodeLinkObjectID = 0;
        /// <summary>
        /// 节点ID
        /// </summary>
        private string mExpandedNodeText = null;
        /// <summary>
        /// 节点存储结构
        /// </summary>
        private List<MyExpandedNode> mExpandedChildrenNode = null;
        /// <summary>
        /// 是否选中节点
        /// </summary>
        private bool isSelectedNode = false;
        /// <summary>
        /// 是否展开节点
        /// </summary>
        private bool isExpandedNode = false;
        /// <summary>
        /// 图纸文件夹ClassID
        /// </summary>
        public short ExpandedNodeClassID
        {
            get 
            {
                return mExpandedNodeClassID;
            }
            set { mExpandedNodeClassID = value; }
        }
        /// <summary>
        /// 图纸文件夹ObjectID
        /// </summary>
        public int ExpandedNodeObjectID
        {
            get 
            {
                return mExpandedNodeObjectID;
            }
            set { mExpandedNodeObjectID = value; }
        }
        /// <summary>
        /// 收藏的图纸ClassID
        /// </summary>
        public short ExpandedNodeLinkClassID
        {
            // The link IDs are stored next to the folder IDs but take no part in ExpandedNodeKey.
            get 
            {
                return mExpandedNodeLinkClassID;
            }
            set { mExpandedNodeLinkClassID = value; }
        }
        /// <summary>
        /// 收藏的图纸ObjectID
        /// </summary>
        public int ExpandedNodeLinkObjectID
        {
            get 
            {
                return mExpandedNodeLinkObjectID;
            }
            set { mExpandedNodeLinkObjectID = value; }
        }
        /// <summary>
        /// 节点KEY值，由图纸文件夹ClassID、图纸文件夹ObjectID组成
        /// </summary>
        public string ExpandedNodeKey
        {
            // For example, ClassID 12 and ObjectID 345 give "12|345".
            get 
            {
                // The separator keeps IDs apart: ClassID 1 with ObjectID 23 gives "1|23", while 12
                // with 3 gives "12|3", which plain concatenation would both turn into "123".
                return ExpandedNodeClassID.ToString() + "|" + ExpandedNodeObjectID.ToString();
            }
        }
        /// <summary>
        /// 节点ID
        /// </summary>
        public string ExpandedNodeText
        {
            get 
            {
                // Restore looks children up by this text, so it acts as the matching key; a null
                // text makes the dictionary Add throw, which SetExpandedNode catches and skips.
                return mExpandedNodeText;
            }
            set { mExpandedNodeText = value; }
        }
        /// <summary>
        /// 节点存储结构
        /// </summary>
        public List<MyExpandedNode> ExpandedChildrenNode
        {
            get
            {
                // Null until assigned; GetExpandedNode in the folder node always assigns an empty
                // list, even for a collapsed node.
                return mExpandedChildrenNode;
            }
            set { mExpandedChildrenNode = value; }
        }
        /// <summary>
        /// 是否选中节点
        /// </summary>
        public bool IsSelectedNode
        {
            get 
            {
                return isSelectedNode;
            }
            set { isSelectedNode = value; }
        }
        /// <summary>
        /// 是否展开节点
        /// </summary>
        public bool IsExpandedNode
        {
            get 
            {
                // When false, SetExpandedNode returns before expanding the node or visiting its
                // children.
                return isExpandedNode;
            }
            set { isExpandedNode = value; }
        }

    }
}
