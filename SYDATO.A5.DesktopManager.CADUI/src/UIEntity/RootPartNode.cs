/*
 * Tree node for a part at the root of a product structure, built from a product-to-part link
 * entity whose referenced part becomes the node's entity. It changes inherited PartNode behaviour
 * in three places, always after the base call runs. It recomputes whether the cut menu item is
 * enabled, and it refreshes the details window on selection only if that window is already
 * visible. It also opens the details for the view menu item. Each details call passes the part,
 * the link entity and the borrow flag together.
 */
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;
using Integration = SYDATO.A5.CAD.Common.Integration;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.Integration.Common;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    internal class RootPartNode:PartNode
    {
        /// <summary>
        /// entity.RefPart becomes the node's part and entity itself the link, so entity must not be
        /// null.
        /// </summary>
        public RootPartNode(IEAPPrd2PartEntity entity)
            : base(entity.RefPart, entity)
        {  }

        
        /// <summary>
        /// Declared with new, so callers typed as PartNode still get the base value; the as cast
        /// yields null when the stored link is not a product-to-part link.
        /// </summary>
        public new IEAPPrd2PartEntity LinkEntity
        {
            get
            {
                return base.LinkEntity as IEAPPrd2PartEntity;
            }

        }
        public new IEAPPrd2PartEntity Product2PartLinkEntity
        {
            get
            {
                return Prd2PartLinkEntity ;
            }
        }

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible,ref  ToolStripItem menu)
        {
            base.GetMenuState(name, ref caption, ref enable, ref visible, ref menu);

            IEAPPersonEntity  sysUser =  GlobalController.CurDesktopController.EAPService.CurSysUser;
            switch (name)
            {
                case "mnuCutPart":
                    // The comparison uses enum order: a Local entity can still be cut if the later
                    // checks allow it, and any state ranked above Local disables cut.
                    if (Entity.State > EAPEntityStatus.Local)
                    {
                        enable = false;
                    }
                    else
                    {
                        // At Local or below, cut is enabled only when the current user may call
                        // Cut on ClipBoardBehavior and a product-to-part link exists; either way
                        // this overwrites what the base call set.
                        if (sysUser.CheckAuthorizationOnBehaviorMethod(this.Entity
                            , "ClipBoardBehavior"
                            , "Cut"))
                        {                        
                            if (this.Product2PartLinkEntity == null)
                            {
                                enable = false;
                            }
                            else
                            {
                                enable = true;
                            }
                        }
                        else
                        {
                            enable = false;
                        }
                    }
                       
                    break;
               
                // Other menu names keep the caption, enable and visible values the base call
                // produced.
                default:
                    break;
            }
        }

        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            // Selecting a node never opens the details form; it only refreshes the form when it
            // exists and is visible, and only when a link is present.
            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible)
            {               
                if (this.Product2PartLinkEntity != null)
                {                        
                        PublicClass.Instance.ShowDetails(this.Entity, Product2PartLinkEntity, this.IsBorrowItem);                                   
                }

            }

        }
        public override void ClickMenuItem(string name)
        {
            base.ClickMenuItem(name);
            switch (name)
            {
               
                // Unlike selection, this calls ShowDetails without checking the form's visibility
                // or whether the link is null.
                case "mnuViewPart":
                    PublicClass.Instance.ShowDetails(this.Entity, this.Product2PartLinkEntity, this.IsBorrowItem);
                    break;               
                default:
                    break;
            }
        }
    }
}
