/*
 * Abstract base for method attributes that name a behavior, method and function. Subclasses decide
 * whether an IGalvazoObject passes the check and what text to show when it fails.
 */
using System;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// AllowMultiple lets one method carry several of these checks.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public abstract class EAPAuthorityttribute : Attribute
    {
        public string BehaviorName { get; private set; }
        public string MethodName { get; private set; }
        public string AppName { get; set; }
        public string FunctionName { get; set; }

        public EAPAuthorityttribute(string behaviorName, string methodName,string functionname)
        {
            MethodName = methodName;
            BehaviorName = behaviorName;
            // AppName starts empty, and only AppName and FunctionName can be changed after
            // construction.
            AppName = "";
            FunctionName = functionname;
        }

        public abstract bool CheckAuthority(IGalvazoObject entity);

        public abstract string GetDisplayTextWhenAuthorityFailded();
    }
}
