using System;
using System.Diagnostics;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>
    /// The shell started as its own process by the engine's out-of-process path, with the
    /// arguments "name=APPLICATION" "cid=GUID" "did=GUID". It finds the add-on's communicator by
    /// its GUID (did) in the running-object table, hands it this shell's facade and runs until
    /// the CAD process ends or the workbench exits the application.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string name = null;
            string did = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("name=")) name = arg.Substring(5);
                else if (arg.StartsWith("did=")) did = arg.Substring(4);
            }
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(did))
            {
                ExMessage.Error("启动参数错误：\"name=...\" \"cid=...\" \"did=...\"");
                return 1;
            }
            IAsynAddOnCommunicator conmunicator = RotHelper.FintRot(did) as IAsynAddOnCommunicator;
            if (conmunicator == null)
            {
                ExMessage.Error("未找到CAD集成插件：" + did);
                return 1;
            }
            Application.EnableVisualStyles();
            MainService.Instance.Conmunicator = conmunicator;
            FacadeWorkHelper facade = new FacadeWorkHelper(name);
            Process cad = Process.GetProcessById(conmunicator.CADProcess);
            cad.EnableRaisingEvents = true;
            cad.Exited += delegate { Application.Exit(); };
            conmunicator.Facade = facade;
            Application.Run();
            facade.Logout();
            return 0;
        }
    }
}
