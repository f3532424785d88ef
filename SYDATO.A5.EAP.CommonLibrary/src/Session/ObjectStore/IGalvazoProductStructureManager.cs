/*
 * Declares product-structure operations that tie documents to parts. These cover attaching files
 * to products, putting files in against existing or new parts, creating or updating parts from
 * documents, and batch input, printing and output over a product tree. IDocmentManager declares
 * the same methods with matching signatures.
 */
using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoProductStructureManager
    {
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, bool keepcheckout, EnumTransactionMode mode);

        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode);

        /// <summary>
        /// The new document and the new part both come back through out parameters, not as a return
        /// value.
        /// </summary>
        void InputFileToNewPart(IGalvazoObject part, string documentClassName, string filePath, bool keepCheckOut, EnumTransactionMode mode, out IGalvazoMaster newdocument, out IGalvazoObject newpart);

        /// <summary>
        /// updatepartStructure and keepcheckout are independent flags on the same call.
        /// </summary>
        IGalvazoMaster InputFileToPart(IGalvazoObject part, string documentClassName, string filePath, bool updatepartStructure, bool keepcheckout, EnumTransactionMode mode);

        void LotInputFile(IGalvazoObject product, string documentClassName, int fileType, EnumTransactionMode mode, ref List<string> localfilePaths);

        void LotPrintDocumentInBOM(IGalvazoObject entryObject, string documentClassName, short printMode);

        IGalvazoObject NewPartByDocument(string partClassName, IGalvazoMaster document, EnumTransactionMode mode);

        void OutputFileInPS(IGalvazoObject _EntryObject, string _DocmentClassName);

        bool UpdatePartByDocument(IGalvazoObject part, IGalvazoMaster document, string filePath, EnumTransactionMode mode);

        bool UpdatePartByFile(IGalvazoObject part, string documentClassName, string filePath, EnumTransactionMode mode);

    }
}
