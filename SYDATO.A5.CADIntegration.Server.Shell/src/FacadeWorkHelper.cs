/*
 * Implements the integration facade that the CAD host calls to open workbench views and pads and
 * to save, check in, check out, cancel or import the CAD environment's active file. Most file
 * operations first copy the retrieve engine's active file into the lazily created container's
 * SelectedFile, then read SelectedFileMaster and its SelectedMaster, so that assignment has to
 * come before those reads. Showing a view or pad sets the workbench scene, then either shows the
 * workbench (modeless when the communicator is asynchronous, modal otherwise) or brings an already
 * visible workbench forward. The tree query methods switch the workbench OpenMode for the duration
 * of the pad display and then read the results the workbench left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Extension.FileName;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System.Data.Common;
using System.IO;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using System.Threading;
using SYDATO.A5.EAP.CommonLibrary.Compatible;
using Microsoft.Win32;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>
    /// CAD在线板外壳的扩展。
    /// </summary>
    partial class FacadeWorkHelper : IIntegrationFacade
    {
        #region IIntegrationFacade 成员

        /// <summary>
        /// 测试版
        /// </summary>
        Form testform;
        /// <summary>
        /// Cached main window handle of the CAD process; IntPtr.Zero means it has not been looked
        /// up yet.
        /// </summary>
        IntPtr mParentWindowHnd = IntPtr.Zero;
        /// <summary>
        /// 进度条
        /// </summary>
        public ExProgressBar oProgressBar = new ExProgressBar();
        /// <summary>
        /// Looks the handle up through the communicator's CAD process only while the cache is zero,
        /// so a lookup that yields zero is simply repeated on the next read; each read returns a
        /// new wrapper around the cached handle.
        /// </summary>
        WindowWrapper ParentWindowHnd
        {
            get
            {
                if (mParentWindowHnd == IntPtr.Zero)
                {
                    MyProcess mProcess = new MyProcess();
                    mParentWindowHnd = mProcess.GetMainWindowHandle(MainService.Instance.Conmunicator.CADProcess);
                }
                return new WindowWrapper(mParentWindowHnd);
            }
        }
        /// <summary>
        /// Creates the test form only once and reuses it, because the closing handler below hides
        /// the form instead of letting it close; ShowDialog blocks until it is hidden.
        /// </summary>
        private void test()
        {
            if (this.testform == null)
            {
                this.testform = new TestForm();
                this.testform.FormClosing += new FormClosingEventHandler(testform_FormClosing);
                this.testform.HandleDestroyed += new EventHandler(testform_HandleDestroyed);
            }

            this.testform.ShowDialog();
        }

        void testform_HandleDestroyed(object sender, EventArgs e)
        {
            ExMessage.Information("testform_HandleDestroyed");
        }

        void testform_FormClosing(object sender, FormClosingEventArgs e)
        {
            ExMessage.Information("testform_FormClosing");
            // Cancelling the close keeps the form instance alive so the field can be shown again
            // by the next call.
            e.Cancel = true;
            this.testform.Hide();
        }

        /// <summary>
        /// Sets the dialog scene and selects the named view, then decides how to present the
        /// workbench; in synchronous mode ShowDialog blocks, so this method returns only after the
        /// workbench is dismissed, while in asynchronous mode it returns immediately; the result is
        /// true on every path.
        /// </summary>
        private bool ShowView(string name)
        {
            WorkbenchSingleton.Workbench.Scene = Scene.ShowDialog;
            WorkbenchSingleton.Workbench.ShowView(name);
            if (!(WorkbenchSingleton.Workbench as Form).Visible)
            {
                if (MainService.Instance.Conmunicator.IsAsyn)
                {
                    WorkbenchSingleton.Workbench.Show();
                }
                else
                {
                    WorkbenchSingleton.Workbench.ShowDialog();
                }
            }
            else
            {
                // When the workbench is already on screen it is pushed to the foreground, and the
                // minimize then normal state change puts the window back on screen in normal size
                // even if it had been minimized.
                Ole32.SetForegroundWindow(WorkbenchSingleton.MainForm.Handle);
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Minimized;
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            return true;
        }

        private bool ShowPad(string name)
        {
            WorkbenchSingleton.Workbench.Scene = Scene.ShowDialog;
            WorkbenchSingleton.Workbench.ShowPad(name);
            // Unlike ShowView, the pad path also copies the communicator's asynchronous flag onto
            // the workbench before it is shown.
            WorkbenchSingleton.Workbench.IsAsyn = MainService.Instance.Conmunicator.IsAsyn;
            if (!(WorkbenchSingleton.Workbench as Form).Visible)
            {
                if (MainService.Instance.Conmunicator.IsAsyn)
                {
                    WorkbenchSingleton.Workbench.Show();
                }
                else
                {
                    WorkbenchSingleton.Workbench.ShowDialog();
                }
            }
            else
            {
                Ole32.SetForegroundWindow(WorkbenchSingleton.MainForm.Handle);
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Minimized;
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Normal;
            }

            return true;
        }

        /// <summary>
        /// Each named pad is selected in array order before the workbench is presented once; an
        /// empty array selects no pad but still shows or raises the workbench.
        /// </summary>
        public bool ShowPad(string[] name)
        {
            WorkbenchSingleton.Workbench.Scene = Scene.ShowDialog;
            for (int i = 0; i < name.Length; i++)
            {
                WorkbenchSingleton.Workbench.ShowPad(name[i]);
            }
            WorkbenchSingleton.Workbench.IsAsyn = MainService.Instance.Conmunicator.IsAsyn;
            if (!(WorkbenchSingleton.Workbench as Form).Visible)
            {
                if (MainService.Instance.Conmunicator.IsAsyn)
                {
                    WorkbenchSingleton.Workbench.Show();
                }
                else
                {
                    WorkbenchSingleton.Workbench.ShowDialog();
                }
            }
            else
            {
                Ole32.SetForegroundWindow(WorkbenchSingleton.MainForm.Handle);
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Minimized;
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            return true;
        }

        /// <summary>
        /// 显示桌面面板
        /// </summary>
        public bool ShowDesktop()
        {
            return ShowView("Desktop");
        }

        /// <summary>
        /// 显示查询面板
        /// </summary>
        public bool ShowSearch()
        {
            // The plain search and the full text search both open the same search pad.
            return ShowPad("UltraSearch");
        }

        public bool ShowFullTextSearch()
        {
            return ShowPad("UltraSearch");
        }

        /// <summary>
        /// 显示结构树
        /// </summary>
        public bool ShowTree()
        {
            return ShowPad("ProductStructureTree");
        }

        public bool ShowDocumentTree()
        {
            return ShowPad("DocumentStructureTree");
        }

        /// <summary>
        /// 显示检出列表
        /// </summary>
        public bool ShowCheckoutList()
        {
            return ShowView("CheckoutList");
        }

        /// <summary>
        /// 显示会话管理面板
        /// </summary>
        public bool ShowSeesion()
        {
            return ShowView("Session");
        }

        /// <summary>
        /// 显示配置管理面板。
        /// </summary>
        public bool ShowOption()
        {
            return ShowView("Options");
        }

        /// <summary>
        /// 显示帮助面板。
        /// </summary>
        public bool ShowHelp()
        {
            EAPEntry.Instance.EAPApplication.OpenHelp();

            return true;
        }

        /// <summary>
        /// 显示关于面板。
        /// </summary>
        public bool ShowAbout()
        {
            EAPEntry.Instance.EAPApplication.ShowAbout();
            return true;
        }

        /// <summary>
        /// 登录应用程序（不自动连接库）。 
        /// </summary>
        public bool Login()
        {
            // Passes false to the session login, which per the summary means the library is not
            // connected automatically.
            return EAPEntry.Instance.CurrentSession.LoginWithUI(false);
        }

        /// <summary>
        /// 注销应用程序。
        /// 如果库已经连接，将断开连接。
        /// </summary>
        public bool Logout()
        {
            // Any exception from the session logoff is swallowed and reported to the caller only
            // as false.
            try
            {
                EAPEntry.Instance.CurrentSession.UserLogoff();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拖入图层。
        /// </summary>
        public void DragDrop(object Data)
        {
            // Without an engine or an active file nothing is dropped; the user sees an error and
            // the method returns.
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                ExMessage.Error("未能获取环境中的激活文件，无法保存。");
                return;
            }
            // As Save and SaveAs do, the drop goes to the active file.
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            try
            {
                CADFileContainer.DragDrop(EAPEntry.Instance.RetrieveEngine.ActiveFile.DragData);
            }
            catch (Exception e)
            {
                // A failure while dropping is shown to the user in a message box rather than
                // passed to the caller.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 保存文档。
        /// 
        /// </summary>
        /// <returns>返回保存的绝对路径</returns>
        public string Save()
        {
            // An empty string tells the caller that no active file was available and nothing was
            // saved.
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                ExMessage.Error("未能获取环境中的激活文件，无法保存。");
                return string.Empty;
            }
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;

            // Both branches save the same way; visibility only decides whether a new file gets the
            // minimize and restore step first.
            if ((WorkbenchSingleton.Workbench as Form).Visible)
            {
                // 如果当前文件是新文件(从未入库),再次检入时必须最大化最小化一次，以避免偶尔出现的
                // 没有提交变更的状况。
                if ((EAPEntry.Instance.RetrieveEngine.ActiveFile).IsNew)
                {
                    (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Normal;
                }

                CADFileContainer.SaveSelectedFile();
            }
            else
            {
                CADFileContainer.SaveSelectedFile();
            }

            // The path is read from the container after the save has run, so the caller gets the
            // selected file's full name as it stands then.
            return CADFileContainer.SelectedFile.FullName;
        }

        /// <summary>
        /// 另存为文档。
        /// 
        /// </summary>
        /// <returns>返回保存的绝对路径</returns>
        public string SaveAs()
        {
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                ExMessage.Error("未能获取环境中的激活文件，无法保存。");
                return string.Empty;
            }
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;

            // Unlike Save, the minimize and restore step runs for any visible workbench, not only
            // for new files.
            if ((WorkbenchSingleton.Workbench as Form).Visible)
            {
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Minimized;
                (WorkbenchSingleton.Workbench as Form).WindowState = System.Windows.Forms.FormWindowState.Normal;
                CADFileContainer.SaveAsSelectedFile();
            }
            else
            {
                CADFileContainer.SaveAsSelectedFile();
            }

            return CADFileContainer.SelectedFile.FullName;
        }

        /// <summary>
        /// 环境
        /// The engine sets it here; every operation reads it from EAPEntry, so it is kept there.
        /// </summary>
        public ICxCADRetrieveEngine RetrieveEngine
        {
            // The property only forwards to the shared entry object, so a value set here is seen
            // by every other member that reads the engine.
            get { return EAPEntry.Instance.RetrieveEngine; }
            set { EAPEntry.Instance.RetrieveEngine = value; }
        }

        /// <summary>
        /// 从树结构打开
        /// </summary>
        public string[] OpenFromTree()
        {
            // Shows the product structure tree pad (blocking in synchronous mode) and then
            // inspects the first view that is a file display with a parent container; every path
            // after the skip check leaves the loop, so at most one view is examined and the result
            // has zero or one entry. No selection gives an empty array, a class id other than 1006
            // gives an empty list, and otherwise the entry is the class id and object id joined by
            // a semicolon, for example class 1006 and object 42 give "1006;42".
            this.ShowPad("ProductStructureTree");
            List<string> list = new List<string>();
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                // Only a file view with a container holds a selection; other views are passed over.
                if ((content as FileDisplayWrapper) == null || (content as FileDisplayWrapper).ParentContainer == null)
                {
                    continue;
                }
                if ((content as FileDisplayWrapper).ParentContainer.SelectedObject == null)
                {
                    return new string[0];
                }
                if (((content as FileDisplayWrapper).ParentContainer.SelectedObject as IGalvazoObjectBase).ClassId != 1006)
                {
                    break;
                }
                string simpleClassID = ((content as FileDisplayWrapper).ParentContainer.SelectedObject as IGalvazoObjectBase).ClassId.ToString();
                string simpleFullName = ((content as FileDisplayWrapper).ParentContainer.SelectedObject as IGalvazoObjectBase).ObjectId.ToString();
                string fullName = simpleClassID + ";" + simpleFullName;
                list.Add(fullName);
                break;
            }
            return list.ToArray();
        }

        public string[] QueryObjectFromTree()
        {
            // Saves the current Open mode, switches to the query mode while both structure tree
            // pads are shown, and restores the saved mode once ShowPad returns; in synchronous
            // mode that is after the workbench closes, so the TwoID read afterwards reflects what
            // was chosen in the pads.
            string openMode = WorkbenchSingleton.Workbench.OpenMode;
            WorkbenchSingleton.Workbench.OpenMode = "QueryForm";
            string[] padid = { "ProductStructureTree", "DocumentStructureTree" };
            this.ShowPad(padid);
            WorkbenchSingleton.Workbench.OpenMode = openMode;
            return WorkbenchSingleton.Workbench.TwoID;
        }

        /// <summary>
        /// Same pad sequence as the query method, but the caller receives the workbench's checkout
        /// flag instead of the id pair.
        /// </summary>
        public bool CheckoutObjectFromTree()
        {
            string openMode = WorkbenchSingleton.Workbench.OpenMode;
            WorkbenchSingleton.Workbench.OpenMode = "QueryForm";
            string[] padid = { "ProductStructureTree", "DocumentStructureTree" };
            this.ShowPad(padid);
            WorkbenchSingleton.Workbench.OpenMode = openMode;
            return WorkbenchSingleton.Workbench.IsCheckout;
        }

        /// <summary>
        /// Returns whatever checkout paths the workbench currently holds, without showing any pad.
        /// </summary>
        public string[] CheckoutPath()
        {
            return WorkbenchSingleton.Workbench.CheckoutPath;
        }

        /// <summary>
        /// 显示帮助面板。
        /// </summary>
        public bool ShowHelpe()
        {
            return ShowHelp();
        }

        /// <summary>
        /// 由对象更新图纸。
        /// </summary>
        public bool UpdateDrawingByObject(string fullName)
        {
            return true;
        }

        /// <summary>
        /// 由图纸更新对象。
        /// </summary>
        public bool UpdateObjectByDrawing(string fullName)
        {
            return true;
        }

        /// <summary>
        /// 检入
        /// 返回图纸是否满足检入权限的结果.
        /// </summary>
        public bool CanCheckIn(string filename)
        {
            // An empty or null name falls back to the active file; with no engine or active file
            // the answer is false. For a name in either case, the result depends only on whether
            // that file exists on disk.
            if (string.IsNullOrEmpty(filename))
            {
                if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
                {
                    return false;
                }

                filename = EAPEntry.Instance.RetrieveEngine.ActiveFile.FullName;
                return File.Exists(filename);
            }
            else
            {
                return File.Exists(filename);
            }
        }

        /// <summary>
        /// 返回图纸是否满足检出权限的结果.
        /// </summary>
        public bool CanCheckOut(string filename)
        {
            // Uses the same fallback and existence test as CanCheckIn, so both methods return the
            // same value for the same input.
            if (string.IsNullOrEmpty(filename))
            {
                if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
                {
                    return false;
                }

                filename = EAPEntry.Instance.RetrieveEngine.ActiveFile.FullName;
                return File.Exists(filename);
            }
            else
            {
                return File.Exists(filename);
            }
        }
        private bool UpdateMappingFiles(string entityFullname)
        {
            return true;
        }

        /// <summary>
        /// Returns null when there is no active file or no file master, and also, after a message,
        /// when no local master has been downloaded; otherwise the replacement result comes from
        /// the file master.
        /// </summary>
        public string[] ReplaceLastestFiles()
        {
            string[] result = null;
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                return null;
            }

            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (CADFileContainer.SelectedFileMaster == null)
            {
                return result;
            }
            if (CADFileContainer.SelectedFileMaster.SelectedMaster == null)
            {
                ExMessage.Information("未找到本地相关下载信息,请先下载到本地.");
                return result;
            }
            result = CADFileContainer.SelectedFileMaster.ReplaceLastestFiles();
            return result;
        }

        /// <summary>
        /// Read-only active files are refused. A missing file master or one already saved under
        /// another name opens the document tree and fails; a missing master opens the product tree
        /// and reports success only for the three application names compared in lowercase. The
        /// entity is refreshed before CanCheckIn so the decision uses current state, and a file
        /// that cannot be checked in normally takes the confirmation path below.
        /// </summary>
        public bool CheckIn(string fullName)
        {
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                return false;
            }
            if (EAPEntry.Instance.RetrieveEngine.ActiveFile.ReadOnly)
            {
                // 只读文件
                ExMessage.Information("文档只读，不可检入");
                return false;
            }
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;

            if (CADFileContainer.SelectedFileMaster == null || CADFileContainer.SelectedFileMaster.FileSaveAsed)
            {
                ShowDocumentTree();
                return false;
            }
            if (CADFileContainer.SelectedFileMaster.SelectedMaster == null)
            {
                // HACK
                if (EAPEntry.Instance.ApplicationName.ToLower() == "new sydato eb addon"
                    || EAPEntry.Instance.ApplicationName.ToLower() == "new sydato capp addon"
                    || EAPEntry.Instance.ApplicationName.ToLower() == "new sydato autocad addon")
                {
                    ShowTree();
                    return true;
                }
                else
                {
                    ShowDocumentTree();
                }
                return false;
            }
            (CADFileContainer.SelectedFileMaster as EntityContainer).RefreshEntity();
            // The container is cast to the lifecycle handler interface here and again for the
            // final CheckIn call, so both calls go to the same object.
            if (!
                //* 检入按钮可用条件：当前文件已经检出
                //* 检入按钮不可用条件：当前文件没有检出
                (CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CanCheckIn()

                )
            {
                // Only a master that exists and is not checked out can reach the forced import;
                // any other reason for the refusal ends with the message below.
                if ((CADFileContainer.SelectedFileMaster.SelectedMaster != null && (!(CADFileContainer.SelectedFileMaster.SelectedMaster.IsCheckOut))))
                {
                    // 增加对非出库文件的检入，系统允许检入，但是必须提示。
                    if (CADFileContainer.SelectedFileMaster.SelectedMaster.LifecycleState != (int)LifecycleState.Create)
                    {
                        // 不是设计状态的文件，是不能入库的。
                        ExMessage.Error("非设计状态，不能入库！");
                        return false;
                    }
                    else
                    {
                        // The flag is cleared while the question is open, so a second check-in
                        // that reaches this point before the answer returns false without asking
                        // again; both answers set it back to true.
                        if (isFirstMessageBoxShow)
                        {
                            isFirstMessageBoxShow = false;
                            if (ExMessage.Question(String.Format("文件{0}为非出库状态，继续入库将更新库中数据并关闭该文件", CADFileContainer.SelectedFile.Name)) == DialogResult.OK)
                            {
                                isFirstMessageBoxShow = true;
                                // Looks up objects linked to the master through the named
                                // association; if there are any, the active file is imported under
                                // every linked object whose role A class id is 1019, and a single
                                // missing authorization stops the loop with false.
                                IGalvazoReadOnlyCollection<IGalvazoCompositeObject> readOnlyCollection = CADFileContainer.SelectedFileMaster.SelectedMaster.RetrieveAssociatedObjectsAndLinks("DrawingInPart", "");
                                if (readOnlyCollection != null && readOnlyCollection.Count > 0)
                                {
                                    foreach (IGalvazoCompositeObject cxobj in readOnlyCollection)
                                    {
                                        if (cxobj.LinkObject.RoleAClassID == 1019)//part
                                        {
                                            if (EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(cxobj.LinkObject.RoleAObject, "LotHandleDocumentBehavior", "LotInputDocument"))
                                            {
                                                ImportOpenedFile(EAPEntry.Instance.RetrieveEngine.ActiveFile, cxobj.LinkObject.RoleAObject);
                                            }
                                            else
                                            {
                                                ExMessage.Error("没有导入权限!");
                                                return false;
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // With no associated objects the file is saved and its path,
                                    // class name and object id are captured first, because the
                                    // file and all other open documents are closed next; the
                                    // captured values then register the file and create the next
                                    // iteration of that object.
                                    CADFileContainer.SaveSelectedFile();
                                    string fileName = CADFileContainer.SelectedFile.FullName;
                                    string className = CADFileContainer.SelectedFileMaster.SelectedMaster.ClassName;
                                    uint objectID = (uint)CADFileContainer.SelectedFileMaster.SelectedMaster.ObjectId;
                                    CADFileContainer.SelectedFile.Close(true);
                                    EAPEntry.Instance.RetrieveEngine.CloseAll();
                                    EAPEntry.Instance.CurrentSession.DocumentManager.PutNewFile(fileName, className);
                                    EAPEntry.Instance.CurrentSession.DocumentManager.CreateNextIteration(objectID, fileName, className);
                                }
                                return true;
                            }
                            else
                            {
                                isFirstMessageBoxShow = true;
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                }
                else
                {
                    ExMessage.Information("文档已入库或发布，不可检入");
                    return false;
                }
            }

            // The normal case: the file is checked out, so the check-in itself is delegated to the
            // lifecycle handler and its result returned.
            return (CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CheckIn();
        }

        private void LinkClipboardMasterHere(IGalvazoObject obj, IGalvazoMaster Master)
        {
            // Resolves the class id of the external reference class by name, then links the
            // imported object to the master as role A under that class.
            short dupplicatedClassId = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("DocumentExternRef").ClassId;
            {
                obj.LinkToRoleAObject(dupplicatedClassId, Master, null);
            }
        }
        /// <summary>
        /// 将打开状态的文件导入对象库。
        /// </summary>
        /// <param name="actieveFile"></param>
        /// <param name="SelectedObject"></param>
        /// <returns></returns>
        public bool ImportOpenedFile(ICxCADFile actieveFile, IGalvazoObject SelectedObject)
        {
            // Drawings of type drw (case ignored) are refused with a hint to use batch import, and
            // a null target object is refused as well.
            if (actieveFile.FileType.ToLower() == "drw")
            {
                ExMessage.Information("请选择“批量导入工程图”方式导入！");
                return false;
            }

            if (SelectedObject == null)
            {
                ExMessage.Information("请选择导入位置！");
                return false;
            }
            bool isSave = false;
            // 如果保存文件失败，则无法继续导入。
            if (!actieveFile.SaveAll(out isSave))
            {
                if (!isSave)
                    ExMessage.Error("保存文件失败,无法导入。请手动保存文件后，再导入。");
                return false;
            }

            // 用户直接关闭了文件保存提示窗口，而选择了取消。
            // 取消之后将不继续导入。
            if (isSave) return false;

            string activeFullName = actieveFile.FullName;
            if (activeFullName == null)
            {
                ExMessage.Error("文件获取失败,无法导入。请手动保存文件后，再导入。");
                return false;
            }

            // The linked files are collected first and the main file is appended last, so the main
            // file travels with its attachments.
            List<string> localFileFullNames = actieveFile.GetLinkedFiles();


            // 将主文件加入附件列表。
            localFileFullNames.Add(activeFullName);

            // When attaching the main file returns null, the import ends with false before
            // anything is sent to the library.
            FileHandler file = FileHandler.AttachNew(activeFullName);
            if (file == null)
                return false;
            // Empty path strings are taken out of the list before it is turned into the array
            // passed to the library.
            for (int i = 0; i < localFileFullNames.Count(); i++) //删除filist下的空元素
            {
                if (localFileFullNames[i] == "")
                {
                    try
                    {
                        localFileFullNames.RemoveAt(i);
                    }
                    catch { }
                }
            }

            string[] files = localFileFullNames.ToArray();
            // The document class is picked by the file's extension first, compared
            // case-sensitively, and only then by the application name, with drawing as the last
            // fallback; for example a path ending in ".ics" is input as a 3DDocument whatever the
            // application is. In each branch the active file is closed only when AutoInputFiles
            // returns a result, and true is returned either way.
            if (files != null && files.Length > 0)
            {
                if (activeFullName.EndsWith(".exb") || activeFullName.EndsWith(".dwg"))
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "drawing", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                else if (activeFullName.EndsWith(".cxp"))
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "CAPPDocument", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                else if (activeFullName.EndsWith(".ics"))
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO EB AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO EBIC AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO AutoCAD AddOn")
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "drawing", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "New SYDATO CAPP AddOn")
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "CAPPDocument", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO Creo AddOn" || EAPEntry.Instance.ApplicationName == "SYDATO SolidEdge AddOn"
                    || EAPEntry.Instance.ApplicationName == "New SYDATO IronCAD AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO SolidWorks AddOn")
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
                // 这段代码解决创建非pgc文件时中没有入库的过程
                else if (EAPEntry.Instance.ApplicationName == "SYDATO UG AddOn")
                {
                    // The flag file exists in the temp directory only while this application's
                    // input runs and is deleted right after it.
                    CreateUGFlagFile();
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    DeleteUGFlagFile();
                    return true;
                }
                else if (EAPEntry.Instance.ApplicationName == "SYDATO ProE AddOn")
                {
                    // The masters returned by the input are used below to link any matching
                    // companion files found next to each input file.
                    List<IGalvazoMaster> masters = EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", files);
                    foreach (var filename in files)    //主文件可能是ics或者ext文件
                    {
                        if (masters == null)
                            return true;
                        if (UpdateMappingFiles(filename))
                        {
                            return true;
                        }

                        foreach (var s in masters)
                        {
                            // Takes the name returned by GetClearName, cuts it at its last dot and
                            // builds sibling names with the ics and exb extensions; for example a
                            // clear name of "C:\w\gear.prt" gives "C:\w\gear.ics" and
                            // "C:\w\gear.exb". Each sibling that exists is imported under the
                            // target object and linked to the current master.
                            string filenameWithPostfix = FileWithRevisionHandler.GetClearName(filename).Substring(0, FileWithRevisionHandler.GetClearName(filename).LastIndexOf("."));
                            EntityContainer.Instance.icsFilename = filenameWithPostfix + ".ics";
                            EntityContainer.Instance.exbFilename = filenameWithPostfix + ".exb";
                            if (File.Exists(EntityContainer.Instance.icsFilename))
                            {
                                FileHandler nfile = FileHandler.AttachNew(EntityContainer.Instance.icsFilename);
                                if (nfile != null)
                                {
                                    IGalvazoObject nimportEntity = nfile.Import(SelectedObject);
                                    if (nimportEntity != null)
                                        LinkClipboardMasterHere(nimportEntity, s);
                                }

                            }
                            if (File.Exists(EntityContainer.Instance.exbFilename))
                            {
                                FileHandler nfile = FileHandler.AttachNew(EntityContainer.Instance.exbFilename);
                                if (nfile != null)
                                {
                                    IGalvazoObject nimportEntity = nfile.Import(SelectedObject);
                                    if (nimportEntity != null)
                                        LinkClipboardMasterHere(nimportEntity, s);
                                }

                            }
                        }

                    }

                    return true;
                }
                else
                {
                    if (EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "drawing", files) != null)
                    {
                        actieveFile.Close(false);
                    }
                    return true;
                }
            }
            else
            {
                // With no files left to input, the active file is still closed, any error from
                // closing is ignored, and true is returned.
                try
                {
                    actieveFile.Close(false);
                }
                catch (Exception)
                {

                }
                return true;
            }
        }

        /// <summary>
        /// Cache for the temp directory; once set it is never looked up again.
        /// </summary>
        private string tempFilePath;
        /// <summary>
        /// Resolves the temp directory from the registry on first read: it opens the platform key
        /// under SOFTWARE in the OS-native view, retries the 32-bit view on a 64-bit system, picks
        /// the last subkey name returned and reads its Profile_PATH value. Two levels above that
        /// path plus "temp~~" is the result; for example a profile path "D:\P\v\Profile\cfg" gives
        /// "D:\P\v\temp~~". Without the key or any subkey it throws.
        /// </summary>
        public string tempFileDir
        {
            get
            {

                if (string.IsNullOrEmpty(tempFilePath))
                {

                    RegistryKey srk = null;
                    if (Environment.Is64BitOperatingSystem)
                    {
                        srk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    }
                    else
                    {
                        srk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    }

                    RegistryKey rk = srk.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                    if (Environment.Is64BitOperatingSystem && rk == null)
                    {
                        srk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        rk = srk.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                    }
                    if (rk != null && rk.SubKeyCount > 0)
                    {
                        string curvSion = rk.GetSubKeyNames()[rk.SubKeyCount - 1];
                        string profilePath = rk.OpenSubKey(curvSion).GetValue("Profile_PATH").ToString();

                        tempFilePath = Path.Combine(Directory.GetParent(profilePath).Parent.FullName, "temp~~");
                    }
                    else
                    {
                        throw new Exception("未能正确获取平台信息，无法提取图纸信息。请检查平台的注册表项。");
                    }
                }
                return tempFilePath;
            }
        }

        private void CreateUGFlagFile()
        {
            // The empty flag file is created only if absent, and its stream is closed at once so
            // the file is not held open when it is later deleted.
            string flagFile = Path.Combine(tempFileDir, "flag.txt");
            if (!File.Exists(flagFile))
                File.Create(flagFile).Close();


        }

        private void DeleteUGFlagFile()
        {
            // Any failure, including the temp directory lookup throwing, is ignored, so the
            // cleanup after an input never raises an error of its own.
            try
            {
                string flagFile = Path.Combine(tempFileDir, "flag.txt");
                if (File.Exists(flagFile))
                    File.Delete(flagFile);
            }
            catch { }
        }

        /// <summary>
        /// HACK
        /// </summary>
        /// <returns></returns>
        public string CheckOut(string fileName)
        {
            // Follows the same preamble as CheckIn but signals every refusal with an empty string;
            // the no-master case opens a tree pad and returns empty for all application names. The
            // fileName argument is replaced by the selected file's full name, which is returned
            // only when the lifecycle handler reports a successful checkout.
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                return string.Empty;
            }
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;

            if (CADFileContainer.SelectedFileMaster == null || CADFileContainer.SelectedFileMaster.FileSaveAsed)
            {
                ShowDocumentTree();
                return string.Empty;
            }
            if (CADFileContainer.SelectedFileMaster.SelectedMaster == null)
            {
                // HACK
                if (EAPEntry.Instance.ApplicationName.ToLower() == "new sydato eb addon"
                    || EAPEntry.Instance.ApplicationName.ToLower() == "new sydato capp addon"
                    || EAPEntry.Instance.ApplicationName.ToLower() == "new sydato autocad addon")
                {
                    ShowTree();
                }
                else
                {
                    ShowDocumentTree();
                }
                return string.Empty;
            }
            (CADFileContainer.SelectedFileMaster as EntityContainer).RefreshEntity();
            if (!
                //* 检出按钮可用条件：当前文件没有检出
                //* 检出按钮不可用条件：当前文件已经检出
                (CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CanCheckOut()
                )
            {
                ExMessage.Information("文档已出库或发布，不可检出");
                return string.Empty;
            }

            fileName = CADFileContainer.SelectedFile.FullName;
            if ((CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CheckOut(fileName))
            {
                return fileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// 取消检出
        /// </summary>
        /// <param name="FullName"></param>
        /// <returns></returns>
        public bool CancelCheckout(string FullName)
        {
            // Cancelling requires the same active file, file master and master checks as check-in,
            // and uses CanCheckIn as its test, so only a file that is currently checked out can
            // have its checkout cancelled.
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                return false;
            }
            CADFileContainer.SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;

            if (CADFileContainer.SelectedFileMaster == null || CADFileContainer.SelectedFileMaster.FileSaveAsed)
            {
                ShowDocumentTree();
                return false;
            }
            if (CADFileContainer.SelectedFileMaster.SelectedMaster == null)
            {
                ShowDocumentTree();
                return false;
            }
            (CADFileContainer.SelectedFileMaster as EntityContainer).RefreshEntity();
            if (!
                //* 检入按钮可用条件：当前文件已经检出
                //* 检入按钮不可用条件：当前文件没有检出
                (CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CanCheckIn()
                )
            {
                ExMessage.Information("文档已入库或发布，不可检入");
                return false;
            }

            if ((CADFileContainer.SelectedFileMaster as IFileLifecycleHandler).CancelCheckout())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Backing field for the container; it stays null until the property below is first read.
        /// </summary>
        ICADFileContainer mCADFileContainer;
        /// <summary>
        /// Creates the container on first use and returns the same instance afterwards, so the
        /// SelectedFile set by one operation is still in place for the next.
        /// </summary>
        ICADFileContainer CADFileContainer
        {
            get
            {
                if (this.mCADFileContainer == null)
                {
                    this.mCADFileContainer = new CADFileContainer();
                }

                return this.mCADFileContainer;
            }
        }

        /// <summary>
        /// HACK
        /// 3d转2d
        /// </summary>
        /// <returns></returns>
        public bool Update3dTO2d()
        {
            // Works only for the one application name tested with an exact, case-sensitive Equals,
            // and only on a file that is neither new nor changed since its last save. A progress
            // bar thread is started when none is held, the active file's name is handed to the
            // entity container to update its local mapping files, and the thread is then aborted
            // and released.
            if (EAPEntry.Instance.RetrieveEngine == null || EAPEntry.Instance.RetrieveEngine.ActiveFile == null)
            {
                ExMessage.Error("未能获取环境中的激活文件。");
                return false;
            }
            if (!EAPEntry.Instance.ApplicationName.Equals("SYDATO ProE AddOn")) { return false; }
            if (EAPEntry.Instance.RetrieveEngine.ActiveFile.IsNew || EAPEntry.Instance.RetrieveEngine.ActiveFile.Changed)
            {
                ExMessage.Warn("请先保存当前文件。");
                return false;
            }
            if (thread1 == null)
            {
                thread1 = new Thread(new ThreadStart(this.oProgressBar.Start));
                thread1.Start();
            }

            string fullname = EAPEntry.Instance.RetrieveEngine.ActiveFile.FullName;
            EntityContainer.Instance.filename = fullname;
            EntityContainer.Instance.UpdateLocalMappingFiles(fullname);
            thread1.Abort();
            thread1 = null;

            return true;
        }

        /// <summary>
        /// Holds the progress bar thread started by Update3dTO2d; that method sets it back to null
        /// when the update finishes.
        /// </summary>
        public Thread thread1;
        /// <summary>
        /// 获取或设置配置信息
        /// </summary>
        public object Configuration { get; set; }
        /// <summary>
        /// Starts true and is false only while the check-in confirmation question is on screen.
        /// </summary>
        private bool isFirstMessageBoxShow = true;
        #endregion
    }
}
