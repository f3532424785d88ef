/*
 * Handles lot import, association, export and printing of documents attached to the container's
 * selected object. LotImport and Import3DtoProduct act only on a Product and pass it to the
 * session's document manager or to an import command, with the class name and mode chosen from the
 * host application name. Associate takes a link off the clipboard and builds a choice dialog from
 * three helpers: GetoldDocuments collects existing documents, GetMessageString compares stored
 * CRCs read by GetCRC, and GetCommandString lists the options. The picked option goes to
 * ReplaceByChoice. Export and print let the user pick a document class through
 * GetDocumentClassName, then branch on whether the selected object is a Product or Part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.UI.CustomDialog;
using System.Data;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.Common.ObjectStore;
using Infragistics.Win.UltraWinGrid;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.EAP.CommonLibrary.Interface.Session;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.CachedMetaInfo;
using SYDATO.A5.EAP.CommonLibrary.SysCfgInfo.EAPFunction;
using SYDATO.A5.EAP.CommonLibrary.Utility;
using SYDATO.A5.CAD.Integration.GUI.Interface;


namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
	public partial class EntityContainer : IEntityContainer, IClipboardHandler, IEAPAuthoorityObjectHandler, IEntityBaseBehavior, IFileHostContainer, IFileHost, IFileMasterContainer, IFileLifecycleHandler
	{

		/// <summary>
		/// Lot import shares its authority key with Associate, so both are granted or denied
		/// together.
		/// </summary>
		[EAPClassBehaviorAuthorityttribute("LotHandle3DDocumentBehavior", "LotInput3D", "", new string[]	{	})]
		public bool LotImport()
		{
            // Non-Product selections return false with nothing imported. A Product returns true
            // even when the application name matches no branch and no import is run.
            if (this.SelectedObject.ClassName.Equals("Product"))
            {
                List<string> lstError = new List<string>();
                // Each branch passes a document class name and a numeric mode to LotInputFile. The
                // numbers are passed through unchanged. The error list is filled by the call but
                // not read afterwards.
                if (EAPEntry.Instance.ApplicationName == "New SYDATO EB AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO EBIC AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "drawing", 1, EnumTransactionMode.RequireNew, ref lstError);
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO AutoCAD AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "drawing", 3, EnumTransactionMode.RequireNew, ref lstError);
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO CAPP AddOn")
                {
                    // Within this host, an active file whose default extension is "exb" is
                    // imported as a drawing with mode 1. Otherwise a CAPPDocument import with mode
                    // 2 is run.
                    if (EAPEntry.Instance.RetrieveEngine.ActiveFile != null && EAPEntry.Instance.RetrieveEngine.ActiveFile.DefaultExtName == "exb")
                    {
                        EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "drawing", 1, EnumTransactionMode.RequireNew, ref lstError);
                        return true;
                    }
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "CAPPDocument", 2, EnumTransactionMode.RequireNew, ref lstError);
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO CATIA AddOn")
                {

                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 1014, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Creo AddOn" || EAPEntry.Instance.ApplicationName == "SYDATO ProE AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 6, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO SolidWorks AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 5, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO IronCAD AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 4, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO UG AddOn")
                {
                    // Every version path ends in the same mode-20 import unless the user declines
                    // the close prompt. For "8.5" with no open files, the break falls through to
                    // the import after the switch.
                    switch (EAPEntry.Instance.RetrieveEngine.Version)
                    {
                        case "8.5":
                            ICxCADFile[] tmpOpendFile = EAPEntry.Instance.RetrieveEngine.OpendFiles;
                            if (tmpOpendFile.Length > 0)
                            {
                                // The question asks whether to continue, since current drawings
                                // must be closed before a batch import. Anything but OK returns
                                // without importing.
                                DialogResult dlgRes = ExMessage.Question("批量入库前要关闭当前环境下的图纸,是否继续");
                                if (dlgRes != DialogResult.OK)
                                {
                                    return true;
                                }
                                else
                                {
                                    // Open files are closed first so that the lot import runs with
                                    // no drawing open in the host.
                                    EAPEntry.Instance.RetrieveEngine.CloseAll();
                                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 20, EnumTransactionMode.RequireNew, ref lstError);
                                    return true;
                                }
                            }
                            break;
                        case "6.0":
                            EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 20, EnumTransactionMode.RequireNew, ref lstError);
                            return true;
                        default:
                            EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 20, EnumTransactionMode.RequireNew, ref lstError);
                            return true;
                    }
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 20, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO SolidEdge AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 11, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Inventor AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 16, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Protel AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 18, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Cadence AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 29, EnumTransactionMode.RequireNew, ref lstError);
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Allegro AddOn")
                {
                    EAPEntry.Instance.CurrentSession.DocumentManager.LotInputFile(SelectedObject, "3DDocument", 30, EnumTransactionMode.RequireNew, ref lstError);
                }
                return true;
            }
            return false;
		}


		[EAPClassBehaviorAuthorityttribute("LotHandle3DDocumentBehavior", "Import3DtoProduct", "", new string[]	{	})]
		public bool Import3DtoProduct()
		{
            if (this.SelectedObject.ClassName.Equals("Product"))
            {
                string strClass = "";

                //构建上级信息的JSON字符串fatherItem
                string fatherItem = "{";
                string tmpItem = null;

                tmpItem = string.Format(" \"MasterObject\":{{ \"ObjectID\":{0},\"ClassID\":{1}, \"name\":\"{2}\"}}", this.SelectedObject.ObjectId, this.SelectedObject.ClassId, this.SelectedObject.Name);
                fatherItem += tmpItem;
                fatherItem += "}";

                // The parameter order is class id, object id, parent JSON, then an empty class
                // string. The import command reads its parameters by position.
                object[] cmdParam = new object[4] { (int)SelectedObject.ClassId, SelectedObject.ObjectId, fatherItem, strClass };
                this.runImportMng("ImportCadToSelectProductByCadFile", cmdParam);
            }
            return true;
		}


		/// <summary>
		/// Returns the CRC stored on the file of one iteration of a document master. The joins go
		/// master, then revision, then iteration, then iteration file, then file. Only the four
		/// listed class names build a query, and they are compared case-insensitively.
		/// </summary>
		public int GetCRC(string classname, int Object_id, string version)
		{
			int result = 0;
			StringBuilder str = new StringBuilder("SELECT T_File.CRC");
			// Doubles single quotes so the version fits inside the SQL literal. For example, A'1
			// becomes A''1, and null becomes an empty string.
			string safeVersion = (version ?? string.Empty).Replace("'", "''");
			if (string.Equals(classname, "3DDocument", StringComparison.OrdinalIgnoreCase))
			{
				str.Append(" FROM T_3DDocument");
				str.Append(" INNER JOIN TI_3DDocumentMascmp1004 ON T_3DDocument.OBJ_ID = TI_3DDocumentMascmp1004.roleA_id");
				str.Append(" INNER JOIN TI_3DDocumentRevcmp3236 ON TI_3DDocumentMascmp1004.roleB_id = TI_3DDocumentRevcmp3236.roleA_id");
				str.Append(" INNER JOIN TI_3DDocumentItr1004 ON TI_3DDocumentRevcmp3236.roleB_id = TI_3DDocumentItr1004.OBJ_ID");
				str.Append(" INNER JOIN T_3DDocumentItrfile ON TI_3DDocumentRevcmp3236.roleB_id = T_3DDocumentItrfile.roleA_id");
				str.Append(" INNER JOIN T_File ON T_3DDocumentItrfile.roleB_id = T_File.OBJ_ID");
				str.Append(string.Format(" WHERE T_3DDocument.OBJ_ID = {0} AND TI_3DDocumentItr1004.ITERATION_NO='{1}'", Object_id, safeVersion));
			}
			else if (string.Equals(classname, "drawing", StringComparison.OrdinalIgnoreCase))
			{
				str.Append(" FROM T_drawing");
				str.Append(" INNER JOIN TI_drawingMascmp1002 ON T_drawing.OBJ_ID = TI_drawingMascmp1002.roleA_id");
				str.Append(" INNER JOIN TI_drawingRevcmp3220 ON TI_drawingMascmp1002.roleB_id = TI_drawingRevcmp3220.roleA_id");
				str.Append(" INNER JOIN TI_drawingItr1002 ON TI_drawingRevcmp3220.roleB_id = TI_drawingItr1002.OBJ_ID");
				str.Append(" INNER JOIN T_drawingItrfile ON TI_drawingRevcmp3220.roleB_id = T_drawingItrfile.roleA_id");
				str.Append(" INNER JOIN T_File ON T_drawingItrfile.roleB_id = T_File.OBJ_ID");
				str.Append(string.Format(" WHERE T_drawing.OBJ_ID = {0} AND TI_drawingItr1002.ITERATION_NO='{1}'", Object_id, safeVersion));
			}
			else if (string.Equals(classname, "cappdocument", StringComparison.OrdinalIgnoreCase))
			{
				str.Append(" FROM T_cappdocument");
				str.Append(" INNER JOIN TI_CappDocumentMascmp1003 ON T_cappdocument.OBJ_ID = TI_CappDocumentMascmp1003.roleA_id");
				str.Append(" INNER JOIN TI_CappDocumentRevcmp3228 ON TI_CappDocumentMascmp1003.roleB_id = TI_CappDocumentRevcmp3228.roleA_id");
				str.Append(" INNER JOIN TI_CappDocumentItr1003 ON TI_CappDocumentRevcmp3228.roleB_id = TI_CappDocumentItr1003.OBJ_ID");
				str.Append(" INNER JOIN T_CappDocumentItrfile ON TI_CappDocumentRevcmp3228.roleB_id = T_CappDocumentItrfile.roleA_id");
				str.Append(" INNER JOIN T_File ON T_CappDocumentItrfile.roleB_id = T_File.OBJ_ID");
				str.Append(string.Format(" WHERE T_cappdocument.OBJ_ID = {0} AND TI_CappDocumentItr1003.ITERATION_NO='{1}'", Object_id, safeVersion));
			}
			else
			{
				// Any class name other than the four handled returns 0 without running a query.
				if (!string.Equals(classname, "document", StringComparison.OrdinalIgnoreCase))
				{
					return result;
				}
				str.Append(" FROM T_document");
				str.Append(" INNER JOIN TI_DocumentMascmp1001 ON T_document.OBJ_ID = TI_DocumentMascmp1001.roleA_id");
				str.Append(" INNER JOIN TI_DocumentRevcmp3212 ON TI_DocumentMascmp1001.roleB_id = TI_DocumentRevcmp3212.roleA_id");
				str.Append(" INNER JOIN TI_DocumentItr1001 ON TI_DocumentRevcmp3212.roleB_id = TI_DocumentItr1001.OBJ_ID");
				str.Append(" INNER JOIN T_DocumentItrfile ON TI_DocumentRevcmp3212.roleB_id = T_DocumentItrfile.roleA_id");
				str.Append(" INNER JOIN T_File ON T_DocumentItrfile.roleB_id = T_File.OBJ_ID");
				str.Append(string.Format(" WHERE T_document.OBJ_ID = {0} AND TI_DocumentItr1001.ITERATION_NO='{1}'", Object_id, safeVersion));
			}
			// This is reached only with a FROM clause appended, because unknown classes return
			// earlier.
			string Sql = str.ToString();
			ISQLQuery Query = EAPEntry.Instance.CurrentSession.SQLQuery.NewQuery(Sql);
			// When the query yields a row, the CRC column is read as a string and converted. When
			// it yields none, the result stays 0.
			if (Query.Query())
			{
				result = Convert.ToInt32(Query.GetValueAsString("CRC"));
			}
			return result;
		}


		/// <summary>
		/// Finds the first child link of the selected object's class whose target class is Document
		/// and loads the objects linked through it. It returns null when no such link exists. Each
		/// distinct object's name is also appended to the caller's list.
		/// </summary>
		public Dictionary<string, IGalvazoObject> GetoldDocuments(ref List<string> oldDocumentNames)
		{
			Dictionary<string, IGalvazoObject> oldDocuments = new Dictionary<string, IGalvazoObject>();
			IGalvazoLinkClass tmpClassMeta = null;
			foreach (IGalvazoLinkClass linkClass in SelectedObject.RawClass.ChildLinks)
			{
				if (linkClass.ClassB.ClassName.Equals("Document"))
				{
					tmpClassMeta = linkClass;
					break;
				}
			}
			if (tmpClassMeta == null)
			{
				return null;
			}
			// The status bar shows which link is being queried, then how many related objects were
			// found.
			ApplicationService.Instance.SetStatusMessage(string.Format("查询{0}", tmpClassMeta.RoleBExtName));
			IGalvazoReadOnlyCollection<IGalvazoCompositeObject> reOrdering = SelectedObject.RetrieveAssociatedObjectsAndLinks(tmpClassMeta.RoleAName, "");
			if (reOrdering != null)
			{
				ApplicationService.Instance.SetStatusMessage(string.Format("关联文件，数量：{0}", reOrdering.Count));
				foreach (IGalvazoCompositeObject obj in reOrdering)
				{
					// The key is "ClassId|ObjectId", for example "3|1001". A repeat key is not
					// added again and triggers a warning about several same-named files instead.
					if (!oldDocuments.Keys.Contains(obj.RelatedOject.ClassId + "|" + obj.RelatedOject.ObjectId))
					{
						oldDocuments.Add(obj.RelatedOject.ClassId + "|" + obj.RelatedOject.ObjectId, obj.RelatedOject);
						oldDocumentNames.Add(obj.RelatedOject.Name);
					}
					else
					{
						ExMessage.Warn("零件中有多个同名文件，不能关联！");
					}
				}
			}
			return oldDocuments;
		}

		/// <summary>
		/// Builds the '|'-separated option list for the association dialog from the selected
		/// object's lifecycle state. While under work, only insert is offered when no same-named
		/// document exists; otherwise insert, replace original and keep original are offered. On
		/// release, only keep original is offered. Any other state yields an empty string.
		/// </summary>
		private String GetCommandString(String MessageString, IGalvazoObject Document)
		{
			StringBuilder sb = new StringBuilder();
			if (EAPEntry.Instance.CurrentSession.LifecycleControl.GetLifecycleState(this.SelectedObject) == GalvazoLifecycleState.UnderWorking)
			{
				// This must match the text GetMessageString builds word for word. Changing either
				// format string breaks the check.
				if (MessageString == string.Format("{1}中没有与{0}同名的文件.", Document.Name, this.SelectedObject.Name))
				{
					sb.Append("插入");
				}
				else
				{
					sb.Append("插入|替换原文件|保留原文件");
				}
			}
			if (EAPEntry.Instance.CurrentSession.LifecycleControl.GetLifecycleState(this.SelectedObject) == GalvazoLifecycleState.OnRelease)
			{
				sb.Append("保留原文件");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Describes how Document relates to the selected object's existing documents and, when
		/// exactly one has the same name, returns it through oldDocument. The result is empty when
		/// several same-named documents exist, or when the same object is found with a differing
		/// CRC.
		/// </summary>
		private String GetMessageString(Dictionary<string, IGalvazoObject> oldDocuments, List<string> oldDocumentNames, IGalvazoObject Document, ref IGalvazoObject oldDocument)
		{
			string result = "";
			String version = (Document as IGalvazoMaster).CurrentIterator.IteratorNo;
			String documentname = Document.Name;
			String partname = SelectedObject.Name;
			// The CRC of the document's current iteration is compared with the one of the
			// same-named existing document.
			int crc = GetCRC(Document.ClassName, Document.ObjectId, version);
			List<string> result2 = new List<string>();
			if (!oldDocumentNames.Contains(Document.Name))
			{
				result = string.Format("{1}中没有与{0}同名的文件.", documentname, partname);
			}
			else
			{
				foreach (IGalvazoObject ob in oldDocuments.Values)
				{
					if (ob.Name == documentname)
					{
						result2.Add(ob.Name);
					}
				}
				// With more than one match, the user is warned, oldDocument stays null and the
				// message stays empty.
				if (result2.Count > 1)
				{
					ExMessage.Warn("该零件中有多个同名文件，请选择替换文件进行替换！");
				}
				else
				{
					oldDocument = oldDocuments.Values.First<IGalvazoObject>(ob => ob.Name == documentname);
					String ParentVersion = (oldDocument as IGalvazoMaster).CurrentIterator.IteratorNo;
					int oldcrc = GetCRC(oldDocument.ClassName, oldDocument.ObjectId, ParentVersion);
					// If the document is the same object with an equal CRC, the message is
					// "already has the same file", which Associate treats as nothing to do.
					// Different objects get "same name, unchanged" or "same name, changed",
					// depending on the CRC comparison.
					if (Document.ObjectId == oldDocument.ObjectId)
					{
						if (crc == oldcrc)
						{
							result = string.Format("{1}中已有与{0}相同的文件！", documentname, partname);
						}
					}
					else if (crc == oldcrc)
					{
						result = string.Format("{1}中有与{0}的同名文件\n原文件无改动.", documentname, partname);
					}
					else
					{
						result = string.Format("{1}中有与{0}的同名文件\n原文件有改动.", documentname, partname);
					}
				}
			}
			return result;
		}


		[EAPClassBehaviorAuthorityttribute("LotHandle3DDocumentBehavior", "LotInput3D", "", new string[]	{	})]
		public void Associate()
		{
            if (EAPEntry.Instance.ClipBorad.Current != null)
            {
                IGalvazoObject Document = (EAPEntry.Instance.ClipBorad.Current.Data as IGalvazoLinkObject).RoleBObject;
                IGalvazoObject oldDocument = null;
                List<string> oldDocumentNames = new List<string>();
                Dictionary<string, IGalvazoObject> oldDocuments = GetoldDocuments(ref oldDocumentNames);
                string MessageString = GetMessageString(oldDocuments, oldDocumentNames, Document, ref oldDocument);
                // The comparison text mirrors the "already has the same file" format in
                // GetMessageString. When it matches, the user is warned and the association stops
                // before any dialog.
                if (MessageString == string.Format("{1}中已有与{0}相同的文件！", Document.Name, SelectedObject.Name))
                {
                    ExMessage.Warn(string.Format("{0}与原文件相同！", Document.Name));
                    return;
                }
                string SelectString = GetCommandString(MessageString, Document);

                // The offered command buttons come from SelectString. Cancel leaves the clipboard
                // and the documents untouched.
                if (SYDATO.A5.UI.CustomDialog.cTaskDialog.ShowTaskDialogBox(
                    "提示",
                    "选择关联方式",
                    MessageString,
                    @"",
                    @"",
                    @"",
                    @"",
                    SelectString,
                    SYDATO.A5.UI.CustomDialog.eTaskDialogButtons.Cancel,
                    SYDATO.A5.UI.CustomDialog.eSysIcons.Question,
                    SYDATO.A5.UI.CustomDialog.eSysIcons.Question) == System.Windows.Forms.DialogResult.Cancel)
                    return;
                if (Document != null)
                {
                    // The file names of all masters linked to the new and old documents are
                    // gathered into the class's two name lists before the replacement.
                    foreach (IGalvazoMaster master in (Document as IGalvazoMaster).AllLinkedMaster)
                    {
                        DocumentchildrenName.Add(master.FileName);
                    }
                }

                if (oldDocument != null)
                {
                    foreach (IGalvazoMaster master in (oldDocument as IGalvazoMaster).AllLinkedMaster)
                    {
                        oldDocumentchildrenName.Add(master.FileName);
                    }
                }
                // The clicked command button's index selects the option text. For
                // "插入|替换原文件|保留原文件", index 1 gives the replace option, and ReplaceByChoice acts on
                // that text.
                int index = SYDATO.A5.UI.CustomDialog.cTaskDialog.CommandButtonResult;
                string option = SelectString.Split('|')[index];
                ReplaceByChoice(option, Document, DocumentchildrenName, oldDocument, oldDocumentchildrenName);
                RefreshEntity();
                // The clipboard is cleared only after a completed association.
                EAPEntry.Instance.ClipBorad.ClearAll();
            }
            else
            {
                ExMessage.Warn("无选中文件，不能关联");
            }
		}


		/// <summary>
		/// Export asks for a document class first. An empty choice, such as Cancel, returns false
		/// with nothing exported.
		/// </summary>
		[EAPClassBehaviorAuthorityttribute("LotHandleDocumentBehavior", "LotOutputDocument", "", new string[]	{	})]
		public bool ExportDocuments()
		{
			string className = GetDocumentClassName(false);
			if (string.IsNullOrEmpty(className))
			{
				return false;
			}
			return _Export(className);
		}


		[EAPClassBehaviorAuthorityttribute("LotHandle3DDocumentBehavior", "LotOutput3D", "", new string[]	{	})]
		public bool Export3DDocusToLocal()
		{
			return _Export("3DDocument");
		}

		/// <summary>
		/// A Product or Part is exported through OutputFileInPS. Any other object goes through
		/// OutputFile.
		/// </summary>
		private bool _Export(string className)
		{
			if (this.SelectedObject.ClassName.Equals("Product") || this.SelectedObject.ClassName.Equals("Part"))
			{
                EAPEntry.Instance.CurrentSession.DocumentManager.OutputFileInPS(SelectedObject, className);
                return true;
			}
			EAPEntry.Instance.CurrentSession.DocumentManager.OutputFile(SelectedObject, className);
			return true;
		}


		[EAPClassBehaviorAuthorityttribute("LotHandleDocumentBehavior", "LotPrintDocument", "", new string[]	{	})]
		public bool LotPrintDocuments()
		{
			string className = GetDocumentClassName(false);
			if (string.IsNullOrEmpty(className))
			{
				return false;
			}
			return _LotPrint(className);
		}


		[EAPClassBehaviorAuthorityttribute("LotHandle3DDocumentBehavior", "LotPrint3D", "", new string[]	{	})]
		public bool LotPrint3DDocument()
		{
			return _LotPrint("3DDocument");
		}

		/// <summary>
		/// A Product or Part prints through LotPrintDocumentInBOM. Any other object goes through
		/// LotPrintDocument. Both calls use count 1.
		/// </summary>
		private bool _LotPrint(string className)
		{
			if (this.SelectedObject.ClassName.Equals("Product") || this.SelectedObject.ClassName.Equals("Part"))
			{
				EAPEntry.Instance.CurrentSession.DocumentManager.LotPrintDocumentInBOM(SelectedObject, className, 1);
                return true;
			}
			EAPEntry.Instance.CurrentSession.DocumentManager.LotPrintDocument(SelectedObject, className, 1);
			return false;
		}

		/// <summary>
		/// Shows the Document class and its subclasses as command buttons and maps the clicked
		/// index back to a class name. With includeAll, an extra last button returns AllDocuments.
		/// </summary>
		private String GetDocumentClassName(bool includeAll = false)
		{
			List<IGalvazoClass> classList = GetDocumentClasses();
			string classItems = string.Join("|", classList.Select((IGalvazoClass e) => e.ExternalName));
			if (includeAll)
			{
				classItems += "|所有类型";
			}
			// The emulation flag is set on the shared dialog before it is shown and is not reset
			// here.
			cTaskDialog.ForceEmulationMode = true;
			DialogResult result = cTaskDialog.ShowTaskDialogBox("提示", "请选择文档类型", "请选择您要操作的文档类型", @"", @"", @"", @"", classItems, eTaskDialogButtons.Cancel, eSysIcons.Question, eSysIcons.Question);
			int index = cTaskDialog.CommandButtonResult;
			// Valid indices are 0 to Count-1, plus Count only with includeAll. For example, with 3
			// classes and includeAll set, index 3 returns AllDocuments. Without includeAll, index
			// 3 returns an empty string.
			if (result == DialogResult.Cancel || index < 0 || index > classList.Count || (!includeAll && index == classList.Count))
			{
				return string.Empty;
			}
			if (includeAll && index == classList.Count)
			{
				return AllDocuments;
			}
			return classList[index].ClassName;
		}

		/// <summary>
		/// Returns the Document class followed by all its child classes. The list is empty when the
		/// metadata has no Document class.
		/// </summary>
		private List<IGalvazoClass> GetDocumentClasses()
		{
			List<IGalvazoClass> result = new List<IGalvazoClass>();
			IGalvazoClass doc = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("Document") as IGalvazoClass;
			if (doc == null)
			{
				return result;
			}
			result.Add(doc);
			result.AddRange(doc.AllChildClasses);
			return result;
		}


		/// <summary>
		/// Only members of this class can set the value. The attribute names EnableJudge as its
		/// pre-method.
		/// </summary>
		[PreMethodAttribute("EnableJudge")]
		public bool EnableUpdateFileParaByPart
		{
			get;
			private set;
		}

	}
}
