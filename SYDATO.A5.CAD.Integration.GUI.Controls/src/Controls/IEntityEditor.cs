/*
 * Contract for a control that shows, updates and creates EAP entities, working either on a link
 * object or on a bare object.
 */
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// interface for control to direct edit entity
    /// </summary>
    interface IEntityEditor
    {

        /// <summary>
        /// ShowObject accepts either a link or a plain object.
        /// </summary>
        void ShowObject(IGalvazoLinkObject assignedLink);
        void ShowObject(IGalvazoObject assignedObject);

        /// <summary>
        /// 更新连接的实体到实体中，包括属性
        /// </summary>
        /// <param name="assignedObject"></param>
        void UpdateObject(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoLinkObject assignedObject);
        /// <summary>
        ///  更新当前控件实体到实体中，不包括属性
        /// </summary>
        /// <param name="assignedObject"></param>
        void UpdateObjectOnly(IGalvazoObject assignedObject);

        /// <summary>
        /// The parameter defaults to false, so a bare SetIsRef() call passes false.
        /// </summary>
        void SetIsRef(bool _isRef = false);

        /// <summary>
        /// The three CreateObject overloads take the role-A object plus the link, given as a class
        /// ID, as a link class, or as the role-B class.
        /// </summary>
        void CreateObject(IGalvazoObject roleAObject, short linkClassID);
        void CreateObject(IGalvazoObject roleAObject, IGalvazoLinkClass linkClass);
        void CreateObject(IGalvazoObject roleAObject, IGalvazoClass roleBClass);
    }
}
