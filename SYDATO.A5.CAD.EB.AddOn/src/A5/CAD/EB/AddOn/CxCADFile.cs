/*
 * Adapts one host drawing document to the ICxCADFile interface. It covers naming and path queries,
 * activation, open and close, save and save-as with a numeric format code, and reading and writing
 * the title block, frame and BOM table of the current paper. The title block and frame are reached
 * through the paper's "PaperInfo" dictionary item. Application and engine calls go through the
 * AddOnHelper singleton. SaveTypes lazily builds DicTypes, and SaveAs needs that map. The BOM
 * methods share dicHeaders, which maps space-stripped header names to column indexes. Edits are
 * applied with Generate and RefreshDoc. Most methods catch every exception and return false, -1 or
 * an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.Collection;
using SYDATO.EB.Interop;
using IDictionary = SYDATO.A5.CAD.Integration.Common.IDictionary;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("904887EA-D30C-44C0-9B8D-7C1906AB7849")]
    [ComVisible(false)]
    public class CxCADFile : ICxCADFile
    {

        /// <summary>
        /// Kept between Save calls: while it is non-null, Save on a document without a path neither
        /// shows the dialog again nor saves, and returns true.
        /// </summary>
        SaveNewFilesDialog SaveDialog;
        /// <summary>
        /// Maps each save-type description to its code as text; it stays null until the SaveTypes
        /// getter runs.
        /// </summary>
        private Dictionary<string, string> DicTypes = null;
        /// <summary>
        /// If this is set to non-null before SaveTypes is first read, the getter returns it as is
        /// and DicTypes is never built.
        /// </summary>
        public string[] mSaveTypes = null;//保存的类型描述

        public CxCADFile(ICxDocument document)
        {
            // Document may be null here; most members test it and return an empty or false result.
            // Open can assign it later.
            Document = document;
        }

        #region ICxCADFile 成员

        internal ICxDocument Document
        {
            get;
            private set;
        }

        public string IteratorNo
        {
            get;
            set;
        }
        public string Name
        {
            get
            {
                if (Document == null)
                {
                    return string.Empty;
                }
                else
                {
                    return GetName(Document.TitleName);
                }
            }
        }
        private string GetName(string originalName)
        {
            // Only names containing a backslash are treated as paths. For example, "dir\part.exb"
            // gives "part", while "part.exb" is returned unchanged, extension included.
            if (originalName.Contains(@"\"))
            {
                return Path.GetFileNameWithoutExtension(originalName);
            }
            else
            {
                return originalName;
            }
        }
        public string FullName
        {
            get
            {
                if (Document == null)
                    return string.Empty;
                // Save and FileType treat an empty result as a document that has no file yet.
                return Document.GetPathName();
            }
        }

        public object DragData { get; set; }

        /// <summary>
        /// When set, this must be one of the SaveTypes descriptions; SaveAs turns it into a code
        /// through DicTypes.
        /// </summary>
        public string SaveType{set; get;}

        /// <summary>
        /// Built on first read and cached, together with DicTypes, which SaveAs reads through it.
        /// </summary>
        public string[] SaveTypes
        {
            get
            {
                if (mSaveTypes != null)
                {
                    return mSaveTypes;
                }
                else
                {
                    // Codes are stored as text because SaveAs matches the opened file version
                    // against them as strings and parses the chosen one with Convert.ToInt32.
                    DicTypes = new Dictionary<string, string>();
                    DicTypes.Add("电子图板2018文件 (*.exb)", "16");
                    DicTypes.Add("电子图板2015文件 (*.exb)", "15");
                    DicTypes.Add("电子图板2013文件 (*.exb)", "12");
                    DicTypes.Add("电子图板2018模板 (*.tpl)", "34");

                    // 设置dwg
                    DicTypes.Add("AutoCAD 2013 Drawing(*.dwg)", "112");
                    DicTypes.Add("AutoCAD 2010 Drawing(*.dwg)", "111");
                    DicTypes.Add("AutoCAD 2007 Drawing(*.dwg)", "110");
                    DicTypes.Add("AutoCAD 2004 Drawing(*.dwg)", "109");
                    DicTypes.Add("AutoCAD 2000 Drawing(*.dwg)", "108");

                    // 设置dxf
                    DicTypes.Add("AutoCAD 2013 DXF(*.dxf)", "132");
                    DicTypes.Add("AutoCAD 2010 DXF(*.dxf)", "131");
                    DicTypes.Add("AutoCAD 2007 DXF(*.dxf)", "130");
                    DicTypes.Add("AutoCAD 2004 DXF(*.dxf)", "129");
                    DicTypes.Add("AutoCAD 2000 DXF(*.dxf)", "128");

                    // The array has 50 slots but only the 14 descriptions above are written, so
                    // every later slot is null.
                    mSaveTypes = new string[50];
                    int idx = 0;
                    foreach (var key in DicTypes.Keys)
                    {
                        mSaveTypes[idx] = key;
                        idx++;
                    }
                    return mSaveTypes;
                }
            }
        }

        public string SaveNewFilePath
        {
            get
            {
                // Each read of this property creates the "checkout~~\Temp" folder under the
                // engine's configuration path if it does not exist.
                var PathUnderServer = AddOnHelper.Instance.Engine.AddonEAPConfigurationPath();

                var PathUnderCheckout = Path.Combine(PathUnderServer, @"checkout~~\Temp");
                if (!Directory.Exists(PathUnderCheckout))
                    Directory.CreateDirectory(PathUnderCheckout);
                return PathUnderCheckout;
            }
        }

        public string FileType
        {
            get
            {
                // With no path, the template-based default is used. Otherwise the extension loses
                // its dot, e.g. "x\part.dwg" gives "dwg".
                if (string.IsNullOrEmpty(FullName))
                    return DefaultExtName;

                return Path.GetExtension(FullName).TrimStart(new char[] { '.' });
            }
        }

        public bool Changed
        {
            get
            {
                // Unlike its neighbours, this does not check Document, so Document must be
                // non-null before reading it.
                return Document.GetDataBase().ModifyFlag;
            }
        }

        public bool IsNew
        {
            get
            {
                if (Document != null)
                {
                    // Any path that does not name an existing file, including an empty one, counts
                    // as new. A null Document counts as not new.
                    if (!File.Exists(Document.GetPathName()))
                    {
                        return true;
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
        }

        public bool ReadOnly
        {
            get
            {
                if (Document != null)
                {
                    return Document.IsReadOnly;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Active()
        {
            if (Document != null)
            {

                // pServer is filled through the ref argument of GetCxServer.
                ICxServer pServer = null;
                AddOnHelper.Instance.CADApplication.GetCxServer(ref pServer);
                AddOnHelper.Instance.CADApplication.ActiveDocument(Document);
                // The result tells whether the host now reports this document as active, not
                // whether the activation call itself returned normally.
                return pServer.GetActiveDocument().Equals(Document);
            }
            else
            {
                return false;
            }
        }

        public void DragDrop(object Data)
        {
            AddOnHelper.Instance.Engine.DragDrop(Data);
        }



        public bool Open()
        {

            // With a document already attached, Open only activates it. Otherwise it keeps
            // whatever AddOnHelper.Open returns for FullName, and success means a document came
            // back.
            if (Document != null) return ((ICxCADFile)this).Active();

            Document = AddOnHelper.Instance.Open(FullName);
            return Document != null;
        }

        public bool Close(bool erase = false)
        {
            // False is returned only for a null Document. AddOnHelper.Close is given this wrapper
            // rather than the document itself.
            if (Document == null)
                return false;

            AddOnHelper.Instance.Close(this);
            return true;
        }

        public bool Erase()
        {
            // Returns true whatever AddOnHelper.Erase does, unless that call throws.
            AddOnHelper.Instance.Erase(this);
            return true;
        }

        public bool Save()
        {
            try
            {
                if (Document != null)
                {
                    // A document without a path goes through the naming dialog; one with a path is
                    // saved in place through SaveAs.
                    if (string.IsNullOrEmpty(FullName))
                    {

                        if (null == SaveDialog)
                        {
                            SaveDialog = new SaveNewFilesDialog();

                            if (SaveDialog.SaveFile(Name) == DialogResult.OK)
                            {
                                // For example, a typed name "part1" saves to
                                // "<SaveNewFilePath>\part1.exb". The dialog object is kept
                                // afterwards, so later Save calls on a still-unnamed document
                                // return true at once.
                                return ((ICxCADFile)this).SaveAs(Path.Combine(SaveNewFilePath, SaveDialog.FileName + ".exb"));
                            }
                            else if (SaveDialog.DialogResult == DialogResult.Cancel)
                            {
                                // Dropping the dialog on Cancel makes the next Save ask again.
                                SaveDialog = null;
                                return false;
                            }

                        }
                        // This is reached when the dialog was already kept, or when it returned
                        // neither OK nor Cancel; nothing is saved in either case.
                        return true;
                    }
                    else
                        return ((ICxCADFile)this).SaveAs(FullName);
                }
                // A null Document reports success without saving anything.
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The initial value and the setter only matter when the template ID matches none of the
        /// three IDs below; a null Document or template gives "" instead.
        /// </summary>
        string m_DefaultExtName = "*.cxp";
        public string DefaultExtName
        {
            get
            {
                if (Document == null) return "";
                ICxTemplate templ = Document.GetTemplate();
                if (templ == null) return "";
                string template_id = templ.TemplateID;
                // For example, a document built on "ID_CAPP_TMPL" gives "cxp", so FileType on an
                // unsaved one of these reports "cxp".
                if (template_id == "ID_DFT_TMPL")
                {
                    return "exb";
                }
                else if (template_id == "ID_CAPP_TMPL")
                {
                    return "cxp";
                }
                else if (template_id == "ID_TPL_TMPL")
                {
                    return "txp";
                }

                return m_DefaultExtName;
            }
            set { m_DefaultExtName = value; }
        }

        public bool SaveAs(string newpath)
        {
            // With SaveType null the file keeps the version it was opened with, when that is one of
            // the listed codes; otherwise save type 16 is used.
            int savetype = 16;
            try
            {
                // Reading SaveTypes here builds DicTypes before the lookups below use it.
                string[] knownTypes = SaveTypes;
                if (SaveType == null)
                {
                    int version = Document.GetOpenedFileVersion();
                    if (!DicTypes.ContainsValue(version.ToString()))
                    {
                        savetype = 16;
                    }
                    else
                    {
                        // For example, a file opened with version 110 is saved again as 110.
                        savetype = version;
                    }
                }
                else
                {
                    // SaveType must be one of the SaveTypes descriptions, e.g. "AutoCAD 2007
                    // DXF(*.dxf)" gives 130. An unknown key lands in the catch and uses 16.
                    savetype = Convert.ToInt32(DicTypes[SaveType]);
                }
            }
            catch (Exception)
            {
                savetype = 16;
            }
            if (Document != null)
            {
                ((ICxCADFile)this).Active();

                AddOnHelper.Instance.CADApplication.SaveFileAs(savetype, newpath, true);//电子图板输入输出
                // Success is read from the modify flag after saving, not from SaveFileAs; a
                // document still flagged as modified reports false.
                return !((ICxCADFile)this).Changed;
            }

            return false;
        }

        public bool CanInsertChild(string childFile)
        {
            // Child-file queries and edits report no support with false or an empty array;
            // InsertChildFile instead shows a message.
            return false;
        }

        public ICxCADFile[] RelatedFile
        {
            get
            {
                return new ICxCADFile[0];
            }
        }

        public bool InsertChildFile(string childFileName)
        {
            // It still returns true after showing the message, although nothing is inserted.
            ExMessage.Information("类型为exb的文件无法进行插入当前装配操作！");
            return true;
        }

        public bool RenameChildFile(string oldRelatedFileName, string newRelatedFileName)
        {
            return false;
        }

        public bool ReplaceChildFile(string oldRelatedFileName, string newRelatedFileName)
        {
            return false;
        }

        public bool DeleteChildFile(string relatedFileName)
        {
            return false;
        }

        public bool UpdateTitleBlock(string blockname, string value)
        {
            throw new NotImplementedException();
        }

        public bool UpdataProperty(string propertyName, object value)
        {
            throw new NotImplementedException();
        }

        public bool AddProperty(string propertyName, object value, EnumPropertyType type)
        {
            throw new NotImplementedException();
        }

        public bool DeleteProperty(string propertyName)
        {
            throw new NotImplementedException();
        }

        public ICxCADRetrieveResult Retrieve(out ICxCADRetrieveError error)
        {
            throw new NotImplementedException();
        }

        public ICxCADRetrieveResult RetrieveRelation(out ICxCADRetrieveError error)
        {
            // Returns no result and no error object.
            error = null;
            return null;
        }

        public bool UpdateCommonInfo(IDictionary dic)
        {
            // The dictionary is not read; the call always reports success.
            return true;
        }

        public string[] GetBlockTitle()
        {
            try
            {
                if (Document != null)
                {
                    // The chain runs database, draft, current paper, paper dictionary, the
                    // "PaperInfo" item, and the title block reference; any null along it throws
                    // into the catch below.
                    ICxDataBase database = Document.GetDataBase();
                    ICxDbDraft curpaperdb = database as ICxDbDraft;
                    var varpaper = curpaperdb.GetCurPaper();

                    var curpaper = varpaper as ICxDbPaper;

                    ICxDbDictionary dict = curpaper.GetDictionary();

                    ICxPaperInfo paperinfo = dict.GetItem("PaperInfo") as ICxPaperInfo;
                    // There are 100 slots and unused ones stay null; a title with more than 100
                    // attributes overflows into the catch, which returns 50 nulls.
                    string[] result = new string[100];

                    ICxDbBlkReference blockref = paperinfo.ReltnCurTitle as ICxDbBlkReference;


                    ICxDbObjColl coll = blockref.GetAttributes();
                    ulong n = 0;
                    long pos = coll.GetHeadPosition();
                    // GetNext returns the item at pos and advances pos; a position of 0 ends the
                    // walk.
                    while (pos != 0)
                    {
                        ICxAttribute attr = coll.GetNext(ref pos) as ICxAttribute;
                        string tag = attr.GetTag();
                        string value = attr.GetValue();
                        // For example, tag "NAME" with value "A1" is stored as "NAME|A1".
                        result[n] = tag + "|" + value;
                        n++;
                    }
                    return result;
                }
                else
                {

                    return new string[50];
                }
            }
            catch
            {
                return new string[50];
            }
        }
        /// <summary>
        /// 刷新文档
        /// </summary>
        private void RefreshDoc()
        {
            // Returns quietly if the database is not a draft. The preview image is requested only
            // for the call's effect on the view; the returned image is not used.
            ICxDocument docCur = Document;
            ICxDbDraft draw = (docCur.GetDataBase() as ICxDbDraft);
            if (draw == null) return;
            ICxVisualManager pVsmn = null;
            docCur.GetSession().GetVisualManager(ref pVsmn);
            ICxDbImage previewImage;
            pVsmn.GetPreviewImage2(draw, 1, 1, out previewImage);
        }
        public bool UpdateBlockTitle(IDictionary dic)
        {
            try
            {
                if (Document != null)
                {
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();
                    var dict = curpaper.GetDictionary();
                    ICxPaperInfo paperinfo = dict.GetItem("PaperInfo") as ICxPaperInfo;

                    var blockref = paperinfo.ReltnCurTitle as ICxDbBlkReference;


                    ICxDbObjColl coll = blockref.GetAttributes();
                    foreach (var key in dic.Keys)
                    {
                        // Each value is cast to string, so a non-string value throws and the
                        // method returns false. Keys set before that point are not written to the
                        // entity.
                        paperinfo.SetAttListValOfCurTitle(key, (string)dic.ValueByKey(key));
                    }
                    // The attribute list is written to the title entity once, after all keys are
                    // set, and then the view is refreshed.
                    paperinfo.WriteAttListToEntity();
                    RefreshDoc();
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public IDictionary GetBlockFrame()
        {
            try
            {

                if (Document != null)
                {
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();
                    var dict = curpaper.GetDictionary();
                    ICxPaperInfo paperinfo = dict.GetItem("PaperInfo") as ICxPaperInfo;
                    IDictionary result = new Dictionary();

                    var blockref = paperinfo.ReltnCurFrame as ICxDbBlkReference;


                    ICxDbObjColl coll = blockref.GetAttributes();
                    long pos = coll.GetHeadPosition();
                    // The loop runs while pos is positive, and each attribute's tag becomes a key
                    // holding its value.
                    while (pos > 0)
                    {
                        var val = coll.GetNext(ref pos);
                        var attr = val as ICxAttribute;

                        result.Add(attr.GetTag(), attr.GetValue());
                    }

                    return result;
                }
                else
                {
                    return new Dictionary();
                }
            }
            catch
            {
                return new Dictionary();
            }
        }

        public bool UpdateFrame(IDictionary dic)
        {
            try
            {
                if (Document != null)
                {
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();
                    var dict = curpaper.GetDictionary();
                    ICxPaperInfo paperinfo = dict.GetItem("PaperInfo") as ICxPaperInfo;

                    foreach (var key in dic.Keys)
                    {
                        // Works like UpdateBlockTitle, but against the current frame's attribute
                        // list instead of the title's.
                        paperinfo.SetAttListValOfCurFrame(key, (string)dic.ValueByKey(key));
                    }
                    paperinfo.WriteAttListToEntity();
                    RefreshDoc();
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool AddBOMDetail(IDictionary dic)
        {
            try
            {
                if (Document != null)
                {
                    bool isAddNewTable = false;
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();

                    ICxBomTable bom = curpaper.GetBomTable();
                    // If the paper has no BOM table, a host command is run by name to create one
                    // and the table is read again. Still none means false.
                    if (bom == null)
                    {
                        // A freshly created table gets its first row filled in place through
                        // UpdateBOMDetail(0, …) instead of having a row appended.
                        isAddNewTable = true;
                        ExecuteCommandByName("CX_DFT_charukonghang");
                        bom = curpaper.GetBomTable();

                        if (bom == null)
                        {
                            return false;
                        }
                    }

                    ICxDataTable table = bom.ReltnDataTable;
                    var headcount = table.GetHeaderSize();

                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::HeaderCount", headcount.ToString()));
                    // The header cache is built only while empty. Both ASCII and full-width spaces
                    // are removed, so a header "序 号" matches the key "序号", and callers' keys must
                    // use this stripped form.
                    if (dicHeaders.Count <= 0)
                    {
                        for (ulong index = 0; index < headcount; index++)
                        {
                            string header_name = "";
                            ulong width = 0;
                            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::ReadyToGetHeaderName", DateTime.Now.ToString()));
                            table.GetHeaderAt(index, out header_name, out width);
                            if (!string.IsNullOrEmpty(header_name))
                            {
                                var saved_header_name = header_name.Replace(" ", "").Replace("　", "");
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::HeaderName", saved_header_name));

                                // Two headers that strip to the same name make Add throw, which
                                // ends the method with false.
                                dicHeaders.Add(saved_header_name, index);
                            }
                        }
                    }

                    var item = table.GetItemAt(table.GetItemCount() - 1);
                    //寻找指定表头
                    int no = 0;
                    // The number comes from column 0 of the last row, not from the cached "序号"
                    // column index. Text that does not parse leaves it at 0. For example, a last
                    // row showing "7" makes the new row "8".
                    if (dicHeaders.ContainsKey("序号"))
                    {
                        try
                        {
                            no = int.Parse(item.GetContentAt(0));
                        }
                        catch
                        { }
                    }
                    // A caller-supplied "序号" value is used as given; otherwise the computed number
                    // is added to the caller's own dictionary.
                    if (!dic.ContainsKey("序号"))
                    {
                        dic.Add("序号", (no + 1).ToString());
                    }
                    if (isAddNewTable)
                    {
                        Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::StartUpdateFirstRow", DateTime.Now.ToString()));
                        UpdateBOMDetail(0, dic);
                    }
                    else
                    {
                        Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::StartUpdateSpecifyRow", DateTime.Now.ToString()));

                        // The data item is created from a COM class ID. If no object comes back,
                        // the call below throws and the method returns false.
                        ICxDataItem newitem = GetActiveXObject(new Guid("58C6BDFA-F191-48B5-8E42-55AB111E4D6C")) as ICxDataItem;
                        // Sizing the item to the header count keeps every cached column index
                        // within range for SetContentAt.
                        newitem.ResetSize(headcount);
                        foreach (var key in dicHeaders.Keys)
                        {
                            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::GetHeaderName", key));
                        }
                        foreach (var key in dic.Keys)
                        {
                            if (dicHeaders.ContainsKey(key))
                            {
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::UpdateCellOK", key));
                                // Only keys that match a cached header are written; the others are
                                // only logged.
                                newitem.SetContentAt(dicHeaders[key], (string)dic.ValueByKey(key));
                            }
                            else
                            {
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "AddBOMDetail::UpdateCellFail", key));
                            }
                        }
                        // The new row is appended after the last existing row.
                        table.AddItem(newitem);
                    }


                    ICxDbEntity obj = bom as ICxDbEntity;
                    obj.Generate();//这个是为了应用修改
                    RefreshDoc();
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch
            {
                return false;
            }

        }

        public void ExecuteCommandByName(string CommandName)
        {
            // Nothing happens when Document is null or its session is not a target. pResult starts
            // as Ignore and is not read after the call.
            if (Document != null)
            {
                ICxTarget pTarget = Document.GetSession() as ICxTarget;
                if (pTarget != null)
                {
                    ICxMessage pMessage = new SpMessage();
                    pMessage.sParam = CommandName;

                    pMessage.Message = (uint)CXMSG.CXMSG_EXECUTE_COMMAND_BY_NAME;
                    CXMSGRET pResult = CXMSGRET.CXMSGRET_Ignore;
                    pTarget.RespondMessage(pMessage, pTarget, ref pResult);
                }
            }
        }
        public object GetActiveXObject(Guid clsid)
        {
            Type type = System.Type.GetTypeFromCLSID(clsid);
            // Returns null when no type comes back for the CLSID; otherwise the instance is
            // created, and that can throw if the class cannot be created.
            if (type == null) return null;

            return System.Activator.CreateInstance(type);
        }

        public bool UpdateBOMDetail(int RowNo, IDictionary dic)
        {
            try
            {
                if (Document != null)
                {
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();
                    ICxBomTable bom = curpaper.GetBomTable();

                    ICxDataTable table = bom.ReltnDataTable;

                    // RowNo is zero-based and is cast to uint, so a negative number becomes a very
                    // large index. A missing table or row throws here, and the method returns
                    // false.
                    ICxDataItem orgitem = table.GetItemAt((uint)RowNo);
                    var headcount = table.GetHeaderSize();


                    if (dicHeaders.Count <= 0)
                    {
                        for (ulong index = 0; index < headcount; index++)
                        {
                            string header_name = "";
                            ulong width = 0;
                            table.GetHeaderAt(index, out header_name, out width);
                            if (!string.IsNullOrEmpty(header_name))
                            {
                                var saved_header_name = header_name.Replace(" ", "").Replace("　", "");
                                dicHeaders.Add(saved_header_name, index);
                            }
                        }
                    }
                    foreach (var key in dic.Keys)
                    {
                        // Keys that are not cached headers are skipped without notice.
                        if (dicHeaders.ContainsKey(key))
                        {

                            orgitem.SetContentAt(dicHeaders[key], (string)dic.ValueByKey(key));
                        }

                    }

                    ICxDbEntity entity = bom as ICxDbEntity;
                    entity.Generate();//这个是为了应用修改
                    RefreshDoc();
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool DeleteBOMDetail(int RowNo)
        {
            try
            {
                if (Document != null)
                {
                    var curpaper = (Document.GetDataBase() as ICxDbDraft).GetCurPaper();
                    ICxBomTable bom = curpaper.GetBomTable();

                    ICxDataTable table = bom.ReltnDataTable;
                    long val = 0;
                    // The row index is cast from int, and the two false flags are passed as shown;
                    // the out value is not read.
                    table.RemoveItemByIndex((ulong)RowNo, false, false, out val);
                    ICxDbEntity entity = bom as ICxDbEntity;
                    entity.Generate();//这个是为了应用修改
                    RefreshDoc();
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shared by every BOM method. It is built once from whichever table is read first and is
        /// not rebuilt afterwards, even if a later table has different headers.
        /// </summary>
        private Dictionary<string, ulong> dicHeaders = new Dictionary<string, ulong>();
        public int GetBOMRowNo(IDictionary dic)
        {
            try
            {
                if (Document != null)
                {
                    ICxDbDraft curpaperdb = Document.GetDataBase() as ICxDbDraft;
                    var varpaper = curpaperdb.GetCurPaper();
                    var curpaper = varpaper as ICxDbPaper;
                    ICxBomTable bom = curpaper.GetBomTable();
                    if (bom == null)
                    {
                        return -1;
                    }
                    ICxDataTable table = bom.ReltnDataTable;
                    var headcount = table.GetHeaderSize();
                    if (dicHeaders.Count <= 0)
                    {
                        for (ulong index = 0; index < headcount; index++)
                        {
                            string header_name = "";
                            ulong width = 0;
                            table.GetHeaderAt(index, out header_name, out width);
                            if (!string.IsNullOrEmpty(header_name))
                            {
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::HeaderName", header_name.ToString()));
                                var saved_header_name = header_name.Replace(" ", "").Replace("　", "");
                                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::HeaderReplacedName", saved_header_name));
                                dicHeaders.Add(saved_header_name, index);
                            }
                        }
                    }

                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::GetContentValue", DateTime.Now.ToString()));
                    // Returns the first row in which any single key of dic that names a header
                    // equals that row's cell. For example, {"序号":"3", other keys} matches a row
                    // whose "序号" cell is "3", even if the other cells differ. No match, no table
                    // or an error gives -1.
                    for (uint i = 0; i < table.GetItemCount(); i++)
                    {
                        var item = table.GetItemAt(i);

                        bool bFind = false;
                        foreach (var key in dic.Keys)
                        {
                            if (dicHeaders.ContainsKey(key))
                            {
                                if (item.GetContentAt(dicHeaders[key]) == (string)dic.ValueByKey(key))
                                {
                                    bFind = true;
                                    break;
                                }
                            }

                        }
                        if (bFind)
                        {
                            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::FindRow", i.ToString()));
                            return (int)i;

                        }
                    }
                    Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::FindRow", (-1).ToString()));
                    return -1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.CAD2D", "GetBOMRowNo::RaiseError", ex.Message));
                return -1;
            }
        }

        #endregion
    }
}
