/*
 * Refreshes the tree of the active entity container for its selected link, then reloads the tree's
 * root from the object store.
 */
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.GUI.Interface;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    class ContentLevelCommand : IContentLevelCommand
    {
        #region IContentLevelCommand 成员
        /// <summary>
        /// 内容层级
        /// </summary>
        public void RefreshSelectedElement()
        {
            // Each of the three lookups returns quietly on null: no active EntityContainer,
            // content that is not an IEntityContainer, or no selected link.
            EntityContainer container = CurrentFileContainer.Instance.CurrentSession.ActiveSelectedContent as EntityContainer;
            if (container == null)
                return;
            IEntityContainer entityContainer = container.Content as IEntityContainer;
            if (entityContainer == null)
                return;
            IGalvazoLinkObject link = entityContainer.SelectedLink;
            if (link == null)
                return;
            container.select_node.Refresh();
            // Every child of the selected node is cycled through a forced collapse and then a
            // forced expand.
            foreach (System.Windows.Forms.TreeNode node in container.select_node.Nodes)
            {
                container.mtv.CollapseNode(node, forceCollapse: true);
                container.mtv.ExpandNode(node, forceExpand: true);
            }
            // Requires mtv to have at least one root node. The root's children are cleared, then
            // refilled from a fresh ObjectStore lookup of the link by its class ID and its
            // from-role and to-role instance IDs.
            container.mtv.Nodes[0].Nodes.Clear();
            ObjectStore store = new ObjectStore();
            container.mtv.LoadLinkNode(store.getLink(link.ClassID, link.FromRoleInstID, link.ToRoleInstID));
            container.mtv.SelectedNode = container.mtv.Nodes[0];
            // Using the normal image as the selected image keeps the root's icon unchanged when it
            // becomes selected.
            container.mtv.Nodes[0].SelectedImageIndex = container.mtv.Nodes[0].ImageIndex;
            container.mtv.Nodes[0].Expand();
        }

        #endregion
    }
}
