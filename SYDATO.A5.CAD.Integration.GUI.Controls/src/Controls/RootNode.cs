/*
 * Builds tree root nodes from objects in the current session's object store, and supplies a
 * comparer for sorting tree nodes. RootNode looks up its object by class name plus one or two
 * integer keys, while SingleRootNode uses the store's singleton empty object for the configured
 * class. Both take their display text, icon file and context-menu path from the owning tree's
 * TreeConfig, so CommonTree must be set before those members are read. The comparer uses
 * CommonTreeNode.CompareTo when both items are CommonTreeNodes and otherwise compares their Text.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.CAD.Integration.GUI.Core.Tree;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Controls.Command.Context;
using System.Resources;
using SYDATO.A5.CAD.Integration.Common.ObjectStore;
using SYDATO.A5.CAD.Integration.GUI.Controls.Properties;
using SYDATO.A5.CAD.Integration.GUI.Controls.Command.ContextMenu;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    public class RootNode : CommonTreeNode
    {
        #region 构造函数
        /// <summary>
        /// Value must parse as an Int32 because Convert.ToInt32 throws otherwise; the retrieved
        /// object is cast with "as", so a non-IGalvazoObject result reaches the base constructor as
        /// null.
        /// </summary>
        public RootNode(NodeConfig config,string Value)
            : base(EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(config.ClassName, Convert.ToInt32(Value)) as IGalvazoObject)
        {
            // NodeConfig is assigned only after the base constructor has run, so the base
            // constructor cannot see it.
            this.NodeConfig = config;
        }
        /// <summary>
        /// Looks the object up by class and type values; the "as" cast turns a non-IGalvazoObject
        /// result into null.
        /// </summary>
        public RootNode(NodeConfig config, int classvalue, int typevalue)
            : base(EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(config.ClassName, classvalue, typevalue) as IGalvazoObject)
        {
            this.NodeConfig = config;
        }
        #endregion
        #region 重要函数、属性
        /// <summary>
        /// The entity name "标准件库" is kept as is. An empty name or "通用文档" shows "通用文档" only in a
        /// tree whose ExternalName is "文档树". Every other case falls back to ExternalName, so an
        /// empty name in a tree named "X" shows "X".
        /// </summary>
        public override string LoadDisplayText()
        {
            if (this.Entity.Name == "标准件库")
             {
                return "标准件库";
            }
            if (this.Entity.Name == "" || this.Entity.Name == "通用文档")
            {
                if (this.CommonTree.TreeConfig.ExternalName == "文档树")
                {
                    return "通用文档";
                }
            }
            return this.CommonTree.TreeConfig.ExternalName;
        }
        public override System.Drawing.Image LoadClassIcon()
        {
            // Resolves IconPath under the configuration path's "image" folder. Image.FromFile
            // throws if the file is missing, and it keeps the file open until the image is
            // disposed.
            return System.Drawing.Image.FromFile(Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath,"image", this.CommonTree.TreeConfig.IconPath));
        }
     
        public override string ClassInfo
        {
            get
            {
                return string.Format("根节点:{0}",this.Text);
            }
        }

        public override string ContextMenuPath
        {
            get
            {
                // With TreeName "Doc" this yields "/CM/Workbench/Pads/Doc/ContextMenu/Root", the
                // same path SingleRootNode builds.
                return string.Format("/CM/Workbench/Pads/{0}/ContextMenu/Root", this.CommonTree.TreeConfig.TreeName);
            }
        }
        #endregion
    }
    /// <summary>
    /// 单根节点
    /// </summary>
    public class SingleRootNode : CommonTreeNode
    {
        /// <summary>
        /// Gets the class's singleton empty object from the store instead of looking one up by key.
        /// </summary>
        public SingleRootNode(NodeConfig config)
            : base(EAPEntry.Instance.CurrentSession.ObjectStore.GetSingletonEmptyObject(config.ClassName))
        {
            this.NodeConfig = config;
        }

        /// <summary>
        /// Only the "标准件库" name is special-cased here; other names always show the tree's
        /// ExternalName.
        /// </summary>
        public override string LoadDisplayText()
        {
            if (this.Entity.Name == "标准件库")
            {
                return "标准件库";
            }
            return this.CommonTree.TreeConfig.ExternalName;
        }
        public override System.Drawing.Image LoadClassIcon()
        {
            // Reads icons from the "template\image" subfolder, not the "image" folder that
            // RootNode uses.
            return System.Drawing.Image.FromFile(Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, "template\\image", this.CommonTree.TreeConfig.IconPath));
        }
        public override string ClassInfo
        {
            get
            {
                return string.Format("根节点:{0}", this.Text);
            }
        }

        public override string ContextMenuPath
        {
            get
            {
                return string.Format("/CM/Workbench/Pads/{0}/ContextMenu/Root",this.CommonTree.TreeConfig.TreeName);
            }
        }
    }
    #region 节点比较器
    class CommonTreeNodeComparer : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            if (x is CommonTreeNode && y is CommonTreeNode)
            {
                return (x as CommonTreeNode).CompareTo(y as CommonTreeNode);
            }
            else
            {
                // Reached when either item is not a CommonTreeNode; both are cast to TreeNodeBase
                // and ordered by culture-sensitive comparison of Text.
                return (x as TreeNodeBase).Text.CompareTo((y as TreeNodeBase).Text);
            }
        }
    }
    #endregion
}
