/*
 * Command whose trigger asks the add-on engine, through AddOnHelper, to show the tree; all other
 * command behaviour comes from CxCommandBase.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("ECD795C5-09EF-46D9-9B9D-B49262DCDFB5")]
    public class ShowTreeCommand : CxCommandBase
    {
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowTree();
        }
    }
}
