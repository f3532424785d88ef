/*
 * COM-visible command for the cancel-checkout button. Starting it through CXCommandBase.Start
 * calls TriggerEvent, which raises the cancel-checkout notification.
 */
using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“撤销检出”，可继承，调用实现内容。
    /// </summary>
    [Guid("1D32CCB2-D910-4682-B944-9B34CAB68E85")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CancelCheckOutCommand:CXCommandBase
    {
        /// <summary>
        /// 执行撤销检出命令。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            // Raised unconditionally; the stored command account and context are not consulted.
            EventSender.OnCancelCheckOut();
        }
    }
}
