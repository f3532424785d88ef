/*
 * Connects the EB drafting host, reached through ICxServer, to the add-on's CAD file abstraction.
 * It keeps FileCache, a list of CADFile wrappers for host documents or plain paths, and hands them
 * out through CurrentFile, NewFile, GetFileByName, GetHistoryDrawFiles and GetOpenedFile. Host
 * callbacks keep the cache in step: document creation adds and announces wrappers, activation
 * rebinds them, destruction removes them, and a completed save renames or refreshes them.
 * Active(true) must run before any callback arrives, because it registers this object as a UI
 * target child and as a reactor on the document-manager and Editor3 proxies; Active(false) undoes
 * both. Command enable states are recomputed by RefreshMenuStates from CurrentUser, the active
 * document's path and a checkout.xml file under a workspace folder that InitPath reads from the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYDATO.A5.CAD.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using SYDATO.A5.Collection;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.EventSupport;
using SYDATO.EB.Interop;

namespace SYDATO.A5.CADIntegration.EB.Implement
{
    #region CADInterface

    /// <summary>
    /// Exposed to COM so the host can call the reactor and target interfaces it implements. Of all
    /// the reactor members, only documentActivated, documentCreated, documentDestroyed,
    /// documentToBeDestroyed and ICxEditorReactor3.saveComplete contain logic; the rest are empty
    /// or return zero.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Suppress", "CA1812: Instatiated means more than new()"), ComVisible(true)]
    internal class CADInterface : SYDATO.A5.EventSupport.EventSupport<SYDATO.A5.CAD.Common.ICADInterfaceEvent>, ICAD2DInterface, ICADInterface, SYDATO.EB.Interop.ICxTarget, SYDATO.EB.Interop.ICxApDocManagerReactor, SYDATO.EB.Interop.ICxEditorReactor3, SYDATO.EB.Interop.ICxEditorReactor2, SYDATO.EB.Interop.ICxEditorReactor, SYDATO.EB.Interop.ICxEventReactor, SYDATO.EB.Interop.ICxReactorBase
    {
        /// <summary>
        /// Every entry added in this class is a CADFile, which the lookups depend on when they cast
        /// with "as CADFile" and read Document. A wrapper may be bound to a host document or hold
        /// only a path. Entries leave the list in documentToBeDestroyed, saveComplete and
        /// ClearCache. Only CreateFileByDocument takes a lock while changing it.
        /// </summary>
        List<ICAD2DFile> FileCache = new List<ICAD2DFile>();
        /// <summary>
        /// Filled once by GetSaveDrawingTypes and then returned as is on later calls.
        /// </summary>
        IDictionary dic = null;
        /// <summary>
        /// Sent by ExecuteCommandByName as the message id, with the command name carried in sParam;
        /// the value is 2049.
        /// </summary>
        const int CXMESSAGE_USER = 2048 + 1;		// 用户定义命令消息
        const int CXMESSAGE_DRAFT_UPDATE_CURRENT = 3450;
        const int CX_DRAFT_CURRENT_FRAME = 0x00000040;

        /// <summary>
        /// The order here matters: Server must be assigned first, because the Application property
        /// used when wrapping documents fetches the host application through Server on first use.
        /// If GetProgressMeter throws, the failure is only logged and ProgressMeter stays null,
        /// which turns SetProgressMeter into a no-op.
        /// </summary>
        public CADInterface(ICxServer server)
        {
            System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface", "Start"));
            Server = server;
            ICxUIManager uiManager = server.GetUIManager();
            System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface::ICxUIManager==null?", (null == uiManager).ToString()));
            try
            {
                ProgressMeter = uiManager.GetProgressMeter();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface::GetProgressMeter", e.Message));
            }
            System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface", "GetReactorProxy"));
            System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface", "GetDocumentColl"));
            ICxDocumentColl docs = Server.GetDocumentColl();
            if (docs != null)
            {
                // The loop is bounded by this counter against GetCount, while GetNext moves the
                // position forward through its ref argument; the two advance together, one
                // document per pass.
                int count = 0;
                int position = docs.GetHeadPosition();
                while (count < docs.GetCount())
                {
                    count++;
                    ICxDocument doc = docs.GetNext(ref position);
                    // Documents whose database is not an ICxDbDraft are skipped and get no
                    // wrapper.
                    ICxDbDraft draft = doc.GetDataBase() as ICxDbDraft;
                    bool found = false;
                    if (!(null == draft))
                    {
                        // FileCache starts empty, so this reference scan only stops the same
                        // document object from being wrapped twice within this loop.
                        for (int i = 0; i < FileCache.Count; ++i)
                        {
                            ICAD2DFile cached = FileCache[i];
                            if (!(null == (cached as CADFile).Document))
                            {
                                if (Object.ReferenceEquals((cached as CADFile).Document, doc))
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            CADFile file = new CADFile(doc, Application);
                            FileCache.Add(file);
                        }
                    }
                }
                System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface", "GetActiveDocument"));
                // The ActiveDocument setter has an empty body, so this assignment leaves nothing
                // stored; the getter always reads the host again.
                ActiveDocument = Server.GetActiveDocument();
                // InitPath runs only when the host returned a document collection; otherwise
                // WorkspacePath stays null and RefreshMenuStates never takes its checkout branch.
                InitPath();
            }
        }

        #region ICADInterface 成员
        /// <summary>
        /// Returns null when there is no usable active document, when its title equals the
        /// localized "Untitled" string, or when any exception occurs. Otherwise
        /// CreateFileByDocument returns the cached wrapper for the document or creates, caches and
        /// returns a new one, so reading this property can grow FileCache.
        /// </summary>
        public ICAD2DFile CurrentFile
        {
            get
            {
                try
                {
                    System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface::CurrentFile", DateTime.Now.ToString()));
                    ICxDocument doc = this.ActiveDocument;

                    if (doc != null)
                    {
                        System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "CADInterface::CurrentFile::ActiveDocument", doc.TitleName));
                        //1. 点击新建，当前将要新建好的文档获取不到
                        if (doc.TitleName == LangHelper.GetString("Untitled"))
                        {
                            return null;
                        }

                        // ActiveDocument is read a second time here, so the host is queried again
                        // and could in principle return a different document than the one whose
                        // title was just checked.
                        ICAD2DFile file = CreateFileByDocument(ActiveDocument);

                        return file;
                    }
                    else
                        return null;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("SYDATO.A5.CADIntegration.EB.Implement.CADInterface CurrentFile Error");
                    System.Diagnostics.Debug.WriteLine(e.ToString());
                    return null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Filters the host's active document: it yields null when there is no server, no active
        /// document, or when the document's template ID is "ID_DEFAULT_TMPL". Callers that use
        /// Server.GetActiveDocument directly, such as EnableCommandByName, do not get this filter.
        /// </summary>
        protected ICxDocument ActiveDocument
        {
            get
            {
                if (Server == null)
                    return null;

                ICxDocument doc = Server.GetActiveDocument();

                if (doc == null || doc.GetTemplate().TemplateID == "ID_DEFAULT_TMPL")
                    return null;

                return doc;
            }

            // The setter discards the value, so assigning this property has no effect on what the
            // getter returns.
            set
            {

            }
        }

        #region ICADInterface Members

        /// <summary>
        /// Asks the host to create a document, then prefixes ParentName to its title; for example
        /// ParentName "A-" and title "Draft1" give the title "A-Draft1". The wrapper is only looked
        /// up, not created, so the result is null unless it was already cached, for example by
        /// documentCreated during the host call. It is also null when the new document uses the
        /// default template, because ActiveDocument filters that out.
        /// </summary>
        public ICAD2DFile NewFile(string ParentName, string TemplateFileName)
        {
            uint count = Server.GetDocumentColl().GetCount();

            // A null, empty or whitespace-only template name is replaced by an empty string for
            // the host call; a non-blank name is passed untrimmed.
            if ((TemplateFileName == null) || (TemplateFileName.Trim() == ""))
            {
                Application.NewFile("", true);
            }
            else
            {
                Application.NewFile(TemplateFileName, true);
            }

            ICxDocument doc = ActiveDocument;

            if (doc != null)
            {
                ICxUIManager uiManager = Server.GetUIManager();

                uiManager.SetDocumentTitle(doc, ParentName + doc.TitleName);

                ICAD2DFile file = GetFileByDocument(doc);

                return file;
            }
            else
                return null;


        }
        #endregion


        /// <summary>
        /// Looks up only and never adds to the cache. A null document gives null. The first pass
        /// matches a bound wrapper by Equals on its Document; the second pass matches by path,
        /// ignoring case, so a wrapper created from a path or tied to an earlier document object
        /// can be reused.
        /// </summary>
        protected ICAD2DFile GetFileByDocument(ICxDocument doc)
        {
            if (null == doc)
                return null;

            var files = from file in FileCache where (file as CADFile).Document != null && (file as CADFile).Document.Equals(doc) select file;
            if (files.Count() > 0)
                return files.First();

            // A wrapper whose FilePath is null never matches here, so unsaved wrappers are found
            // only by the first pass.
            files = from file in FileCache where file.FilePath != null && file.FilePath.Equals(doc.GetPathName(), StringComparison.OrdinalIgnoreCase) select file;
            if (files.Count() > 0)
            {
                ICAD2DFile file = files.First();
                (file as CADFile).Document = doc;
                file.Refresh();
                return file;
            }

            return null;

        }

        /// <summary>
        /// Matches by reference between the given database and each bound wrapper's document
        /// database; saveComplete uses it because the host reports saves by database, not by
        /// document. Unbound wrappers are skipped, and null input or no match gives null.
        /// </summary>
        private ICAD2DFile GetFileByDraft(ICxDbDraft draft)
        {
            if (null == draft)
                return null;

            for (int i = 0; i < FileCache.Count; ++i)
            {
                ICAD2DFile file = FileCache[i];
                ICxDocument doc = (file as CADFile).Document;

                if(null != doc)
                {
                    ICxDbDraft tmp = doc.GetDataBase() as ICxDbDraft;
                    if(Object.ReferenceEquals(tmp,draft))
                    {
                        return file;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find-or-create under lock(this): a document titled with the localized "Untitled" string
        /// gets no wrapper and yields null; otherwise an existing wrapper found by
        /// GetFileByDocument is returned, or a new one is created and added. A null document throws
        /// at the title check.
        /// </summary>
        private ICAD2DFile CreateFileByDocument(ICxDocument doc)
        {
            lock (this)
            {
                if (doc.TitleName == LangHelper.GetString("Untitled"))
                    return null;


                ICAD2DFile file = GetFileByDocument(doc);
                if (file == null)
                {
                    file = new CADFile( doc, Application);
                    FileCache.Add(file);
                }

                return file;
            }
        }


        ~CADInterface()
        {
        }




        public void test()
        {
            Application.CloseFile(null,false);
        }



        /// <summary>
        /// Resolves a path to a wrapper in four steps: a cache match by name or path, a cache match
        /// by the bound document's path, a scan of the host's open draft documents, and finally a
        /// path-only wrapper. The result of the last two steps is always added to FileCache, so
        /// every call either returns a cached entry or adds one.
        /// </summary>
        public ICAD2DFile GetFileByName(string filepath)
        {
            FileInfo fi;
            try
            {
                // The FileInfo is built only to check the argument; a null, empty or malformed
                // path throws here and is rethrown unchanged to the caller.
                fi = new FileInfo(filepath);
            }
            catch (Exception)
            {
                throw;
            }

            ICAD2DFile result = null;
            // Unsaved wrappers (IsNew true) are matched by Name and saved ones by FilePath, both
            // ignoring case, so a new drawing can be found by its display name.
            var files = from file in FileCache where (file.IsNew == false && file.FilePath != null && file.FilePath.Equals(filepath, StringComparison.OrdinalIgnoreCase)) || (file.IsNew == true && file.Name != null && file.Name.Equals(filepath, StringComparison.OrdinalIgnoreCase)) select file;
            if (files.Count() > 0)
                return files.First();

            files = from file in FileCache where (file as CADFile).Document != null && filepath.Equals((file as CADFile).Document.GetPathName(), StringComparison.OrdinalIgnoreCase) select file;
            if (files.Count() > 0)
                return files.First();
            
            ICxDocumentColl docs = Server.GetDocumentColl();
            if (docs != null)
            {
                int position = docs.GetHeadPosition();
                // Walks the collection by index, starting from the head position and calling GetAt
                // for each value while it is below GetCount, and takes the first draft document
                // whose path equals filepath, ignoring case.
                for (; position < docs.GetCount(); position++)
                {
                    ICxDocument doc = docs.GetAt(position);
                    if (doc.GetDataBase() is ICxDbDraft && filepath.Equals(doc.GetPathName(), StringComparison.OrdinalIgnoreCase))
                    {
                        result = new CADFile(doc, Application);
                        break;
                    }
                }
            }
            // When the path is not open in the host, the wrapper is created from the path alone
            // and has no host document until GetFileByDocument later rebinds it by path.
            if (result == null)
            { result = new CADFile( filepath, Application); }
            FileCache.Add(result);
            return result;
        }

        #region ICADInterface Members

        /// <summary>
        /// Reads the host's recent-file list from the current user's registry hive and turns each
        /// stored value into a wrapper through GetFileByName, in the order GetValueNames returns
        /// the names. Each resolved entry is added to FileCache as a side effect.
        /// </summary>
        public ICAD2DFile[] GetHistoryDrawFiles()
        {
            try
            {
                RegistryKey reg = Registry.CurrentUser;
                RegistryKey Recent = reg.OpenSubKey(@"Software\SYDATO\SYDATO DRAFT MECHANICAL\v11.0\Recent File List");

                string[] keys = Recent.GetValueNames();

                ICAD2DFile[] files = new ICAD2DFile[keys.Length];
                for (int i = 0; i < keys.Length; ++i)
                {
                    // A value that is not a string, or a path FileInfo rejects, throws here; the
                    // catch then returns an empty array and drops any entries already resolved.
                    files[i] = GetFileByName((string)Recent.GetValue(keys[i]));
                }
                return files;

            }
            catch
            {
                // A missing registry key also ends here, because OpenSubKey returns null and the
                // GetValueNames call on it throws.
                return new ICAD2DFile[0];
            }
        }
        #endregion
        #region INewCADInterface Members

        public int ApplicationType
        {

            get
            {
                System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "SYDATO.A5.CAD.EB.Implement", "ApplicationType::Get", DateTime.Now.ToString()));
                // Always 0; the debug line only traces that the property was read.
                return 0;
            }
        }

        public string SupportedFilter
        {
            get { return "*.exb|*.tpl|*.dwg|*.dxf|*.wmf|*.dat|*.igs|*.plt|*.prn"; }
        }

        /// <summary>
        /// Maps a display label to a numeric format code. The numbers are returned as written: exb
        /// codes 5 to 12 rising with the version in the label, tpl 28 to 31, dwg 105 to 111, dxf
        /// 125 to 131, then 1000 and 1001. Labels built from LangHelper are fixed at the first
        /// call, so a later language change is not reflected.
        /// </summary>
        public IDictionary GetSaveDrawingTypes()
        {
            if (this.dic == null)
            {
                this.dic = new Dictionary();

                //exb
                this.dic.Add(LangHelper.GetString("EB") + "2013" + LangHelper.GetString("File") + "(*.exb)", 12);
                this.dic.Add(LangHelper.GetString("EB") + "2011" + LangHelper.GetString("File") + "(*.exb)", 11);
                this.dic.Add(LangHelper.GetString("EB") + "2009" + LangHelper.GetString("File") + "(*.exb)", 10);
                this.dic.Add(LangHelper.GetString("EB") + "2007" + LangHelper.GetString("File") + "(*.exb)", 9);
                this.dic.Add(LangHelper.GetString("EB") + "2005" + LangHelper.GetString("File") + "(*.exb)", 8);
                this.dic.Add(LangHelper.GetString("EB") + "XP" + LangHelper.GetString("File") + "(*.exb)", 7);
                this.dic.Add(LangHelper.GetString("EB") + "V2" + LangHelper.GetString("File") + "(*.exb)", 6);
                this.dic.Add(LangHelper.GetString("EB") + "97" + LangHelper.GetString("File") + "(*.exb)", 5);

                //tpl
                this.dic.Add(LangHelper.GetString("EB") + "2011" + LangHelper.GetString("template") + "(*.tpl)", 31);
                this.dic.Add(LangHelper.GetString("EB") + "2009" + LangHelper.GetString("template") + "(*.tpl)", 30);
                this.dic.Add(LangHelper.GetString("EB") + "2007" + LangHelper.GetString("template") + "(*.tpl)", 29);
                this.dic.Add(LangHelper.GetString("EB") + "2005" + LangHelper.GetString("template") + "(*.tpl)", 28);



                //dwg
                this.dic.Add("AutoCAD 2010 Drawing(*.dwg)", 111);
                this.dic.Add("AutoCAD 2007 Drawing(*.dwg)", 110);
                this.dic.Add("AutoCAD 2004 Drawing(*.dwg)", 109);
                this.dic.Add("AutoCAD 2000 Drawing(*.dwg)", 108);
                this.dic.Add("AutoCAD R14 Drawing(*.dwg)", 107);
                this.dic.Add("AutoCAD R13 Drawing(*.dwg)", 106);
                this.dic.Add("AutoCAD R12 Drawing(*.dwg)", 105);

                //dxf
                this.dic.Add("AutoCAD 2010 DXF(*.dxf)", 131);
                this.dic.Add("AutoCAD 2007 DXF(*.dxf)", 130);
                this.dic.Add("AutoCAD 2004 DXF(*.dxf)", 129);
                this.dic.Add("AutoCAD 2000 DXF(*.dxf)", 128);
                this.dic.Add("AutoCAD R14 DXF(*.dxf)", 127);
                this.dic.Add("AutoCAD R13 DXF(*.dxf)", 126);
                this.dic.Add("AutoCAD R12 DXF(*.dxf)", 125);

                //igs
                this.dic.Add("IGES" + LangHelper.GetString("File") + "(*.igs)", 1000);

                //bmp
                this.dic.Add(LangHelper.GetString("bitmap") + "(*.bmp)", 1001);
            }
            return this.dic;
        }

        /// <summary>
        /// Windows Forms filter format: each description is followed by its pattern, all separated
        /// by "|", nine pairs in total with Chinese descriptions.
        /// </summary>
        public string FileDialogFilter
        {
            get { return @"电子图板文件(*.exb)|*.exb|模板文件(*.tpl)|*.tpl|DWG文件(*.dwg)|*.dwg|DXF文件(*.dxf)|*.dxf|WMF文件(*.wmf)|*.wmf|DAT文件(*.dat)|*.dat|IGES文件(*.igs)|*.igs|HPGL老版本文件(*.plt)|*.plt|HPGL新版本文件(*.prn)|*.prn"; }
        }

        public string ProductName
        {
            get
            {
                string productname = "";
                // The out argument overwrites the empty initial value with whatever the host
                // profile reports.
                Server.GetProfile().GetProductName(out productname);
                return productname;
            }
        }

        public string ApplicationName
        {
            get
            {
                return "New SYDATO EB AddOn";
            }
        }

        public Version Version
        {
            get
            {
                // System.Version parses the host's published build string and throws if it is not
                // in the major.minor[.build[.revision]] form.
                return new Version(Server.GetProfile().GetProductPubBuild());
            }
        }

        /// <summary>
        /// Holds the handle returned when EnableApplication(false) enters host dialog-modal mode;
        /// it is not cleared when the mode is left again.
        /// </summary>
        private IntPtr windowHandler;
        public IntPtr WindowHandler
        {
            get { return windowHandler; }
            private set
            {
                windowHandler = value;
            }
        }

        public string HomeDiretory
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Without a UI target root the method returns at once, so neither the target registration
        /// nor the reactor registration below changes. With a root, registration as a child and as
        /// a reactor are always switched together in the same direction.
        /// </summary>
        public void Active(bool value)
        {
            ICxTarget root = null;
            Server.GetUIManager().GetCurrentUITargetRoot(ref root);

            if (null == root)
                return;

            if (value)
            {
                root.RegisterChild(this);

                // The menu refresh here runs only when there is no active document or its title is
                // null. Otherwise the refresh waits for the next activation or creation callback.
                if (Server.GetActiveDocument() == null || Server.GetActiveDocument().TitleName == null)
                {
                    this.RefreshMenuStates();
                }

            }
            else
            {
                root.UnregisterChild(this);
            }

            if (value)
            {
                // Only the document-manager and Editor3 reactor proxies receive this object, so
                // among the editor and event reactor interfaces only the ICxEditorReactor3 members
                // can be called through this registration.
                Server.GetReactorMng().GetReactorProxy(CX_TRIGGER_TYPE.CX_TRIGGER_APDOCMNG).AddCxReactor(this);
                Server.GetReactorMng().GetReactorProxy(CX_TRIGGER_TYPE.CX_TRIGGER_EDITOR3).AddCxReactor(this);
            }
            else
            {
                Server.GetReactorMng().GetReactorProxy(CX_TRIGGER_TYPE.CX_TRIGGER_APDOCMNG).RemoveCxReactor(this);
                Server.GetReactorMng().GetReactorProxy(CX_TRIGGER_TYPE.CX_TRIGGER_EDITOR3).RemoveCxReactor(this);
            }
        }

        /// <summary>
        /// Asks the host licence manager, when one exists, to update its outer licence; a null
        /// manager makes the call a no-op.
        /// </summary>
        public void Refresh()
        {
            ICxLicenceManager licMng = Server.GetLicenceManager();

            if (!(null == licMng))
            {
                licMng.UpdateOuterLicence();
            }
        }

        /// <summary>
        /// false puts the host into dialog-modal mode and records the returned window handle; true
        /// leaves that mode. saveComplete calls this with false then true in a row.
        /// </summary>
        public void EnableApplication(bool value)
        {
            System.Diagnostics.Debug.WriteLine(String.Format("{0}:  {1} {2}", "CADInterface", "EnableApplication", value.ToString()));
            if(value)
            {
                Server.GetUIManager().ExitDlgModel();
            }
            else
            {
                uint hwnd = Server.GetUIManager().EnterDlgModel();
                // The unsigned handle is widened to long before being wrapped, so values above
                // int.MaxValue keep their bits on a 64-bit IntPtr.
                WindowHandler = new IntPtr((long)hwnd);
            }
        }

        public void Quit()
        {
            // Ends the host process through the server; nothing in this class is cleared first.
            Server.Terminate();

        }

        #endregion
        #region SYDATO.A5.CAD.Common.ICADInterface 成员

        /// <summary>
        /// These explicit members expose the public methods under the ICADInterface signatures,
        /// whose return types are ICADFile rather than ICAD2DFile; each forwards without changing
        /// behaviour.
        /// </summary>
        ICADFile SYDATO.A5.CAD.Common.ICADInterface.NewFile(string ParentName, string TemplateFileName)
        {
            return this.NewFile(ParentName, TemplateFileName);
        }

        ICADFile SYDATO.A5.CAD.Common.ICADInterface.GetFileByName(string filepath)
        {
            return GetFileByName(filepath);
        }

        ICADFile SYDATO.A5.CAD.Common.ICADInterface.CurrentFile
        {
            get { return CurrentFile; }
        }

        ICADFile[] SYDATO.A5.CAD.Common.ICADInterface.GetHistoryDrawFiles()
        {
            return GetHistoryDrawFiles();
        }

        #endregion
        #region ICADInterface Members

        /// <summary>
        /// Null when the constructor's GetProgressMeter call threw.
        /// </summary>
        private ICxProgressMeter ProgressMeter
        {
            get { return progressMeter; }
            set { progressMeter = value; }
        }

        /// <summary>
        /// 设置EB进度条，相关知识参见EB SDK：CxUIManager::GetProgressMeter
        /// </summary>
        /// <param name="DisplayText">显示的进度条文本</param>
        /// <param name="CurrentProgress">当前进度值，数值0-100</param>
        uint StepProgress = 0;  // 记录之前完成的进度，为0时需要重新设置 limit

        /// <summary>
        /// Trace: with StepProgress 0 the limit is set to 100; a call with 40 shows 40 and stores
        /// 40; a call with 100 stops the meter and resets StepProgress to 0, so the next sequence
        /// sets the limit again. Start is called with the text on every call. A call with 0 also
        /// leaves StepProgress at 0. All exceptions are swallowed, and a null meter makes the
        /// method a no-op.
        /// </summary>
        public void SetProgressMeter(string DisplayText, uint CurrentProgress)
        {
            try
            {
                if (ProgressMeter == null) return;
                if (StepProgress == 0) ProgressMeter.SetLimit(100);
                ProgressMeter.Start(DisplayText);
                if (CurrentProgress >= 100)
                {
                    StepProgress = 0;
                    ProgressMeter.Stop(true);
                }
                else
                {
                    ProgressMeter.MeterProgress(CurrentProgress);
                    StepProgress = CurrentProgress;
                }
            }
            catch { }
        }
        #endregion



        ICxProgressMeter progressMeter;

        /// <summary>
        /// EB软件接口
        /// </summary>
        protected ICxServer Server
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>
        /// 应用程序引用
        /// </summary>
        protected ICxApp Application
        {
            // Lazily fetched from the server; if GetExternalApp does not yield an ICxApp, the
            // field stays null and the lookup is repeated on every access, so callers such as
            // NewFile would then fail on a null reference.
            get
            {
                if (ebApp == null)
                    ebApp = Server.GetExternalApp() as ICxApp;
                return ebApp;
            }
        }

        #region ICxTarget Members

        /// <summary>
        /// The ICxTarget members only satisfy the interface: enable, disable and child registration
        /// do nothing, and RespondMessage leaves the result argument as the host passed it. Parent
        /// just stores and returns a field.
        /// </summary>
        public void DisableTarget()
        {
        }

        public void EnableTarget()
        {
        }

        public ICxTarget Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public void RegisterChild(ICxTarget i_ipChildTarget)
        {
        }

        public void RespondMessage(ICxMessage i_pMessage, ICxTarget i_pMessageSource, ref CXMSGRET o_peResult)
        {
        }

        public void UnregisterChild(ICxTarget i_ipChildTarget)
        {
        }
        #endregion
        #region ICxTarget Members


        /// <summary>
        /// 运行命令
        /// </summary>
        /// <param name="CommandName"></param>
        public void ExecuteCommandByName(string CommandName)
        {
            // Sends the command name to the active document's session as a user message, with the
            // session as both target and source. The result starts as Ignore and is not read
            // afterwards. Nothing happens when there is no active document or the session does not
            // implement ICxTarget.
            ICxDocument doc = Server.GetActiveDocument();

            if (!(null == doc))
            {
                ICxTarget session = doc.GetSession() as ICxTarget;

                if (!(null == session))
                {
                    ICxMessage message = new SpMessage();
                    message.sParam = CommandName;
                    message.Message = CXMESSAGE_USER;

                    CXMSGRET result = CXMSGRET.CXMSGRET_Ignore;

                    session.RespondMessage(message, session, ref result);
                }
            }
        }

        /// <summary>
        /// 启用和关闭命令
        /// </summary>
        /// <param name="CommandName"></param>
        /// <param name="bEnable"></param>

        public void EnableCommandByName(string CommandName, bool bEnable)
        {
            // Uses the host's active document directly, not the filtered ActiveDocument property,
            // so a default-template document still has its commands switched. With no active
            // document or session the call does nothing, which means every menu-state method below
            // changes nothing in that case.
            ICxDocument doc = Server.GetActiveDocument();

            if (!(null == doc))
            {
                ICxSession session = doc.GetSession();

                if (!(null == session))
                {
                    session.EnableCommmand(CommandName, bEnable);
                }
            }
        }

        /// <summary>
        /// Ties autosave to the check-in command: autosave starts only when check-in is enabled and
        /// the server is authorized; any other call stops it. Only RefreshToCheckoutState passes
        /// true.
        /// </summary>
        private void EnableCheckInCommand(bool flag)
        {
            EnableCommandByName(strCommandNameCheckIn, flag);
            if (flag && Server.IsServerAuthorized())
            {
                SYDATO.A5.CAD.Common.AddOnHelper.Instance.StartAutoSave();
            }
            else
                SYDATO.A5.CAD.Common.AddOnHelper.Instance.StopAutoSave();
        }
        /// <summary>
        /// 判断命令是否有效（可随时使用）
        /// </summary>
        /// <param name="CommandName"></param>
        /// <returns></returns>
        public bool IsCommandEnable(string CommandName)
        {
            // Returns false when there is no active document or no session, so a false result does
            // not tell those cases apart from a disabled command.
            ICxDocument doc = Server.GetActiveDocument();

            if (!(null == doc))
            {
                ICxSession session = doc.GetSession();

                if (!(null == session))
                {
                    return session.IsCommandEnable(CommandName);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #endregion
        #region ICxApDocManagerReactor Members

        /// <summary>
        /// The inner-reactor members of this interface, and of every other reactor interface here,
        /// keep no state: Get returns 0 and Put and Remove do nothing.
        /// </summary>
        uint SYDATO.EB.Interop.ICxApDocManagerReactor.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.PutInnerReactor(uint i_pCrxReactor)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.RemoveInnerReactor()
        {
        }

        /// <summary>
        /// The argument is ignored; the host's current document is read through ActiveDocument
        /// instead. GetFileByDocument is called only for its side effect of rebinding a
        /// path-matched wrapper to this document, and its result is discarded. The menu states are
        /// then recomputed.
        /// </summary>
        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentActivated(ICxDocument i_pActivatedDoc)
        {
            try
            {
                if (!(null == this.ActiveDocument))
                {
                    GetFileByDocument(this.ActiveDocument);
                }

                RefreshMenuStates();
            }
            catch (Exception err)
            {
                // PadLeft(100, '*') pads the message on the left with asterisks up to 100
                // characters; longer messages are unchanged.
                System.Diagnostics.Debug.WriteLine("ICxApDocManagerReactor.documentActivated Error:\n" + err.Message.PadLeft(100, '*'));
            }
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentActivationModified(bool i_vbActivation)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentBecameCurrent(ICxDocument i_pDocBecameCurrent)
        {

        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentCreateCanceled(ICxDocument i_pDocCreateCancelled)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentCreateStarted(ICxDocument i_pDocCreating)
        {
        }



        /// <summary>
        /// Wraps the new document and raises the matching event: a new drawing raises
        /// OnCreateNewFile, an opened one raises the file's own OnFileOpen first and then
        /// OnOpenExistFile. A document titled with the localized "Untitled" string gets no wrapper
        /// and raises no event. Any exception is logged, which also skips the title and menu
        /// updates that follow.
        /// </summary>
        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentCreated(ICxDocument i_pDocCreating)
        {
            try
            {
                ICADFile file = CreateFileByDocument(i_pDocCreating);

                if (!(null == file))
                {
                    if (file.IsNew)
                    {
                        EventSender.OnCreateNewFile(file);
                    }
                    else
                    {
                        file.EventSender.OnFileOpen();
                        EventSender.OnOpenExistFile(file);
                    }
                }

                if (Server.IsServerAuthorized())
                {
                    ICxUIManager uim = Server.GetUIManager();
                    // When the server is authorized, the title is cut to the part after its last
                    // backslash; for example "D:\work\a.exb" becomes "a.exb", and a title with no
                    // backslash is left as is.
                    string pfilename = i_pDocCreating.TitleName;
                    int pos = pfilename.LastIndexOf(@"\");
                    if (pos >= 0)
                    {
                        uim.SetDocumentTitle(i_pDocCreating, pfilename.Substring(pos + 1));
                    }
                }
                RefreshMenuStates();
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine("ICxApDocManagerReactor.documentCreated Error:\n" + err.Message.PadLeft(100, '*'));
            }
        }

        /// <summary>
        /// Only reads the document count; the assignment inside goes to the empty ActiveDocument
        /// setter, so this handler changes no state of its own.
        /// </summary>
        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentDestroyed(string i_bsFileName)
        {
            try
            {
                if (Server.GetDocumentColl().GetCount() <= 1)
                {
                    this.ActiveDocument = null;
                }
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine("ICxApDocManagerReactor.documentDestroyed Error:\n" + err.Message.PadLeft(100, '*'));
            }



        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentLockModeChangeVetoed(ICxDocument i_pDocVetoed, string i_bsGlobalCmdName)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentLockModeChanged(ICxDocument i_pDocChanged, int i_imyCurrentMode, int i_imyNewMode, int i_icurrentMode, string i_bsGlobalCmdName)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentLockModeWillChange(ICxDocument i_pDocWillChange, int i_imyCurrentMode, int i_imyNewMode, int i_icurrentMode, string i_bsGlobalCmdName)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentToBeActivated(ICxDocument i_pActivatingDoc)
        {
        }

        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentToBeDeactivated(ICxDocument i_pDeActivatedDoc)
        {
        }

        /// <summary>
        /// Before the host closes a document, the user is offered a save when check-in is enabled
        /// for that document, the drawing is modified and the server is authorized; Yes saves in
        /// the version it was opened with, to its current path. The wrapper is removed from the
        /// cache before OnFileAfterClose is raised, so handlers of that event no longer find it
        /// through the lookups here.
        /// </summary>
        void SYDATO.EB.Interop.ICxApDocManagerReactor.documentToBeDestroyed(ICxDocument i_pDocToDestroy)
        {
            try
            {
                // A null session or database throws here; the catch then logs it and the wrapper
                // stays cached, because the removal below is skipped.
                if (i_pDocToDestroy.GetSession().IsCommandEnable(strCommandNameCheckIn) && i_pDocToDestroy.GetDataBase().ModifyFlag && Server.IsServerAuthorized())
                {
                    if (MessageBox.Show("图纸尚未保存，是否保存", "协同管理", MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Application.SaveFile(i_pDocToDestroy.GetOpenedFileVersion(), i_pDocToDestroy.GetPathName(), true);
                    }
                }


                ICADFile file = GetFileByDocument(i_pDocToDestroy);

                if (!(null == file))
                {
                    FileCache.Remove(file as ICAD2DFile);
                    file.EventSender.OnFileAfterClose();
                }
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine("ICxApDocManagerReactor.documentToBeDestroyed Error:\n" + err.Message.PadLeft(100, '*'));
            }
        }

        /// <summary>
        /// ICxReactorBase keeps no inner reactor: Get returns 0 and the other two members return at
        /// once.
        /// </summary>
        uint SYDATO.EB.Interop.ICxReactorBase.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxReactorBase.PutInnerReactor(uint i_pCrxReactor)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxReactorBase.RemoveInnerReactor()
        {
            return;
        }


        #region 实现ICxEditorReactor3的全部函数

        /// <summary>
        /// This is the editor interface registered by Active. Every member in this region returns
        /// at once except saveComplete, which keeps the cache in step with saved files.
        /// </summary>
        uint SYDATO.EB.Interop.ICxEditorReactor3.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.PutInnerReactor(uint i_pCrxReactor)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.RemoveInnerReactor()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortAttach(ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortDeepClone(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortDxfIn(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortDxfOut(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortInsert(ICxDbDraft i_pTo)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortRestore(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortSave(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.abortWblock(ICxDbDraft i_pTo)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginAttach(ICxDbDraft i_pTo, string i_bsChar, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginClose(ICxDbDraft i_pDwg)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDeepClone(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDeepCloneXlation(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDocClose(ICxDbDraft i_pDwg)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDoubleClick(uint i_pclickPoint)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDwgOpen(string i_bsFileName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDxfIn(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginDxfOut(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginInsert1(ICxDbDraft i_pTo, string i_bsBlockName, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginInsert2(ICxDbDraft i_pTo, object i_pAcGeMatrix3d, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginQuit()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginRestore(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginRightClick(uint i_pclickPoint)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginSave(ICxDbDraft i_pDataBase, string i_bsIntendedName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginWblock1(ICxDbDraft i_pTo, ICxDbDraft i_pFrom, object i_pAcGePoint3d)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginWblock2(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginWblock3(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.beginWblockObjects(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.cmdIUnkModified(string i_bsCommand)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.comandeered(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.commandCancelled(string i_cmdStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.commandEnded(string i_cmdStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.commandFailed(string i_cmdStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.commandWillStart(string i_cmdStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.curDocOpenDowngraded(ICxDbDraft i_pDb, uint i_pCAdUiPathname)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.curDocOpenUpgraded(ICxDbDraft i_pDb, uint i_pCAdUiPathname)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.databaseConstructed(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.databaseToBeDestroyed(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.docCloseAborted(ICxDbDraft i_pDwg)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.docCloseWillStart(ICxDbDraft i_pDwg)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.docFrameMovedOrResized(uint i_phwndDocFrame, bool i_vbMoved)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.dwgFileOpened(ICxDbDraft i_pDataBase, string i_bsFileName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.dwgViewResized(int i_hwndDwgView)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.dxfInComplete(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.dxfOutComplete(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endAttach(ICxDbDraft pTo)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endDeepClone(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endDwgOpen(string i_bsFileName, ICxDbDraft i_pDb)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endInsert(ICxDbDraft i_pTo)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endRestore(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.endWblock(ICxDbDraft i_pTo)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.fullRegenEnded(ICxDbDraft i_pDb, uint i_pAcDbIntArray)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.initialDwgFileOpenComplete(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.layoutSwitched(string i_bsnewLayoutName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.layoutToBeSwitched(string i_bsoldLayoutName, string i_bsnewLayoutName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.lispCancelled()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.lispEnded()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.lispWillStart(string i_firstLine)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.mainFrameMovedOrResized(uint i_phwndMainFrame, bool i_vbMoved)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.modelessOperationEnded(string i_bscontextStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.modelessOperationWillStart(string i_bscontextStr)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.objectsLazyLoaded(uint i_pidArray)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.otherAttach(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.otherInsert(ICxDbDraft i_pTo, object i_pAcDbIdMapping, ICxDbDraft i_pFrom)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.otherWblock(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.partialOpenNotice(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.pickfirstModified()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.preXrefLockFile(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.quitAborted()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.quitWillStart()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.redirected(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.saveComplete(ICxDbDraft i_pDataBase, string i_bsActualName)
        {
            // Finds the saved database's wrapper by reference; saves of databases that have no
            // bound wrapper are ignored. This handler is not wrapped in a try block, so only the
            // IsBusy step below is protected against exceptions.
            ICAD2DFile file = GetFileByDraft(i_pDataBase);
            if(null != file)
            {
                // The extension is taken from the old path before any change, to reuse it if the
                // wrapper has to be rebuilt.
                string ext = Path.GetExtension(file.FilePath);
                // An ordinal, case-sensitive comparison, so a path that differs only in letter
                // case counts as a new name.
                if (file.FilePath != i_bsActualName)
                {
                    // A wrapper saved under a different non-empty name is only dropped; a later
                    // lookup such as GetFileByName creates a fresh one for the new path.
                    FileCache.Remove(file);
                    if(string.IsNullOrEmpty(i_bsActualName))
                    {
                        ICxDocument doc = ActiveDocument;

                        if (doc != null)
                        {
                            // With the old wrapper removed, CreateFileByDocument normally creates
                            // and caches a new one for the active document; it yields null for a
                            // document titled with the localized "Untitled" string.
                            file = CreateFileByDocument(doc);

                            if (file != null)
                            {
                                // Example: old path "D:\a\part.exb" and title "Draft2" give
                                // "Draft2.exb"; an old path with no extension, or a null path,
                                // gives "Draft2.dwg".
                                file.FilePath = doc.TitleName + (string.IsNullOrEmpty(ext)?".dwg":ext);

                                FileCache.Add(file);
                            }
                        }
                    }
                    
                }
                else
                {
                    // Same path: the wrapper reloads its state, and host dialog-modal mode is
                    // entered and left, which also updates WindowHandler.
                    file.Refresh();
                    EnableApplication(false);
                    EnableApplication(true);
                }
                // IsBusy is cleared on whichever wrapper file now refers to, which can be the
                // dropped one; if file is null or not a CADFileBase, the cast gives null and the
                // resulting exception is logged here.
                try
                {
                   (file as CADFileBase).IsBusy = false;
                }
                catch
                {
                    System.Diagnostics.Debug.WriteLine("CADInterface: failed to change IsBusy to false.");
                }
            }
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.sysVarChanged(string i_bsvarName, bool i_vbsuccess)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.sysVarWillChange(string i_bsvarName)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.toolbarBitmapSizeChanged(bool i_vbLarge)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.toolbarBitmapSizeWillChange(bool i_vbLarge)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandAuto(int i_iactivity, bool i_vbstate)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandBack(int i_iactivity)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandBegin(int i_iactivity)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandControl(int i_iactivity, bool i_vboption)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandEnd(int i_iactivity)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandMark(int i_iactivity)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.undoSubcommandNumber(int i_iactivity, int i_iNum)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.unknownCommand(string i_cmdStr, uint i_pAcDbVoidPtrArray)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.viewChanged()
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.wblockNotice(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubCommandAborted(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubCommandStart(ICxDbDraft i_pDataBase)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandAttachItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandBindItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandDetachItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandOverlayItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandPathItem(int i_iactivity, uint i_pblockId, string i_bsNewPath)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandReloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
            return;
        }

        void SYDATO.EB.Interop.ICxEditorReactor3.xrefSubcommandUnloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
            return;
        }

        #endregion

        #region ICxEditorReactor2 Members

        /// <summary>
        /// ICxEditorReactor2 is not registered by Active, and every member here is empty, including
        /// saveComplete; only the ICxEditorReactor3 version acts on saves.
        /// </summary>
        uint SYDATO.EB.Interop.ICxEditorReactor2.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.PutInnerReactor(uint i_pCrxReactor)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.RemoveInnerReactor()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortAttach(ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortSave(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.abortWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginAttach(ICxDbDraft i_pTo, string i_bsChar, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginClose(ICxDbDraft i_pDwg)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDeepCloneXlation(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDocClose(ICxDbDraft i_pDwg)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDoubleClick(uint i_pclickPoint)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDwgOpen(string i_bsFileName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginInsert1(ICxDbDraft i_pTo, string i_bsBlockName, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginInsert2(ICxDbDraft i_pTo, object i_pAcGeMatrix3d, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginQuit()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginRightClick(uint i_pclickPoint)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginSave(ICxDbDraft i_pDataBase, string i_bsIntendedName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginWblock1(ICxDbDraft i_pTo, ICxDbDraft i_pFrom, object i_pAcGePoint3d)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginWblock2(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginWblock3(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.beginWblockObjects(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.cmdIUnkModified(string i_bsCommand)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.comandeered(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.commandCancelled(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.commandEnded(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.commandFailed(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.commandWillStart(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.databaseConstructed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.databaseToBeDestroyed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.docCloseAborted(ICxDbDraft i_pDwg)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.docCloseWillStart(ICxDbDraft i_pDwg)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.docFrameMovedOrResized(uint i_phwndDocFrame, bool i_vbMoved)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.dwgFileOpened(ICxDbDraft i_pDataBase, string i_bsFileName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.dwgViewResized(int i_hwndDwgView)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.dxfInComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.dxfOutComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endAttach(ICxDbDraft pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endDwgOpen(string i_bsFileName, ICxDbDraft i_pDb)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.endWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.initialDwgFileOpenComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.layoutSwitched(string i_bsnewLayoutName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.layoutToBeSwitched(string i_bsoldLayoutName, string i_bsnewLayoutName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.lispCancelled()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.lispEnded()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.lispWillStart(string i_firstLine)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.mainFrameMovedOrResized(uint i_phwndMainFrame, bool i_vbMoved)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.modelessOperationEnded(string i_bscontextStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.modelessOperationWillStart(string i_bscontextStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.objectsLazyLoaded(uint i_pidArray)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.otherAttach(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.otherInsert(ICxDbDraft i_pTo, object i_pAcDbIdMapping, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.otherWblock(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.partialOpenNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.pickfirstModified()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.preXrefLockFile(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.quitAborted()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.quitWillStart()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.redirected(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.saveComplete(ICxDbDraft i_pDataBase, string i_bsActualName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.sysVarChanged(string i_bsvarName, bool i_vbsuccess)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.sysVarWillChange(string i_bsvarName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.toolbarBitmapSizeChanged(bool i_vbLarge)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.toolbarBitmapSizeWillChange(bool i_vbLarge)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandAuto(int i_iactivity, bool i_vbstate)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandBack(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandBegin(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandControl(int i_iactivity, bool i_vboption)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandEnd(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandMark(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.undoSubcommandNumber(int i_iactivity, int i_iNum)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.unknownCommand(string i_cmdStr, uint i_pAcDbVoidPtrArray)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.viewChanged()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.wblockNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubCommandAborted(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubCommandStart(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandAttachItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandBindItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandDetachItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandOverlayItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandPathItem(int i_iactivity, uint i_pblockId, string i_bsNewPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandReloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor2.xrefSubcommandUnloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        #endregion

        #region ICxEditorReactor Members

        /// <summary>
        /// ICxEditorReactor is likewise not registered by Active, and all of its members,
        /// saveComplete included, do nothing.
        /// </summary>
        uint SYDATO.EB.Interop.ICxEditorReactor.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxEditorReactor.PutInnerReactor(uint i_pCrxReactor)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.RemoveInnerReactor()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortAttach(ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortSave(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.abortWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginAttach(ICxDbDraft i_pTo, string i_bsChar, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginClose(ICxDbDraft i_pDwg)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDeepCloneXlation(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDoubleClick(uint i_pclickPoint)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDwgOpen(string i_bsFileName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginInsert1(ICxDbDraft i_pTo, string i_bsBlockName, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginInsert2(ICxDbDraft i_pTo, object i_pAcGeMatrix3d, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginQuit()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginRightClick(uint i_pclickPoint)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginSave(ICxDbDraft i_pDataBase, string i_bsIntendedName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginWblock1(ICxDbDraft i_pTo, ICxDbDraft i_pFrom, object i_pAcGePoint3d)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginWblock2(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginWblock3(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.beginWblockObjects(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.cmdIUnkModified(string i_bsCommand)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.comandeered(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.commandCancelled(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.commandEnded(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.commandFailed(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.commandWillStart(string i_cmdStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.databaseConstructed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.databaseToBeDestroyed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.docFrameMovedOrResized(uint i_phwndDocFrame, bool i_vbMoved)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.dwgFileOpened(ICxDbDraft i_pDataBase, string i_bsFileName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.dxfInComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.dxfOutComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endAttach(ICxDbDraft pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endDwgOpen(string i_bsFileName, ICxDbDraft i_pDb)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.endWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.initialDwgFileOpenComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.layoutSwitched(string i_bsnewLayoutName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.lispCancelled()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.lispEnded()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.lispWillStart(string i_firstLine)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.mainFrameMovedOrResized(uint i_phwndMainFrame, bool i_vbMoved)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.modelessOperationEnded(string i_bscontextStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.modelessOperationWillStart(string i_bscontextStr)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.objectsLazyLoaded(uint i_pidArray)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.otherAttach(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.otherInsert(ICxDbDraft i_pTo, object i_pAcDbIdMapping, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.otherWblock(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.partialOpenNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.pickfirstModified()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.preXrefLockFile(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.quitAborted()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.quitWillStart()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.redirected(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.saveComplete(ICxDbDraft i_pDataBase, string i_bsActualName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.sysVarChanged(string i_bsvarName, bool i_vbsuccess)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.sysVarWillChange(string i_bsvarName)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.toolbarBitmapSizeChanged(bool i_vbLarge)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.toolbarBitmapSizeWillChange(bool i_vbLarge)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandAuto(int i_iactivity, bool i_vbstate)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandBack(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandBegin(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandControl(int i_iactivity, bool i_vboption)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandEnd(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandMark(int i_iactivity)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.undoSubcommandNumber(int i_iactivity, int i_iNum)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.unknownCommand(string i_cmdStr, uint i_pAcDbVoidPtrArray)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.viewChanged()
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.wblockNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubCommandAborted(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubCommandStart(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandAttachItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandBindItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandDetachItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandOverlayItem(ICxDbDraft i_pHost, int i_iactivity, string i_bsPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandPathItem(int i_iactivity, uint i_pblockId, string i_bsNewPath)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandReloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        void SYDATO.EB.Interop.ICxEditorReactor.xrefSubcommandUnloadItem(ICxDbDraft i_pHost, int i_iactivity, uint i_pblockId)
        {
        }

        #endregion

        #region ICxEventReactor Members

        /// <summary>
        /// ICxEventReactor members are all empty, and Active registers this object on no event
        /// proxy.
        /// </summary>
        uint SYDATO.EB.Interop.ICxEventReactor.GetInnerReactor()
        {
            return 0;
        }

        void SYDATO.EB.Interop.ICxEventReactor.PutInnerReactor(uint i_pCrxReactor)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.RemoveInnerReactor()
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortAttach(ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortSave(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.abortWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginAttach(ICxDbDraft i_pTo, string i_bsChar, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginDeepCloneXlation(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginDxfIn(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginDxfOut(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginInsert1(ICxDbDraft i_pTo, string i_bsBlockName, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginInsert2(ICxDbDraft i_pTo, object i_pAcGeMatrix3d, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginSave(ICxDbDraft i_pDataBase, string i_bsIntendedName)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginWblock1(ICxDbDraft i_pTo, ICxDbDraft i_pFrom, object i_pAcGePoint3d)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginWblock2(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginWblock3(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.beginWblockObjects(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.comandeered(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.databaseConstructed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.databaseToBeDestroyed(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.dwgFileOpened(ICxDbDraft i_pDataBase, string i_bsFileName)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.dxfInComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.dxfOutComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.endAttach(ICxDbDraft pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.endDeepClone(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.endInsert(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.endRestore(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.endWblock(ICxDbDraft i_pTo)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.initialDwgFileOpenComplete(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.otherAttach(ICxDbDraft i_pTo, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.otherInsert(ICxDbDraft i_pTo, object i_pAcDbIdMapping, ICxDbDraft i_pFrom)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.otherWblock(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.partialOpenNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.preXrefLockFile(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.redirected(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.saveComplete(ICxDbDraft i_pDataBase, string i_bsActualName)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.wblockNotice(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.xrefSubCommandAborted(ICxDbDraft i_pDataBase)
        {
        }

        void SYDATO.EB.Interop.ICxEventReactor.xrefSubCommandStart(ICxDbDraft i_pDataBase)
        {
        }

        #endregion
        #endregion


        /// <summary>
        /// These three methods forward their argument unchanged to the shared AddOnHelper instance
        /// and keep no state here.
        /// </summary>
        public void SetChildWndHandle(IntPtr childWndHandle)
        {
            SYDATO.A5.CAD.Common.AddOnHelper.Instance.SwitchChildWnd(childWndHandle);
        }

        public void SetCommandEventHandler(object sender)
        {
            SYDATO.A5.CAD.Common.AddOnHelper.Instance.SetCommandEventHandler(sender);
        }

        public void PassStartShellResult(bool bSuccess)
        {
            SYDATO.A5.CAD.Common.AddOnHelper.Instance.StartShellResult(bSuccess);
        }



        #region ICADInterface Members



        /// <summary>
        /// Plain stored value with no side effects when read or written.
        /// </summary>
        public string DragData
        {
            get;set;
        }

        #endregion

        #region ICADInterface Members

        /// <summary>
        /// Both overloads return null here; being virtual, a subclass can replace them.
        /// </summary>
        public virtual ICAD2DFile VirtualNewFile(string TemplateFileName)
        {
            return null;
        }

        public virtual ICAD2DFile VirtualNewFile(string ParentName, string TemplateFileName)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Empties the wrapper cache and removes the handlers registered through the EventSupport
        /// base. Wrappers held elsewhere are no longer found, and later lookups build new ones on
        /// demand.
        /// </summary>
        public void ClearCache()
        {
            FileCache.Clear();
            this.ClearEventHandler();
        }

        /// <summary>
        /// Both are set only by InitPath and stay null when it fails, finds no subkeys, or never
        /// runs.
        /// </summary>
        string WorkspacePath { get; set; }
        string TempPath { get; set; }

        /// <summary>
        /// Reads Profile_PATH from the last subkey under the product's local-machine key and goes
        /// two folders up from it. Example: "C:\P\cfg\profile.xml" has the parent "C:\P\cfg", whose
        /// parent "C:\P" gives WorkspacePath "C:\P\checkout~~" and TempPath "C:\P\temp~~". With no
        /// subkeys nothing is set.
        /// </summary>
        private void InitPath()
        {
            try
            {
                string profilePath;
                RegistryKey key = Registry.LocalMachine;
                RegistryKey profileKey = key.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                string[] subKeys = profileKey.GetSubKeyNames();
                if (subKeys.Length > 0)
                {
                    profilePath = profileKey.OpenSubKey(subKeys[subKeys.Length - 1]).GetValue("Profile_PATH").ToString();
                    WorkspacePath = Path.Combine(Directory.GetParent(profilePath).Parent.FullName, "checkout~~");
                    TempPath = Path.Combine(Directory.GetParent(profilePath).Parent.FullName, "temp~~");
                }
            }
            catch (Exception ex)
            {
                // A missing key, a missing value or a path without two parent folders fails with a
                // null reference, whose full text is shown in a message box; the paths then stay
                // null.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Picks one of five command sets: no user gives the logged-out state, no filtered active
        /// document the blank state, no path or a file outside the workspace tree the new-file
        /// state, and a file in that tree the checkout or check-in state, depending on
        /// checkout.xml. ActiveDocument is read several times, and each read queries the host
        /// again.
        /// </summary>
        internal void RefreshMenuStates()
        {
            System.Diagnostics.Debug.WriteLine(" RefreshMenu".PadRight(100, '='));
            if (string.IsNullOrEmpty(this.CurrentUser))
            {
                RefreshToUnLogState();
            }
            else
            {
                if (this.ActiveDocument == null)
                {
                    RefreshToBlankState();
                }
                else
                {
                    string filepath = this.ActiveDocument.GetPathName();
                    if (string.IsNullOrEmpty(filepath))
                    {
                        RefreshToNewFileState();
                    }
                    else if (this.WorkspacePath != null && Directory.GetParent(filepath).Parent != null && Directory.GetParent(filepath).Parent.Parent != null && Directory.GetParent(filepath).Parent.Parent.FullName.Equals(Directory.GetParent(this.WorkspacePath).FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities
                        // referenced by the file.
                        doc.XmlResolver = null;
                        // A missing or malformed checkout.xml throws out of this method; the
                        // reactor callers catch and log it, while Active and the CurrentUser
                        // setter let it propagate.
                        doc.Load(Path.Combine(this.WorkspacePath, "checkout.xml"));
                        XmlNode node = null;
                        foreach (XmlElement item in doc.SelectNodes("/Checkout/Item"))
                        {
                            // Both attributes must match exactly, with case-sensitive comparisons,
                            // unlike the path comparisons elsewhere in this class.
                            if (item.GetAttribute("filepath") == filepath && item.GetAttribute("username") == this.CurrentUser)
                            {
                                node = item;
                                break;
                            }
                        }
                        if (node != null)
                        {
                            RefreshToCheckoutState();
                        }
                        else
                        {
                            RefreshToCheckInState();
                        }
                    }
                    else
                    {
                        RefreshToNewFileState();
                    }
                }
            }
        }

        /// <summary>
        /// Logged-out state: only login is enabled, and check-in is disabled through
        /// EnableCheckInCommand, which also stops autosave.
        /// </summary>
        private void RefreshToUnLogState()
        {
            EnableCommandByName(strCommandNameLogin, true);
            EnableCommandByName(strCommandNameLogout, false);
            EnableCheckInCommand(false);
            EnableCommandByName(strCommandNameCheckOut,false);
            EnableCommandByName(strCommandNameCancelCheckOut, false);
            EnableCommandByName(strCommandNameSave, false);
            EnableCommandByName(strCommandNameSaveAs, false);
            EnableCommandByName(strCommandNameOption, false);
            EnableCommandByName(strCommandNameHelp, false);
        }

        /// <summary>
        /// Blank state, logged in with no filtered document: logout, options and help are enabled.
        /// Since EnableCommandByName reads the host's unfiltered active document, this still
        /// applies when a default-template document is open.
        /// </summary>
        private void RefreshToBlankState()
        {
            EnableCommandByName(strCommandNameLogin, false);
            EnableCommandByName(strCommandNameLogout, true);
            EnableCheckInCommand(false);
            EnableCommandByName(strCommandNameCheckOut,false);
            EnableCommandByName(strCommandNameCancelCheckOut, false);
            EnableCommandByName(strCommandNameSave,false);
            EnableCommandByName(strCommandNameSaveAs, false);
            EnableCommandByName(strCommandNameOption, true);
            EnableCommandByName(strCommandNameHelp, true);
        }

        /// <summary>
        /// New-file state, used for unsaved drawings and for files outside the workspace tree: like
        /// the blank state, plus Save.
        /// </summary>
        private void RefreshToNewFileState()
        {
            EnableCommandByName(strCommandNameLogin, false);
            EnableCommandByName(strCommandNameLogout, true);
            EnableCheckInCommand(false);
            EnableCommandByName(strCommandNameCheckOut, false);
            EnableCommandByName(strCommandNameCancelCheckOut, false);
            EnableCommandByName(strCommandNameSave, true);
            EnableCommandByName(strCommandNameSaveAs, false);
            EnableCommandByName(strCommandNameOption, true);
            EnableCommandByName(strCommandNameHelp, true);
        }

        /// <summary>
        /// Checkout state: every command except login and checkout is enabled, and enabling
        /// check-in also starts autosave when the server is authorized.
        /// </summary>
        private void RefreshToCheckoutState()
        {
            EnableCommandByName(strCommandNameLogin, false);
            EnableCommandByName(strCommandNameLogout, true);
            EnableCheckInCommand(true);
            EnableCommandByName(strCommandNameCheckOut, false);
            EnableCommandByName(strCommandNameCancelCheckOut, true);
            EnableCommandByName(strCommandNameSave, true);
            EnableCommandByName(strCommandNameSaveAs,true);
            EnableCommandByName(strCommandNameOption, true);
            EnableCommandByName(strCommandNameHelp, true);
        }

        /// <summary>
        /// Check-in state, a workspace file not listed for this user: checkout and save-as are
        /// enabled, while save, check-in and cancel-checkout are disabled.
        /// </summary>
        private void RefreshToCheckInState()
        {
            EnableCommandByName(strCommandNameLogin, false);
            EnableCommandByName(strCommandNameLogout, true);
            EnableCheckInCommand(false);
            EnableCommandByName(strCommandNameCheckOut, true);
            EnableCommandByName(strCommandNameCancelCheckOut, false);
            EnableCommandByName(strCommandNameSave, false);
            EnableCommandByName(strCommandNameSaveAs, true);
            EnableCommandByName(strCommandNameOption, true);
            EnableCommandByName(strCommandNameHelp, true);
        }

        #region field
        private ICxServer server = null;
        /// <summary>
        /// 获取或设置当前用户
        /// </summary>
        public string CurrentUser
        {
            get { return mCurrentUser; }
            // The menu refresh runs only when the value actually changes, compared as strings;
            // null and empty both count as logged out. The initial value is empty, so the
            // logged-out state applies until a user is set.
            set
            {
                if (mCurrentUser != value)
                {
                    mCurrentUser = value;
                    RefreshMenuStates();
                }
            }
        }
        string mCurrentUser = string.Empty;

        private ICxTarget parent = null;
        /// <summary>
        /// Filled lazily by the Application property.
        /// </summary>
        ICxApp ebApp = null;

        /// <summary>
        /// Command names passed to the session's enable and query calls; they are fields rather
        /// than constants, but nothing here reassigns them.
        /// </summary>
        string strCommandNameLogin = "CX_SYDATO_LOGIN";
        string strCommandNameLogout = "CX_SYDATO_LOGOUT";
        string strCommandNameCheckIn = "CX_SYDATO_CHECKIN";
        string strCommandNameCheckOut = "CX_SYDATO_CHECKOUT";
        string strCommandNameCancelCheckOut = "CX_SYDATO_CANCELCHECKOUT";
        string strCommandNameSave = "CX_SYDATO_SAVE";
        string strCommandNameSaveAs = "CX_SYDATO_SAVEAS";
        string strCommandNameOption = "CX_SYDATO_OPTION";
        string strCommandNameHelp = "CX_SYDATO_HELP";
        #endregion

        #region ICAD2DInterface 成员

        /// <summary>
        /// Returns a new array copy of the cache, so it can include wrappers created only from
        /// paths, such as history entries, and not just documents open in the host.
        /// </summary>
        public ICADFile[] GetOpenedFile()
        {
            return FileCache.ToArray();
        }

        #endregion
    }

    #endregion
}
