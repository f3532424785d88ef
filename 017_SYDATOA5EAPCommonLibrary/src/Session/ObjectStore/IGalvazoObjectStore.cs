/*
 * Declares the session-bound store for creating, retrieving and querying objects and the links
 * between them, reading lookup values and moving files to and from the vault. Queries are
 * assembled from the factories here: NewQueryCondition and NewQueryWhere build the parts that
 * IGalvazoQueryCondition and IGalvazoQueryWhere describe, and NewQuery yields the runnable query.
 * Work is grouped by StartOperation, which is closed by either EndOperation or FailOperation.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoObjectStore
    {
        IGalvazoSession CurSession { get; }
        /// <summary>
        /// Creates a new object from a class ID or a class name; the overload further down also
        /// takes an explicit object ID.
        /// </summary>
        IGalvazoObjectBase NewObject( short ClassID );
        IGalvazoObjectBase NewObject( String classname );
        /// <summary>
        /// Creates a file from an existing object base rather than from a class ID or name.
        /// </summary>
        IGalvazoFile NewFile( IGalvazoObjectBase _ObjectBase );
        IGalvazoObjectBase NewObject(String classname , Int32 objectid);
        /// <summary>
        /// Links two objects known only by their class and object IDs, with the link class also
        /// given by ID.
        /// </summary>
        IGalvazoLinkObject NewOneLevelLink(Int16 LinkClassId, Int16 ClassIdA, Int32 ObjectIdA, Int16 ClassIdB, Int32 ObjectIdB);
        /// <summary>
        /// Links two loaded role objects and sets the link's properties from the list; the next
        /// overload is the same but names the link class by string.
        /// </summary>
        IGalvazoLinkObject NewOneLevelLink(
            Int16 LinkClassId,
            IGalvazoObject RoleAObject,
            IGalvazoObject RoleBObject,
            List<IGalvazoObjectProperty> ObjectProperties
        );
        IGalvazoLinkObject NewOneLevelLink(
            String LinkClassName,
            IGalvazoObject RoleAObject,
            IGalvazoObject RoleBObject,
            List<IGalvazoObjectProperty> ObjectProperties
        );
        /// <summary>
        /// Returns a query with no query string, so its condition must be filled in through
        /// QueryCondition before Run.
        /// </summary>
        IGalvazoQuery NewQuery();
        IGalvazoQuery NewQuery( string queryString );
        // 指示数据库一次性处理多个SQL语句
        IGalvazoQuery NewQuery(List<string> queryString);
        /// <summary>
        /// Retrieves an object by class ID or class name together with its object ID.
        /// </summary>
        IGalvazoObjectBase RetrieveObject( short ClassId, Int32 ObjectId );
        IGalvazoObjectBase RetrieveObject(String className, int ObjectId);
        IGalvazoObjectBase RetrieveObject(string className, int classvalue, int typevalue);
        /// <summary>
        /// Returns a single link between the two objects; the next two calls return every link
        /// between the pair and every link of one object.
        /// </summary>
        IGalvazoLinkObject RetrieveLink(IGalvazoObject objectA, IGalvazoObject objectB);
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinks(IGalvazoObject objectA, IGalvazoObject objectB);
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinksOfObject(IGalvazoObject currentObject);
        void StartOperation();
        void EndOperation();
        void FailOperation();
        /// <summary>
        /// The dictionary keys are the lookup IDs, which are the same values GetLookUpValue takes
        /// as LookUpId.
        /// </summary>
        Dictionary<Int32, IGalvazoLookUpValue> GetLookUpList(Int16 LookUpClassId);
        IGalvazoLookUpValue GetLookUpValue(Int16 LookUpClassId, Int32 LookUpId);
        /// <summary>
        /// Identity properties are keyed by property name; compare IsIdentity on
        /// IGalvazoObjectProperty.
        /// </summary>
        IGalvazoObject RetrieveObjectByPrimaryIdentity(Int16 ClassID, Dictionary<String, IGalvazoObjectProperty> IdentityProperties);
        IGalvazoQueryCondition NewQueryCondition();
        IGalvazoQueryCondition NewQueryCondition(string queryString);
        IGalvazoQueryWhere NewQueryWhere();
        /// <summary>
        /// Creates an empty property bound to the given attribute; the attribute is then exposed as
        /// RefClassAttribute on the result.
        /// </summary>
        IGalvazoObjectProperty NewObjectProperty(IGalvazoClassAttribute RefClassAttribute);
        void RefreshAllObjects();
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectsByClassName(string calsssname);

        /// <summary>
        /// 从小型机Vault文件服务器获取指定文件信息。
        /// </summary>
        /// <param name="FileName">文件名(包括扩展名)</param>
        /// <param name="FilePath">文件保存的路径(绝对路径)</param>
        /// <returns>成功:true; 失败:false</returns>
        bool DownloadVaultFile(string FilePath, string FileName);

        // 下载Vault 拥有指定标签的文件
        bool DownloadVaultFile(string FilePath, string FileName, ref Dictionary<string, string> _FileProperties);

        /// <summary>
        /// 向小型机Vault文件服务器传送指定文件信息。
        /// </summary>
        /// <param name="DataFileFullPath">文件全路径</param>
        /// <returns>成功:true; 失败:false</returns>
        bool PutVaultFile(string DataFileFullPath);

        // 向Vault 传送指定文件及标签信息
        bool PutVaultFile(string DataFileFullPath, Dictionary<string, string> _FileProperties);
        /// <summary>
        /// 自动构件结构时获取Root节点
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        List<IGalvazoObject> GetRootObject(string className);
        IGalvazoObject GetSingletonEmptyObject(string className);
    }
}
