/*
 * Shows a two-item list view and publishes its selection through ITestEvent. Each selection change
 * that leaves at least one item selected stores that item's text in SelectedObject. It then raises
 * SelectedObjectChanged with the pad itself as sender, which ReceivePad listens for.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Pad;

namespace  SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// this interface must be colleagure with ReceivePad  
    /// </summary>
    public class TestPad : IPadContent,ITestEvent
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
            lbl.Text = "test";
            view.Items.Add("test1");
            view.Items.Add("test2");
            // SelectedObjectChanged can fire only after InitializeUI has attached this handler.
            view.SelectedIndexChanged += new EventHandler(view_SelectedIndexChanged);
            return true;
            
        }

        void view_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires on deselection; with nothing selected,
            // SelectedObject keeps its last value and no event is raised.
            if (view.SelectedItems.Count > 0)
            {
                // Only the first selected item is read, so selecting "test2" sets SelectedObject
                // to "test2".
                SelectedObject = view.SelectedItems[0].Text;
                // The null check skips raising the event when no subscriber is attached.
                if (SelectedObjectChanged != null)
                {
                    SelectedObjectChanged(this, EventArgs.Empty);
                }
            }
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

        public void Dispose()
        {
            view.Dispose();
        }

        #endregion

        #region ITestEvent Members

        public event EventHandler SelectedObjectChanged;
        /// <summary>
        /// This is set only by the selection handler, so it stays null until the first non-empty
        /// selection.
        /// </summary>
        public string SelectedObject { get; private set; }


        #endregion
    }
}
