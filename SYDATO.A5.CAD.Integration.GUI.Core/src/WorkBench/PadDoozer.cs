/*
 * Turns each Pad codon into a PadDescriptor bound to the workbench that builds the list, so the
 * pad object itself is only created when first shown.
 */
using System.Collections;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.GUI.Workbench;

namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench
{
    /// <summary>&lt;Pad id class title shortcut defaultPosition="Left|Right|Bottom"/&gt; under /CM/Workbench/Pads.</summary>
    internal class PadDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return false; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            // DefaultWorkbench passes itself as caller, so the descriptor's BringPadToFront
            // reaches that workbench's ShowPad.
            return new PadDescriptor(codon, caller as IWorkbench);
        }
    }
}
