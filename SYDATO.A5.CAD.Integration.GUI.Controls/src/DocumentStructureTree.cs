/*
 * Specializes the common tree in two ways: the constructor reads a global session parameter to
 * decide whether reference nodes may be expanded, and part nodes get icons chosen by a composed
 * key. The key joins an optional tag taken from the source type or the link class, the entity
 * class name, and a suffix for reference nodes. Every other class falls back to the base icon
 * lookup.
 */
using System;
using System.Windows.Forms;

using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.Documents;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Interface.SolidWorks;

using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using DMECore = SYDATO.A5.CAD.Integration.GUI.Core.DocumentModelCoreEntry;
using SYDATO.A5.UI.CustomDialog.MessageBox;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class DocumentStructureTree : CommonTree
    {
        public DocumentStructureTree()
        {
            var expandReference = EAPEntry.Instance.CurrentSession.GetGlobalParameter("ALLOW_EXPAND_REFERENCE", "CAXAEAP");
            // Expansion is allowed when the parameter is absent (null) or its string form is
            // exactly "1"; any other value, such as "0" or "true", disables it.
            ExpandReferenceNode = expandReference == null || expandReference.ToString().Equals("1");
        }

        public override System.Drawing.Image LoadClassIcon(CommonTreeNode node)
        {
            if (node.Entity.ClassName == "Part")
            {
                string tag = string.Empty;
                // The source-type test is checked first, so a part with this source type gets
                // "Std" even when it sits under a ProductPartLink.
                if (node.Entity.GetValueAsString("SourceType") == "标准件")
                {
                    tag = "Std";
                }
                else if (node.Link.ClassName == "ProductPartLink")
                {
                    tag = "TopAsm";
                }

                string refTag = string.Empty;
                if (node.IsReference)
                {
                    refTag = "_Reference";
                }
                // Example: a reference part under a ProductPartLink with another source type
                // yields "TopAsmPart_Reference"; a plain non-reference part under any other link
                // yields "Part".
                return UIHelper.Instance.IconManager.GetImage(string.Format("{0}{1}{2}", tag, node.Entity.ClassName, refTag));
            }

            return base.LoadClassIcon(node);
        }
    }
}
