/*
 * Extends the class metadata wrapper for relationship classes, exposing the two related classes,
 * their role names and display names, and the inherit-to-child flag. The constructors keep the COM
 * object under its element and relationship interfaces. Each getter reads from the relationship
 * interface on first use and caches the value, using empty strings and null as not-yet-read
 * markers and a separate tag for the boolean. Related classes are resolved through
 * SessionGlobal.CreateClass, so ClassA and ClassB return whatever wrapper that factory builds for
 * each end.
 */
using System;  
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>
    /// 关联类元模型的接口实现
    /// </summary>
    class GalvazoLinkClass : GalvazoClass, IGalvazoLinkClass
    {
        /// <summary>
        /// 成员元模型的接口
        /// </summary>
        private ICxMetaElement mMetaElement = null;
        /// <summary>
        /// 类元模型的接口
        /// </summary>
        private ICxMetaLink mMetaLink = null;
        /// <summary>
        /// 关系元模型的接口
        /// </summary>
        private ICxMetaRelationship mMetaRelationship = null;
        /// <summary>
        /// 类元模型A
        /// </summary>
        private IGalvazoClass mClassA = null;
        /// <summary>
        /// 类元模型B
        /// </summary>
        private IGalvazoClass mClassB = null;
        /// <summary>
        /// 类元模型A的类名
        /// </summary>
        private System.String mRoleAName = System.String.Empty;
        /// <summary>
        /// 类元模型B的类名
        /// </summary>
        private System.String mRoleBName = System.String.Empty;
        /// <summary>
        /// A属性的外部名称
        /// </summary>
        private System.String mRoleAByname = System.String.Empty;
        /// <summary>
        /// B属性的外部名称
        /// </summary>
        private System.String mRoleBByname = System.String.Empty;
        /// <summary>
        /// 可继承标识
        /// </summary>
        private bool mIsChildrenInherit = false;
        /// <summary>
        /// 是否获取的关系类的可继承标识
        /// </summary>
        private bool mIsChildrenInheritTag = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_metaLink">类元模型接口</param>
        public GalvazoLinkClass(ICxMetaElement _metaLink)
        : base(_metaLink)
        {
            // The same COM object is cast to each interface. A failed cast leaves that field null,
            // and every relationship getter then returns its default.
            mMetaElement = _metaLink;
            mMetaLink = mMetaElement as ICxMetaLink;
            mMetaRelationship = mMetaElement as ICxMetaRelationship;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_metaClass">类元模型接口</param>
        public GalvazoLinkClass(ICxMetaClass _metaClass)
        : base(_metaClass)
        {
            // This overload sets the inherited mMetaClass field and resolves the element and
            // relationship views from it; mMetaLink is not set here.
            this.mMetaClass = _metaClass;
            this.mMetaElement = mMetaClass as ICxMetaElement;
            this.mMetaRelationship = this.mMetaElement as ICxMetaRelationship;
        }
        /// <summary>
        /// 关系对象的类型A
        /// </summary>
        public IGalvazoClass ClassA
        {
            get
            {
                // The class is resolved once. With no relationship interface it stays null, and
                // null is returned.
                if (this.mClassA == null && this.mMetaRelationship!=null)
                {
                    // classA is passed straight to the factory, so the type of the returned
                    // wrapper depends on what CreateClass builds for that COM class.
                    this.mClassA = SessionGlobal.CreateClass(this.mMetaRelationship.classA);
                } 
                return this.mClassA;
            }
        }
        /// <summary>
        /// 类型A的属性名称
        /// </summary>
        public System.String RoleAName
        {
            get
            {
                // An empty role name is treated as unread, so an empty roleA is fetched from COM
                // again on each call.
                if (System.String.Empty == this.mRoleAName && this.mMetaRelationship != null)
                {
                    this.mRoleAName = this.mMetaRelationship.roleA;
                }
                return this.mRoleAName;
            }
        }
        /// <summary>
        /// 类型A的属性外部名称
        /// </summary>
        public System.String RoleAExtName
        {
            get
            {
                if (System.String.Empty == this.mRoleAByname && this.mMetaRelationship != null)
                {
                    // Same caching as RoleAName, reading the display name of role A.
                    this.mRoleAByname = this.mMetaRelationship.roleA_display_name;
                }
                return this.mRoleAByname;
            }
        }
        /// <summary>
        /// 关系对象的类型B
        /// </summary>
        public IGalvazoClass ClassB
        {
            get
            {
                // Mirrors ClassA for the B end of the relationship.
                if (this.mClassB == null && mMetaRelationship!=null)
                {
                    this.mClassB = SessionGlobal.CreateClass(this.mMetaRelationship.classB);
                } 
                return this.mClassB;
            }
        }
        /// <summary>
        /// 类型B的属性名
        /// </summary>
        public System.String RoleBName
        {
            get
            {
                // Same caching as RoleAName, for role B.
                if (System.String.Empty == this.mRoleBName && this.mMetaRelationship != null)
                {
                    this.mRoleBName = this.mMetaRelationship.roleB;
                }
                return this.mRoleBName;
            }
        }
        /// <summary>
        /// 类型B的属性外部名称
        /// </summary>
        public System.String RoleBExtName
        {
            get
            {
                // Same caching as RoleAExtName, for the display name of role B.
                if (System.String.Empty == this.mRoleBByname && this.mMetaRelationship != null)
                {
                    this.mRoleBByname = this.mMetaRelationship.roleB_display_name;
                }
                return this.mRoleBByname;
            }
        }
        /// <summary>
        /// 可继承标识
        /// </summary>
        public bool ChildrenInherit
        {
            get
            {
                // The tag separates "not yet read" from a false flag, so the COM property is read
                // at most once when the relationship interface exists.
                if (!this.mIsChildrenInheritTag && this.mMetaRelationship != null)
                {
                    this.mIsChildrenInheritTag = true;
                    this.mIsChildrenInherit = this.mMetaRelationship.applied_to_child_class_flag;
                }
                return this.mIsChildrenInherit;
            }
        }
        /// <summary>
        /// 可继承标识
        /// </summary>
        public bool ApplyToChildren
        {
            get
            {
                // Unlike ChildrenInherit, this reads the same COM flag on every call instead of
                // caching it.
                return mMetaRelationship.applied_to_child_class_flag;
            }
        }
    }
}
