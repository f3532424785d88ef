/*
 * Marks a property with the name of a method meant to run before its getter. The name is stored as
 * given and not validated.
 */
using System;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    ///  属性Get时，调用的前处理函数Attribute
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class PreMethodAttribute : Attribute
    {
        public string MethodName { get; private set; }

        public PreMethodAttribute(string methodName)
        {
            MethodName = methodName;
        }
    }
}
