/*
 * Tree control for product structures: the constructor uses a session global parameter to decide
 * whether reference nodes may expand, and Part nodes get icons keyed by part kind and reference
 * state while other nodes use the base icon.
 */
using System;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.RelationModel;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using System.Drawing;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class ProductStructureTree : CommonTree
    {
        public ProductStructureTree()
        {
           object value = SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.CurrentSession.GetGlobalParameter("ALLOW_EXPAND_REFERENCE", "CAXAEAP");
           // A missing parameter (null) or the value "1" enables expansion; any other value
           // disables it.
           this.ExpandReferenceNode = (value == null || value.ToString().Equals("1"));
        }


        /// <summary>
        /// 装配结构树需要显示零件类型的的图标
        /// </summary>
        public override Image LoadClassIcon(SYDATO.A5.CAD.Integration.GUI.Controls.Controls.CommonTreeNode node)
        {
            if ((node.Entity as IGalvazoObjectBase).ClassName == "Part")
            {
                string sType=string.Empty;
                // The SourceType check wins over the link check, so Link is read only for Part
                // entities that are not "标准件".
                if ((node.Entity as IGalvazoObjectBase).GetValueAsString("SourceType")=="标准件")
                {
                    sType="Std";
                }
                else if ((node.Link as IGalvazoObjectBase).ClassName=="ProductPartLink")
                {
                    sType = "TopAsm";
                }
                string sEx = string.Empty;
                if (node.IsReference)
                {
                    sEx = "_Reference";
                }
                // A referenced "标准件" part resolves to "StdPart_Reference"; a non-referenced part
                // with any other link resolves to plain "Part".
                return UIHelper.Instance.IconManager.GetImage( string.Format("{0}{1}{2}", sType, (node.Entity as IGalvazoObjectBase).ClassName, sEx));
            }
            return base.LoadClassIcon(node);
        }
    }
}
