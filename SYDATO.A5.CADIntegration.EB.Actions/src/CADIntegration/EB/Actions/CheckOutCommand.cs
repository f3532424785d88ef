/*
 * COM-visible command for the checkout button. CXCommandBase.Start calls TriggerEvent, which
 * raises the checkout notification.
 */
using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“检出”，可继承，调用实现内容。
    /// </summary>
    [Guid("49EA1604-FC11-4923-ACAF-83F373DBCD7E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CheckOutCommand:CXCommandBase
    {
        /// <summary>
        /// 执行检出命令。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            // Raised unconditionally on every start, without checking the current file.
            EventSender.OnCheckOut();
        }
    }
}
