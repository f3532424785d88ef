/*
 * COM-visible command for the options button. CXCommandBase.Start calls TriggerEvent, which raises
 * the option notification.
 */
using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.CADIntegration.EB.Actions
{
    /// <summary>
    /// 执行命令“选项”，可继承，调用实现内容。
    /// </summary>
    [Guid("571F2786-64D8-4804-BC89-89A3BA0E1A9B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class OptionCommand:CXCommandBase
    {
        /// <summary>
        /// 执行Option事件。可继承，调用方法时调用基方法。
        /// </summary>
        public override void TriggerEvent()
        {
            // Raised unconditionally on every start, with no parameters passed to listeners.
            EventSender.OnOption();
        }
    }
}
