/*
 * Backs a CAD document container's folder commands and menu state. FolderCheckIn,
 * FolderCancelCheckout and FolderGetLastestFiles pass SelectedObject to the session
 * DocumentManager, refresh it, and raise an object event. GetJtFiles, GetJtShortName and
 * GetJtRightName copy JT files for a retrieve result and its related results from
 * LWFilesCreator.TransferDir into LWFilesCreator.TempDir. GetModifyDocuments walks the link tree
 * into the shared ModifyDocuments dictionary, which ShowNeedModifyDocuments clears first and then
 * shows. TransferFromHere must run before TransferToHere, since it stores the source in
 * transferObject. CalcMasterCondition sets the Enable* flags that the PreMethod("EnableJudge")
 * properties expose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;

using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Event;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Controls.Dialog;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.DocumentMgr;
using SYDATO.A5.UI.CustomDialog.ViewPageBase;
using Config = SYDATO.A5.CAD.Integration.Common.Config.Config;
using SYDATO.A5.CAD.Integration.Common.Config;
using System.Collections;
using System.Windows.Forms.Design;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
	public partial class EntityContainer : IEntityContainer, SYDATO.A5.CAD.Integration.GUI.Interface.IClipboardHandler, IEAPAuthoorityObjectHandler, SYDATO.A5.CAD.Integration.GUI.Interface.IEntityBaseBehavior, IFileHostContainer, IFileHost, IFileMasterContainer, SYDATO.A5.CAD.Integration.GUI.Interface.IFileLifecycleHandler
	{
        #region old AppService
        /// <summary>
        /// Creates the shared container in mContainer on first access; every later call returns
        /// that same object.
        /// </summary>
        public static EntityContainer Instance
        {
            get
            {
                if (mContainer == null)
                {
                    mContainer = new EntityContainer();
                }
                return mContainer;
            }
        }
        #endregion

        
        /// <summary>
        /// 【文件夹】检入个判断相关逻辑
        /// </summary>
        /// <returns></returns>
        public bool FolderCheckIn()
        {
            var strDocumentFullName = string.Empty;
            try
            {
                //获取需要修改的文档更新UG工程图中Prt的名称和jt
                IEnumerable<string> folderResults = null;
                var modifiedFiles = new List<string>();
                // Fills folderResults with the special files of the folder and modifiedFiles with
                // the items to compare after check-in.
                EAPEntry.Instance.CurrentSession.DocumentManager.FolderHandleSpecialFiles(SelectedObject, ref folderResults, ref modifiedFiles);
                // When DocumentManager returns no special files (null or empty), the import step
                // is skipped, but the folder check-in below still runs.
                if (folderResults != null && folderResults.Count() > 0)
                {
                    // A deferred, case-sensitive query: "A100-000.prt" matches and "A100-000.PRT"
                    // does not. Each ToArray call below evaluates it again.
                    var prtFile = from f in folderResults
                                  where f.EndsWith("-000.prt")
                                  select f;

                    //如果文件夹下面的prt文件存在,那么就需要改名和替换jt,否则将folderResults替换IEnumerable<string>类型的prtFile对象调用AutoInputFiles方法即可。
                    CreateUGFlagFile();
                    // If no "-000.prt" file matches, every special file is imported as a
                    // 3DDocument; otherwise only the matching parts are. A UG flag file is created
                    // just before the import and deleted after it.
                    if (prtFile.ToArray() == null)
                    {
						EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", folderResults.ToArray());
                    }
                    else if (prtFile.ToArray().Count() == 0)
                    {
						EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", folderResults.ToArray());
                    }
                    else
                    {
						EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", prtFile.ToArray());
                    }
                    // If AutoInputFiles throws, this deletion is skipped and control goes straight
                    // to the catch block.
                    DeleteUGFlagFile();
                }

                List<string> inFiles = new List<string>();
				// inFiles is filled with the files that were actually checked in.
				EAPEntry.Instance.CurrentSession.DocumentManager.FolderCheckIn(SelectedObject, ref inFiles);
                // A set difference. For example, modified {a, b} and checked-in {a} give {b};
                // duplicates collapse to one entry.
                IEnumerable<string> noCheckInFiles = modifiedFiles.Except(inFiles);
                // The object is refreshed before StructureChanged is raised, so handlers read the
                // post-check-in structure.
                SelectedObject.Refresh();
                SelectedObject.TriggerEvent(new GalvazoObjectEventArgs(SelectedObject, EnumObjectEventTypes.StructureChanged));
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the import or the check-in is shown to the user and reported as
                // false.
                ExMessage.Error(ex);
                // The temporary document is deleted only when a path has been recorded.
                if (!string.IsNullOrEmpty(strDocumentFullName))
                    File.Delete(strDocumentFullName);
                return false;
            }
        }

		/// <summary>
		/// Gathers the JT files of one retrieve result and of all its related results, copies them
		/// into the temp directory, and returns the new temp paths. A file that already exists in
		/// the temp directory is neither overwritten nor returned.
		/// </summary>
		private string[] GetJtFiles(ICxCADRetrieveResult result)
		{
			var acticeDirectory = LWFilesCreator.TransferDir;
			var tempDir = LWFilesCreator.TempDir;

            var files = new List<string>();
            //加了_MODEL以及_None
            var ProtNames = GetJtShortName(result);
			
			// Normalises the name. "Base Plate-01.prt" becomes "Base_Plate_01.jt", and any inner
			// dots then become underscores. A FileName with no dot at all makes Substring(0, -1)
			// throw.
			var shortName = result.FileName.Replace(".prt", ".jt").Replace(".PRT", ".jt").Replace(" ", "_").Replace("-", "_");
			var lastPoint = shortName.LastIndexOf('.');
			shortName = shortName.Substring(0, lastPoint).Replace('.', '_') + ".jt";
			// jtName keeps the original spaces and hyphens ("Base Plate-01.jt"). The main JT is
			// read under the normalised name but saved to temp under this name.
			var jtName = result.FileName.Replace(".prt", ".jt").Replace(".PRT", ".jt");

			//jt文件列表
			var jtFileExtend = shortName.Replace(".jt", "__MODEL.jt");
			// The variants are "Base_Plate_01__MODEL.jt" and "Base_Plate_01__None.jt". Unlike the
			// main file, they keep their normalised names in temp.
			var jtFileNone = shortName.Replace(".jt", "__None.jt");
			var jtFiles = new[] { jtFileExtend, jtFileNone };
			// A file is copied only if it exists in the source and temp does not already hold it.
			if (File.Exists(Path.Combine(acticeDirectory, shortName)) && !File.Exists(Path.Combine(tempDir, jtName)))
			{
				File.Copy(Path.Combine(acticeDirectory, shortName), Path.Combine(tempDir, jtName));
				files.Add(Path.Combine(tempDir, jtName));
			}
			foreach (var jtFile in jtFiles)
			{
				if (File.Exists(Path.Combine(acticeDirectory, jtFile)) && !File.Exists(Path.Combine(tempDir, jtFile)))
				{
					File.Copy(Path.Combine(acticeDirectory, jtFile), Path.Combine(tempDir, jtFile));
					files.Add(Path.Combine(tempDir, jtFile));
				}               
			}
            //查询修改后的名称是否存在
            files.AddRange(GetJtRightName(ProtNames));
			return files.ToArray();
		}
        /// <summary>
        /// 查找替换后的名字是否存在
        /// </summary>
        /// <param name="ProtNames"></param>
        /// <returns></returns>
        private List<string> GetJtRightName(List<string> ProtNames)
        {
            var activeDirectory = LWFilesCreator.TransferDir;
            var tempDir = LWFilesCreator.TempDir;
            var files = new List<string>();
            foreach (var item in ProtNames)
            {
                var shortName = item.Replace(".prt", ".jt").Replace(".PRT", ".jt").Replace(" ", "_").Replace("-", "_");
                var lastPoint = shortName.LastIndexOf('.');
                shortName = shortName.Substring(0, lastPoint).Replace('.', '_') + ".jt";
                //jt文件列表
                var jtFileModel = shortName.Replace(".jt", "__MODEL.jt");
                var jtFileNone = shortName.Replace(".jt", "__None.jt");
                var jtFiles2 = new[] { shortName, jtFileModel, jtFileNone };
                foreach (var item2 in jtFiles2)
                {
                    if (File.Exists(Path.Combine(activeDirectory, item2)) && !File.Exists(Path.Combine(tempDir, item2)))
                    {
                        File.Copy(Path.Combine(activeDirectory, item2), Path.Combine(tempDir, item2));
                        files.Add(Path.Combine(tempDir, item2));
                    }
                }
            }
            return files;
        }
		/// <summary>
		/// 获取jt文件名字（加了_MODEL和_None）
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>
		private List<string> GetJtShortName(ICxCADRetrieveResult result)
		{
			var prtNames = new List<string>();
            
			if (result.RelatedResult.Length > 0)
			{
				foreach (var item in result.RelatedResult)
				{
					
                        prtNames.Add(item.FileName);
                    
                    if (item.RelatedResult.Length > 0)
                    {
                        prtNames.AddRange(GetJtShortName(item));
                    }
				}
			}
			return prtNames;
		}
        private void HandleUGExternLightWeightFiles(string asmPath, IGalvazoMaster master)
        {
        }
        /// <summary>
        /// Depth-first search comparing FullName case-insensitively. The node itself is tested
        /// before its children; the first match is returned, or null when nothing in the tree
        /// matches.
        /// </summary>
        private ICxCADRetrieveResult GetBoundICxCADRetrieveResult(string filename, ICxCADRetrieveResult result)
        {
            if (string.Equals(result.FullName.ToLower(), filename.ToLower()))
            {
                return result;
            }
            else if(result.RelatedResult.Length>0)
            {
                foreach (var findRelateResult in result.RelatedResult)
                {
                    var findResult = GetBoundICxCADRetrieveResult(filename, findRelateResult);
                    if (findResult != null)
                    {
                        return findResult;
                    }
                }
            }
            return null;
        }


        public bool FolderCancelCheckout()
        {
			// The refresh and the CancelCheckOutAfter event happen whatever result the manager
			// returns.
			bool returnvalue = EAPEntry.Instance.CurrentSession.DocumentManager.FolderCancelCheckout(SelectedObject);
            SelectedObject.Refresh();
            SelectedObject.TriggerEvent(new GalvazoObjectEventArgs(SelectedObject, EnumObjectEventTypes.CancelCheckOutAfter));
            return returnvalue;
        }

        public bool FolderGetLastestFiles()
        {
			// As with cancel checkout, refreshes and raises LastestFile regardless of the returned
			// value.
			bool returnvalue = EAPEntry.Instance.CurrentSession.DocumentManager.FolderGetLastestFiles(SelectedObject);
            SelectedObject.Refresh();
            SelectedObject.TriggerEvent(new GalvazoObjectEventArgs(SelectedObject, EnumObjectEventTypes.LastestFile));
            return returnvalue;

        }

        #region CheckIn

        /// <summary>
        /// Looks for host documents whose FileName equals drawingName exactly (case-sensitive). An
        /// unchanged match gives true with fileChanged false. If every match has changed, the
        /// result is true with fileChanged true. No match gives false with fileChanged true.
        /// </summary>
        private bool AlreadlyExist(IGalvazoObjectNode host, string drawingFullName, string drawingName, out bool fileChanged)
        {
            fileChanged = false;

            // A deferred query; the foreach and Count() below each run QueryDocuments again.
            var alreadyExistNodes = from e in host.Entity.QueryDocuments()
                                    where (e.Entity is IGalvazoMaster) && (e.Entity as IGalvazoMaster).FileName.Equals(drawingName)
                                    select e;

            foreach (var node in alreadyExistNodes)
            {
                if (!(node.Entity as IGalvazoMaster).IsFileChanged(drawingFullName))
                {
                    return true;
                }
            }

            fileChanged = true;

            return alreadyExistNodes.Count() > 0;
        }

        /// <summary>
        /// Creates a drawing master for the file and links it to the 3D master with the
        /// DocumentExternRef class, then links it to the host and raises AddLinkObject. A null
        /// master stops everything.
        /// </summary>
        private void AppendDrawing(IGalvazoObject fileHost, IGalvazoMaster master, string drawing)
        {
			IGalvazoMaster drawingMaster = EAPEntry.Instance.CurrentSession.DocumentManager.CreateMaster("drawing", drawing);
            if (drawingMaster == null)
            {
                return;
            }
			short classID = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("DocumentExternRef").ClassId;

            var link = master.LinkToRoleAObject(classID, drawingMaster, null);

            var it = drawingMaster.LinkToRoleAObject(fileHost, null);
            if (it != null)
            {
                fileHost.TriggerEvent(new GalvazoObjectEventArgs(it, EnumObjectEventTypes.AddLinkObject));
            }

            // Only when openFileToGetLinkedFiles is set: opens the drawing to find related files.
            // If Open fails, no format files are linked.
            if (openFileToGetLinkedFiles)
            {
                var newFileHandler = FileHandler.Attach(drawing);
                if (newFileHandler.Open("", true))
                {
                    var relatedFiles = EAPEntry.Instance.RetrieveEngine.GetFile(drawing).RelatedFile;
                    if (relatedFiles != null)
                    {
                        foreach (var file in relatedFiles)
                        {
                            // Related files with an ".frm" extension (any case) are registered as
                            // drawing masters. Each is linked to both the drawing and the host.
                            if (Path.GetExtension(newFileHandler.GetClearFileName(file.FullName)).Equals(".frm", StringComparison.OrdinalIgnoreCase))
                            {
                                IGalvazoMaster formatMaster = EAPEntry.Instance.CurrentSession.DocumentManager.CreateMaster("drawing", file.FullName);
                                if (formatMaster != null)
                                {
                                    formatMaster.LinkToRoleAObject(drawingMaster, null);
                                    it = formatMaster.LinkToRoleAObject(fileHost, null);
                                    if (it != null)
                                    {
                                        fileHost.TriggerEvent(new GalvazoObjectEventArgs(it, EnumObjectEventTypes.AddLinkObject));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region

        /// <summary>
        /// "输入正确的图纸号进行查询,修改图纸与相关3D图中不一致的文档!"
        /// </summary>
        public void ShowNeedModifyDocuments()
        {
            //首先查询出需要修改的文档
            ModifyDocuments.Clear();
            // Cleared first so the dialog lists only documents found under the current
            // SelectedFileHost.
            GetModifyDocuments(SelectedFileHost);
            if (ModifyDocuments.Count > 0)
            {
                ModifyDocumentForm form = new ModifyDocumentForm(ModifyDocuments);
                form.ShowDialog();
            }
            else
            {
                ExMessage.Information("未检测到需要修改的文档");
            }
        }
        
        
        
        /// <summary>
        /// Class names are compared case-insensitively. A "part" child is searched recursively. For
        /// a "3ddocument", its drawing is the RoleA side of a DocumentExternRef link; for a
        /// "drawing", its 3DDocument is the RoleB side of a child link.
        /// </summary>
        private void GetModifyDocuments(IGalvazoObject obj)
        {
            foreach (IGalvazoLinkObject link in obj.GetAllChildLinks())
            {
                if (string.Compare(link.RoleBObject.ClassName, "part", true) == 0)
                {
                    GetModifyDocuments(link.RoleBObject);
                }
                else if (string.Compare(link.RoleBObject.ClassName, "3ddocument", true) == 0)
                {
                    foreach (IGalvazoLinkObject link2 in link.RoleBObject.RetrieveAllLinks())
                    {
                        if (string.Compare(link2.ClassName, "DocumentExternRef", true) == 0
                            && string.Compare(link2.RoleAObject.ClassName, "drawing", true) == 0)
                        {
                            object obj1 = (link2.RoleAObject as IGalvazoMaster).GetValue("modifyFlag");
                            

                            // A document is collected only if modifyFlag is true and it is checked
                            // in. Keying by ObjectId keeps a document reachable from several nodes
                            // to a single entry. A non-bool modifyFlag would make the cast throw.
                            if (obj1 != null && (bool)obj1
                                && (link2.RoleAObject as IGalvazoMaster).GetCheckState() == EnumCheckState.CheckedIn
                                && ModifyDocuments.ContainsKey(link2.RoleAObject.ObjectId) == false)
                            {
                                ModifyDocuments.Add(link2.RoleAObject.ObjectId, link2.RoleAObject as IGalvazoMaster);
                            }
                        }
                    }
                }
                else if (string.Compare(link.RoleBObject.ClassName, "drawing", true) == 0)
                {
                    foreach (IGalvazoLinkObject link2 in link.RoleBObject.GetAllChildLinks())
                    {
                        if (string.Compare(link2.ClassName, "DocumentExternRef", true) == 0
                            && string.Compare(link2.RoleBObject.ClassName, "3DDocument", true) == 0)
                        {
                            object obj1 = (link2.RoleBObject as IGalvazoMaster).GetValue("modifyFlag");

                            if (obj1 != null && (bool)obj1
                               && (link2.RoleBObject as IGalvazoMaster).GetCheckState() == EnumCheckState.CheckedIn
                                && ModifyDocuments.ContainsKey(link2.RoleBObject.ObjectId) == false)
                            {
                                ModifyDocuments.Add(link2.RoleBObject.ObjectId, link2.RoleBObject as IGalvazoMaster);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region transfer
        public bool TransferFromHere()
        {
            try
            {
                // Stores the source for a later TransferToHere.
                transferObject = this.SelectedObject;
                ApplicationService.Instance.SetStatusMessage("选择产品,导入结构树");
                // Pauses the calling thread for one second, with the status message showing,
                // before the pad opens.
                System.Threading.Thread.Sleep(1000);
                WorkbenchSingleton.Workbench.ShowPad("ProductStructureTree");
                (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
                return true;
            }
            catch
            {
                // Any failure, including the workbench not being a DefaultWorkbench, clears the
                // stored source even if the pad has already been shown.
                transferObject = null;
                return false;
            }
        }

        public bool TransferToHere()
        {
            try
            {
                // Without a prior successful TransferFromHere there is nothing to move, so this
                // returns false.
                if (transferObject == null)
                    return false;
                IGalvazoObject from = transferObject;
                IGalvazoObject to = this.SelectedObject;
				// Object ids are cast to uint for the manager.
				EAPEntry.Instance.CurrentSession.DocumentManager.Transfer((uint)from.ObjectId, (uint)to.ObjectId);

                // Only the local variable is cleared. transferObject stays set, so a later call
                // moves from the same source again.
                from = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// For {"C:\a\b.prt", "D:\c.prt"} this gives
        /// {"DocumentArray":[{"__FilePath__":"C:/a/b.prt"},{"__FilePath__":"D:/c.prt"}]}. The
        /// doubled braces in the formats are literal braces, and the trailing comma is cut off.
        /// Other characters are not escaped. An empty array yields an empty string.
        /// </summary>
        private string CadFileInfoItemToJson(string[] fileNames)
        {
            string json = string.Empty;
            if (fileNames.Count() > 0)
            {
                string arrayFormat = "{{\"DocumentArray\":[{0}]}}";
                string itemFormat = "{{\"__FilePath__\":\"{0}\"}}";
                string items = string.Empty;
                foreach (string fileName in fileNames)
                {
                    string path = fileName.Replace("\\", "/");
                    string item = string.Format(itemFormat, path);
                    items = items + item + ",";
                }
                items = items.Substring(0, items.Length - 1);
                json = string.Format(arrayFormat, items);
                return json;
            }
            return json;
        }

        #region 动态菜单生成
        #region  前置方法

        #region 块
        /// <summary>
        /// The properties in this block return true unconditionally.
        /// </summary>
        [PreMethod("EnableJudge")]
        public bool EnableTransferToHere
        {
            get
            {
                return true;
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableTransferFromHere
        {
            get
            {
                return true;
                
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableFolderCheckOut
        {
            get
            {
                return true;
               
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableSetWorkFolder
        {
            get
            {
                return true;
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableManageWorkFolder
        {
            get
            {
                return true;
               
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableRetrieveFilesInf
        {
            get
            {
                return true;
            }
        }
        [PreMethod("EnableJudge")]
        public bool EnableSetLightWeightReadyFlag
        {
            get
            {
                return true;
            }
        }
       
        #endregion
        [PreMethod("EnableJudge")]
        public bool EnableFolderCheckIn
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The flags from here on are set only through CalcMasterCondition or
        /// SetMasterConditionToDefault. They read false until one of those has run.
        /// </summary>
        [PreMethod("EnableJudge")]
        public bool EnableCheckOut
        {
            get;
            private set;
        }

        [PreMethod("EnableJudge")]
        public bool EnableCheckIn
        {
            get;
            private set;
        }

        [PreMethod("EnableJudge")]
        public bool EnableCancelCheckOut
        {
            get;
            private set;
        }

        [PreMethod("EnableJudge")]
        public bool EnableOpen
        {
            get;
            private set;
        }

        [PreMethod("EnableJudge")]
        public bool EnableInsetToCurrentAsm
        {
            get;
            private set;
        }

        [PreMethod("EnableJudge")]
        public bool EnableDesignCopy
        {
            get;
            private set;
        }
        #endregion
        public bool FileSaveAsed
        {
            get;
            set;
        }

        public event EventHandler SelectedMasterChanged;

        /// <summary>
        /// Null whenever the selection is not an IGalvazoMaster.
        /// </summary>
        public IGalvazoMaster SelectedMaster
        {
            get
            {
                return this.SelectedObject as IGalvazoMaster;
            }
        }

        /// <summary>
        /// Checkout is refused for a referenced entity, when no master is selected, or when the
        /// entity is published; otherwise it is allowed only if the master is not already checked
        /// out.
        /// </summary>
        public bool CanCheckOut()
        {
            if (IsReferencedEntity)
            {
                return false;
            }
            else
            {
                if (SelectedMaster == null)
                {
                    return false;
                }
                else
                {
                    if (IsEntityPublished)
                    {
                        return false;
                    }
                    return !SelectedMaster.IsCheckOut;
                }
            }
        }

        /// <summary>
        /// Unlike CanCheckOut, this does not look at IsReferencedEntity; it requires a master that
        /// is not published and is currently checked out.
        /// </summary>
        public bool CanCheckIn()
        {
            if (SelectedMaster == null)
            {
                return false;
            }
            else
            {
                if (IsEntityPublished)
                {
                    return false;
                }
                else
                {
                    return SelectedMaster.IsCheckOut;
                }
            }
        }

        /// <summary>
        /// Clears every master-dependent flag, including EnableReplace, so no master command stays
        /// enabled once the selection is not a master.
        /// </summary>
        protected void SetMasterConditionToDefault()
        {
            EnableCheckOut = false;
            EnableCheckIn = false;
            EnableCancelCheckOut = false;
            EnableOpen = false;
            EnableInsetToCurrentAsm = false;
            EnableDesignCopy = false;
            EnableReplace = false;
        }

        /// <summary>
        /// Order matters here. EnableOpen feeds EnableInsetToCurrentAsm and EnableDesignCopy, and
        /// EnableCheckIn feeds EnableCancelCheckOut, so each has to be computed first.
        /// </summary>
        protected void CalcMasterCondition()
        {
            if (SelectedMaster == null)
            {
                SetMasterConditionToDefault();
                return;
            }

            #region DaMo
            // Replace is offered whenever the clipboard holds something.
            EnableReplace = EAPEntry.Instance.ClipBorad.Current != null ? true : false;
            EnableOpen = SelectedMaster != null ? true : false;
            #endregion
            #region AddIn
            try
            {
                bool appCheck1, appCheck2, appCheck;
                // The branch test ignores case, but appCheck1 uses exact equality. If the name is
                // "new sydato ironcad addon", appCheck1 is false and appCheck is true, so the
                // selected file's type is not checked. With the exact name, the selected file must
                // be of type "ics" and the active file's default extension must be "ics".
                if (EAPEntry.Instance.ApplicationName.Equals("New SYDATO IronCAD AddOn", StringComparison.OrdinalIgnoreCase))
                {
                    if (EAPEntry.Instance.RetrieveEngine != null)
                    {
                        //对IronCAD平台的情况:①本地文件必须是ics文件；②被打开的文件必须是ics文件。
                        appCheck1 = EAPEntry.Instance.ApplicationName == "New SYDATO IronCAD AddOn" ? true : false;
                        appCheck2 = (SelectedObject is IGalvazoMaster) && ((SelectedObject as IGalvazoMaster).FileType.ToLower() == "ics") ? true : false;
                        appCheck = appCheck1 ? appCheck2 : true;

                        // If ActiveFile is null, the exception is swallowed by the empty catch and
                        // EnableInsetToCurrentAsm keeps its previous value.
                        EnableInsetToCurrentAsm = EnableOpen && appCheck && EAPEntry.Instance.RetrieveEngine.ActiveFile.DefaultExtName == "ics";
                    }
                }
                else if (EAPEntry.Instance.ApplicationName.Equals("New SYDATO CAPP AddOn", StringComparison.OrdinalIgnoreCase))
                {
                    if (EAPEntry.Instance.RetrieveEngine != null)
                    {
                        // Same pattern for CAPP: an "exb" selection can be inserted only while the
                        // active file's default extension is "cxp".
                        appCheck1 = EAPEntry.Instance.ApplicationName == "New SYDATO CAPP AddOn" ? true : false;
                        appCheck2 = (SelectedObject is IGalvazoMaster) && ((SelectedObject as IGalvazoMaster).FileType.ToLower() == "exb") ? true : false;
                        appCheck = appCheck1 ? appCheck2 : true;

                        EnableInsetToCurrentAsm = EnableOpen && appCheck && EAPEntry.Instance.RetrieveEngine.ActiveFile.DefaultExtName == "cxp";
                    }
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO EB AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO EBIC AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO AutoCAD AddOn")
                {
                }
                else if (EAPEntry.Instance.RetrieveEngine != null)
                {
                    // For any other application, insertion follows EnableOpen as long as a
                    // retrieve engine exists.
                    EnableInsetToCurrentAsm = EnableOpen && true;
                }
            }
            catch { }
            
            #endregion
            #region Designcopy
            try
            {
                EnableDesignCopy = EnableOpen;
            }
            catch
            {
                EnableDesignCopy = false;
            }
            #endregion
            #region CheckInCheckoutCancel
            // Editable gates all three flags, and cancel checkout is available exactly when
            // check-in is.
            this.EnableCheckIn = this.Editable && this.CanCheckIn();
            this.EnableCheckOut = this.Editable && this.CanCheckOut();
            this.EnableCancelCheckOut = this.Editable && this.EnableCheckIn;
            #endregion
        }

        #endregion
    }
}
