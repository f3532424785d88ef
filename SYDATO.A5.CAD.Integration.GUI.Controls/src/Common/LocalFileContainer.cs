/*
 * Represents a file on the local disk for the file commands. The Enable properties report which
 * actions apply, and the methods carry them out. Most methods delegate to the wrapped CAD file;
 * Open goes by path through the retrieve engine, and ShowParas shows the parameters pad.
 */
using System;
using SYDATO.A5.CAD.Integration.Common;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary;
using System.IO;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Controls.Commands;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.GUI.Controls.EAI.EAIParameters;
using SYDATO.A5.EAP.CommonLibrary.Config;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Common
{
    public class LocalFileContainer : ILocalFileContainer
    {
        public LocalFileContainer()
        {
        }
        public String FullName{ get; set; }
        public ICxCADFile CADFile { get; private set; }
        public IFileMasterContainer FileMaster { get; private set; }
        /// <summary>
        /// Active, Save, SaveAs, Close and Refresh all use CADFile, while EnableRefresh is always
        /// true and EnableOpen depends only on FullName. Check the matching flag before calling.
        /// </summary>
        public bool EnableActive
        {
            get { return null != CADFile; }
        }
        public bool EnableSave
        {
            get { return EnableActive && (CADFile.Changed || CADFile.IsNew); }
        }
        public bool EnableSaveAs
        {
            get { return EnableActive && !CADFile.IsNew; }
        }
        public bool EnableClose
        {
            get { return EnableActive; }
        }
        public bool EnableRefresh
        {
            get { return true; }
        }
        public bool Active()
        {
            return CADFile.Active();
        }
        public bool Save()
        {
            // A new file is routed to SaveAs; otherwise the result of CADFile.Save is returned.
            if (CADFile.IsNew)
                return SaveAs();
            else
                return CADFile.Save();
        }
        public bool SaveAs()
        {
            // Success means a file exists at the path FileUtility returns, so a path with no file
            // behind it gives false.
            String fullPath = FileUtility.Instance.SaveFile(this.CADFile);
            return File.Exists(fullPath);
        }
        public bool Close()
        {
            return CADFile.Close(false);
        }
        public bool Refresh()
        {
            CADFile.Refresh();
            return true;
        }
        public bool EnableOpen
        {
            get
            {
                return File.Exists(this.FullName);
            }
        }
        public bool Open()
        {
            return EAPEntry.Instance.RetrieveEngine.OpenFile(this.FullName);
        }
        public bool ShowParas()
        {
            WorkbenchSingleton.Workbench.ShowPad("FileParas");
            return true;
        }
        public bool InsetToCurrentAsm()
        {
            return false;
        }
    }
}
