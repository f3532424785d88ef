// Stand-in for the Infragistics WinForms controls: the small pieces callers set (tool tip
// manager, formatted-text editor, grid cell action, scroll bar style) and the namespaces they
// import without using a type from them.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>Shows tool tips for the controls of ContainingControl through a WinForms ToolTip.</summary>
    public class UltraToolTipManager : System.ComponentModel.Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public Control ContainingControl { get; set; }

        public ToolTipDisplayStyle DisplayStyle { get; set; }

        public int InitialDelay
        {
            get { return toolTip.InitialDelay; }
            set { toolTip.InitialDelay = value; }
        }

        public void SetToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>The editor of formatted node text; the tree here edits plain text.</summary>
    public class FormattedLinkEditor
    {
        public FormattedLinkEditor(bool treatValueAsRawText)
        {
            TreatValueAsRawText = treatValueAsRawText;
        }

        public bool TreatValueAsRawText { get; private set; }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum CellClickAction
    {
        Default,
        EditAndSelectText
    }
}

namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarViewStyle
    {
        Default
    }
}

namespace Infragistics.Win.UltraWinToolbars
{
    // Imported by callers, no type of it used.
    internal static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.Misc
{
    // Imported by callers, no type of it used.
    internal static class NamespaceMarker
    {
    }
}
