using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("F81B40FC-943C-47D4-986C-49C5EA509058")]
    public class LogoutCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to log out; the add-on's login state follows.
        /// </summary>
        public override void TriggerEvent()
        {
            if (AddOnHelper.Instance.Engine.Logout())
            {
                AddOnHelper.Instance.IsLogged = false;
            }
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("E0DA45CD-0AEB-4A69-A0F0-4C1453848EF6")]
    public class CheckOutCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to check out the active drawing.
        /// </summary>
        public override void TriggerEvent()
        {
            var file = AddOnHelper.Instance.Engine.RetrieveEngine.ActiveFile;
            AddOnHelper.Instance.Engine.CheckOut(file == null ? string.Empty : file.FullName);
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("496D8CE3-C096-49E7-AB56-F54B831B16BB")]
    public class CancelCheckOutCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to cancel the check-out of the active drawing.
        /// </summary>
        public override void TriggerEvent()
        {
            var file = AddOnHelper.Instance.Engine.RetrieveEngine.ActiveFile;
            AddOnHelper.Instance.Engine.CancelCheckout(file == null ? string.Empty : file.FullName);
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("E76C8C4F-3AD3-432D-8F9C-75E4710B8C98")]
    public class SaveAsCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to save the active drawing under another name.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.SaveAs();
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("118F69EF-04E8-4A16-A260-B151872427CE")]
    public class OptionCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to show its options.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowOption();
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("775E5B54-013D-4E08-A43F-75CAC5A0BF56")]
    public class HelpCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to open the help.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowHelpe();
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("6ECAA401-832A-4CB7-B101-CB47CD5097E5")]
    public class ShowDesktopCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to show the desktop.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowDesktop();
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("37BB3C52-B649-4220-B34B-825B734BB2A2")]
    public class ShowSessionCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to show the session.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowSeesion();
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("7AAAF7E8-5196-4CD9-92AB-66B3F9FF9A01")]
    public class ShowCheckoutListCommand : CxCommandBase
    {
        /// <summary>
        /// Asks the engine to show the checkout list.
        /// </summary>
        public override void TriggerEvent()
        {
            AddOnHelper.Instance.Engine.ShowCheckoutList();
        }
    }
}
