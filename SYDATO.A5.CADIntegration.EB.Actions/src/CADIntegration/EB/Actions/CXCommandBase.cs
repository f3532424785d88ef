using System;
using System.Runtime.InteropServices;
using SYDATO.A5.EventSupport;
using SYDATO.A5.CAD.Common;
using SYDATO.EB.Interop;

namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// SYDATO-EB界面按钮对应的类（命令类的基类，不可使用该类。）
    /// </summary>
    [Guid("C799ADC1-CFAF-405B-9CCD-C34FAFB6519A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public abstract class CXCommandBase : EventSupport<ICADCommandEvent>,
        ICxCommand, ICxTarget
    {
        /// <summary>
        /// Account handed over by Initialize; it stays null until the host calls Initialize and is
        /// returned unchanged by GetCmdAccount.
        /// </summary>
        private ICxCmdAccount acount;
        #region ICxCommand 成员
        /// <summary>
        /// 触发事件
        /// </summary>
        public abstract void TriggerEvent();

        // 保存命令执行上下文
        private ICxCmdContext CurrentContext = null; 

        /// <summary>
        /// 设置图标是否活动(ICxCommand)
        /// </summary>
        /// <param name="i_bActive">活动状态</param>
        public void Active(bool i_bActive)
        {
        }

        /// <summary>
        /// 结束命令(ICxCommand)
        /// </summary>
        public void End()
        {

        }

        /// <summary>
        /// 获得命令账户(ICxCommand)
        /// </summary>
        /// <returns>命令账户</returns>
        public object GetCmdAccount()
        {
            return acount;
        }

        /// <summary>
        /// Explicit implementations for both interfaces route to the one public method, because
        /// ICxCommand redeclares GetCmdAccount with new and would otherwise need its own body.
        /// </summary>
        object ICxCommand.GetCmdAccount()
        {
             return GetCmdAccount();
        }

        object ICxCmdBase.GetCmdAccount()
        {
             return GetCmdAccount();
        }

        /// <summary>
        /// 获得命令结束类型(ICxCommand)
        /// </summary>
        /// <returns>命令结束类型</returns>
        public CXCMDENDDETAIL GetCmdEndDetail()
        {
            // Always reports a normal end, since the command finishes inside Start without waiting
            // for keys or Esc.
            return CXCMDENDDETAIL.CXCMDENDDETAIL_NORMAL;
        }

        /// <summary>
        /// 获得命令执行状态(ICxCommand)
        /// </summary>
        /// <returns>命令执行状态</returns>
        public CXEXESTATE GetExecuteState()
        {
            // Always reports ended normally, never running, because TriggerEvent completes
            // synchronously within Start.
            return CXEXESTATE.CXEXESTATE_END_NORMAL;
        }

        /// <summary>
        /// 获得命令对消息的响应状态(ICxCommand)
        /// </summary>
        /// <returns>响应状态</returns>
        public CXMSGSTATE GetMessageState()
        {
            // Always passes messages on, matching RespondMessage, which handles nothing.
            return CXMSGSTATE.CXMSGSTATE_PASS;
        }


        /// <summary>
        /// 初始化命令(ICxCommand)
        /// </summary>
        /// <param name="i_pCmdAccount"></param>
        public void Initialize(ICxCmdAccount i_pCmdAccount)
        {
            // Keep the account before registering, so GetCmdAccount answers even if registration
            // calls back into this command.
            acount = i_pCmdAccount;

            // 注册插件事件发送者（调用的时候在CommandBase的栈里面调用，得到的是CommandBase）
            AddOnHelper.Instance.AddCommandEventSender(this);
        }

        /// <summary>
        /// 设置命令上下文(ICxCommand)
        /// </summary>
        /// <param name="i_pCommandContext"></param>
        public void SetCmdContext(ICxCmdContext i_pCommandContext)
        {
            // Stored context is kept for the command's lifetime but read nowhere in this class.
            CurrentContext = i_pCommandContext;
        }

        /// <summary>
        /// 设置命令初始参数(ICxCommand)
        /// </summary>
        /// <param name="i_sParam"></param>
        /// <param name="i_wParam"></param>
        /// <param name="i_lParam"></param>
        /// <param name="i_varParam"></param>
        public void SetInitParam(string i_sParam, uint i_wParam, int i_lParam, object i_varParam)
        {

        }

        /// <summary>
        /// 设置事务(ICxCommand)
        /// </summary>
        /// <param name="i_pTransaction"></param>
        public void SetTransaction(ICxTransaction i_pTransaction)
        {

        }

        /// <summary>
        /// 开始命令(ICxCommand)
        /// </summary>
        public void Start()
        {
            // The host's Start is the single entry point that runs the subclass's action.
            TriggerEvent();
        }

        /// <summary>
        /// 终止命令(ICxCommand)
        /// </summary>
        public void Terminate()
        {

        }
        #endregion

        #region ICxTarget 成员
        /// <summary>
        /// 关掉目标(ICxCommand)
        /// </summary>
        public void DisableTarget()
        {

        }

        /// <summary>
        /// 开启目标(ICxCommand)
        /// </summary>
        public void EnableTarget()
        {

        }
        /// <summary>
        /// Parent is only stored and returned; this class never reads it itself.
        /// </summary>
        ICxTarget parent;
        /// <summary>
        /// 获得或设置父目标(ICxCommand)
        /// </summary>
        public ICxTarget Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// 注册孩子目标(ICxCommand)
        /// </summary>
        /// <param name="i_ipChildTarget"></param>
        public void RegisterChild(ICxTarget i_ipChildTarget)
        {

        }

        /// <summary>
        /// 响应消息(ICxCommand)
        /// </summary>
        /// <param name="i_pMessage">消息</param>
        /// <param name="i_pMessageSource">消息源</param>
        /// <param name="o_peResult">结果</param>
        public void RespondMessage(ICxMessage i_pMessage, ICxTarget i_pMessageSource, ref CXMSGRET o_peResult)
        {

        }

        /// <summary>
        ///  取消注册孩子目标(ICxCommand)
        /// </summary>
        /// <param name="i_ipChildTarget"></param>
        public void UnregisterChild(ICxTarget i_ipChildTarget)
        {

        }
        #endregion
    }
}
