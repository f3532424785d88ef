using System;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// Lifecycle operations on objects: copy, move, release, new release, obsolete, reference and
    /// remove, each under a transaction mode where given.
    /// </summary>
    public interface ILifecycleControl
    {
        IGalvazoSession CurSession { get; }

        /// <summary>
        /// 判断指定的类ID对应类可以正常使用ILifecycleControl接口。
        /// </summary>
        /// <param name="classID">类的ID编号。</param>
        /// <returns>指定的类是否能正常使用ILifecycleControl接口。</returns>
        bool IsValid( short classID );

        /// <summary>
        /// 判断指定的类名对应类可以正常使用ILifecycleControl接口。
        /// </summary>
        /// <param name="className">CAXA数据交换模型的类名。</param>
        /// <returns>指定的类是否能正常使用ILifecycleControl接口。</returns>
        bool IsValid( string className );

        /// <summary>
        /// 判断指定的类对象可以正常使用ILifecycleControl接口。
        /// </summary>
        /// <param name="_class">类对象。</param>
        /// <returns>指定的类是否能正常使用ILifecycleControl接口。</returns>
        bool IsValid( IGalvazoClassBase _class );

        /// <summary>
        /// 按照给定的事物模式从源对象复制给定的角色到目标对象publicC上。
        /// </summary>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="role">两对象的父子关系角色。</param>
        /// <param name="sourceObj">源对象。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Copy( IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode );

        /// <summary>
        /// 将源对象以给定的事物模式复制到目标对象下，复制后初始的角色由具体的程序确定。
        /// </summary>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="sourceObj">源对象。</param>
        void Copy( IGalvazoObject targetObj, IGalvazoObject sourceObj );

        /// <summary>
        /// 获取指定的对象当前的生命周期状态。
        /// </summary>
        /// <param name="obj">指定的对象。</param>
        /// <returns>如果成功返回«ebomBLL.doc(IBomLifecircleManager.RELEASED_STATE)»，否则返回«ebomBLL.doc(IBomLifecircleManager.WORKING_STATE)»。</returns>
        short GetLifecycleState( IGalvazoObject obj );

        /// <summary>
        /// 将指定的对象沿着给定的父子关系从源对象移动到目标对象下。最终的结果是两对象之间的父子关
        /// 系仅由一个关联与角色。
        /// </summary>
        /// <remarks>
        /// 参数sourceLink的处理原则如下：如果指定了该参数则强制将该链接的对象关系传递到目标对象关联
        /// 下，如果sourceLink不为NULL但无任务意义不需要参数需进行强制转移，则系统会根据父子關系进行
        /// 推断，此时需要指定正确的角色；如果sourceLink参数为NULL，则系统将根据父子关系进行推断，
        /// 在这种情况下参数role也将无效。
        /// </remarks>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="role">两对象之间的角色。</param>
        /// <param name="sourceObj">源对象。</param>
        /// <param name="sourceLink">指定的在源对象上的连接关系。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Move( IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink,
            EnumTransactionMode mode );

        /// <summary>
        /// 将指定的对象按照给定的事物模式移动到新的对象下。
        /// </summary>
        /// <remarks>
        /// 如果指定的链接不为NULL时，将强制将该链接转移到目标对象关联下，目标对象继承链接的角色。
        /// 如果指定的链接为NULL时，则系统将根据源对象的父子关系进行推断。
        /// </remarks>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="sourceObj">源对象。</param>
        /// <param name="sourceLink">两对象的连接关系。</param>
        void Move( IGalvazoObject targetObj, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink );

        /// <summary>
        /// 按照指定事物模式制作对象的新版本。
        /// </summary>
        /// <param name="enterObj">入口对象。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void NewRelease( IGalvazoObject enterObj, EnumTransactionMode mode );

        /// <summary>
        /// 将指定的对象报废。
        /// </summary>
        /// <param name="enterObj">入口对象。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Obsolete( IGalvazoObject enterObj, EnumTransactionMode mode );

        /// <summary>
        /// 按照指定的属性结构为目标对象引入指定的源对象。目标对象的状态必须为«ebomBLL.doc(IBomLifecircleManager.RELEASED_STATE)»
        /// 或者«ebomBLL.doc(IBomLifecircleManager.WORKING_STATE)»状态，
        /// </summary>
        /// <remarks>
        /// 引用分为固定引用和浮动引用两种。此引用为固定引用，不能面向新版本。
        /// </remarks>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="role">关系的类型名。</param>
        /// <param name="sourceObj">源对象。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Reference( IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode );

        /// <summary>
        /// 为给定的目标对象引用已存在的给定源对象。引用后它们之间的关系角色不确定，目标对象的状
        /// 态必须为«ebomBLL.doc(IBomLifecircleManager.RELEASED_STATE)»或者«ebomBLL.doc(IBomLifecircleManager.WORKING_STATE)»状态。
        /// </summary>
        /// <param name="targetObj">目标对象。</param>
        /// <param name="sourceObj">源对象。</param>
        void Reference( IGalvazoObject targetObj, IGalvazoObject sourceObj );

        /// <summary>
        /// 按照制定的事物模式发放制定的对象。
        /// </summary>
        /// <param name="enterObj">入口对象。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Release( IGalvazoObjectBase enterObj, EnumTransactionMode mode );

        /// <summary>
        /// 按照指定的事物模式移走给定的父关联。如果父关联是给定对象的最后一个父关联，则不允许移走。
        /// </summary>
        /// <param name="enterObj">指定的对象关系父关联。</param>
        /// <param name="mode">操作过程中排它的事务处理模式。</param>
        void Remove( IGalvazoObjectBase enterObj, EnumTransactionMode mode );
    }
}
