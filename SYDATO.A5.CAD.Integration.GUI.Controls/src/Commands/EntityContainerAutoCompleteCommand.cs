/*
 * Targets an auto-complete command at the owner's entity container instead of the owner itself.
 */
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Controls.EAI.EAIParameters;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.Pad;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.View;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using SYDATO.A5.EAP.Client;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class EntityContainerAutoCompleteCommand : AbstractAutoCompleteCommand
    {
        /// <summary>
        /// Returns null when the caller exposes no entity container or its container is null, and
        /// the container otherwise. Unlike FileHostAutoCompleteCommand, it inspects the caller
        /// argument, not the Owner property.
        /// </summary>
        public override object GetCaller(object caller)
        {
            if (caller is IHasEntityContainer && (caller as IHasEntityContainer).EntityContainer != null)
            {
                return (caller as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }
}
