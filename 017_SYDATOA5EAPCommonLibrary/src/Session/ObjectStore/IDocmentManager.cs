using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// Document management for a session: checking class use, templates, attaching files, check-in
    /// and check-out, folder sync, printing and output.
    /// </summary>
    public interface IDocmentManager
    {
        /// <summary>
        /// 获取当前会话对象。
        /// </summary>
        IGalvazoSession CurSession { get; }

        /// <summary>
        /// 判断指定的类ID可以被当前资料管理器使用。
        /// </summary>
        /// <param name="classID">类ID。</param>
        /// <returns>是否可有用。</returns>
        bool IsValid( short classID );

        /// <summary>
        /// 判断指定的类名可以被当前资料管理器使用。
        /// </summary>
        /// <param name="className">类名。</param>
        /// <returns>是否可有用。</returns>
        bool IsValid( string className );

        /// <summary>
        /// 判断指定的类对象可以被当前资料管理器使用。
        /// </summary>
        /// <param name="_class">类对象。</param>
        /// <returns>是否可有用。</returns>
        bool IsValid( IGalvazoClass _class );

        /// <summary>
        /// 添加指定类型的模版文件
        /// </summary>
        /// <param name="fileType">文件类型（一般为文件的扩展名，不需要包括(.)）</param>
        /// <param name="isSystem">是否系统模版。如果为ture，doc模版文件将逬行插入。</param>
        /// <param name="templateFile">模版文件路径。</param>
        /// <returns>操作是否成功</returns>
        bool AddTemplateFile( string fileType, bool isSystem, string templateFile );

        /// <summary>
        /// 将指定的文件在指定的类型的角色上附加到零件上。
        /// </summary>
        /// <returns>附加成功。</returns>
        /// <param name="parent">父结点对象。</param>
        /// <param name="documentClassName">文档的类名。</param>
        /// <param name="documentRole">父结点与文档附加的角色。</param>
        /// <param name="filePath">文档源文件路径。</param>
        /// <param name="mode">此操作的事物模式管理。</param>
        /// <returns>自动附加是否成功。</returns>
        IGalvazoMaster AttachFile( IGalvazoObject parent, string documentClassName, string documentRole,
            string filePath, EnumTransactionMode mode );

        /// <summary>
        /// 将指定的文件根据后缀名自动为下面的部件或者节点父结点。其后缀名和父结点的的映射
        /// 关系为：“CATPart”：“Part”，“CATProduct”：“Product”，“CATDrawing”：“Drawing”。
        /// </summary>
        /// <param name="parent">父结点对象。只接受部件和产品文档下的部件节点。</param>
        /// <param name="filePath">文档源文件路径。</param>
        /// <returns>自动附加的新文档对象</returns>
        /// <exception cref="GalvazoMethodErrorException">父对象的分类和源文件名有冲突（即后缀名和预定义的后缀名不吻合时）。</exception>
        IGalvazoMaster AutoAttachFile( IGalvazoObject parent, string filePath );

        /// <summary>
        /// Same as AutoAttachFile, with the document class given by the caller.
        /// </summary>
        IGalvazoMaster AutoAttachFile( IGalvazoObject parent, string documentClassName, string filePath );

        /// <summary>
        /// 将指定版本的文件下载到本地路径。
        /// </summary>
        /// <param name="iteration">版本对象。</param>
        /// <param name="localFilePath">本地文件路径。</param>
        /// <param name="IsConvert">是否转换。</param>
        /// <returns>下载是否成功。</returns>
        bool DownloadIterationFile( IGalvazoIterator iteration, string localFilePath, bool IsConvert );

        /// <summary>
        /// 获取已检出资料对应的本地路径。
        /// </summary>
        /// <param name="document">资料对象。</param>
        /// <returns>本地路径。</returns>
        string GetLocalPathOfCheckOutDocument( IGalvazoMaster document );

        /// <summary>
        /// 根据检出的本地文件获取对应的资料。
        /// </summary>
        /// <param name="localFilePath">本地文件路径。</param>
        /// <returns>资料对象。</returns>
        IGalvazoMaster GetDocumentByCheckOutFile( string localFilePath );

        /// <summary>
        /// 获取资料的最新文件。
        /// </summary>
        /// <param name="documentMaster">资料对象。</param>
        /// <returns>文件对象。</returns>
        IGalvazoFile GetLastestFileOfMaster( IGalvazoMaster documentMaster );

        /// <summary>
        /// 获取指定类型的模版文件
        /// </summary>
        /// <param name="fileType">文件类型（一般为文件的扩展名，不需要包括(.)）</param>
        /// <param name="isSystem">是否系统模版。</param>
        /// <returns>模版文件列表。</returns>
        List<string> GetTemplateFile( string fileType, bool isSystem );

        /// <summary>
        /// 将文件附加到文件夹。
        /// </summary>
        /// <param name="folder">文件夹对象。</param>
        /// <param name="documentClassName">资料类名。</param>
        /// <param name="filePath">文件路径。</param>
        /// <param name="keepCheckout">是否保持检出。</param>
        /// <param name="mode">附加文件的事物模式控制。</param>
        /// <returns>附加的资料对象。</returns>
        IGalvazoMaster InputFile( IGalvazoObject folder, string documentClassName, string filePath, bool keepCheckout, EnumTransactionMode mode );

        /// <summary>
        /// 将文档同步到指定的磁盘目录中（该目录会自动创建）
        /// 功能需求为：
        /// （1）如果指定的目录已经存在，则保持该目录，并将文档同步到该目录下。如果出现
        /// 了文档的继承性，则将所继承的资料同时进行同步。
        /// （2）如果指定的目录不存在，则在指定的位置创建该目录，并将文档下的文件拷贝该
        /// 目录下。如果出现了文档的继承性，则将所继承的资料同时进行同步。
        /// </summary>
        /// <param name="folder">一实例对象。必须为文件夹。</param>
        /// <param name="localPath">同步到的磁盘路径的绝对路径。</param>
        /// <param name="mode">事物模式指示。</param>
        void InputFolder( IGalvazoObject folder, string localPath, EnumTransactionMode mode );

        /// <summary>
        ///考贝指定文件到指定目录
        /// <param name="folder">实例对象。</param>
        /// </summary>                         
        bool RetrieveFolderInfo(IGalvazoObject folder);

        /// <summary>
        ///更新资料的LW文件
        /// <param name="folder">实例对象。</param>
        /// </summary>                         
        bool UpdateLWRecord(IGalvazoObject folder);

        /// <summary>
        /// 递归同步文件夹资料
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        bool FolderCheckIn( IGalvazoObject folder,ref List<string> checkoutFilesAfterCheckin  );

        /// <summary>
        /// 递归检出文件夹资料
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        bool FolderCheckout(IGalvazoObject folder);

        /// <summary>
        /// 递归取消检出文件夹资料
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        bool FolderCancelCheckout(IGalvazoObject folder);

        /// <summary>
        /// 递归获取文件夹的最新资料
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        bool FolderGetLastestFiles(IGalvazoObject folder);

        /// <summary>
        /// 递归获取和计算资料对应的文件夹下增加到文件、修改的文件
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="addedFiles">添加的文件（新文件）</param>
        /// <param name="modifiedFiles">修改文件</param>
        /// <returns></returns>
        bool FolderHandleSpecialFiles(IGalvazoObject folder, ref IEnumerable<string> addedFiles, ref List<string> modifiedFiles);

        /// <summary>
        /// Attaches a lightweight file, with its zip, to each object in objs.
        /// </summary>
        void AttachLWFile(string filename, string zipfile, IGalvazoObject[] objs);

        bool ZipLWFiles(string[] files, string resultzipname);

        /// <summary>
        /// 得到指定文件夹下的文件名
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        List<string> GetFilesOfFolder(IGalvazoObject folder, ref string directory);

        /// <summary>
        /// 返回文件夹对应的本地检出路径
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        string GetCheckOutPathOfFolder(IGalvazoObject folder);

        /// <summary>
        /// 设置文件夹对应的本地检出路径
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="path"></param>
        void SetFoldLocalPath(IGalvazoObject folder, string path);

        /// <summary>
        /// 将指定资料分离出文件名
        /// 按照是否能取到资料－>本地工作目录－>hardcode探测目录（可选）－>C:\路径－>Vault目录的顺序来获取
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        List<string> GetFileNamesOfIGalvazoObjects(IGalvazoObject[] objs);

        /// <summary>
        /// 自动多文件附加。
        /// </summary>
        /// <param name="parent">父对象</param>
        /// <param name="files">文件路径数组</param>
        /// <returns>自动附加是否成功。</returns>
        List<IGalvazoMaster> AutoInputFiles(IGalvazoObject parent, string documentClassName, string[] files);
        /// <summary>
        /// Single-file form of AutoInputFiles.
        /// </summary>
        IGalvazoMaster AutoInputFile(IGalvazoObject parent, string filepath);
        /// <summary>
        /// 打开文件夹并附加文件。
        /// </summary>
        /// <param name="folder">文件夹对象。</param>
        /// <param name="filePaths">文件路径。</param>
        /// <param name="mode">附加文件的事物模式控制</param>
        object LotInputFile(IGalvazoObject folder, string documentClassName, EnumTransactionMode mode, ref object filePaths, bool keepCheckout);
        
        /// <summary>
        /// 将多个文件附加到对象中
        /// </summary>
        /// <param name="obj">父对象</param>
        /// <param name="documentClassName">附加文档类</param>
        /// <param name="documentRole">附加角色名</param>
        /// <param name="mode">事物模式</param>
        /// <param name="filePaths">文件路径串</param>
        /// <returns></returns>
        List<IGalvazoMaster> LotInputFileToObject(IGalvazoObject obj, string documentClassName, string documentRole, EnumTransactionMode mode, ref List<string> filePaths, bool keepCheckout);
        
        /// <summary>
        /// 将指定文件夹下的所有文档打印。便利文件夹下的所有的子资料文档节点。
        /// </summary>
        /// <param name="folder">文件夹对象。</param>
        /// <param name="printMode">打印模式（0：正图，1：反图）</param>
        void LotPrintDocument(IGalvazoObject folder, string documentClassName, short printMode );

        /// <summary>
        /// 打印资料
        /// </summary>
        /// <param name="documentMaster">资料</param>
        void PrintDocument(IGalvazoMaster documentMaster);

        /// <summary>
        /// 输出文档。
        /// </summary>
        /// <param name="folder">文件夹对象。</param>
        void OutputFile(IGalvazoObject folder, string documentClassName);

        /// <summary>
        /// 将master的最新file，替换到指定本地路径中。主要用于强制更新文档
        /// </summary>
        /// <param name="document">指定操作的文档夹对象需，资料夹</param>
        /// <param name="file">资料指定的文件（文档ICAXOBJECT对象）</param>
        /// <param name="localFilePath">本地路径</param>
        void ReattachMasterLastestFile(IGalvazoMaster document, IGalvazoFile file, string localFilePath);

        /// <summary>
        /// 从资料管理器中移逵指定类型的模版文件
        /// </summary>
        /// <param name="fileType">文件类型（通常是文件的扩展名，不需要包括(.)）</param>
        /// <param name="isSystem">是否系统模版。如果是系统模版则将指定系统文件类型的与当前用户相关的模版。</param>
        /// <param name="templateFile">模版文件名称。如果该参数为null，则将该指定类型的所有模版移除。</param>
        void RemoveTemplateFile( string fileType, bool isSystem, string templateFile );
        
        /// <summary>
        /// 更新产品结构树上的Instance
        /// </summary>
        /// <param name="folder">产品结构对应的根</param>
        /// <param name="document">资料对应的CAXA.DataExchange.MetaInfo.Document对象</param>
        /// <param name="file">资料对应的文件</param>
        /// <param name="_pParamObjs">附加的配置参数（）</param>
        /// <param name="mode">事物模式</param>
        void UpdateFolderByDocument(IGalvazoObject folder, IGalvazoMaster document, string file, ref object _pParamObjs, EnumTransactionMode mode);
        #region PDM专用
        /// <summary>
        /// 新建新文件。
        /// </summary>
        /// <param name="filePath">新文件路径。</param>
        /// <returns>新建文件的Revision对象的ID编号。</returns>
        uint PutNewFile( string filePath, string className );

        /// <summary>
        /// 创建指定文件对象的下一个版本。
        /// </summary>
        /// <param name="docId">源文件对象的编号。</param>
        /// <returns>新生成对象的编号。</returns>
        uint CreateNextIteration(uint docId, string filePath, string className);

        /// <summary>
        /// 将文件附加入产品结构中
        /// </summary>
        /// <param name="parent">父对象</param>
        /// <param name="documentClassName">类名</param>
        /// <param name="documentRole">角色名</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="mode">事物模式</param>
        /// <returns></returns>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, bool keepcheckout, EnumTransactionMode mode);
        
        /// <summary>
        /// Same as the AttachFileToProduct overload above it, without keepcheckout.
        /// </summary>
        IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode);

        /// <summary>
        /// 创建部件并返回部件与资料
        /// </summary>
        /// <param name="part">输入的部件父对象</param>
        /// <param name="filePath">输入的文件</param>
        /// <param name="newdocument">返回的资料</param>
        /// <param name="newpart">返回的部件</param>
        void InputFileToNewPart(IGalvazoObject part, string documentClassName, string filePath, bool keepCheckOut, EnumTransactionMode mode, out IGalvazoMaster newdocument, out IGalvazoObject newpart);

        /// <summary>
        /// Adds the file under parent and returns the new document.
        /// </summary>
        IGalvazoMaster InputFileToCraetePart(IGalvazoObject parent, string filePath);

        /// <summary>
        /// 将文件附加入部件。
        /// </summary>
        /// <param name="part">部件对象。</param>
        /// <param name="documentClassName">资料类名。</param>
        /// <param name="filePath">文件路径。</param>
        /// <param name="mode">附加文件的事物模式控制。</param>
        /// <returns></returns>
        IGalvazoMaster InputFileToPart(IGalvazoObject part, string documentClassName, string filePath, bool updatepartStructure, bool keepcheckout, EnumTransactionMode mode);

        /// <summary>
        /// 产品构型中多文件附加
        /// </summary>
        /// <param name="product"></param>
        /// <param name="mode"></param>
        void LotInputFile(IGalvazoObject product, string documentClassName, int fileType, EnumTransactionMode mode, ref List<string> localfilePaths);

        void LotPrintDocumentInBOM(IGalvazoObject entryObject, string documentClassName, short printMode);

        /// <summary>
        /// 新建部件。
        /// </summary>
        /// <param name="partClassName">部件类名。</param>
        /// <param name="document">部件对应的资料（DocumentMaster）对象。</param>
        /// <param name="mode">创建部件的事物模式控制。</param>
        /// <returns>新的部件对象。</returns>
        IGalvazoObject NewPartByDocument(string partClassName, IGalvazoMaster document, EnumTransactionMode mode);

        /// <summary>
        /// 产品构型中输出文件
        /// </summary>
        /// <param name="_EntryObject"></param>
        /// <param name="_DocmentClassName"></param>
        void OutputFileInPS(IGalvazoObject _EntryObject, string _DocmentClassName);
        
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
        #endregion

        /// <summary>
        /// 通过资料类和文件名产生一个资料的master，用于添加和版本控制
        /// </summary>
        /// <param name="claaName"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        IGalvazoMaster CreateMaster(string claaName, string filename);

        /// <summary>
        /// 判断从输入对象是否可以挂接资料
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        bool CanAttachFile(IGalvazoObjectBase target);

        /// <summary>
        /// PDM部分将传入的资料master挂接到物料对象的影响零件上
        /// </summary>
        /// <param name="parent">物料对象</param>
        /// <param name="child">资料master</param>
        /// <returns></returns>
        bool AttachChild(IGalvazoObject parent, IGalvazoObject child);

        /// <summary>
        /// 将传入的资料对象挂接到物料对象上
        /// </summary>
        /// <param name="link">物料对象层次表</param>
        /// <param name="child">资料所对应的master对象</param>
        /// <returns></returns>
        bool AttachChild(IGalvazoLinkObject link, IGalvazoObject child);

        /// <summary>
        /// 控制签出文件的只读和可写属性
        /// </summary>
        /// <param name="master">签出资料</param>
        /// <param name="fileName">签出的文件名</param>
        void LogReadOnlyFile(IGalvazoMaster master, string fileName);

        /// <summary>
        /// Only needs the file name, unlike LogReadOnlyFile, which also takes the master.
        /// </summary>
        void UnLogReadOnlyFile(string fileName);

        /// <summary>
        /// 所有的CheckOut文件的Master帐本
        /// </summary>
        MetaData CheckedOutFiles { get; }

        /// <summary>
        /// 获取本地文件所对应的版本实例
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        IGalvazoMaster GetMaster(string filename);

        /// <summary>
        /// username defaults to an empty string when omitted.
        /// </summary>
        IEnumerable<IGalvazoMaster> GetCheckOutedFiles(string username = "");

        /// <summary>
        /// 得到文件对应的iterator
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        IGalvazoIterator GetIetrator(string filename);

        List<IGalvazoMaster> GetCheckedOutMasters();

        /// <summary>
        /// Returns the file's checksum as an unsigned 64-bit value.
        /// </summary>
        ulong GetCRC(string fullName);

        void ChangedCheckOutPath(IGalvazoMaster master, string newname); 

        /// <summary>
        /// Every result comes back through out parameters, so each is set on a normal return.
        /// </summary>
        void GetLightweightFileParam(IGalvazoMaster master, IGalvazoIterator iter, out IGalvazoFile file, out int filetype, out int converttype, out object referencefiles);

        void Transfer(uint folderID, uint productID);

        bool UploadLightWeightFile(int objid, string zipfilename, object referencefiles);
    }
}
