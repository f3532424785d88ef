/*
 * Declares a private nested form for the facade whose window procedure only forwards each message
 * to the base handler.
 */
using System.Windows.Forms;


namespace SYDATO.A5.CADIntegration.Server.Shell
{
    partial class FacadeWorkHelper
    {
        private class TestForm : System.Windows.Forms.Form
        {
            #region protected methods
            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
            }
            #endregion
        }

    }


}
