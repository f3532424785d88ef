/*
 * Shows a list view pad that follows the workbench's active content. When that content implements
 * ITestEvent, as TestPad does, the pad subscribes to its SelectedObjectChanged event and shows the
 * selected object in an information message. InitializeUI must run first, since it wires both the
 * workbench event and the list's own selection event.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// this interface must be colleagure with TestPad  
    /// </summary>

    public class ReceivePad : IPadContent
    {
        #region IPadContent Members
         Label lbl=new Label();
        ListView view = new ListView();
        public System.Windows.Forms.Control Control
        {
            get { return view; }
        }

        public void RedrawContent()
        {
           
        }

        public bool InitializeUI()
        {
            // Changes of active content and local list selection both go to the same handler,
            // which re-reads the active content each time.
            WorkbenchSingleton.Workbench.ActiveContentChanged += new EventHandler(view_SelectedIndexChanged);
            lbl.Text = "test";
            view.Items.Add("test1");
            view.Items.Add("test2");
            view.SelectedIndexChanged += new EventHandler(view_SelectedIndexChanged);
            return  true;
            
        }

        void view_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast yields null when the active content does not implement ITestEvent, and then
            // nothing is subscribed.
            ITestEvent TestEvent = WorkbenchSingleton.Workbench.ActiveContent as ITestEvent;
            if (TestEvent != null)
            {
                // Attached once: a handler attached on an earlier activation is taken off first.
                TestEvent.SelectedObjectChanged -= new EventHandler(test_SelectedObjectChanged);
                // The removal works because delegates for the same method and instance compare
                // equal, and removing a handler that was never attached has no effect.
                TestEvent.SelectedObjectChanged += new EventHandler(test_SelectedObjectChanged);
            }
        }

        void test_SelectedObjectChanged(object sender, EventArgs e)
        {
            // The sender is the ITestEvent raising the event, and its SelectedObject string is
            // passed to the message.
            ExMessage.Information((sender as ITestEvent).SelectedObject);
        }

        public bool PopulateData()
        {
            return true;
        }

        public bool GetTreeState()
        {
            return true;
        }

        public event EventHandler DataSourceChanged;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the list view is disposed here.
        /// </summary>
        public void Dispose()
        {
            view.Dispose();
        }

        #endregion
    }
}
