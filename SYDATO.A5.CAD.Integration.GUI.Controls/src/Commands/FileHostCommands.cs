/*
 * Builds the file-host part of the context menus. Conditions enable items from flags on the
 * selected container, commands forward to container operations, and submenu builders list the CAD
 * files open in the retrieve engine. Conditions and commands reach the container through the
 * owner's EntityContainer, while the hidden variants use ParentContainer instead. A submenu click
 * runs through EventHanlderWrapper, which checks the user's rights, resolves and saves the chosen
 * file, and then calls the import that matches the codon id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.Core;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{

    /// <summary>
    /// Unlike the other GetCaller overrides, this ignores the caller argument. It uses the parent
    /// container of Owner and returns null when there is none.
    /// </summary>
    class HiddenFileHostAutoCompleteCommand : AbstractAutoCompleteCommand
    {
        public override object GetCaller(object caller)
        {
            if (Owner is IHasParentContainer && (Owner as IHasParentContainer).ParentContainer != null)
            {
                return (Owner as IHasParentContainer).ParentContainer;
            }
            return null;
        }
    }

    /// <summary>
    /// Base for conditions that enable an item only when a file host is selected and a subclass's
    /// flag on the container is set.
    /// </summary>
    public abstract class AbstractFileHostCondition : IConditionEvaluator
    {
        public abstract bool CanExcute(IFileHostContainer fileHost);

        #region IConditionEvaluator Members

        /// <summary>
        /// The checks short-circuit in order, so CanExcute never sees a caller without an
        /// EntityContainer or a container with no SelectedFileHost.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            return caller is IHasEntityContainer &&
                   (caller as IHasEntityContainer).EntityContainer != null &&
                   (caller as IHasEntityContainer).EntityContainer.SelectedFileHost != null &&
                   CanExcute((caller as IHasEntityContainer).EntityContainer);
        }

        #endregion
    }
    /// <summary>
    /// Each condition from here down reads one flag of the container and nothing else. The null and
    /// selection checks stay in the base IsValid.
    /// </summary>
    public class IsFileHostCondition : AbstractFileHostCondition
    {
        #region AbstractFileHostCondition 成员

        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImport;
        }

        #endregion
    }

    public class IsProductCondition : AbstractFileHostCondition
    {
        #region AbstractFileHostCondition 成员

        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.IsProduct;
        }

        #endregion
    }
    public class LotImportFileCondition : AbstractFileHostCondition
    {
        #region AbstractFileHostCondition 成员

        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableLotImport;
        }

        #endregion
    }

    public class ImportCurrentFileCondition : AbstractFileHostCondition
    {
        #region AbstractFileHostCondition 成员

        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportCurrentFile;
        }

        #endregion
    }

    public class ImportLocalFileCondition : AbstractFileHostCondition
    {
        #region AbstractFileHostCondition 成员

        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportLocalFile;
        }

        #endregion
    }

    public class ExportDocumentsCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableExportDocuments;
        }
    }
    public class ImportFileAsChildCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportAsChild;
        }
    }
    public class ImportCurrentFileAsChildCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportCurrentFileAsChild;
        }
    }
    public class ImportLocalFileAsChildCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportLocalFileAsChild;
        }
    }
    public class ImportLocalFolderCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportLocalFolder;
        }
    }

    /// <summary>
    /// 能够在零部件结构中执行导入操作
    /// </summary>
    public class ImportOnPartCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportOnPart;
        }
    }

    /// <summary>
    /// 能够在文档管理中执行导入操作
    /// </summary>
    public class ImportOnDoctreeCondition : AbstractFileHostCondition
    {
        public override bool CanExcute(IFileHostContainer fileHost)
        {
            return fileHost.EnableImportOnDoctree;
        }
    }

    /// <summary>
    /// Base for menu commands that run one operation on the owner's file-host container.
    /// </summary>
    public abstract class AbstractFileHostCommand : AbstractMenuCommand
    {
        /// <summary>
        /// 子类应重载此方法，实现各自的操作
        /// </summary>
        /// <param name="fileHost"></param>
        public abstract void Excute(IFileHostContainer fileHost);

        #region AbstractMenuCommand 成员

        /// <summary>
        /// Owner is cast without a type check, so this relies on the owner implementing
        /// IHasEntityContainer with a non-null EntityContainer. These are the same things
        /// AbstractFileHostCondition.IsValid checks before enabling an item.
        /// </summary>
        public override void Run()
        {
            Excute((this.Owner as IHasEntityContainer).EntityContainer);
        }

        #endregion
    }


    /// <summary>
    /// Each command below forwards one call to the container. The two current-file commands pass
    /// RetrieveEngine.ActiveFile as read at click time.
    /// </summary>
    public class LotImportFileCommand : AbstractFileHostCommand
    {
        #region AbstractFileHostCommand 成员

        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.LotImport();
        }

        #endregion
    }

    public class ImportCurrentFileCommand : AbstractFileHostCommand
    {
        #region AbstractFileHostCommand 成员

        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.ImportOpenedFile(EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.ActiveFile);
        }

        #endregion
    }

    public class ImportLocalFileCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.ImportLocalFiles();
        }
    }

    public class FolderCheckoutCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.FolderCheckout();
        }
    }

    public class FolderCheckInCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.FolderCheckIn();
        }
    }

    public class FolderCancelCheckoutCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.FolderCancelCheckout();
        }
    }

    public class FolderGetLastestFilesCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.FolderGetLastestFiles();
        }
    }
    /// <summary>
    /// 终止Light的工作流
    /// </summary>
    public class SetLightWeightReadyFlagCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.SetLightWeightReadyFlag();
        }

    }
    public class ImportCurrentFileAsChildCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.ImportOpenedFileAsChild(EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.ActiveFile);
        }
    }
    public class ImportLocalFileAsChildCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.ImportLocalFileAsChild();
        }
    }
    public class ImportLocalFolderCommand : AbstractFileHostCommand
    {
        public override void Excute(IFileHostContainer fileHost)
        {
            fileHost.ImportLocalFolder();
        }
    }

    /// <summary>
    /// Builds one submenu item per open CAD file, or a single item when there are many. Each item
    /// is wired to an EventHanlderWrapper that carries the codon id as the import mode.
    /// </summary>
    public class ImportCurrentFileBuilder : ISubmenuBuilder
    {
        /// <summary>
        /// Returns null when the owner has no entity container or the engine reports no opened
        /// files. A null container gives an empty submenu; for example, with zero files open no
        /// item is built.
        /// </summary>
        protected virtual IFileHostContainer GetContainer(object owner)
        {
            if (!(owner is IHasEntityContainer) ||
                EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine == null ||
                EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.OpendFiles == null ||
                EAP.CommonLibrary.EAPEntry.Instance.RetrieveEngine.OpendFiles.Length == 0)
            {
                return null;
            }

            return (owner as IHasEntityContainer).EntityContainer;
        }

        #region ISubmenuBuilder 成员

        /// <summary>
        /// Per-item click handler. One instance is created for each menu item, so the cached File
        /// lives as long as that item's handler.
        /// </summary>
        private class EventHanlderWrapper
        {
            public EventHanlderWrapper(IFileHostContainer container, object fileArgument, string mode)
            {
                Container = container;
                Mode = mode;
                Argument = fileArgument;
            }
            private IFileHostContainer Container
            {
                get;
                set;
            }

            /// <summary>
            /// 可以是CxCADFile或CxCADFile[]
            /// </summary>
            private object Argument
            {
                get;
                set;
            }

            /// <summary>
            /// 用户选中的文件, 仅为缓存用
            /// </summary>
            private ICxCADFile File { get; set; }

            /// <summary>
            /// 所执行的操作模式。可以是“ImportAsChild”，“ImportAsPart”，“Import”
            /// </summary>
            private string Mode
            {
                get;
                set;
            }

            /// <summary>
            /// Checks rights first, then resolves the file, then imports. Each failure path shows a
            /// message and returns without importing, and an exception is caught and shown as an
            /// error.
            /// </summary>
            public void Action(object sender, EventArgs e)
            {
                try
                {
                    bool authForPart = false;
                    // The behavior checked depends on the application name. The three listed
                    // add-ons check LotHandleDocumentBehavior/LotInputDocument, and any other
                    // application checks LotHandle3DDocumentBehavior/LotInput3D, both on the
                    // container's SelectedObject.
                    if (EAPEntry.Instance.ApplicationName == "New SYDATO EB AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO EBIC AddOn" || EAPEntry.Instance.ApplicationName == "New SYDATO AutoCAD AddOn")
                    {
                        //行为，方法authname为动词，用于判断权限控制中行为控制是否具有操作权限
                        authForPart = EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(Container.SelectedObject, "LotHandleDocumentBehavior", "LotInputDocument");
                    }
                    else
                    {
                        //行为，方法authname为动词，用于判断权限控制中行为控制是否具有操作权限
                        authForPart = EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(Container.SelectedObject, "LotHandle3DDocumentBehavior", "LotInput3D");
                    }

                    //导入为子对象时检查子对象类型、角色的新建权限
                    if (Mode == "ImportAsChild")
                    {
                        //存在父类没有的子类，传入Null出错，子类设置权限时默认能新建父类型，无需检查即可运行
                        bool authForChild = true;
                        //查找child类型，仅对类名为part的子类型进行权限检测
                        foreach (var chil in Container.SelectedObject.RawClass.ChildLinks)
                        {
                            // Only the first child link whose class is named part, matched
                            // case-insensitively, is checked. With no such link, authForChild
                            // stays true and the behavior right alone decides.
                            if (string.Compare(chil.ClassB.ClassName, "part", true) == 0)
                            {
                                authForChild = EAPEntry.Instance.CurrentSession.CurUser.CheckAllowedNewObject(chil.ClassB.ClassId, Container.SelectedObject, chil.RoleBName);
                                break;
                            }
                        }

                        // ImportAsChild needs both rights. For example, an allowed behavior with a
                        // denied right to create the part child ends here with the no-permission
                        // message.
                        if (!(authForPart && authForChild))
                        {
                            ExMessage.Information("您没有权限进行本项操作！");
                            return;
                        }

                    }
                    //导入为零部件时检查行为权限
                    else if (Mode == "ImportAsPart")
                    {
                        if (!authForPart)
                        {
                            ExMessage.Information("您没有权限进行本项操作！");
                            return;
                        }

                    }
                    else if (Mode == "Import")
                    {
                        if (!authForPart)
                        {
                            ExMessage.Information("您没有权限进行本项操作！");
                            return;
                        }
                    }
                    else
                    {
                        ExMessage.Information("配置文件信息有误");
                        return;
                    }

                    // File is cached after the first successful resolve. Later clicks on the same
                    // item skip resolving and saving and import the cached file directly.
                    if (File == null)
                    {
                        if (Argument is ICxCADFile)
                        {
                            File = Argument as ICxCADFile;
                            // The file is saved before import so the stored copy matches what is
                            // open in the CAD tool; a cancelled save ends the import.
                            if (!File.Save()) return;
                        }
                        else if (Argument is ICxCADFile[])
                        {
                            // For the many-files item, the array is narrowed to one file through
                            // FileUtility. A null result ends the action without a message.
                            File = GetFile(Argument as ICxCADFile[]);
                            if (File == null)
                            {
                                return;
                            }

                            if (!File.Save()) return;
                        }
                        else
                        {
                            ExMessage.Error("未能获取到所选文件，无法执行指定操作。");
                            return;
                        }
                    }


                    if (Container == null || Container == null)
                    {
                        ExMessage.Information("wrong");
                        return;
                    }

                    // The same mode strings used in the rights check select
                    // ImportOpenedFileAsChild, ImportOpenedFileAsPart or ImportOpenedFile.
                    if (Mode == "ImportAsChild")
                        Container.ImportOpenedFileAsChild(File);
                    else if (Mode == "ImportAsPart")
                        Container.ImportOpenedFileAsPart(File);
                    else if (Mode == "Import")
                        Container.ImportOpenedFile(File);
                    else
                    {
                        ExMessage.Information("配置文件信息有误");
                        return;
                    }


                }
                catch (Exception ex)
                {
                    ExMessage.Error(string.Format("操作异常：{0}", ex.Message));
                }
            }

            private ICxCADFile GetFile(ICxCADFile[] files)
            {
                return FileUtility.Instance.SeletedFileFromCADEnv(files);
            }


        }

        /// <summary>
        /// Returns an empty array rather than null whenever nothing can be listed.
        /// </summary>
        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> result = new List<ToolStripItem>();
            IFileHostContainer container = GetContainer(owner);
            if (container == null)
            {
                return result.ToArray();
            }

            // GetContainer can be overridden without the engine checks, as
            // ImportCurrentFileBuilderForHiddenContainer does, so the engine and its file list are
            // checked again here.
            if (EAPEntry.Instance.RetrieveEngine == null)
            {
                return result.ToArray();
            }

            ICxCADFile[] files = EAPEntry.Instance.RetrieveEngine.OpendFiles;
            if (files == null)
            {
                return result.ToArray();
            }

            // Null entries are dropped before counting. Eight entries with two nulls give six
            // files, which are listed one by one, while seven real files give the single item.
            files = files.Where(e => e != null).ToArray();
            if (files.Length > 6)
            {
                // This item passes the whole array, so the single file is picked only when the
                // item is clicked.
                ToolStripMenuItem item = new ToolStripMenuItem("当前环境中的文件...");
                EventHanlderWrapper handler = new EventHanlderWrapper(container, files, codon.Id);
                item.Click += handler.Action;
                result.Add(item);
            }
            else
            {
                foreach (ICxCADFile each in files)
                {
                    // The per-file branch skips a file when no file host is selected or the file
                    // has no name. The single many-files item has no such check.
                    if (container.SelectedFileHost == null || each == null || each.Name == null)
                    {
                        continue;
                    }
                    ToolStripMenuItem item;
                    if (each.Name.Contains("." + each.FileType))
                    {
                        item = new ToolStripMenuItem(ResourceService.GetString("CurrentFile") + ":" + each.Name);
                    }
                    else
                    {
                        item = new ToolStripMenuItem(ResourceService.GetString("CurrentFile") + ":" + each.Name);
                    }

                    // The label shows the file name, and the tooltip shows the full path.
                    item.ToolTipText = each.FullName;
                    EventHanlderWrapper handler = new EventHanlderWrapper(container, each, codon.Id);
                    item.Click += handler.Action;
                    result.Add(item);
                }
            }

            return result.ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Uses the owner's ParentContainer. A null ParentContainer also yields an empty submenu,
    /// because BuildSubmenu checks for null.
    /// </summary>
    public class ImportCurrentFileBuilderForHiddenContainer : ImportCurrentFileBuilder
    {
        protected override IFileHostContainer GetContainer(object owner)
        {
            //结构页面中的控件为隐藏控件，其对应的容器通过ParentContainer获取
            if (!(owner is IHasParentContainer))
            {
                return null;
            }

            return (owner as IHasParentContainer).ParentContainer;
        }
    }
}
