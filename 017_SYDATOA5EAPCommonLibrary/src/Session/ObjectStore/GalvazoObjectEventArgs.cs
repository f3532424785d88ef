/*
 * Carries the object that an object-store event concerns together with the kind of event. Both can
 * be replaced after construction, and the kind defaults to UpdateAfter when the one-argument
 * constructor is used.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    //新的缓存框架的事件参数类
    public class GalvazoObjectEventArgs : EventArgs, IGalvazoObjectEventArgs
    {
        //与事件相关的CaxObject对象
        private IGalvazoObjectBase mGalvazoObject;
        //事件类型
        private EnumObjectEventTypes mEventType = EnumObjectEventTypes.UpdateAfter;
        public GalvazoObjectEventArgs(IGalvazoObjectBase CurGalvazoObject)
        {
            mGalvazoObject = CurGalvazoObject;
        }
        public GalvazoObjectEventArgs(IGalvazoObjectBase CurGalvazoObject, EnumObjectEventTypes eventType)
            : this(CurGalvazoObject)
        {
            // Chains to the one-argument constructor to store the object, then overwrites the
            // UpdateAfter default with the given kind.
            EventType = eventType;
        }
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
    }
}
