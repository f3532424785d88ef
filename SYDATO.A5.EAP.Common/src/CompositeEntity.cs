/*
 * Pairs an entity with the link entity that relates it to its parent, so one element of an array
 * or list can carry both.
 */
using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    // 组合：文件夹或零件-图纸的关系模型
    [ComVisible(true)]
    [Guid("C96FD167-B0AE-411A-90DC-AB6FA42BD7CB")]
    public struct CompositeEntity
    {
        // 父实体
        public IEAPEntityBase Entity;
        // 父子关系链接信息
        public IEAPEntityBase Link;
        /// <summary>
        /// Only stores the two references as given, nulls included; both fields stay public and
        /// writable afterwards.
        /// </summary>
        public CompositeEntity(IEAPEntityBase entity, IEAPEntityBase link)
        {
            Entity = entity;
            Link = link;
        }
    }
}
