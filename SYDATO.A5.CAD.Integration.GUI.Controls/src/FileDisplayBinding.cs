/*
 * Registers the workbench view for files: FileDisplayBinding accepts item lists whose first
 * element is "Files" and creates a FileDisplayWrapper. Creating content from a file name is always
 * declined.
 */
using System;
using System.Windows.Forms;

using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

using Infragistics.Win.UltraWinListView;

using MessageBox = SYDATO.A5.UI.CustomDialog.MessageBox;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class FileDisplayBinding : IDisplayBinding
    {
        #region IDisplayBinding 成员

        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public ViewContent.IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(System.Collections.ArrayList items)
        {
            // Only the first element is compared, so an empty list makes the indexer throw.
            return items[0].Equals("Files");
        }

        public ViewContent.IViewContent CreateContectForItems(System.Collections.ArrayList items)
        {
            return new FileDisplayWrapper();
        }

        #endregion
    }
}
