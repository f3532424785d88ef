using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using System;
using System.Collections.Generic;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.SerachSetting
{
    /// <summary>
    /// 查询的MetaData
    /// </summary>
    internal static class SearchMetaDataEx
    {
        /// <summary>
        /// 明细属性
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static ICollection<SearchAttributeItem> GetDetails(this MetaData settings)
        {
            // A details value of another kind gives null instead of throwing.
            return settings["details"] as ICollection<SearchAttributeItem>;
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static String GetName(this MetaData settings)
        {
            // Throws if no name was set.
            return settings[("name")].ToString();
        }

        /// <summary>
        /// 获取类
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static IGalvazoClassBase GetSearchClass(this MetaData settings)
        {
            // The class is looked up by name in the current session's metadata each time it is
            // called, so it follows the session that is current at the time of the call.
            return EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(settings.GetString("class"));
        }

        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static void SetName(this MetaData settings, String value)
        {
            settings.AddValue("name", value);
        }

        /// <summary>
        /// 设置类
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static void SetClass(this MetaData settings, String className)
        {
            // Only the class name is stored; GetSearchClass looks the class up again from this
            // name.
            settings.AddValue("class", className);
        }
        /// <summary>
        /// 设置属性列表
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static void SetDetails(this MetaData settings, ICollection<SearchAttributeItem> details)
        {
            settings.AddValue("details", details);
        }
    }
}
