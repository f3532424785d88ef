/*
 * Carries the entity and the event kind for entity broadcasts. Both are plain fields behind
 * read-write properties. The entity starts as null and the kind starts as UpdateAfter, until a
 * sender assigns them.
 */
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 实体对象事件广播组件所需事件参数
    /// </summary>
    public class EAPEventArgs : System.EventArgs
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so handlers must check
        /// CurEntityObject before dereferencing it.
        /// </summary>
        private IEAPEntityBase mEntityObject = null;
        /// <summary>
        /// No constructor sets this field. A sender raising a Before or Delete broadcast must
        /// assign EntityEventType explicitly, or receivers see UpdateAfter.
        /// </summary>
        private EnumEntityEventTypes mEventType = EnumEntityEventTypes.UpdateAfter;

        /// <summary>
        /// 在当前实体对象的Update/Delete操作前或操作后广播时，实体对象构造的参数
        /// </summary>
        /// <param name="CurEntityObject">当前广播消息的实体对象</param>
        public EAPEventArgs(IEAPEntityBase CurEntityObject)
        {
            //赋值操作
            this.mEntityObject = CurEntityObject;
        }

        /// <summary>
        /// 在当前实体对象的Refresh刷新信息操作后广播时，实体对象构造的参数
        /// </summary>
        public EAPEventArgs()
        { }
        /// <summary>
        ///  获取或设置广播消息的实体对象
        /// </summary>
        public IEAPEntityBase CurEntityObject
        {
            get
            {
                return this.mEntityObject;
            }
            set
            {
                this.mEntityObject = value;
            }
        }
        /// <summary>
        /// 获取或设置当前广播的事件类型
        /// </summary>
        public EnumEntityEventTypes EntityEventType
        {
            get
            {
                return this.mEventType;
            }
            set
            {
                this.mEventType = value;
            }
        }
    }
}
