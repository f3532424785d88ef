/*
 * Registers a view for the "ConectServer" item key. It supplies a wrapper whose control is created
 * only in InitializeUIAfterCreated, so Control returns null before that call. The binding never
 * handles files and inspects only the first item of the list.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    internal class ConectServerContent : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(System.Collections.ArrayList items)
        {
            return items[0].Equals("ConectServer");
        }

        /// <summary>
        /// Each call returns a new wrapper; no instance is reused.
        /// </summary>
        public IViewContent CreateContectForItems(System.Collections.ArrayList items)
        {
            return new ConnectServerWrapper();
        }
    }

    public class ConnectServerWrapper : AbstractViewContent
    {
        private ConnectServerControl _control;

        public override string Category
        {
            get
            {
                return "Files";
            }
        }

        public override Control Control
        {
            get
            {
                return _control;
            }
        }

        public override void Dispose()
        {
            // Passes false, mirroring the true passed in the constructor, before the control is
            // released.
            this.HockEvent(false);
            _control.Dispose();
            _control = null;
        }

        public override void InitializeUIAfterCreated()
        {
            // The control is created here rather than in the constructor, so Control returns null
            // until the workbench calls this method.
            _control = new ConnectServerControl();
            
        }

        public override void PopulateDataWhenLoad()
        {
        }

        public ConnectServerWrapper()
        {
            TitleName = "与服务器失去联系";
            HockEvent(true);
        }

        void HockEvent(bool flag)
        {
           
        }
    }
}
