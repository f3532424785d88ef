/*
 * Declares the document and file operations of a session: putting files in as document masters
 * under folders or objects, downloading iterations, mapping checked-out masters to local files,
 * keeping template files, printing and output, and the product-structure variants. Documents come
 * back as IGalvazoMaster. Each write operation takes an EnumTransactionMode, which decides whether
 * it runs without a transaction, in a transaction of its own, or in the caller's.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Document and file operations for the session, reached through IGalvazoSession.DocumentManager.
	/// </summary>
	public interface IDocmentManager
	{
        IGalvazoSession CurSession { get; }

		/// <summary>
		/// The three IsValid overloads identify a class in three ways: by short id, by name, or by
		/// IGalvazoClass metadata. These are the same forms IGalvazoObjectBase exposes through
		/// ClassId, ClassName and RawClass.
		/// </summary>
		bool IsValid(short classID);

		bool IsValid(string className);

		bool IsValid(IGalvazoClass _class);

		/// <summary>
		/// AddTemplateFile, GetTemplateFile and RemoveTemplateFile all address templates by the
		/// same fileType and isSystem pair.
		/// </summary>
		bool AddTemplateFile(string fileType, bool isSystem, string templateFile);

		/// <summary>
		/// Unlike InputFile, which takes a folder and no role, this method joins the document to
		/// parent under documentRole.
		/// </summary>
		IGalvazoMaster AttachFile(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode);

        /// <summary>
        /// IsConvert has the same role as the isConvert flag in IGalvazoFile.GetFile.
        /// </summary>
        bool DownloadIterationFile(IGalvazoIterator iteration, string localFilePath,bool IsConvert);

		/// <summary>
		/// This method and GetDocumentByCheckOutFile map in opposite directions between a
		/// checked-out master and its local file path.
		/// </summary>
		string GetLocalPathOfCheckOutDocument(IGalvazoMaster document);

		IGalvazoMaster GetDocumentByCheckOutFile(string localFilePath);

		IGalvazoFile GetLastestFileOfMaster(IGalvazoMaster documentMaster);

		List<string> GetTemplateFile(string fileType, bool isSystem);

		/// <summary>
		/// keepCheckout decides whether the document stays checked out after input.
		/// </summary>
		IGalvazoMaster InputFile(IGalvazoObject folder, string documentClassName, string filePath, bool keepCheckout, EnumTransactionMode mode);

		void InputFolder(IGalvazoObject folder, string localPath, EnumTransactionMode mode);

		/// <summary>
		/// This is the batch form of InputFile. Both the paths, passed by ref, and the result are
		/// untyped objects, so the caller and the implementation must agree on their concrete
		/// types.
		/// </summary>
		object LotInputFile(IGalvazoObject folder, string documentClassName, EnumTransactionMode mode, ref object filePaths, bool keepCheckout);

		/// <summary>
		/// Like LotInputFile, but it attaches to an object under documentRole and takes the paths
		/// as a List&lt;string&gt; by ref.
		/// </summary>
		object LotInputFileToObject(IGalvazoObject obj, string documentClassName, string documentRole, EnumTransactionMode mode, ref List<string> filePaths, bool keepCheckout);

		void LotPrintDocument(IGalvazoObject folder, string documentClassName, short printMode);

		void PrintDocument(IGalvazoMaster documentMaster);

		void OutputFile(IGalvazoObject folder, string documentClassName);

		void ReattachMasterLastestFile(IGalvazoMaster document, IGalvazoFile file, string localFilePath);

		void RemoveTemplateFile(string fileType, bool isSystem, string templateFile);

		void UpdateFolderByDocument(IGalvazoObject folder, IGalvazoMaster document, string file, ref object _pParamObjs, EnumTransactionMode mode);


        /// <summary>
        /// These product-structure methods repeat IGalvazoProductStructureManager with the same
        /// signatures; keep both interfaces in step.
        /// </summary>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, bool keepcheckout, EnumTransactionMode mode);

        /// <summary>
        /// Same as the overload above, without the keepcheckout flag.
        /// </summary>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode);

        void InputFileToNewPart(IGalvazoObject part, string documentClassName, string filePath, bool keepCheckOut, EnumTransactionMode mode, out IGalvazoMaster newdocument, out IGalvazoObject newpart);

        IGalvazoMaster InputFileToPart(IGalvazoObject part, string documentClassName, string filePath, bool updatepartStructure, bool keepcheckout, EnumTransactionMode mode);

        /// <summary>
        /// This overload of LotInputFile differs from the folder overload by its int fileType and
        /// its List&lt;string&gt; paths.
        /// </summary>
        void LotInputFile(IGalvazoObject product, string documentClassName, int fileType, EnumTransactionMode mode, ref List<string> localfilePaths);

        void LotPrintDocumentInBOM(IGalvazoObject entryObject, string documentClassName, short printMode);

        IGalvazoObject NewPartByDocument(string partClassName, IGalvazoMaster document, EnumTransactionMode mode);

        void OutputFileInPS(IGalvazoObject _EntryObject, string _DocmentClassName);

        bool UpdatePartByDocument(IGalvazoObject part, IGalvazoMaster document, string filePath, EnumTransactionMode mode);

        bool UpdatePartByFile(IGalvazoObject part, string documentClassName, string filePath, EnumTransactionMode mode);
    }
}
