/*
 * Adds extension methods that turn a link's "reference" attribute into a three-way code and look
 * up an object's lifecycle state through the current session's lifecycle control. Both return -1
 * for null input.
 */
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension{
    /// <summary>
    /// 针对IGalvazoLinkObject的静态扩展方法
    /// </summary>
    public static class LinkExtension {
        /// <summary>
        /// 获取链结类型属性值
        /// </summary>
        /// <param name="link"></param>
        /// <returns> -1：无法判断，0：实在链结，1：虚拟链结</returns>
        public static int IsReferenceLink(this IGalvazoLinkObject link) {
            if (link == null)
                return -1;
            string attrName = "reference";
            if (link.RefLinkClass.AttributeExists(attrName)) {
                // The attribute value is unboxed as bool, so it must be stored as a bool. False
                // gives 0 and true gives 1; a link class without the attribute falls through to
                // -1.
                if (!(bool)link.GetValue(attrName))
                    return 0;
                else
                    return 1;
            }
            return -1;
        }
        /// <summary>
        /// 获取对象生命周期状态
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static int GetLifecycleState(this IGalvazoObject entity)
        {
            if (entity == null)
                return -1;
            // A non-null object goes straight to the session's lifecycle control, so its result is
            // returned as is, even if that is -1.
            return EAPEntry.Instance.CurrentSession.LifecycleControl.GetLifecycleState(entity);
        }
    }
}
