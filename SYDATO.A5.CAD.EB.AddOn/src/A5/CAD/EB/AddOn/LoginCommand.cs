/*
 * Command that, on first use, turns off the server-busy dialog through a native helper and logs
 * the engine in. After a successful login it marks the session as logged in and hands the engine
 * to the integration side; once logged in, later triggers only refresh command state.
 */
using System;
using System.Runtime.InteropServices;
using SYDATO.EB.Interop;
using SYDATO.A5.CAD.Integration;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("6B328B8E-E1A0-42E1-BE84-163DF2396BE9")]
    public class LoginCommand : CxCommandBase
    {
        [DllImport("DisableBusyDialog.dll")]
        public static extern int DisableServerBusyDialog();

        /// <summary>
        /// 命令响应的内容
        /// </summary>
        public override void TriggerEvent()
        {
            if (!AddOnHelper.Instance.IsLogged)
            {
                // Called before Login so the login call can run without that dialog; its int
                // result is not checked.
                DisableServerBusyDialog();
                if (AddOnHelper.Instance.Engine.Login())
                {
                    // The flag is set only after a successful login, so a failed login is tried
                    // again on the next trigger, and the engine is passed on only after the flag
                    // is true.
                    AddOnHelper.Instance.IsLogged = true;
                    AddOnHelper.Instance.PassEngineToIntegrationMain();
                }
            }
            else
            {
                AddOnHelper.Instance.RefreshCommandState();
            }
        }

    }
}
