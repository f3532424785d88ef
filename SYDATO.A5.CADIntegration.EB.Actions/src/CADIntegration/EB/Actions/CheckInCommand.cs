/*
 * COM-visible command for the check-in button. CXCommandBase.Start calls TriggerEvent, which
 * raises the check-in notification.
 */
using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“入库”，可继承，调用实现内容。
    /// </summary>
    [Guid("65F063F0-D22D-4263-B389-1BA85C375EFE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CheckInCommand : CXCommandBase
    {
        /// <summary>
        /// 执行入库命令。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            // Raised unconditionally on every start, without checking the current file.
            EventSender.OnCheckIn();
        }
    }
}
