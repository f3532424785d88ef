namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>
    /// Callbacks registered through IGalvazoSession.SetMonitor, one for each system condition.
    /// </summary>
    public interface ICustomSystemMonitor
    {
        void DatebaseShutdown();
        void IdleReached();
        void NetworkFailure();
        void ServerBusy();
        void ServerShutdown();
    }
}
