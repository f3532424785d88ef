/*
 * Contracts for a container that hosts CAD files. Boolean Enable flags sit beside import, export,
 * folder check-in and check-out, release, printing and work-folder actions. Most of these actions
 * return a bool; Associate, ImportStandardParts and QueryAllDocuments return nothing.
 * IFileHostContainer merges this with the entity container and adds the selected host object.
 */
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Interface;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IFileHost
    {
        /// <summary>
        /// 是否可以导入零件
        /// </summary>
        bool EnableImport { get; }
        /// <summary>
        /// 设置为跟关联的文件夹相关联
        /// </summary>
        bool EnableAssociate { get; }

        #region 升版发放功能添加接口定义
        /// <summary>
        ///  升版发放
        /// </summary>
        bool PartEnableRelease { get; }
        /// <summary>
        ///  重新发放
        /// </summary>
        bool PartEnableNewRelease { get; }
        #endregion

        /// <summary>
        /// 是否可以替换为打开的文件
        /// </summary>
        bool EnableReplace { get; }

        /// <summary>
        /// Import flags come in pairs, a plain form and an AsChild form, for both the current file
        /// and local files. The local folder has only a plain flag.
        /// </summary>
        bool EnableImportAsChild { get; }

        bool EnableImportCurrentFile { get; }
        bool EnableImportCurrentFileAsChild { get; }
        bool EnableImportLocalFile { get; }
        bool EnableImportLocalFileAsChild { get; }
        bool EnableImportLocalFolder { get; }

        /// <summary>
        /// 导出文档
        /// </summary>
        bool EnableExportDocuments { get; }
        /// <summary>
        /// 导入图纸和模型
        /// </summary>
        bool EnableImportOnPart { get; }
        bool EnableImportOnDoctree { get; }
        /// <summary>
        /// 文件夹是否可出库
        /// </summary>
        bool EnableFolderCheckOut { get; }
        /// <summary>
        /// 文件夹是否可入库
        /// </summary>
        bool EnableFolderCheckIn { get; }

        /// <summary>
        /// Folder-level operations on the host, each returning a bool.
        /// </summary>
        bool RetrieveFilesInf();
        bool SetLightWeightReadyFlag();
        bool SetWorkFolder();
        bool ManageWorkFolder();
        bool FolderCheckIn();
        bool FolderCheckout();
        bool FolderCancelCheckout();
        /// <summary>
        /// 获取最新的文件
        /// </summary>
        /// <returns></returns>
        bool FolderGetLastestFiles();

        bool TransferFromHere();
        bool TransferToHere();
        bool IsProduct { get;}

        bool ImportLocalFolder();

        /// <summary>
        /// The opened-file imports take an ICxCADFile the caller already holds. ImportLocalFiles
        /// and its AsChild and AsPart forms take no argument.
        /// </summary>
        bool ImportOpenedFile(ICxCADFile file);

        bool ImportOpenedFileAsChild(ICxCADFile file);

        bool ImportOpenedFileAsPart(ICxCADFile actieveFile);

        bool EnableLotImport { get; }

        bool EnableExport { get; }

        bool EnablePrint { get; }

        void Associate();

        bool ImportLocalFiles();

        bool ImportLocalFileAsChild();

        bool ImportLocalFileAsPart();

        bool LotImport();
        //SYDATO PLM 2011标准件
        void ImportStandardParts();

        bool Export3DDocusToLocal();

        /// <summary>
        /// 导出文档
        /// </summary>
        /// <returns></returns>
        bool ExportDocuments();
        #region 添加支持批量打印图纸，包括二维和三维模型，v3.5及以上版本时可以用
        /// <summary>
        /// 批量打印二维模型图纸
        /// </summary>
        /// <returns></returns>
        bool LotPrint3DDocument();
        /// <summary>
        /// 批量打印文档中的图纸
        /// </summary>
        /// <returns></returns>
        bool LotPrintDocuments();
        #endregion

        /// <summary>
        /// EnableUpdateFileParaByPart sits beside UpdateFileParaByPart, a method name that
        /// ICADFileContainer also declares.
        /// </summary>
        bool EnableUpdateFileParaByPart { get; }

        bool UpdateFileParaByPart();
        bool UpdateDrawing();

        /// <summary>
        /// 查询文档对象
        /// </summary>
        void QueryAllDocuments();
    }

    /// <summary>
    /// Listing IClipboardHandler and IEAPAuthoorityObjectHandler again adds no members, because
    /// IEntityContainer already extends both.
    /// </summary>
    public interface IFileHostContainer : IEntityContainer, IClipboardHandler, IEAPAuthoorityObjectHandler, IFileHost
    {
        /// <summary>
        /// Read-only host object, exposed alongside IEntityContainer's SelectedObject and
        /// SelectedLink.
        /// </summary>
        SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject SelectedFileHost { get;}
    }
}
