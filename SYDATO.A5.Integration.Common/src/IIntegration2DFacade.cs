using System;

namespace SYDATO.A5.Integration.Common
{
    /// <summary>
    /// 2D应用集成门户：CAD加载管理类调用的接口
    /// </summary>
    public interface IIntegration2DFacade : IIntegrationFacade
    {
        void SetCADInterface(object cadInterface);

        void SetEAPService(object eapService);

        void SetParent(IntPtr currentWndHandle);

        void PassStartShellResult(bool bSuccess);

        bool LoginWithUI();

        bool Login(ref string Username, ref string PassWord, string ServerIP, int ServerPort);

        bool Logout();

        void Option();

        void Help();

        void About();

        bool CheckinCurFile();

        bool CheckoutCurFile();

        bool CancelCheckoutCurFile();

        void DragObjectToCurrentFile();
    }
}
