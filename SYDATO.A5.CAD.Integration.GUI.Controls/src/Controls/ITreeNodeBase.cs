using System.Collections.Generic;
using System.Drawing;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// Children and ChildrenState are both keyed by string. The state map holds selection,
    /// expansion and text per child, so these can be restored after a reload.
    /// </summary>
    public interface ITreeNodeBase
    {
        Dictionary<string,object> Children { get;}
        Dictionary<string, NodeState> ChildrenState { get;}
        void Config();
        Image ConfigIcon { get; set; }
        /// <summary>
        /// create the child node and fill with given ass link
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        TreeNodeBase CreateChildNode(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoLinkObject link);
        /// <summary>
        /// isRefNode, IsClone and IsError are independent settable flags.
        /// </summary>
        bool isRefNode { get; set; }
        SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject Entity { get; }
        bool HasConfigButton { get;set ;}
        bool IsAllowToExpandTag { get; }
        bool IsClone { get; set; }
        bool IsError { get; set; }
        bool IsHided { get; }
        /// <summary>
        /// is this node is loaded children, used with IsLoading to make sure that node loaded only when viewed
        /// </summary>
        bool IsLoaded { get; set; }
        /// <summary>
        /// indicate children is loading
        /// </summary>
        bool IsLoding { get; set; }
        Color IconBorderColor { get; set; }
        bool HasIconBorder { get; set; }
        string ExtraInfo { get; set; }
        string ClassInfo { get; }
        string StateInfo { get; }
        /// <summary>
        /// Link is read-only on the node. CreateChildNode takes the link used to fill the new
        /// child.
        /// </summary>
        SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoLinkObject Link { get; }
        /// <summary>
        ///加载当前节点的子结点，有可能已在外部进行加载
        /// </summary>
        /// <param name="reload">true表示在点击到该结点时重新加载，false表示点到该节点时仅在当前节点不存在时才加载</param>
        /// <returns></returns>
        bool LoadChildren(bool reload);
        Image LoadClassIcon();
        string LoadDisplayText();
        Image LoadExtraIcon();
        Image LoadStateIcon();
        /// <summary>
        /// make the node able to expand, add a top level children to make the expandable sign is available
        /// </summary>
        void NodeAllowToExpand();
        void Refresh();
        string ContextMenuPath { get;}
    }
}
