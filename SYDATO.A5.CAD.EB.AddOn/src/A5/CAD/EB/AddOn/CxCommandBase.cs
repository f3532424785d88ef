/*
 * Abstract base for host commands. It implements the command and target interfaces with empty
 * members and fixed state answers, so a derived command only supplies TriggerEvent, which Start
 * calls. Initialize and SetCmdContext store the account and context the host passes in.
 * CurrentSession reads the context's document session, so SetCmdContext must have run before it is
 * used. Execute state is always a normal end and message state is always pass, whatever
 * TriggerEvent did.
 */
using SYDATO.EB.Interop;

namespace SYDATO.A5.CAD.EB.AddOn
{
    public abstract class CxCommandBase : ICxCommand
    {
        protected CxCommandBase()
        {

        }

        public abstract void TriggerEvent();

        /// <summary>
        /// The private setters leave only Initialize and SetCmdContext able to change these values.
        /// </summary>
        private ICxCmdAccount CurrentAccount { get; set; }

        private ICxCmdContext CurrentContext { get; set; }

        #region ICxCmdBase 成员

        public void Active(bool i_bActive)
        {
        }

        public void End()
        {
        }

        public object GetCmdAccount()
        {
            // Returns null until Initialize has been called.
            return CurrentAccount;
        }

        public CXCMDENDDETAIL GetCmdEndDetail()
        {
            return CXCMDENDDETAIL.CXCMDENDDETAIL_NORMAL;
        }

        public CXEXESTATE GetExecuteState()
        {
            return CXEXESTATE.CXEXESTATE_END_NORMAL;
        }

        public CXMSGSTATE GetMessageState()
        {
            return CXMSGSTATE.CXMSGSTATE_PASS;
        }

        public void Initialize(ICxCmdAccount i_pCmdAccount)
        {
            CurrentAccount = i_pCmdAccount;
        }

        public void SetCmdContext(ICxCmdContext i_pCommandContext)
        {
            CurrentContext = i_pCommandContext;
        }

        public void SetTransaction(ICxTransaction i_pTransaction)
        {

        }

        public ICxSession CurrentSession
        {
            get
            {
                // Throws if SetCmdContext has not supplied a context, or if that context has no
                // document.
                return CurrentContext.GetDocument().GetSession();
            }
        }

        #endregion

        #region ICxCommand 成员

        public void Start()
        {
            // TriggerEvent runs synchronously within Start, so its exceptions reach the caller of
            // Start.
            TriggerEvent();
        }

        public void Terminate()
        {
        }

        #endregion

        #region ICxTarget 成员

        public void DisableTarget()
        {
        }

        public void EnableTarget()
        {
        }

        public ICxTarget Parent
        {
            get;
            set;
        }

        public void RegisterChild(ICxTarget i_ipChildTarget)
        {
        }

        public void RespondMessage(ICxMessage i_pMessage, ICxTarget i_pMessageSource, ref CXMSGRET o_peResult)
        {
        }

        public void UnregisterChild(ICxTarget i_ipChildTarget)
        {

        }

        public void SetInitParam(string i_sParam, ulong i_wParam, long i_lParam, object i_varParam)
        {
        }

        #endregion
    }
}
