/*
 * Builds the submenu for browsing the selected entity's relations: one item per child link class
 * of its class metadata, plus a Preview item for master objects. Each link item holds a wrapper
 * with the container and the link. A click opens the related items through EAPObjectService with a
 * "Link" argument list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.Common;
using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class ViewRelationBuilder : ISubmenuBuilder
    {
        #region ISubmenuBuilder 成员

        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            // Returns no items when the owner has no entity container or nothing is selected.
            if (!(owner is IHasEntityContainer)) return items.ToArray();

            EntityContainer container = (owner as IHasEntityContainer).EntityContainer;

            if (container == null || container.SelectedObject == null ) return items.ToArray();
            if (container.SelectedObject is IGalvazoMaster)
            {
                ToolStripMenuItem itemReview = new ToolStripMenuItem(ResourceService.GetString("Preview"));
                itemReview.Image = ResourceService.GetBitmap("");
                items.Add(itemReview);
            }
            if (container.SelectedObject != null)
            {
                // Unlike the create builder, items are not de-duplicated. A class reached by two
                // links appears twice, each item labelled by its role-B name and given the icon of
                // its B class.
                foreach (IGalvazoLinkClass link in container.SelectedObject.RawClass.ChildLinks)
                {
                    ToolStripMenuItem subItem = new ToolStripMenuItem(link.RoleBExtName);
                    subItem.Image = UIHelper.Instance.IconManager.GetImage(link.ClassB.ClassName);
                    EventHanlderWrapper handler = new EventHanlderWrapper(container,  link);
                    subItem.Click += new EventHandler(handler.Action);
                    items.Add(subItem);
                }
            }
           
            return items.ToArray();
        }

        #endregion

        class EventHanlderWrapper
        {
            public EventHanlderWrapper(EntityContainer container, IGalvazoLinkClass link)
            {
                Container = container;
                Link = link;
            }

            EntityContainer Container { get; set; }
            IGalvazoLinkClass Link { get; set; }
            public void Action(object sender, EventArgs e)
            {
                // Reads SelectedObject at click time, so the relation shown follows the current
                // selection.
                EAPObjectService.OpenItems(new ArrayList() { "Link", Container.SelectedObject, Link });
            }
        }

    }
}
