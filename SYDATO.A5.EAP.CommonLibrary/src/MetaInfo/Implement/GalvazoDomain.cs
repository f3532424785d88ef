/*
 * Wraps one COM domain metadata object and exposes its names, flags, related domains, classes and
 * behaviors as values that are loaded on first use and then cached. Each getter reads from the COM
 * interfaces only on its first call and keeps the result in a private field. Strings use an empty
 * value as the not-yet-read marker, and flags use a separate tag field. Reliant and repulsive
 * domains are resolved through the shared GalvazoMetaInfo.GlobalAllDomains registry, so one
 * wrapper instance is reused for each internal name. Classes and behaviors are each fetched in a
 * single pass that fills two collections at once, split by class type or by behavior type.
 */
using System;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>
    /// 域元模型接口实现
    /// </summary>
    internal class GalvazoDomain : IGalvazoDomain
    {
        /// <summary>
        /// 域元模型的COM接口
        /// </summary>
        internal ICxMetaDomain mMetaDomain = null;
        /// <summary>
        /// 成员元模型接口
        /// </summary>
        private ICxMetaElement mMetaElement = null;
        /// <summary>
        /// 域的名称标记
        /// </summary>
        private string mName = System.String.Empty;
        /// <summary>
        /// 域外部名
        /// </summary>
        private string mExternalName = System.String.Empty;
        /// <summary>
        /// 域的描述
        /// </summary>
        private string mDescription = System.String.Empty;
        /// <summary>
        /// 关系授权标记
        /// </summary>
        private bool mRelationLicenseTag = false;
        /// <summary>
        /// 域的关系授权
        /// </summary>
        private bool mRelationLicense = false;
        /// <summary>
        /// 域的内部标记
        /// </summary>
        private bool mIsInnerTag = false;
        /// <summary>
        /// 域内部标识
        /// </summary>
        private bool mIsInner = false;
        /// <summary>
        /// 域的所有依赖域集合
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoDomain> mReliantDomains = null;
        /// <summary>
        /// 域的所有排斥域集合
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoDomain> mRepulsiveDomains = null;
        /// <summary>
        /// 域下所有关系类
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoLinkClass> mAllRelationClses = null;
        /// <summary>
        /// 域下所有的查询类
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoLookUpClass> mAllLookUpClasses = null;
        /// <summary>
        /// 域下所有的父类
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoClass> mAllSuperClasses = null;
        /// <summary>
        /// 域下所有的方法
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoBehavior> mAllDomainBehaviors = null;
        /// <summary>
        /// 域下所有的属性方法
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoBehavior> mAllClassBehaviors = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="metaDomain">域元模型接口</param>
        public GalvazoDomain(ICxMetaDomain metaDomain)
        {
            // Either constructor takes one view of the same COM object and casts it to the other
            // view. If the object does not implement the other interface, that field stays null,
            // and every getter that needs it returns its default (empty string, false or null).
            this.mMetaDomain = metaDomain;
            this. mMetaElement = this.mMetaDomain as ICxMetaElement;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="metaElement">成员元模型接口</param>
        public GalvazoDomain(ICxMetaElement metaElement)
        {
            // Name, ExternalName and Description need mMetaElement, while the flags and all
            // collections need mMetaDomain, so a failed cast here disables only one of these
            // groups.
            this.mMetaElement = metaElement;
            this.mMetaDomain = this.mMetaElement as ICxMetaDomain;
        }
        /// <summary>
        /// 域的名称
        /// </summary>
        public System.String Name
        {
            get
            {
                // An empty cached name counts as not yet read, so a domain whose internal name is
                // itself empty is queried from COM again on every call.
                if (System.String.Empty == this.mName && this.mMetaElement != null)
                {
                    this.mName = this.mMetaElement.internal_name;
                }
                return this.mName;
            }
        }
        /// <summary>
        /// 域的外部名称
        /// </summary>
        public System.String ExternalName
        {
            get
            {
                // Same empty-string caching as Name, reading the display name instead.
                if (System.String.Empty == this.mExternalName && this.mMetaElement != null)
                {
                    this.mExternalName = this.mMetaElement.display_name;
                }
                return this.mExternalName;
            }
        }
        /// <summary>
        /// 域的描述
        /// </summary>
        public System.String Description
        {
            get
            {
                // Same empty-string caching as Name, reading the description text.
                if (System.String.Empty == this.mDescription && this.mMetaElement != null)
                {
                    this.mDescription = this.mMetaElement.description;
                }
                return this.mDescription;
            }
        }
        /// <summary>
        /// 域的关联授权标识
        /// </summary>
        /// <returns>域的关联授权状态</returns>
        public bool RelationLicense
        {
            get
            {
                // A separate tag is needed because false is both the default and a valid flag
                // value. Without it, a false license flag would be read from COM again on every
                // call.
                if (!this.mRelationLicenseTag && this.mMetaDomain != null)
                {
                    this.mRelationLicenseTag = true;
                    this.mRelationLicense = this.mMetaDomain.use_license_flag;
                }

                return this.mRelationLicense;
            }
        }
        /// <summary>
        /// 域的内部标记
        /// </summary>
        public bool IsInner
        {
            get
            {
                // Same tag pattern as RelationLicense: the COM flag is read at most once when the
                // domain interface exists.
                if (!this.mIsInnerTag && this.mMetaDomain != null)
                {
                    this.mIsInnerTag = true;
                    this.mIsInner = this.mMetaDomain.internal_flag;
                }
                return this.mIsInner;
            }
        }
        /// <summary>
        /// 依赖域集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoDomain> ReliantDomains
        {
            get
            { 
                try
                {
                    // The collection is built only once. When the COM call returns null, null is
                    // returned and the field stays null, so the next call asks COM again.
                    if (this.mReliantDomains == null && this.mMetaDomain != null)
                    {
                        GalvazoReadOnlyCollection<IGalvazoDomain> reliantDomains = new GalvazoReadOnlyCollection<IGalvazoDomain>();
                        GalvazoDomain domain = null;
                        System.Object _reliantDomains = this.mMetaDomain.get_self_dependence_domain();
                        if (_reliantDomains == null)
                            return null;
                        System.String internalName = "";
                        // The COM result is treated as an object array, and each element is read
                        // as a metadata element to get the internal name used as the registry key.
                        foreach (System.Object obj in _reliantDomains as System.Object[])
                        {
                            ICxMetaElement metaElement = obj as ICxMetaElement;
                            internalName = metaElement.internal_name;
                            // Domains are shared through the global registry, so every reliant
                            // domain with the same internal name resolves to one GalvazoDomain
                            // instance.
                            if (GalvazoMetaInfo.GlobalAllDomains.ContainsKey(internalName))
                            {
                                domain = GalvazoMetaInfo.GlobalAllDomains.GetItemByKey(internalName) as GalvazoDomain;
                                // The local ContainsKey check skips a domain that is listed twice.
                                // Keying by domain.Name matches internalName, because Name is read
                                // from the same internal_name property.
                                if (!reliantDomains.ContainsKey(internalName))
                                {
                                    reliantDomains.Add(domain.Name, domain);
                                }
                            }
                            else
                            {
                                // A domain that is not yet registered is wrapped here and then
                                // added to the global registry, so later lookups from any other
                                // domain reuse this same instance.
                                domain = new GalvazoDomain(metaElement);
                                if (!reliantDomains.ContainsKey(domain.Name))
                                {
                                    reliantDomains.Add(domain.Name, domain);
                                }
                                
                                GalvazoMetaInfo.GlobalAllDomains.Add(internalName, domain);
                            }
                        }

                        this.mReliantDomains = reliantDomains;
                    }
                    return this.mReliantDomains;
                }
                catch (System.Exception ex)
                {
                    // Any failure, including COM errors during the lookup, is passed through the
                    // exception manager's transform before it is rethrown to the caller.
                    throw GalvazoExceptionManager.Instance.TransformException(ex);
                }
            }
        }
        /// <summary>
        /// 排斥域集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoDomain> RepulsiveDomains
        {
            get
            {
                // Follows the same resolve-or-register flow as ReliantDomains, but elements are
                // taken as domain interfaces, and exceptions are not translated here.
                if (this.mRepulsiveDomains == null && this.mMetaDomain != null)
                {
                    GalvazoReadOnlyCollection<IGalvazoDomain> repulsiveDomains = new GalvazoReadOnlyCollection<IGalvazoDomain>();
                    GalvazoDomain domain = null;
                    System.Object _repulsiveDomains = this.mMetaDomain.get_self_exclusive_domain();
                    if (_repulsiveDomains == null)
                        return null;
                    ICxMetaDomain metaDomain = null;
                    ICxMetaElement metaElement = null;
                    System.String internalName = "";
                    foreach (System.Object obj in _repulsiveDomains as System.Object[])
                    {
                        metaDomain = obj as ICxMetaDomain;
                        metaElement = metaDomain as ICxMetaElement;
                        internalName = metaElement.internal_name;
                        if (!GalvazoMetaInfo.GlobalAllDomains.ContainsKey(internalName))
                        {
                            domain = new GalvazoDomain(metaDomain);
                            // This branch needs no local duplicate check: after registration, a
                            // second occurrence of the same name goes to the else branch, which
                            // does check.
                            repulsiveDomains.Add( domain.Name,domain);
                           
                            GalvazoMetaInfo.GlobalAllDomains.Add(internalName, domain);
                        }
                        else
                        {
                            domain = GalvazoMetaInfo.GlobalAllDomains.GetItemByKey(internalName) as GalvazoDomain;
                            if (!repulsiveDomains.ContainsKey(internalName))
                            {
                                repulsiveDomains.Add(domain.Name, domain);
                            }
                        }
                    }
                    this.mRepulsiveDomains = repulsiveDomains;
                }
                return this.mRepulsiveDomains;
            }
        }
        /// <summary>
        /// 属性方法集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> AllClassBehaviors
        {
            get {
                // Both behavior getters share GetBehavior, so reading either one fills both
                // collections, and the other getter then finds its field already set.
                if (this.mAllClassBehaviors == null && this.mMetaDomain != null)
                {
                    this.GetBehavior();
                }
                return this.mAllClassBehaviors; 
                    }
        }
        /// <summary>
        /// 方法集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> AllDomainBehaviors
        {
            get
            {
                // Without a domain interface, GetBehavior creates nothing, so this returns null.
                if (this.mAllDomainBehaviors == null)
                {
                    this.GetBehavior();
                }
                return this.mAllDomainBehaviors; 
            }
        }
        /// <summary>
        /// 父类集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoClass> AllSuperClasses
        {
            get
            {
                // GetClass fills both the super-class and lookup-class collections in one call, so
                // AllLookUpClasses does not fetch again after this.
                if (this.mAllSuperClasses == null && this.mMetaDomain != null)
                {
                    this.GetClass();
                }
                return this.mAllSuperClasses; 
            }
        }
        /// <summary>
        /// 关系类集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllRelationClasses
        {
            get
            {
                if (this.mAllRelationClses == null && this.mMetaDomain != null)
                {
                    // The collection is created before the COM call, so a null link array leaves
                    // an empty collection cached, and no further fetch happens.
                    this.mAllRelationClses = new GalvazoReadOnlyCollection<IGalvazoLinkClass>();
                    System.Object tempArray = this.mMetaDomain.get_all_links();
                    if (tempArray != null)
                    {
                        foreach (System.Object obj in tempArray as System.Object[])
                        {
                            ICxMetaClass clazz = obj as ICxMetaClass;
                            if (clazz != null)
                            {
                                // Results of CreateClass that are not link classes become null
                                // through the cast and are skipped. ContainsValue drops a class
                                // object that was already added, and entries are keyed by class
                                // name.
                                IGalvazoLinkClass temp = SessionGlobal.CreateClass(clazz) as IGalvazoLinkClass;
                                if (temp != null && !this.mAllRelationClses.ContainsValue(temp))
                                {
                                    this.mAllRelationClses.Add(temp.ClassName, temp);
                                }
                            }
                        }
                    }
                }
                return this.mAllRelationClses;  
            }
        }
        /// <summary>
        /// 查询类集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllLookUpClasses
        {
            get
            {
                if (this.mAllLookUpClasses == null && this.mMetaDomain != null)
                {
                    this.GetClass();
                }
                return this.mAllLookUpClasses; 
            }
        }
        /// <summary>
        /// 域下的所有类
        /// </summary>
        private void GetClass()
        {
            if (this.mMetaDomain != null)
            {
                // Both collections are replaced together. Classes whose type is neither super nor
                // lookup are read but kept in neither collection.
                this.mAllLookUpClasses = new GalvazoReadOnlyCollection<IGalvazoLookUpClass>();
                this.mAllSuperClasses = new GalvazoReadOnlyCollection<IGalvazoClass>();
                System.Object tempArray = this.mMetaDomain.get_all_self_classes();
                if (tempArray != null)
                {
                    foreach (System.Object obj in tempArray as System.Object[])
                    {
                        ICxMetaElement clazz = obj as ICxMetaElement;
                        if (clazz != null)
                        {
                            // Casting to GalvazoClass discards any factory result that is not a
                            // GalvazoClass, and such results are skipped below.
                            IGalvazoClass temp = SessionGlobal.CreateClass(clazz) as GalvazoClass;
                            if (temp != null)
                            {
                                // For example, a domain with one super class and one lookup class
                                // ends with one entry in each collection, each keyed by its class
                                // name.
                                switch (temp.ClassType)
                                {
                                    case EnumClassTypes.CLASS_SUPER:
                                        if (!this.mAllSuperClasses.ContainsValue(temp))
                                        {
                                            this.mAllSuperClasses.Add(temp.ClassName, temp);
                                        }
                                        break;
                                    case EnumClassTypes.CLASS_LOOKUP:
                                        if (!this.mAllLookUpClasses.ContainsValue(temp as IGalvazoLookUpClass))
                                        {
                                            this.mAllLookUpClasses.Add(temp.ClassName, temp as IGalvazoLookUpClass);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取该域下的行为方法
        /// </summary>
        private void GetBehavior()
        {
            if (this.mMetaDomain != null)
            {
                // Both collections are created before the COM call, so a null behavior array
                // leaves them empty rather than null, and the getters do not call this again.
                this.mAllClassBehaviors = new GalvazoReadOnlyCollection<IGalvazoBehavior>();
                this.mAllDomainBehaviors = new GalvazoReadOnlyCollection<IGalvazoBehavior>();
                System.Object tempArray = this.mMetaDomain.get_all_self_behaviors();
                if (tempArray == null)
                    return;
                foreach (System.Object obj in tempArray as System.Object[])
                {
                    ICxMetaElement behavior = obj as ICxMetaElement;
                    if (behavior == null)
                    {
                        continue;
                    }
                    IGalvazoBehavior temp = new GalvazoBehavior(behavior);
                    if (temp == null)
                    {
                        continue;
                    }
                    // Only CLASS_BEHAVIOR goes to the class list; every other behavior type is
                    // treated as a domain behavior. Both lists are keyed by behavior name.
                    if (temp.BehaviorTypes == EnumBehaviorTypes.CLASS_BEHAVIOR)
                    {
                        if (!this.mAllClassBehaviors.ContainsValue(temp))
                        {
                            this.mAllClassBehaviors.Add(temp.Name, temp);
                        }
                    }
                    else
                    {
                        if (!this.mAllDomainBehaviors.ContainsValue(temp))
                        {
                            this.mAllDomainBehaviors.Add(temp.Name, temp);
                        }
                    }
                }
            }
        }
            
        
    }
}
