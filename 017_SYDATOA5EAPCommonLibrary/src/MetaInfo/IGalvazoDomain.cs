/*
 * Describes a user domain as read-only metadata: its name, external name and description, two
 * flags, and collections that link it to other domains, behaviors and classes. Every member has
 * only a getter, so callers can inspect a domain through this interface but cannot change it.
 */
namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// 用户域
    /// </summary>
    public interface IGalvazoDomain
    {
        string Name
        {
            get;
        }
        string ExternalName
        {
            get;
        }
        string Description
        {
            get;
        }
        bool RelationLicense
        {
            get;
        }
        bool IsInner
        {
            get;
        }

        /// <summary>
        /// 获取和此域紧密关联的域
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoDomain> ReliantDomains
        {
            // This and RepulsiveDomains both return IGalvazoDomain items, so callers can walk from
            // one domain to its related domains and then on to theirs.
            get;
        }

        /// <summary>
        /// 获取和此域互斥的域
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoDomain> RepulsiveDomains
        {
            get;
        }

        /// <summary>
        /// 获取此域拥有的所有行为方法（包括从超类中继承的行为方法）
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoBehavior> AllClassBehaviors
        {
            get;
        }

        /// <summary>
        /// 获取此域所有以域为单位执行的方法（包括从父域中继承来的）
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoBehavior> AllDomainBehaviors
        {
            // Has the same element type as AllClassBehaviors. Only the property that was read
            // tells domain-level behaviors apart from class behaviors.
            get;
        }

        /// <summary>
        /// 获取域中的全部超类
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoClass> AllSuperClasses
        {
            get;
        }
        /// <summary>
        /// 获取域中所有的关系类
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllRelationClasses
        {
            get;
        }

        /// <summary>
        /// 获取域中包含的所有路由类
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllLookUpClasses
        {
            // Each collection can be read by enumerating it, by Count, or by key through
            // GetItemByKey and ContainsKey.
            get;
        }
    }
}
