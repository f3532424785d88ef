// Stand-in for the EB CAD program (see Program.cs): its docking panel. The window that the older
// add-on's integration side hands the host to dock (AddOnHelper.SwitchChildWnd, which the 2D
// facade's SetParent reaches) is shown in a panel beside the drawings; a zero handle takes it out
// again. While the panel is shown, the "select", "menu X", "click", "press", "tab", "drop", "label" and
// "look" lines act on it as they act on a dialog (Ui.cs).
using System;
using System.Threading;
using System.Windows.Forms;

namespace SYDATO.Stubs.EBHost
{
    static partial class Program
    {
        static Form panel;
        static IntPtr docked;

        /// <summary>Docks the window the older add-on last handed over, or empties the panel.</summary>
        static void SyncPanel()
        {
            Type helper = addon.GetType("SYDATO.A5.CAD.Common.AddOnHelper");
            if (helper == null) return;
            object instance = helper.GetProperty("Instance").GetValue(null);
            IntPtr wnd = (IntPtr)helper.GetProperty("ChildWnd").GetValue(instance);
            if (wnd == docked) return;
            docked = wnd;
            if (panel != null && panel.Controls.Count > 0)
            {
                panel.Controls.Clear();
                panel.Hide();
                Console.WriteLine("panel emptied");
            }
            Control child = wnd == IntPtr.Zero ? null : Control.FromHandle(wnd);
            if (child == null) return;
            if (panel == null)
                panel = new Form { Text = "EB", Width = 360, Height = 640, ShowInTaskbar = false };
            child.Dock = DockStyle.Fill;
            panel.Controls.Add(child);
            panel.Show();
            Console.WriteLine("panel docked {0}", child.GetType().Name);
        }

        /// <summary>
        /// Runs a UI line on the shown panel; false when there is none or the line is no UI action
        /// ("menu" alone lists the command states, "drop TEXT" drops a text).
        /// </summary>
        static bool PanelLine(string line)
        {
            if (panel == null || !panel.Visible || line.Trim() == "menu" || line.Trim().StartsWith("drop ")) return false;
            bool done = false;
            if (!Ui.Act(panel, line, () => done = true)) return false;
            while (!done)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
