using System;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Workbench;

namespace SYDATO.A5.CAD.Integration.GUI.Pad
{
    /// <summary>
    /// A pad registered by a &lt;Pad id class title shortcut defaultPosition/&gt; codon. The pad
    /// object is created from its class the first time it is asked for.
    /// </summary>
    public class PadDescriptor
    {
        private readonly Codon codon;
        private readonly IWorkbench workbench;
        private IPadContent padContent;

        public PadDescriptor(Codon codon, IWorkbench workbench)
        {
            this.codon = codon;
            this.workbench = workbench;
        }

        /// <summary>The key the pad is shown by.</summary>
        public string Id
        {
            get { return codon.Id; }
        }

        public string Class
        {
            get { return codon["class"]; }
        }

        public string Title
        {
            get { return codon["title"]; }
        }

        /// <summary>Null when the codon gives no shortcut.</summary>
        public string Shortcut
        {
            get { return codon["shortcut"].Length == 0 ? null : codon["shortcut"]; }
        }

        /// <summary>Left when the codon gives no position.</summary>
        public DefaultPadPositions DefaultPosition
        {
            get
            {
                string position = codon["defaultPosition"];
                return position.Length == 0 ? DefaultPadPositions.Left
                    : (DefaultPadPositions)Enum.Parse(typeof(DefaultPadPositions), position, true);
            }
        }

        public bool HasPadContent
        {
            get { return padContent != null; }
        }

        public IPadContent PadContent
        {
            get
            {
                if (padContent == null)
                {
                    padContent = codon.AddIn.CreateObject(Class) as IPadContent;
                    if (padContent == null)
                        throw new TypeLoadException("Pad class " + Class + " not found.");
                }
                return padContent;
            }
        }

        public void BringPadToFront()
        {
            workbench.ShowPad(Id);
        }
    }
}
