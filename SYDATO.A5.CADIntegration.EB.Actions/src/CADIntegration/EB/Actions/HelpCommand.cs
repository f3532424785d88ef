using System;
using System.Runtime.InteropServices;
using SYDATO.A5.CAD.Common;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“帮助”，可继承，调用实现内容。
    /// </summary>
    [Guid("CD6CF36B-C2F0-4C19-BCFB-27B9E24F7BEE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class HelpCommand : CXCommandBase
    {
        /// <summary>
        /// 执行Help事件。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            (AddOnHelper.Instance.FormWaiting as ICADCommandEvent).OnHelp();
        }
    }
}
