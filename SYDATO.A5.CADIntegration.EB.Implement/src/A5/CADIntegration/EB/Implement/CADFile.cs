/*
 * Wraps an EB document, or a file path, for the CAD integration layer. It answers whether the file
 * is new or read-only and drives refresh and close through the EB application. Read-only state
 * combines the file's attributes on disk with the open Document's flag, and the setter writes to
 * both. Document may be null, so each member checks it before use.
 */
using System;
using System.Windows.Forms;

namespace SYDATO.A5.CADIntegration.EB.Implement
{
    class CADFile : CADFileBase
    {
        public CADFile(string filepath, SYDATO.EB.Interop.ICxApp ebapp)
            : base(filepath, ebapp)
        {

        }
        public CADFile(SYDATO.EB.Interop.ICxDocument document, SYDATO.EB.Interop.ICxApp ebapp)
            : base(document, ebapp)
        {

        }
        public override bool VirtualIsNew()
        {
            // With no Document attached, the file counts as not new rather than throwing.
            if(null != Document)
			    return Document.IsNew;
            else
                return false;
        }

        public override bool VirtualReadonly 
        {
            get
            {
                if (null == FilePath)
                    return false;
                // A flags enum's ToString lists every set flag, e.g. "ReadOnly, Archive", so
                // Contains matches combinations. The disk check runs first and overrides Document;
                // a missing file skips the disk check.
                if (System.IO.File.Exists(FilePath) && System.IO.File.GetAttributes(FilePath).ToString().Contains("ReadOnly"))
                    return true;
                if (null != Document)
                    return Document.IsReadOnly;
                else
                    return false;
            }
            set
            {
                // When the file is absent the setter does nothing at all, so the Document flag is
                // left unchanged too.
                if (IsExist)
                {
                    // Normal replaces the whole attribute set, so clearing read-only also clears
                    // flags such as Hidden or Archive.
                    System.IO.File.SetAttributes(FilePath, value ? System.IO.FileAttributes.ReadOnly : System.IO.FileAttributes.Normal);
                    if (this.Document != null)
                        this.Document.IsReadOnly = value;
                }
            }
        }
        public override void VirtualRefresh(SYDATO.EB.Interop.ICxDocument document)
        {
            SYDATO.EB.Interop.ICxDbDraft dbDraft = document.GetDataBase() as SYDATO.EB.Interop.ICxDbDraft;
            // Documents whose database is not a draft database get no preview refresh.
            if (null == dbDraft)
                return;
            //  refresh Preview Image
            SYDATO.EB.Interop.ICxVisualManager pVisualManager = null;
            // The visual manager is returned through the ref argument.
            document.GetSession().GetVisualManager(ref pVisualManager);
            SYDATO.EB.Interop.ICxDbImage pPreview;
            pVisualManager.GetPreviewImage2(dbDraft, 1, 1, out pPreview);
        } 
        public override void VirtualCloseFile()
        {
            Application.CloseFile(this.Document, false);
        }
    }
}
