using System;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Permission check on a behaviour method of the entity's class: the current user must be
    /// authorised for BehaviorName.MethodName on the entity. The optional class names limit the
    /// check to entities of those classes (an empty list checks every entity).
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class EAPClassBehaviorAuthorityttribute : EAPAuthorityttribute
    {
        public string[] ClassNames { get; private set; }

        public EAPClassBehaviorAuthorityttribute(string behaviorName, string methodName, string functionname)
            : this(behaviorName, methodName, functionname, new string[0])
        { }

        public EAPClassBehaviorAuthorityttribute(string behaviorName, string methodName, string functionname, string[] classNames)
            : base(behaviorName, methodName, functionname)
        {
            ClassNames = classNames ?? new string[0];
        }

        public override bool CheckAuthority(IGalvazoObject entity)
        {
            if (entity == null)
                return true;
            if (ClassNames.Length > 0 && Array.IndexOf(ClassNames, entity.ClassName) < 0)
                return true;
            return EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(entity, BehaviorName, MethodName);
        }

        public override string GetDisplayTextWhenAuthorityFailded()
        {
            return string.Format("您没有执行此操作的权限({0}.{1})。", BehaviorName, MethodName);
        }
    }
}
