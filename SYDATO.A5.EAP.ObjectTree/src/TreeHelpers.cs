/*
 * Small helpers for the object tree: choosing which node to activate after one is deleted, the
 * colour and font for a node's extra status text, and a tree creation filter that leaves every
 * node's elements as the tree builds them.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace SYDATO.A5.EAP.ObjectTree
{
    /// <summary>
    /// 树节点的辅助方法
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// 节点删除后要激活的节点：下一个兄弟节点，没有则上一个，再没有则父节点
        /// </summary>
        public static UltraTreeNode GetNewNodeToActivate(UltraTreeNode node)
        {
            // Without a parent collection there is nothing to move to, and null is returned.
            TreeNodesCollection siblings = node.ParentNodesCollection;
            if (siblings == null)
                return null;
            // The node must still be in its collection when this runs; call it before the node is
            // removed.
            int index = siblings.IndexOf(node);
            // For example, with siblings a, b, c: deleting b activates c, deleting c activates b,
            // and a node without siblings activates its parent, which is null at the top level.
            if (index + 1 < siblings.Count)
                return siblings[index + 1];
            if (index > 0)
                return siblings[index - 1];
            return node.Parent;
        }
    }

    /// <summary>
    /// 节点状态文字的颜色和字体
    /// </summary>
    public static class FontColorHelper
    {
        public static Color ExtraInfoColor
        {
            get { return Color.Gray; }
        }

        public static Font ExtraInfoFont
        {
            // The status text uses the Windows Forms default control font.
            get { return Control.DefaultFont; }
        }
    }

    /// <summary>
    /// 节点的提示元素（树的 CreationFilter）：不改动节点的元素
    /// </summary>
    public class ToolTipItemCreationFilter : IUIElementCreationFilter
    {
        public void AfterCreateChildElements(UIElement parent)
        {
        }

        public bool BeforeCreateChildElements(UIElement parent)
        {
            // Returning false lets the tree create its own child elements;
            // AfterCreateChildElements does nothing, so nodes stay as the tree builds them.
            return false;
        }
    }
}
