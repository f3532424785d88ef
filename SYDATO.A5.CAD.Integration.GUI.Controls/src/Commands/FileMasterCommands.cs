/*
 * Wires file-master menu items to the owner's entity container. The auto-complete condition and
 * command map the caller to that container, and IsFileMasterCondition enables items only while a
 * master is selected. FileMasterOperate is the base whose Run passes the same container, typed as
 * IFileMasterContainer, to a subclass's Excute.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class FileMasterAutoCompleteCondition : AbstractAutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            if (caller is IHasEntityContainer)
            {
                return (caller as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }

    public class IsFileMasterCondition : IConditionEvaluator
    {
        #region IConditionEvaluator 成员

        public bool IsValid(object caller, ICSharpCode.Core.Condition condition)
        {
            // Returns false when EntityContainer is null, because that is checked before
            // SelectedMaster is read.
            return caller is IHasEntityContainer && (caller as IHasEntityContainer).EntityContainer != null && (caller as IHasEntityContainer).EntityContainer.SelectedMaster != null;
        }

        #endregion
    }

    /// <summary>
    /// Uses Owner, not the caller argument, and returns null when the owner has no container.
    /// </summary>
    class FileMasterAutoCompleteCommand : AbstractAutoCompleteCommand
    {
        public override object GetCaller(object caller)
        {
            if (Owner is IHasEntityContainer && (Owner as IHasEntityContainer).EntityContainer != null)
            {
                return (Owner as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }
    abstract class FileMasterOperate : AbstractMenuCommand
    {
        #region AbstractMenuCommand 成员

        internal abstract void Excute(IFileMasterContainer container);

        /// <summary>
        /// An owner that is not IHasEntityContainer gets the unsupported-operation message, and
        /// Excute is not called.
        /// </summary>
        public override void Run()
        {
            if (Owner is IHasEntityContainer)
            {
                Excute((Owner as IHasEntityContainer).EntityContainer);
            }
            else
            {
                ExMessage.Information("您选择的对象不支持此操作，或未实现此操作。");
            }
        }

        #endregion
    }
}
