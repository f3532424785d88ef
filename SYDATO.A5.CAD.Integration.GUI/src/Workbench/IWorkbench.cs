using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;

namespace SYDATO.A5.CAD.Integration.GUI.Workbench
{
    /// <summary>
    /// The main window: views shown by key through the display bindings, pads shown by key, and the
    /// state that the integration shell hands over while it shows the window.
    /// </summary>
    public interface IWorkbench
    {
        IList<IViewContent> ViewContentCollection { get; }

        IList<PadDescriptor> PadContentCollection { get; }

        IViewContent ActiveViewContent { get; }

        IPadContent ActivePad { get; }

        /// <summary>The active view content or pad, whichever was activated last.</summary>
        object ActiveContent { get; }

        /// <summary>Opens (or brings to the front) the view that a display binding makes for the key.</summary>
        void ShowView(string key);

        /// <summary>Shows the pad registered under the key and brings it to the front.</summary>
        void ShowPad(string key);

        /// <summary>Enables the views and pads when true (the server connection is back), disables them when false.</summary>
        void Disable(bool enable);

        void Show();

        DialogResult ShowDialog();

        void Hide();

        void Close();

        Scene Scene { get; set; }

        bool IsAsyn { get; set; }

        string OpenMode { get; set; }

        string[] TwoID { get; set; }

        bool IsCheckout { get; set; }

        string[] CheckoutPath { get; set; }

        event EventHandler ActiveViewContentChanged;

        event EventHandler ActiveContentChanged;
    }

    /// <summary>How the shell shows the workbench.</summary>
    public enum Scene
    {
        ShowDialog
    }
}
