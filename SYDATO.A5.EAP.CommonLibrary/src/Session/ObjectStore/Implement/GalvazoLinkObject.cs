/*
 * Wraps an EAPLib link record, an ICxOtlLink that joins node A to node B, as a session link
 * object. Either constructor fixes the raw link and looks up its link class by class id. The role
 * properties resolve each end lazily from the raw nodes and cache both the resolved object and its
 * id. The role setters write a new raw node and drop those caches. Insert runs the base insert
 * first and, only when that succeeds, raises an AddLinkObject event on the role A object.
 */
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Exhibit.Utility;
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    [System.Serializable]
    public class GalvazoLinkObject : GalvazoObjectBase, IGalvazoLinkObject
    {
        /// <summary>
        /// Set by each constructor; every role getter reads the link's ends through it and does
        /// nothing while it is null.
        /// </summary>
        private ICxOtlLink mRawObject = null;
        private ICxOtlIdentifierObject mRawIdentifierObject = null;
        //角色节点
        private IGalvazoObject mRoleAObject = null;
        /// <summary>
        /// Both role objects stay null until their getter first runs, and go back to null whenever
        /// a setter replaces that end.
        /// </summary>
        private IGalvazoObject mRoleBObject = null;
        // 联系对象所属类
        private IGalvazoLinkClass mRefLinkClass = null;
        //根节点ID
        private int mRoleAObjectID = -1;
        //目标节点ID
        private int mRoleBObjectID = -1;
       #region 公共方法
        public GalvazoLinkObject(ICxOtlLink RefObject)
            : base(RefObject)
        {
            // ClassId is read from the base after base(RefObject) has run; the direct cast throws
            // if the class found is not a link class.
            mRefLinkClass = (IGalvazoLinkClass)SessionGlobal.GetClassByID(ClassId);
            mRawObject = RefObject;
        }

        public GalvazoLinkObject(short ClassID, int ObjectID) 
            : base(ClassID, ObjectID, true)
        {
            mRefLinkClass = (IGalvazoLinkClass)SessionGlobal.GetClassByID(ClassID);
            // The raw object comes from the base constructor called with the two ids and true, and
            // it must be a link or this cast throws.
            mRawObject = (ICxOtlLink)base.RawObject;
        }
        #endregion

        #region 公共属性

        private ICxOtlLink RawObject
        {
            get { return mRawObject; }
        }
        private ICxOtlIdentifierObject RawIdentifierObject
        {
            get
            {
                // Casts the same raw link once and keeps it; the property stays null while the raw
                // link is null.
                if (mRawIdentifierObject == null && RawObject != null)
                {
                    mRawIdentifierObject = (ICxOtlIdentifierObject)mRawObject;
                }
                return mRawIdentifierObject;
            }
        }

        /// <summary>
        /// 角色A对象
        /// </summary>
        public IGalvazoObject RoleAObject
        {
            get 
            {
                if (mRoleAObject == null && RawObject != null)
                {
                    // An id of 0 means node A has no stored object, so the object store's
                    // singleton empty object for node A's class name is used instead of a session
                    // lookup.
                    if (((ICxOtlIdentifierObject)mRawObject.nodeA).get_id() == 0)
                        mRoleAObject = EAPLibEngine.Instance.CurSession.ObjectStore.GetSingletonEmptyObject(((ICxOtlIdentifierObject)mRawObject.nodeA).get_class_name());
                    else
                        mRoleAObject = (IGalvazoObject)SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)mRawObject.nodeA);
                }
                return mRoleAObject; 
            }
            set
            {
                // The setter writes the raw node and clears the cached role object and id, so the
                // getters read the new end.
                mRawObject.nodeA = (ICxOtlNode)(value as GalvazoObject).RawObject;
                mRoleAObject = null;
                mRoleAObjectID = -1;
            }
        }
        /// <summary>
        /// 角色B对象
        /// </summary>
        public IGalvazoObject RoleBObject
        {
            get 
            {
                if (mRoleBObject == null && RawObject != null)
                {
                    // Unlike role A, there is no zero-id check here; node B always goes through
                    // the session lookup.
                    mRoleBObject = (IGalvazoObject)SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)mRawObject.nodeB);
                }
                return mRoleBObject; 
            }
            set
            {
                // The value must be a GalvazoObject: the as-cast gives null for any other type,
                // and reading RawObject from it then throws.
                mRawObject.nodeB = (ICxOtlNode)(value as GalvazoObject).RawObject;
                mRoleBObject = null;
                mRoleBObjectID = -1;
            }
        }

        public IGalvazoLinkClass RefLinkClass
        {
            get { return mRefLinkClass; }
        }

        /// <summary>
        /// 角色A的类编号
        /// </summary>
        public short RoleAClassID
        {
            // Taken from the link class metadata, not from the node currently set as A.
            get { return RawClass.ClassA.ClassId; }
        }
        /// <summary>
        /// 角色A的对象编号
        /// </summary>
        public int RoleAObjectID
        {
            get 
            {
                // -1 marks "not yet read"; the role A setter resets it, so a later change of nodeA
                // is read again.
                if (-1 == mRoleAObjectID)
                {
                    // A cached role object wins over the raw node. If nodeA is null the field
                    // stays -1, and the next call tries again. Example: with no cached object and
                    // nodeA id 42, the getter stores 42 and returns it.
                    if (mRoleAObject != null)
                    {
                        mRoleAObjectID = mRoleAObject.ObjectId;
                    }
                    else if(mRawObject.nodeA != null)
                    {
                        mRoleAObjectID = (int)((ICxOtlIdentifierObject)mRawObject.nodeA).get_id();
                    }
                }
                return mRoleAObjectID;
            }
        }
        /// <summary>
        /// 角色B的类编号
        /// </summary>
        public short RoleBClassID
        {
            get { return RawClass.ClassB.ClassId; }
        }
        /// <summary>
        /// 角色B的对象编号
        /// </summary>
        public int RoleBObjectID
        {
            get 
            {
                if (-1 == mRoleBObjectID)
                {
                    if (mRoleBObject != null)
                    {
                        mRoleBObjectID = mRoleBObject.ObjectId;
                    }
                    else if (mRawObject.nodeB != null)
                    {
                        mRoleBObjectID = (int)((ICxOtlIdentifierObject)mRawObject.nodeB).get_id();
                    }
                }
                return mRoleBObjectID;
            }
        }

        /// <summary>
        /// 本身所属的类型信息
        /// </summary>
        public new IGalvazoLinkClass RawClass
        {
            // Gives null if the base class info is not a link class, and the ClassA and ClassB
            // reads above would then throw.
            get { return base.RawClass as IGalvazoLinkClass; }
        }
        #endregion

        public override bool Insert()
        {
            // The event is raised only after base.Insert returns true. RoleAObject is resolved at
            // that point if it is not yet cached, and the AddLinkObject args carry this link to
            // listeners on the role A end.
            if (base.Insert())
            {
                (RoleAObject as GalvazoObjectBase).TriggerEvent(new GalvazoObjectEventArgs(this, EnumObjectEventTypes.AddLinkObject));
                return true;
            }
            return false;
        }
    }
}
