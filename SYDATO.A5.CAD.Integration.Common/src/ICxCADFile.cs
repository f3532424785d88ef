/*
 * Declares the COM-visible contract between the integration and a CAD program's open files, plus
 * two plain classes that carry retrieved data back. An ICxCADRetrieveEngine hands out ICxCADFile
 * objects by path, as the active file or as the list of open files. Calling Retrieve or
 * RetrieveRelation on one of those files fills an ICxCADRetrieveResult with typed properties. That
 * result nests further results for related files, so it forms a tree. CxCADFileProperty and
 * CxCADRetrieveResult are the in-process implementations of those result interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>
    /// One drawing or model opened in the CAD program, as the integration sees it: its names, its
    /// save and open calls, its properties, title block, frame and parts list.
    /// </summary>
    [ComVisible(true)]
    public interface ICxCADFile
    {
        string IteratorNo { get; set; }
        string Name { get; }
        string FullName { get; }
        object DragData { get; set; }
        string SaveType { get; set; }
        string[] SaveTypes { get; }
        string SaveNewFilePath { get; }
        string FileType { get; }
        bool Changed { get; }
        bool IsNew { get; }
        bool ReadOnly { get; }
        string DefaultExtName { get; set; }
        ICxCADFile[] RelatedFile { get; }

        bool Active();
        void DragDrop(object Data);
        bool Open();
        bool Close(bool erase = false);
        bool Erase();
        bool Save();
        bool SaveAs(string newpath);
        void Refresh();

        bool CanInsertChild(string childFile);
        bool InsertChildFile(string childFileName);
        bool RenameChildFile(string oldRelatedFileName, string newRelatedFileName);
        bool ReplaceChildFile(string oldRelatedFileName, string newRelatedFileName);
        bool DeleteChildFile(string relatedFileName);

        bool UpdateTitleBlock(string blockname, string value);
        bool UpdataProperty(string propertyName, object value);
        bool AddProperty(string propertyName, object value, EnumPropertyType type);
        bool DeleteProperty(string propertyName);
        /// <summary>
        /// The error travels in an out parameter beside the result, so a COM caller gets both from
        /// one call.
        /// </summary>
        ICxCADRetrieveResult Retrieve(out ICxCADRetrieveError error);
        ICxCADRetrieveResult RetrieveRelation(out ICxCADRetrieveError error);
        bool UpdateCommonInfo(IDictionary dic);

        string[] GetBlockTitle();
        bool UpdateBlockTitle(IDictionary dic);
        IDictionary GetBlockFrame();
        bool UpdateFrame(IDictionary dic);

        bool AddBOMDetail(IDictionary dic);
        bool UpdateBOMDetail(int RowNo, IDictionary dic);
        bool DeleteBOMDetail(int RowNo);
        int GetBOMRowNo(IDictionary dic);
    }

    /// <summary>
    /// The CAD side handed to the integration shell: the files open in the CAD program.
    /// </summary>
    [ComVisible(true)]
    public interface ICxCADRetrieveEngine
    {
        ICxCADFile GetFile(string fullName);
        ICxCADFile ActiveFile { get; }
        ICxCADFile[] OpendFiles { get; }
        bool IsFileOpened(string fullName);
        bool OpenFile(string fullName);
        ICxCADFile CreateFile(string ParentName, string TemplateFileName);
        bool ClearCache();
        bool CloseAll();
        bool SignForDrw(string FileName, string propertyName);
        /// <summary>Version of the CAD program the add-on runs in.</summary>
        string Version { get; }
        object cfg { get; set; }
    }

    /// <summary>What a file's Retrieve reads out of it: its properties and, below, its related files.</summary>
    [ComVisible(true)]
    public interface ICxCADRetrieveResult
    {
        string FileName { get; }
        string FullName { get; }
        bool IsPartOrAssembly { get; }
        ICxCADFileProperty[] Properies { get; }
        ICxCADFileProperty[] LinkProperties { get; }
        ICxCADRetrieveResult[] RelatedResult { get; }
    }

    /// <summary>Why a Retrieve gave no result.</summary>
    [ComVisible(true)]
    public interface ICxCADRetrieveError
    {
    }

    [ComVisible(true)]
    public interface ICxCADFileProperty
    {
        string Name { get; }
        EnumPropertyType Type { get; }
        object Value { get; }
    }

    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, so COM clients reach
    /// this class only through ICxCADFileProperty.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CxCADFileProperty : ICxCADFileProperty
    {
        /// <summary>
        /// Stores the three values exactly as given, without any checks; a null name or value is
        /// kept as is.
        /// </summary>
        public CxCADFileProperty(string name, EnumPropertyType type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        /// <summary>
        /// The private setters fix all three values once the constructor has run.
        /// </summary>
        public string Name { get; private set; }
        public EnumPropertyType Type { get; private set; }
        public object Value { get; private set; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CxCADRetrieveResult : ICxCADRetrieveResult
    {
        /// <summary>
        /// Only the path is taken here; IsPartOrAssembly and the three arrays are filled in
        /// afterwards through their public setters.
        /// </summary>
        public CxCADRetrieveResult(string file)
        {
            FullName = file;
        }

        /// <summary>
        /// Derived from FullName on every read, for example "D:\\work\\a.exb" gives "a.exb"; a null
        /// FullName gives null.
        /// </summary>
        public string FileName { get { return System.IO.Path.GetFileName(FullName); } }
        public string FullName { get; private set; }
        public bool IsPartOrAssembly { get; set; }
        /// <summary>
        /// Each array starts empty, so a result that nobody fills still enumerates as empty rather
        /// than null.
        /// </summary>
        public ICxCADFileProperty[] Properies { get; set; } = new ICxCADFileProperty[0];
        public ICxCADFileProperty[] LinkProperties { get; set; } = new ICxCADFileProperty[0];
        /// <summary>
        /// Each entry is another result for a related file, so walking this array recursively
        /// visits the whole relation tree.
        /// </summary>
        public ICxCADRetrieveResult[] RelatedResult { get; set; } = new ICxCADRetrieveResult[0];
    }
}
