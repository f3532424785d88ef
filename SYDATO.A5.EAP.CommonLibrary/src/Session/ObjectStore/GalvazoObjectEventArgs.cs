/*
 * Carries the object an object event concerns together with the event's type. When only the object
 * is passed the type stays UpdateAfter, and both values can be replaced later through their
 * setters.
 */
using System;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 内部使用
    /// </summary>
    internal class GalvazoObjectEventArgs : EventArgs, IGalvazoObjectEventArgs
    {
        private IGalvazoObjectBase mGalvazoObject = null;
        private EnumObjectEventTypes mEventType = EnumObjectEventTypes.UpdateAfter;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="CurGalvazoObject">对象</param>
        public GalvazoObjectEventArgs(IGalvazoObjectBase CurGalvazoObject)
        {
            mGalvazoObject = CurGalvazoObject;
        }

        /// <summary>
        /// Chains to the one-argument constructor so the object is stored first, then overwrites
        /// the UpdateAfter default with the given type.
        /// </summary>
        public GalvazoObjectEventArgs(IGalvazoObjectBase CurGalvazoObject, EnumObjectEventTypes eventType)
            : this(CurGalvazoObject)
        {
            this.EventType = eventType;
        }

        #region IGalvazoObjectEventArgs Members

        /// <summary>
        /// 获取当前对象
        /// </summary>
        public IGalvazoObjectBase CurGalvazoObject
        {
            get { return mGalvazoObject; }
            set { mGalvazoObject = value; }
        }

        public EnumObjectEventTypes EventType
        {
            get { return mEventType; }
            set { mEventType = value; }
        }
        #endregion
    }
}
