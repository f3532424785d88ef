/*
 * Holds a process-wide dictionary of domain wrappers keyed by string. GlobalAllDomains creates it
 * on first access and returns that same instance on every later call. Because the dictionary is
 * static, entries added by any caller stay visible to all others.
 */
using System;
using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>
    /// 域的元模型集合
    /// </summary>
    class GalvazoDomains
    {
        /// <summary>
        /// 全局域元模型
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.String, GalvazoDomain> GlobalAllDomains
        {
            get {
                if (GalvazoDomains.mGlobalAllDomains == null)
                {
                    GalvazoDomains.mGlobalAllDomains = new System.Collections.Generic.Dictionary<System.String, GalvazoDomain>();
                }
                return GalvazoDomains.mGlobalAllDomains;
            }
        }
        /// <summary>
        /// 全局域元模型
        /// </summary>
        private static Dictionary<String, GalvazoDomain> mGlobalAllDomains = null;
    }
}
