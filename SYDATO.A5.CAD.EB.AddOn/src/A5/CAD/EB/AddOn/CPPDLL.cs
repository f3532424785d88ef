/*
 * Declares a native DisableServerBusyDialog function from DisableBusyDialog.dll through P/Invoke,
 * returning an int.
 */
using SYDATO.A5.CAD.Integration.Server;
namespace SYDATO.A5.CAD.EB.AddOn
{
    /// <summary>
    /// The DLL loads on first call, so a missing file throws DllNotFoundException there.
    /// </summary>
    public class CPPDLL
    {
        //调用dll方法
        [System.Runtime.InteropServices.DllImport("DisableBusyDialog.dll", EntryPoint = "DisableServerBusyDialog")]
        public static extern int DisableServerBusyDialog();
    }
}
