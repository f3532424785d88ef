using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义面向CAX对象的属性和方法，功能同后台处理的CGalvazoObject类及其子类对象。
    /// </summary>
    public interface IGalvazoObject:IGalvazoObjectBase
    {
        /// <summary>
        /// 创建该对象（A端）到另一个对象（B端）的连接
        /// </summary>
        /// <param name="LinkClassId">创建连接的Class名称</param>
        /// <param name="RoleAObject">连接到的对象</param>
        /// <returns>返回创建的连接对象</returns>
        IGalvazoLinkObject LinkToRoleAObject(short LinkClassId, IGalvazoObject RoleAObject, List<IGalvazoObjectProperty> LinkAttributes);

        /// <summary>
        /// The same, through the link class that joins the two objects' classes.
        /// </summary>
        IGalvazoLinkObject LinkToRoleAObject(IGalvazoObject RoleAObject, List<IGalvazoObjectProperty> LinkAttributes);

        /// <summary>
        /// 在其他对象（A端）上创建到该对象（B端）的连接
        /// </summary>
        /// <param name="LinkClassId">创建连接的Class名称</param>
        /// <param name="RoleBObject">创建连接的相关对象</param>
        /// <returns>返回创建的连接对象</returns>
        IGalvazoLinkObject LinkToRoleBObject(short LinkClassId, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> LinkAttributes);

        /// <summary>
        /// 检索本对象所有关系的相关对象
        /// </summary>
        /// <param name="QueryCondition">附加查询条件（指定相关对象类型）</param>
        /// <returns>检索到的相关对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRelations(IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        /// 检索本对象所有关系的相关对象及相应连接
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象及其连接对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRelationAndLinks(IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        /// 检索作为角色A的所有关系相关对象
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRoleARelations(IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        ///检索作为角色A的所有关系相关对象及相应连接
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象及其连接对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleARelationAndLinks(IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        /// 检索作为角色B的所有关系相关对象
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRoleBRelations(IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        /// 检索作为角色B的所有关系相关对象及相应连接
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象及其连接对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleBRelationAndLinks(IGalvazoQueryCondition QueryCondition);

        /// <summary>
        /// 按照角色名称检索所有关系及相应连接,该角色名称是连接正向角色名称。
        /// </summary>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象及其连接对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleBRelationAndLinks(string AsRoleName, IGalvazoQueryCondition QueryCondition);

        /// <summary>
        /// 按照角色名称检索的相关对象
        /// </summary>
        /// <param name="RoleName">角色名称</param>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRelationsByRoleName(string RoleName, IGalvazoQueryCondition QueryCondition);
        
        /// <summary>
        /// 按照角色名称检索的相关对象及相应连接
        /// </summary>
        /// <param name="RoleName">角色名称</param>
        /// <param name="QueryCondition">附加查询条件(指定相关对象类型)</param>
        /// <returns>检索到的相关对象及其连接对象</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRelationAndLinksByRoleName(string RoleName, IGalvazoQueryCondition QueryCondition);

 		/// <summary>
 		/// Class metadata for this object, apart from the plain ClassId and ClassName values on
 		/// IGalvazoObjectBase.
 		/// </summary>
 		IGalvazoClass RefClass{ get;}

        /// <summary>
        /// The class of the object (RefClass, as IGalvazoObjectBase.RawClass names it for objects).
        /// </summary>
        new IGalvazoClass RawClass { get; }

        /// <summary>
        /// The structure below the object (the objects its links lead to, level by level, each once);
        /// its leaves are the objects of the class (with subClasses: of the class or a class below it)
        /// and, with recursive false, only the first level is followed.
        /// </summary>
        IGalvazoObjectNode QueryDown(string className, bool recursive, bool subClasses);

        /// <summary>
        /// 检索总装（BOM）的子件（装配件及零部件）
        /// </summary>
        /// <param name="rolename">关联名称</param>
        /// <returns></returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveDirectChildren(string rolename);

        /// <summary>
        /// 检索所有关联于指定角色名称及特定条件的关联对象
        /// </summary>
        /// <param name="rolename">角色名称</param>
        /// <param name="condition">查询条件</param>
        /// <returns>返回检索的结果集</returns>
        IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveAssociatedObjects(string rolename, string condition);

        /// <summary>
        /// 检索所有关联于指定角色名称及特定条件的关联对象及其连线
        /// </summary>
        /// <param name="rolename">角色名称</param>
        /// <param name="condition">查询条件</param>
        /// <returns>返回检索的结果集</returns>
        IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveAssociatedObjectsAndLinks(string rolename, string condition);

        /// <summary>
        /// 检索所有关联于该对象的连接关系　　
        /// </summary>
        /// <returns>连接关系对像数组</returns>
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinks();

        /// <summary>
        /// The links that lead from this object (at their end A) to its children.
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> GetAllChildLinks();

        /// <summary>
        /// 附加签名 为附加到产品结构树的文档签名
        /// </summary>
        /// <param name="filename">图档全路径</param>
        void DrawingSignature(string filename);
    }
}
