/*
 * Provides COM-visible commands and a retrieve engine that reach the CAD host through the
 * AddOnHelper singleton. The commands call its Engine to save, save-as or check in. RetrieveEngine
 * wraps host documents as ICxCADFile objects through GetCADFile. A document built on the default
 * template counts as no document, so ActiveFile and CreateFile return null for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.EB.Interop;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [Guid("65F063F0-D22D-4263-B389-1BA85C375EFE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CheckInCommand : CxCommandBase
    {
        #region ICxCommand 成员

        /// <summary>
        /// A new active file is saved before check-in only when ApplicationName matches. CheckIn
        /// then runs on every path with an empty string.
        /// </summary>
        public override void TriggerEvent()
        {
            if (AddOnHelper.Instance.ApplicationName == "New SYDATO EB AddOn")
            {
                // ActiveFile returns null when no document is active or it uses the default
                // template; in that case no save is done here.
                var activeFile = AddOnHelper.Instance.Engine.RetrieveEngine.ActiveFile;
                if (activeFile != null && activeFile.IsNew)
                {
                    AddOnHelper.Instance.Engine.Save();
                }
            }
            AddOnHelper.Instance.Engine.CheckIn(string.Empty);
        }

        #endregion
    }
    [Guid("2A4CEC73-09B2-4616-B0D9-AB7EF20AAC46")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SaveCommand : CxCommandBase
    {
        #region ICxCommand 成员
        /// <summary>
        /// Stays null until the SaveTypes getter builds it. TriggerEvent reads it to check a file
        /// version.
        /// </summary>
        Dictionary<string, string> DicTypes = null;
        public string[] mSaveTypes = null;
        /// <summary>
        /// Builds the label-to-code table once and caches the labels in mSaveTypes, which later
        /// calls return. The array has 50 slots but only the 13 labels are copied in, so slots 13
        /// to 49 stay null.
        /// </summary>
        public string[] SaveTypes
        {
            get
            {
                if (mSaveTypes != null)
                {
                    return mSaveTypes;
                }
                DicTypes = new Dictionary<string, string>();
                DicTypes.Add("电子图板2018文件 (*.exb)", "16");
                DicTypes.Add("电子图板2015文件 (*.exb)", "15");
                DicTypes.Add("电子图板2013文件 (*.exb)", "12");
                DicTypes.Add("电子图板2018模板 (*.tpl)", "34");

                DicTypes.Add("AutoCAD 2013 Drawing(*.dwg)", "112");
                DicTypes.Add("AutoCAD 2010 Drawing(*.dwg)", "111");
                DicTypes.Add("AutoCAD 2007 Drawing(*.dwg)", "110");
                DicTypes.Add("AutoCAD 2004 Drawing(*.dwg)", "109");
                DicTypes.Add("AutoCAD 2000 Drawing(*.dwg)", "108");

                DicTypes.Add("AutoCAD 2013 DXF(*.dxf)", "132");
                DicTypes.Add("AutoCAD 2010 DXF(*.dxf)", "131");
                DicTypes.Add("AutoCAD 2007 DXF(*.dxf)", "130");
                DicTypes.Add("AutoCAD 2004 DXF(*.dxf)", "129");
                DicTypes.Add("AutoCAD 2000 DXF(*.dxf)", "128");

                mSaveTypes = new string[50];
                int index = 0;
                foreach (string type in DicTypes.Keys)
                {
                    mSaveTypes[index] = type;
                    index++;
                }
                return mSaveTypes;
            }
        }



        /// <summary>
        /// A document with no path goes to Engine.SaveAs. A path containing "checkout~~" is saved
        /// in place through SaveFileAs with the version the document was opened with. Any other
        /// path also goes to Engine.SaveAs.
        /// </summary>
        public override void TriggerEvent()
        {
            ICxDocument active = AddOnHelper.Instance.CADServer.GetActiveDocument();
            string fileName = active.GetPathName();
            if (fileName == null)
            {
                AddOnHelper.Instance.Engine.SaveAs();
            }
            else
            {
                if (fileName.Contains("checkout~~"))
                {
                    // 16 is the fallback, used if reading the version throws or the version is not
                    // one of the DicTypes values. For example, a reported 15 matches "15" and is
                    // kept, while 99 has no match and becomes 16.
                    int fileVersion = 16;
                    try
                    {
                        fileVersion = active.GetOpenedFileVersion();
                        // DicTypes is filled by the SaveTypes getter.
                        string[] knownTypes = SaveTypes;
                        if (!DicTypes.ContainsValue(fileVersion.ToString()))
                        {
                            fileVersion = 16;
                        }
                    }
                    catch
                    {
                        fileVersion = 16;
                    }

                    AddOnHelper.Instance.CADApplication.SaveFileAs(fileVersion, fileName, false);
                }
                else
                {
                    AddOnHelper.Instance.Engine.SaveAs();
                }
            }
        }

        #endregion
    }
    [Guid("BEB7CF95-5F38-4B01-8EA9-674974C1667F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public partial class RetrieveEngine : SYDATO.A5.CAD.Integration.Common.ICxCADRetrieveEngine
    {


        /// <summary>
        /// Read by ActiveDocument. It is set only by the one-argument constructor; otherwise it
        /// stays null and ActiveDocument yields null.
        /// </summary>
        public ICxServer CADApplication { get; set; }

        public RetrieveEngine(ICxServer server)
        {
            CADApplication = server;
        }
        public RetrieveEngine()
        {
        }
        #region ICxCADRetrieveEngine 成员

        /// <summary>
        /// Uses the same helper lookup as OpenFile, differing only in the boolean argument: true
        /// here, false there.
        /// </summary>
        public SYDATO.A5.CAD.Integration.Common.ICxCADFile GetFile(string fullName)
        {
            return AddOnHelper.Instance.GetCADFile(fullName, true);
        }

        /// <summary>
        /// Returns null when no server is set or when the active document's template ID is
        /// "ID_DEFAULT_TMPL".
        /// </summary>
        private ICxDocument ActiveDocument
        {
            get
            {
                if (CADApplication == null)
                {
                    return null;
                }
                else
                {
                    ICxDocument doc = CADApplication.GetActiveDocument();
                    if (doc.GetTemplate().TemplateID == "ID_DEFAULT_TMPL") return null;
                    return doc;
                }

            }
        }

        /// <summary>
        /// Any exception while reading or wrapping the active document is swallowed and reported as
        /// null.
        /// </summary>
        public SYDATO.A5.CAD.Integration.Common.ICxCADFile ActiveFile
        {
            get
            {

                try
                {
                    ICxDocument doc = this.ActiveDocument;

                    if (doc != null)
                    {
                        return AddOnHelper.Instance.GetCADFile(doc);
                    }
                    return null;
                }
                catch
                {
                    return null;
                }

            }
        }

        public SYDATO.A5.CAD.Integration.Common.ICxCADFile[] OpendFiles
        {
            get
            {
                return AddOnHelper.Instance.GetOpenedFiles().ToArray();
            }
        }

        public bool ClearCache()
        {
            AddOnHelper.Instance.ClearCache();
            return true;
        }

        /// <summary>
        /// CloseAll and SignForDrw do no work and report success.
        /// </summary>
        public bool CloseAll()
        {
            return true;
        }

        public bool SignForDrw(string FileName, string propertyName)
        {
            return true;
        }

        /// <summary>
        /// A file the helper already wraps is brought forward with Active; otherwise the path is
        /// handed to the helper to open. True is returned either way.
        /// </summary>
        public bool OpenFile(string fullName)
        {
            SYDATO.A5.CAD.Integration.Common.ICxCADFile cXcadfile = AddOnHelper.Instance.GetCADFile(fullName,false);

            if (cXcadfile != null) cXcadfile.Active();
            else {
 
                AddOnHelper.Instance.Open(fullName);
            }
            return true;
        }


        /// <summary>
        /// A null, empty or whitespace-only template name creates the file with an empty template
        /// string. The result is read back from the active document and is null when that document
        /// uses the default template.
        /// </summary>
        public SYDATO.A5.CAD.Integration.Common.ICxCADFile CreateFile(string ParentName, string TemplateFileName)
        {
            ulong docCount = AddOnHelper.Instance.CADServer.GetDocumentColl().GetCount();
            if (TemplateFileName == null || TemplateFileName.Trim() == "")
            {
                AddOnHelper.Instance.CADApplication.NewFile("", true);
            }
            else
            {

                AddOnHelper.Instance.CADApplication.NewFile(TemplateFileName, true);
            }
            ICxDocument document = this.ActiveDocument;
            if (document != null)
            {
                SYDATO.A5.CAD.Integration.Common.ICxCADFile file = this.ActiveFile;
                // ParentName is stored as DragData and then passed to DragDrop before the file is
                // returned.
                ActiveFile.DragData = ParentName;
                ActiveFile.DragDrop(ParentName);
                return file;
            }
            return null;

        }

        public object cfg
        {
            get;
            set;
        }
        #endregion
    }
}
