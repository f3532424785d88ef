using System;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.ObjectStore
{
    /// <summary>
    /// 用来操作CAXA中的对象生命周期控制
    /// </summary>
    internal interface IGalvazoLifecycleControl
    {
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="targetObj">寄存类的基对象</param>
        /// <param name="role">寄存类的角色名称</param>
        /// <param name="sourceObj">被寄存对象基对象</param>
        /// <param name="mode">事务方式，对话事务或者当前事务</param>
        void Copy(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj , EnumTransactionMode mode);

        /// <summary>
        /// 取得当前会话
        /// </summary>
        IGalvazoSession CurSession
        {
            // Session the lifecycle operations run against.
            get;
        }
 
        /// <summary>
        /// 获取对象的生命周期状态
        /// </summary>
        short GetLifecycleState(IGalvazoObject obj);

        /// <summary>
        /// 断言classid是否和设计时的classid相同
        /// </summary>
        bool IsValid(SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClass _class);

        /// <summary>
        /// 断言classname是否和设计时的className相同
        /// </summary>
        bool IsValid(string className);

        /// <summary>
        /// 断言classID是否和类在设计时候的ID相同
        /// </summary>
        bool IsValid(short classID);

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="targetObj">移动类的基对象</param>
        /// <param name="role">移动类的角色名称</param>
        /// <param name="sourceObj">被移动对象的基对象</param>
        /// <param name="sourceLink">相关链接（如果sourceobj为链接，或者sourcelink为null，背方法退化为Reference）</param>
        /// <param name="mode">事务方式，对话事务或者当前事务</param>
        void Move(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink, EnumTransactionMode mode);

        /// <summary>
        /// 发布对象
        /// </summary>
        void NewRelease(IGalvazoObject enterObj, EnumTransactionMode mode);


        /// <summary>
        /// 不再使用
        /// </summary>
        void Obsolete(IGalvazoObject enterObj, EnumTransactionMode mode);


        /// <summary>
        /// 引用对象
        /// </summary>
        /// <param name="targetObj">引用类的基对象</param>
        /// <param name="role">引用类的角色名称</param>
        /// <param name="sourceObj">被引用对象基对象</param>
        /// <param name="mode">事务方式，对话事务或者当前事务</param>
        void Reference(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode);


        /// <summary>
        /// 版本化
        /// </summary>
        void Release(IGalvazoObject enterObj, EnumTransactionMode mode);

        /// <summary>
        /// 删除对象，但对象产生的实体并不会真正从磁盘中物理删除
        /// </summary>
        void Remove(IGalvazoObject enterObj, EnumTransactionMode mode);

    }
}
