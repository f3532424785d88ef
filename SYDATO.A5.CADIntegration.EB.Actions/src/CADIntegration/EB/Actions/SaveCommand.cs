/*
 * COM-visible command for the save button. CXCommandBase.Start calls TriggerEvent, which raises
 * the save notification.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 保存命令“保存”，可继承。
    /// </summary>
    [Guid("2A4CEC73-09B2-4616-B0D9-AB7EF20AAC46")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SaveCommand : CXCommandBase
    {
        /// <summary>
        /// 执行保存命令。
        /// </summary>
        public override void TriggerEvent()
        {
            // Raised unconditionally, with no check for an open file.
            EventSender.OnSave();
        }
    }
}
