/*
 * Builds the submenu for creating objects related to the selected entity. BuildSubmenu reads the
 * tree configuration for the selected object's class and turns nested nodes and their visible
 * children into menu items, one per class. Each item carries a wrapper holding the entity
 * container and the target class. On click, the wrapper checks the current user's permission and a
 * one-folder rule for products, then either calls OpenItems with an "Object","ForAdd" argument
 * list or shows why creation is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.Core;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.Common;
using System.Collections;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class CreateRelationBuilder : ISubmenuBuilder
    {
        #region ISubmenuBuilder 成员

        
        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            // No items are built unless the owner exposes an entity container with a selected
            // object.
            if (!(owner is IHasEntityContainer)) return items.ToArray();

            EntityContainer container = (owner as IHasEntityContainer).EntityContainer;

            if (container == null || container.SelectedObject == null ) return items.ToArray();

            List<NodeConfig> nodes = EntityTreeConfigHelper.Instance.GetNode(container.SelectedObject.ClassName);

            // Class names already turned into items; only the first occurrence of a class across
            // all nodes and children gets an item. Example: node nested X with children Y and X,
            // then node Z (not nested) with child Y, gives items X and Y only.
            List<string> lst = new List<string>();
            foreach (NodeConfig node in nodes)
            {
                if (node.IsNestedNode && !lst.Contains(node.ClassName))
                {
                    ToolStripMenuItem subItem = new ToolStripMenuItem(node.GetNestLinkClass().RoleBExtName);
                    subItem.Image = UIHelper.Instance.IconManager.GetImage(node.ClassName);
                    EventHanlderWrapper handler = new EventHanlderWrapper(container, node.GetClass());
                    subItem.Click += new EventHandler(handler.Action);
                    items.Add(subItem);
                    lst.Add(node.ClassName);
                }

                foreach (NodeConfig child in node.Children)
                {
                    if (child.Hidden || lst.Contains(child.ClassName))
                        continue;
                    // Children are labelled with their class external name, while nested nodes use
                    // the role-B name of their nested link class.
                    ToolStripMenuItem subItem = new ToolStripMenuItem(child.GetClass().ExternalName);
                    subItem.Image = UIHelper.Instance.IconManager.GetImage(child.ClassName);
                    EventHanlderWrapper handler = new EventHanlderWrapper(container, child.GetClass());
                    subItem.Click += new EventHandler(handler.Action);
                    items.Add(subItem);
                    lst.Add(child.ClassName);
                }
            }
            return items.ToArray();
        }
        #endregion
        /// <summary>
        /// Holds the container rather than the selected object, so a click acts on whatever is
        /// selected when it happens.
        /// </summary>
        class EventHanlderWrapper
        {
            public EventHanlderWrapper(EntityContainer container, IGalvazoClassBase link)
            {
                Container = container;
                Link = link;
            }

            EntityContainer Container { get; set; }
            IGalvazoClassBase Link { get; set; }
            public void Action(object sender, EventArgs e)
            {
                bool isValid = true;
                bool isValid1 = true;
                // For a link class, permission is checked against its B class and role. For an
                // object class, the link from the selected object's class to it is looked up first
                // to get the role name.
                if (Link is IGalvazoLinkClass)
                {
                    IGalvazoLinkClass link = Link as IGalvazoLinkClass;
                    isValid = EAPEntry.Instance.CurrentSession.CurUser.CheckAllowedNewObject(link.ClassB.ClassId, Container.SelectedObject, link.RoleBName);
                }
                else
                {
                    IGalvazoLinkClass link = EAPEntry.Instance.CurrentSession.MetaInfo.GetLinkClass(Container.SelectedObject.ClassId, Link.ClassId);
                    isValid = EAPEntry.Instance.CurrentSession.CurUser.CheckAllowedNewObject(Link.ClassId, Container.SelectedObject, link.RoleBName);
                    // A product may hold only one folder-type child. If any child link already
                    // points to a product folder, folder or subfolder, creation is refused.
                    if (Container.SelectedObject.ClassId == (uint)ObjectNodeType.Product && link.RoleBName=="FolderInProduct")
                    {
                        foreach (IGalvazoLinkObject subLink in Container.SelectedObject.GetAllChildLinks())
                        {
                            if (subLink.RoleBClassID == (uint)ObjectNodeType.ProductFolder ||
                                subLink.RoleBClassID == (uint)ObjectNodeType.Folder ||
                                subLink.RoleBClassID == (uint)ObjectNodeType.SubFolder)
                            {
                                isValid1 = false;
                                break;
                            }
                        }
                    }
                    if (!isValid1)
                        isValid = isValid1;
                }

                if (isValid)
                {
                    EAPObjectService.OpenItems(new ArrayList() { "Object","ForAdd", Container.SelectedObject, Link });
                }
                else
                {
                    // The folder rule takes precedence over the permission message.
                    if (!isValid1)
                        ExMessage.Information("当前产品已经存在关联文件夹，不能重复创建！");
                    else
                        ExMessage.Information("您没有权限进行本项操作！");
                }
            }
        }

    }
}
