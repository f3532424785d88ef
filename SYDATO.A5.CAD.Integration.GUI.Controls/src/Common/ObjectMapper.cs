/*
 * Pairs an IGalvazoObject entity with the IGalvazoLinkObject relation that goes with it; the
 * constructor stores both exactly as given, and both properties can still be reassigned
 * afterwards.
 */
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Common
{
    /// <summary>
    /// 关系映射对象
    /// </summary>
    public class  ObjectMapper
    {

        /// <summary>
        /// 实体
        /// </summary>
        public IGalvazoObject Entity { get; set; }
        /// <summary>
        /// 关系
        /// </summary>
        public IGalvazoLinkObject LinkEntity { get; set; }

        public ObjectMapper(IGalvazoObject entity, IGalvazoLinkObject linkObject)
        {
            Entity = entity;
            LinkEntity = linkObject;
        }
    }
}
