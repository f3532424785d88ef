namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
   /// <summary>
    /// 实际得到组合对象的组合类型
    /// </summary>
    /// <remarks>组合对象的组合类型
    /// 一个关系对象按不同方式施行Please-op\use-op\remove-op\obsolete-op后
    /// 可以得到不同类型组合对象:
    ///     RoleToRole（组合类型为:RoleAToRoleB or RoleBToRoleA）:普通关系对象    
    ///     RoleToLink（组合类型为:NonDirectional）:Replace后的关系对象
    ///     RoleToSignificantLink（组合类型为:RoleAToRoleB or RoleBToRoleA）:Register后的关系对象
    /// </remarks>
    public enum EnumCompositeTypes
    {
        /// <summary>
        /// 从左向右的关系对象连接;roleA对象-->roleB对象
        /// </summary>
        RoleAToRoleB = 0,
        /// <summary>
        /// 从右向左的关系对象连接;roleA对象<--roleB对象
        /// </summary>
        RoleBToRoleA = 1,
        /// <summary>
        /// 无方向的关系对象连接
        /// </summary>
        NonDirectional=2
    }



    /// <summary>
    /// 对象的组合类，代表两个对象在关系对象建立的关系中一个组合的对象信息。
    /// </summary>
    /// <remarks>组合对象代表关系对象通关后的一个基本的关系组合
    /// 
    /// 取得组合对象后，可以取得与关系对象的角色相关的类ID（组ID）、当前对象实例本身ID、
    /// 关系对象的角色值、关系对象的类ID、关系对象实例（GalvazoObject对象）、
    /// 当前角色读取方向。
    /// 
    /// 正如上面提到的，组合对象实例中的角色类, 角色实例指的是获得组合对象时与
    /// 组合对象关系对象的角色类/角色实例；
    /// 关系对象类，关系对象实例指的是从组合对象中获得的关系对象类和关系对象实例
    /// </remarks>
    public interface IGalvazoCompositeObject
    {
        /// <summary>
        /// 关系对象类ID
        /// </summary>
        uint LinkClassID
        {
            // Class IDs are uint while object IDs are int; keep the two types apart when comparing
            // or storing them.
            get;
        }


        /// <summary>
        /// 关系对象实例ID
        /// </summary>
        int LinkObjectID
        {
            // Identifies the link instance itself, not either of the objects it joins.
            get;
        }

        /// <summary>
        /// 关系对象
        /// </summary>
        IGalvazoLinkObject LinkObject
        {
            get;
        }


        /// <summary>
        /// 组合关系对应的类ID
        /// </summary>
        uint RelatedClassID
        {
            // The related-side fields describe the object at the role end of the link, not the
            // object the composite was fetched from.
            get;
        }

        /// <summary>
        /// 组合关系对象对象的对象ID
        /// </summary>
        int RelatedObjectID
        {
            get;
        }


        /// <summary>
        /// 组合关系对应的角色名称
        /// </summary>
        string RelatedRoleName
        {
            get;
        }

        /// <summary>
        /// 组合关系对应的对象
        /// </summary>
        IGalvazoObject RelatedOject
        {
            // Member name is spelled RelatedOject; callers bind to that exact spelling.
            get;
        }

        /// <summary>
        /// 组合对象的类型
        /// </summary>
        EnumCompositeTypes CompositeType
        {
            // Replace yields NonDirectional; ordinary and registered links yield RoleAToRoleB or
            // RoleBToRoleA.
            get;
        }
    }
}
