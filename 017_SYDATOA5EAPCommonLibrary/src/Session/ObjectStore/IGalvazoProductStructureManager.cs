using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// Operations that tie documents and files to parts and product structures; each writing call
    /// takes a transaction mode.
    /// </summary>
    public interface IGalvazoProductStructureManager
    {
        /// <summary>
        /// 将文件附加入部件。
        /// </summary>
        /// <param name="part">部件对象。</param>
        /// <param name="documentClassName">资料类名。</param>
        /// <param name="filePath">文件路径。</param>
        /// <param name="mode">附加文件的事物模式控制。</param>
        /// <returns></returns>
        IGalvazoMaster InputFileToPart(IGalvazoObject part, string documentClassName, string filePath, bool updatepartStructure, bool keepcheckout, EnumTransactionMode mode );

        /// <summary>
        /// 将文件附加入产品结构中
        /// </summary>
        /// <param name="parent">父对象</param>
        /// <param name="documentClassName">类名</param>
        /// <param name="documentRole">角色名</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="mode">事物模式</param>
        /// <returns></returns>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode);

        /// <summary>
        /// 新建部件。
        /// </summary>
        /// <param name="partClassName">部件类名。</param>
        /// <param name="document">部件对应的资料（DocumentMaster）对象。</param>
        /// <param name="mode">创建部件的事物模式控制。</param>
        /// <returns>新的部件对象。</returns>
        IGalvazoObject NewPartByDocument(string partClassName, IGalvazoMaster document, EnumTransactionMode mode);

        /// <summary>
        /// 用资料的数据更新部件
        /// </summary>
        /// <param name="part">部件</param>
        /// <param name="document">资料</param>
        /// <param name="filePath">资料对应的文件</param>
        /// <param name="mode">事物模式</param>
        /// <returns></returns>
        bool UpdatePartByDocument(IGalvazoObject part, IGalvazoMaster document, string filePath, EnumTransactionMode mode);

        /// <summary>
        /// 用文件数据更新部件
        /// </summary>
        /// <param name="part">部件</param>
        /// <param name="documentClassName">文档类型类</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="mode">事物模式</param>
        /// <returns></returns>
        bool UpdatePartByFile(IGalvazoObject part, string documentClassName, string filePath, EnumTransactionMode mode);
        /// <summary>
        /// 产品构型中输出文件
        /// </summary>
        /// <param name="_EntryObject"></param>
        /// <param name="_DocmentClassName"></param>
        void OutputFileInPS(IGalvazoObject _EntryObject, string _DocmentClassName);

        /// <summary>
        /// 创建部件并返回部件与资料
        /// </summary>
        /// <param name="part">输入的部件父对象</param>
        /// <param name="filePath">输入的文件</param>
        /// <param name="newdocument">返回的资料</param>
        /// <param name="newpart">返回的部件</param>
        void InputFileToNewPart(IGalvazoObject part, string documentClassName, string filePath, bool keepCheckOut, EnumTransactionMode mode, out IGalvazoMaster newdocument, out IGalvazoObject newpart);

        /// <summary>
        /// Prints the documents of the given class found under the entry object of a product
        /// structure; printMode follows LotPrintDocument, 0 for positive and 1 for negative image.
        /// </summary>
        void LotPrintDocumentInBOM(IGalvazoObject entryObject, string documentClassName, short printMode);

        /// <summary>
        /// 产品构型中多文件附加
        /// </summary>
        /// <param name="product"></param>
        /// <param name="mode"></param>
        void LotInputFile(IGalvazoObject product, string documentClassName, int fileType, EnumTransactionMode mode, ref List<string> localfilePaths);

        /// <summary>
        /// Same as the other AttachFileToProduct overload, with keepcheckout choosing whether the
        /// document stays checked out.
        /// </summary>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, bool keepcheckout, EnumTransactionMode mode);
    }
}
