using System;
using System.Runtime.InteropServices;
using SYDATO.A5.CAD.Common;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“登录”，可继承。
    /// </summary>
    [Guid("6B328B8E-E1A0-42E1-BE84-163DF2396BE9")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class LoginCommand : CXCommandBase
    {
        /// <summary>
        /// 执行Login事件。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            (AddOnHelper.Instance.FormWaiting as ICADCommandEvent).OnLogin();
        }
    }
}
