/*
 * Declares the read-only identity of a user and the permission checks callers run before acting on
 * classes, behaviors, domains and new objects.
 */
using System;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>
    /// User data as returned by IGalvazoSession.CurUser and GetUserInfoByUserID.
    /// </summary>
    public interface IGalvazoUserInfo
    {
        int UserObjectID { get;}

        string UserName{get;}

        string UserPassword{get;}

        string UserExtName{get;}

        string UserDescription{get;}

        IGalvazoObject RefObject{get;}

        DateTime LoginTime{get;}

        bool CheckAuthorizationOnClass(short ClassId);

        /// <summary>
        /// This check takes IGalvazoObjectBase, so link objects are accepted too.
        /// BehaviorAllowedForObject and CheckAllowedNewObject need an IGalvazoObject, and
        /// BehaviorAllowedForObject names the behavior by a numeric id rather than by behavior and
        /// method names.
        /// </summary>
        bool CheckAuthorizationOnBehaviorMethod(IGalvazoObjectBase Object, string Behavior,string Method);
        
        bool BehaviorAllowedForObject(IGalvazoObject Object, int BehaviorID, bool ShowMessage);
        
        bool CheckAllowedDomainBehavior(string _DomainName, string _BehaviorName, string _MethodName);

        bool CheckAllowedNewObject(short _NewObjectClassID, IGalvazoObject _ParentObject, string _RoleNameOfNewObject);

        void SetCommAppGlobalParameter(string _PropertyName, object _PropertyValue);

    }
}
