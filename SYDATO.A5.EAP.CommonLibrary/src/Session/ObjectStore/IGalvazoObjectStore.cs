/*
 * Declares the object store of a session. It creates objects and one-level links, builds and runs
 * queries from conditions and where clauses, and retrieves objects and links by id, by identity
 * properties or by class. It also reads lookup lists, moves files to and from the vault, and
 * brackets work in operations. Throughout, an object is identified by a short class id plus an int
 * object id.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义了对象存储的接口功能，在创建CAX对象时作为环境信息使用。
    /// </summary>
    public interface IGalvazoObjectStore
    {
        IGalvazoSession CurSession { get; }

        #region Methods

        /// <summary>
        /// The three NewObject overloads all return IGalvazoObjectBase. Callers cast the result to
        /// IGalvazoObject or to a more specific interface.
        /// </summary>
        IGalvazoObjectBase NewObject(short ClassID);

        IGalvazoObjectBase NewObject(string classname);

        IGalvazoObjectBase NewObject(string classname, int objectid);

        /// <summary>
        /// This form builds the link from raw class and object ids for both roles. The next
        /// overload takes loaded objects and the initial link properties instead.
        /// </summary>
        IGalvazoLinkObject NewOneLevelLink(short LinkClassId, short ClassIdA, int ObjectIdA, short ClassIdB, int ObjectIdB);

        IGalvazoLinkObject NewOneLevelLink(short LinkClassId, IGalvazoObject RoleAObject, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> ObjectProperties);

        IGalvazoQuery NewQuery();

        /// <summary>
        /// Takes a query string; the parameterless overload starts an empty query.
        /// </summary>
        IGalvazoQuery NewQuery(string queryString);

        /// <summary>
        /// 用ObjectKey作为参数的检索结果。
        /// </summary>
        /// <remarks>try catch</remarks>
        /// <param name="ClassId"></param>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        IGalvazoObjectBase RetrieveObject(short ClassId, int ObjectId);

        /// <summary>
        /// Returns one link between the two objects, while RetrieveAllLinks returns every link
        /// between the same pair.
        /// </summary>
        IGalvazoLinkObject RetrieveLink(IGalvazoObject objectA, IGalvazoObject objectB);

        IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinks(IGalvazoObject objectA, IGalvazoObject objectB);

        /// <summary>
        /// Returns links with the object at either role, unlike the two-object forms above.
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinksOfObject(IGalvazoObject currentObject);

        /// <summary>
        /// 开始事务处理
        /// </summary>
        void StartOperation();

        /// <summary>
        /// 确认事务处理
        /// </summary>
        void EndOperation();

        /// <summary>
        /// 取消事务
        /// </summary>
        void FailOperation();


        /// <summary>
        /// Returns every value of a lookup class keyed by its int lookup id. That is the same id
        /// GetLookUpValue takes to read a single value.
        /// </summary>
        Dictionary<int, MetaInfo.IGalvazoLookUpValue> GetLookUpList(short LookUpClassId);

        IGalvazoLookUpValue GetLookUpValue(short LookUpClassId, int LookUpId);

        /// <summary>
        /// The dictionary is keyed by property name and holds the properties whose IsIdentity is
        /// true, as IGalvazoObjectProperty describes.
        /// </summary>
        IGalvazoObject RetrieveObjectByPrimaryIdentity(short ClassID, Dictionary<string, IGalvazoObjectProperty> IdentityProperties);


        /// <summary>
        /// A query is assembled from these factories: a condition, where clauses added to it
        /// through AddWhere, and then NewQuery to run it.
        /// </summary>
        IGalvazoQueryCondition NewQueryCondition();

        IGalvazoQueryCondition NewQueryCondition(string queryString);

        IGalvazoQueryWhere NewQueryWhere();

        /// <summary>
        /// Builds a property for a class attribute, for example for the property lists that
        /// NewOneLevelLink or RetrieveObjectByPrimaryIdentity take.
        /// </summary>
        IGalvazoObjectProperty NewObjectProperty(MetaInfo.IGalvazoClassAttribute RefClassAttribute);

        /// <summary>
        /// 刷新所有对象
        /// </summary>
        void RefreshAllObjects();

        /// <summary>
        /// 获得仓库里的所有对象
        /// </summary>
        /// <param name="calsssname"></param>
        /// <returns></returns>
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectsByClassName(string calsssname);

        /// <summary>
        /// 从仓库下载文件
        /// </summary>
        /// <param name="FilePath">文件保存所在目录 </param>
        /// <param name="FileName">下载文件名称</param>
        /// <returns>文件下载是否成功</returns>
        bool DownloadVaultFile(string FilePath, string FileName);

        /// <summary>
        /// The file properties are passed by ref here, so the implementation may replace the
        /// dictionary. PutVaultFile takes them by value.
        /// </summary>
        bool DownloadVaultFile(string FilePath, string FileName, ref Dictionary<string, string> _FileProperties);

        /// <summary>
        /// 向仓库上传保存文件
        /// </summary>
        /// <param name="DataFileFullPath"></param>
        /// <returns></returns>
        bool PutVaultFile(string DataFileFullPath);

        bool PutVaultFile(string DataFileFullPath, Dictionary<string, string> _FileProperties);

        #endregion
    }
}
