/*
 * Command whose trigger asks the add-on engine, through the AddOnHelper singleton, to show the
 * document tree; every other command member comes from CxCommandBase.
 */
using System;
using System.Runtime.InteropServices;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("8870815D-5627-4DEC-83CD-0458F2DB01C9")]
    public class ShowDocumentTreeCommand : CxCommandBase
    {
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowDocumentTree();
        }
    }
}
