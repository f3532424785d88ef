/*
 * COM-visible command for the save-as button. The inherited CXCommandBase.Start calls
 * TriggerEvent, which raises the save-as notification.
 */
using System;
using System.Runtime.InteropServices;
using SYDATO.A5.CADIntegration.EB.Actions;
namespace SYDATO.A5.CAD.EB.Actions
{
    /// <summary>
    /// 另存命令“另存为”，可继承。
    /// </summary>
    [Guid("ABD590B9-FBFD-4235-819C-D092AC00FEB9")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SaveAsCommand : CXCommandBase
    {
        /// <summary>
        /// 执行另存为命令。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            // Runs on every start, with no checks on the command's state.
            EventSender.OnSaveAs();
        }
        
    }
}
