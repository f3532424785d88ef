/*
 * Binds an auto-complete command to its owner unchanged and lets other code run a delegate through
 * the same path. GetCaller returns the caller it is given, so the owner itself is the target.
 * Excute splits a delegate into its target object and its method and passes both to the inherited
 * static Invoke.
 */
using System;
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
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.Com.CAD;
using SYDATO.A5.UI.CustomDialog;




namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class AutoCompleteCommand : AbstractAutoCompleteCommand
    {
        public override object GetCaller(object caller)
        {
            return caller;
        }

        /// <summary>
        /// For a delegate bound to a static method, Target is null, so Invoke receives a null
        /// target.
        /// </summary>
        public static void Excute(Delegate method)
        {
            AutoCompleteCommand.Invoke(method.Target, method.Method);
        }
    }
}
