using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.Collection;
using SYDATO.A5.EventSupport;
using SYDATO.EB.Interop;

namespace SYDATO.A5.CADIntegration.EB.Implement
{
    /// <summary>
    /// One EB drawing for the 2D contract: its document (or, until the drawing opens, only its
    /// path), title block and frame through the paper info, BOM rows through the paper's BOM table,
    /// and saving through the host application. CADFile adds what depends on the host version.
    /// </summary>
    public abstract class CADFileBase : EventSupport<ICADFileEvent>, ICAD2DFile
    {
        const int CXMESSAGE_USER = 2048 + 1;		// 用户定义命令消息
        private string filePath;

        public CADFileBase(string filepath, ICxApp ebapp)
        {
            filePath = filepath;
            Application = ebapp;
        }

        public CADFileBase(ICxDocument document, ICxApp ebapp)
        {
            Document = document;
            Application = ebapp;
        }

        /// <summary>
        /// The host's document; null for a file known only by its path until the drawing opens.
        /// </summary>
        public ICxDocument Document { get; set; }

        protected ICxApp Application { get; private set; }

        /// <summary>
        /// True from a save until the host reports it complete (saveComplete).
        /// </summary>
        public bool IsBusy { get; set; }

        public abstract bool VirtualIsNew();
        public abstract bool VirtualReadonly { get; set; }
        public abstract void VirtualRefresh(ICxDocument document);
        public abstract void VirtualCloseFile();

        #region ICADFile 成员

        /// <summary>
        /// The title without folder and extension ("D:\w\a.exb" gives "a"); a title without a
        /// backslash, as a new drawing has, is returned as it is.
        /// </summary>
        public string Name
        {
            get
            {
                if (Document == null)
                    return filePath == null ? null : Path.GetFileNameWithoutExtension(filePath);
                string title = Document.TitleName;
                if (title != null && title.Contains(@"\"))
                    return Path.GetFileNameWithoutExtension(title);
                return title;
            }
        }

        string m_DefaultExtName = "*.cxp";
        /// <summary>
        /// The extension of the drawing's template, as the newer add-on maps it; unknown
        /// templates give the settable fallback.
        /// </summary>
        public string DefaultExtName
        {
            get
            {
                if (Document == null) return "";
                ICxTemplate templ = Document.GetTemplate();
                if (templ == null) return "";
                string template_id = templ.TemplateID;
                if (template_id == "ID_DFT_TMPL")
                    return "exb";
                else if (template_id == "ID_CAPP_TMPL")
                    return "cxp";
                else if (template_id == "ID_TPL_TMPL")
                    return "txp";
                return m_DefaultExtName;
            }
            set { m_DefaultExtName = value; }
        }

        /// <summary>
        /// The document's path once it has one, else the path this file was made for (or set
        /// after a save, see CADInterface.saveComplete).
        /// </summary>
        public string FilePath
        {
            get
            {
                string path = Document == null ? null : Document.GetPathName();
                return string.IsNullOrEmpty(path) ? filePath : path;
            }
            set { filePath = value; }
        }

        public bool NeedSaveToServer { get; set; }

        public bool IsExist
        {
            get { return FilePath != null && File.Exists(FilePath); }
        }

        public bool IsOpen
        {
            get { return Document != null; }
        }

        /// <summary>
        /// The drawing database's modify flag.
        /// </summary>
        public bool IsDirty
        {
            get { return Document != null && Document.GetDataBase().ModifyFlag; }
            set
            {
                if (Document != null)
                    Document.GetDataBase().ModifyFlag = value;
            }
        }

        public bool IsNew
        {
            get { return VirtualIsNew(); }
        }

        public bool Changed
        {
            get { return IsDirty; }
        }

        public bool IsSaved
        {
            get { return !IsNew && IsExist; }
        }

        public bool ReadOnly
        {
            get { return VirtualReadonly; }
            set { VirtualReadonly = value; }
        }

        public void Active()
        {
            if (Document == null) return;
            Application.ActiveDocument(Document);
            EventSender.OnFileActive();
        }

        /// <summary>
        /// Opens the drawing at FilePath; the host's documentCreated then joins the document to
        /// this file (CADInterface.GetFileByDocument). An open drawing is activated.
        /// </summary>
        public void Open()
        {
            if (Document != null)
            {
                Active();
                return;
            }
            Application.OpenFile(FilePath, true);
        }

        /// <summary>
        /// Handlers may cancel; OnFileAfterClose follows from the host (documentToBeDestroyed).
        /// </summary>
        public void Close()
        {
            if (Document == null) return;
            bool cancel = false;
            EventSender.OnFileBeforeClose(ref cancel);
            if (!cancel)
                VirtualCloseFile();
        }

        /// <summary>
        /// Saves a changed drawing to its own path in the version it was opened with. A new
        /// drawing has no path to save to, and an unchanged one nothing to save: both give false.
        /// </summary>
        public bool Save()
        {
            if (Document == null || IsNew || !IsDirty)
                return false;
            EventSender.OnFileSave();
            return SaveFile(Document.GetOpenedFileVersion(), FilePath);
        }

        public void Refresh()
        {
            if (Document != null)
                VirtualRefresh(Document);
        }

        /// <summary>
        /// Saves in the version the drawing was opened with.
        /// </summary>
        public bool SaveAs(string newpath)
        {
            if (Document == null)
                return false;
            return SaveFile(Document.GetOpenedFileVersion(), newpath);
        }

        /// <summary>
        /// Saves as an image (0) or a drawing (1) of the new path's extension, in the first (the
        /// newest) of CADInterface's save types for it: "x.dxf" as a drawing is AutoCAD 2010 DXF.
        /// </summary>
        public bool SaveAs(string newpath, int extType)
        {
            if (Document == null)
                return false;
            string ext = "(*" + Path.GetExtension(newpath).ToLower() + ")";
            IDictionary types = AddOnHelper.Instance.CADInterface.GetSaveDrawingTypes();
            foreach (string name in types.Keys)
            {
                int type = Convert.ToInt32(types.ValueByKey(name));
                // Codes from 1000 are the image and exchange formats (IGES, bitmap).
                if (name.EndsWith(ext, StringComparison.OrdinalIgnoreCase) && (type >= 1000) == (extType == 0))
                    return SaveFile(type, newpath);
            }
            return false;
        }

        /// <summary>
        /// The host saves its active drawing, so this one is activated first.
        /// </summary>
        private bool SaveFile(int type, string path)
        {
            IsBusy = true;
            Application.ActiveDocument(Document);
            Application.SaveFile(type, path, true);
            return !IsDirty;
        }

        /// <summary>
        /// A watermark needs the host's watermark manager with the digimark plug-in, which EB's
        /// interface here does not reach: the drawing stays as it is.
        /// </summary>
        public void SetWatermark(string text)
        {
        }

        public void ExecuteCommandByName(string CommandName)
        {
            if (Document == null) return;
            ICxTarget session = Document.GetSession() as ICxTarget;
            if (session == null) return;
            ICxMessage message = new SpMessage();
            message.sParam = CommandName;
            message.Message = CXMESSAGE_USER;
            CXMSGRET result = CXMSGRET.CXMSGRET_Ignore;
            session.RespondMessage(message, session, ref result);
        }

        public void EnableCommandByName(string CommandName, bool bEnable)
        {
            if (Document != null)
                Document.GetSession().EnableCommmand(CommandName, bEnable);
        }

        public bool IsCommandEnable(string CommandName)
        {
            return Document != null && Document.GetSession().IsCommandEnable(CommandName);
        }

        public object SaveTarget { get; set; }

        /// <summary>
        /// A 2D drawing is a 工程图 (1).
        /// </summary>
        public int FileType
        {
            get { return 1; }
        }

        #endregion

        #region ICAD2DFile 成员

        private ICxPaperInfo PaperInfo
        {
            get { return Paper.GetDictionary().GetItem("PaperInfo") as ICxPaperInfo; }
        }

        private ICxDbPaper Paper
        {
            get { return (Document.GetDataBase() as ICxDbDraft).GetCurPaper(); }
        }

        private static IDictionary Attributes(object block)
        {
            IDictionary result = new Dictionary();
            ICxDbObjColl coll = (block as ICxDbBlkReference).GetAttributes();
            int pos = coll.GetHeadPosition();
            // A position of 0 ends the walk; GetNext advances it.
            while (pos != 0)
            {
                ICxAttribute attr = coll.GetNext(ref pos) as ICxAttribute;
                result.Add(attr.GetTag(), attr.GetValue());
            }
            return result;
        }

        /// <summary>
        /// Title block attributes, tag to value; empty without a document or on any error.
        /// </summary>
        public IDictionary GetBlockTitle()
        {
            try
            {
                return Document == null ? new Dictionary() : Attributes(PaperInfo.ReltnCurTitle);
            }
            catch
            {
                return new Dictionary();
            }
        }

        public IDictionary GetBlockFrame()
        {
            try
            {
                return Document == null ? new Dictionary() : Attributes(PaperInfo.ReltnCurFrame);
            }
            catch
            {
                return new Dictionary();
            }
        }

        /// <summary>
        /// Keys are tags, values strings; all are set on the paper info, then written at once.
        /// </summary>
        public bool UpdateBlockTitle(IDictionary dic)
        {
            try
            {
                if (Document == null) return false;
                ICxPaperInfo paperinfo = PaperInfo;
                foreach (string key in dic.Keys)
                    paperinfo.SetAttListValOfCurTitle(key, (string)dic.ValueByKey(key));
                paperinfo.WriteAttListToEntity();
                Refresh();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool UpdateFrame(IDictionary dic)
        {
            try
            {
                if (Document == null) return false;
                ICxPaperInfo paperinfo = PaperInfo;
                foreach (string key in dic.Keys)
                    paperinfo.SetAttListValOfCurFrame(key, (string)dic.ValueByKey(key));
                paperinfo.WriteAttListToEntity();
                Refresh();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The BOM table's header names without spaces ("序 号" is 序号), to their columns.
        /// </summary>
        private static Dictionary<string, uint> Headers(ICxDataTable table)
        {
            var headers = new Dictionary<string, uint>();
            for (uint index = 0; index < table.GetHeaderSize(); index++)
            {
                string name;
                uint id;
                table.GetHeaderAt(index, out name, out id);
                if (!string.IsNullOrEmpty(name))
                    headers[name.Replace(" ", "").Replace("　", "")] = index;
            }
            return headers;
        }

        private static void Fill(ICxDataItem item, Dictionary<string, uint> headers, IDictionary dic)
        {
            foreach (string key in dic.Keys)
                if (headers.ContainsKey(key))
                    item.SetContentAt(headers[key], (string)dic.ValueByKey(key));
        }

        /// <summary>
        /// Appends a BOM row; keys are header names. A drawing without a BOM table gets one from
        /// the host's command that inserts an empty row, and that row is filled. Without 序号 the
        /// row numbers on from the last row.
        /// </summary>
        public bool AddBOMDetail(IDictionary dic)
        {
            try
            {
                if (Document == null) return false;
                bool isAddNewTable = false;
                ICxBomTable bom = Paper.GetBomTable();
                if (bom == null)
                {
                    isAddNewTable = true;
                    ExecuteCommandByName("CX_DFT_charukonghang");
                    bom = Paper.GetBomTable();
                    if (bom == null) return false;
                }
                ICxDataTable table = bom.ReltnDataTable;
                var headers = Headers(table);
                int no = 0;
                if (headers.ContainsKey("序号") && table.GetItemCount() > 0)
                    int.TryParse(table.GetItemAt(table.GetItemCount() - 1).GetContentAt(headers["序号"]), out no);
                if (!dic.ContainsKey("序号"))
                    dic.Add("序号", (no + 1).ToString());
                if (isAddNewTable)
                {
                    Fill(table.GetItemAt(0), headers, dic);
                }
                else
                {
                    DataItem item = new DataItem();
                    item.ResetSize(table.GetHeaderSize());
                    Fill(item, headers, dic);
                    table.AddItem(item);
                }
                (bom as ICxDbEntity).Generate();
                Refresh();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// RowNo is zero-based; keys without a matching header are ignored.
        /// </summary>
        public bool UpdateBOMDetail(int RowNo, IDictionary dic)
        {
            try
            {
                if (Document == null) return false;
                ICxBomTable bom = Paper.GetBomTable();
                ICxDataTable table = bom.ReltnDataTable;
                Fill(table.GetItemAt((uint)RowNo), Headers(table), dic);
                (bom as ICxDbEntity).Generate();
                Refresh();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The first row where any one of the given columns holds the given value; -1 when none
        /// does, or without a table.
        /// </summary>
        public int GetBOMRowNo(IDictionary dic)
        {
            try
            {
                if (Document == null) return -1;
                ICxBomTable bom = Paper.GetBomTable();
                if (bom == null) return -1;
                ICxDataTable table = bom.ReltnDataTable;
                var headers = Headers(table);
                for (uint i = 0; i < table.GetItemCount(); i++)
                {
                    ICxDataItem item = table.GetItemAt(i);
                    foreach (string key in dic.Keys)
                        if (headers.ContainsKey(key) && item.GetContentAt(headers[key]) == (string)dic.ValueByKey(key))
                            return (int)i;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        #endregion
    }
}
