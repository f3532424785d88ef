using System;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Adds selection state to clipboard handling and the authority object. The selection may be an
    /// object, a link or a tree node. These are separate properties, and this contract does not
    /// keep them in step.
    /// </summary>
    public interface IEntityContainer : IClipboardHandler, IEAPAuthoorityObjectHandler
    {
        EntityContainer ParentContainer { get; set;}
        IGalvazoObject SelectedObject { get; set; }
        IGalvazoLinkObject SelectedLink { get; set; }
        TreeNodeBase select_node { get; set; }
        bool isref_node { get; set; }
        
        /// <summary>
        /// 当前的实体是否允许编辑
        /// </summary>
        bool Editable { get;}

        /// <summary>
        /// event fired when selected object is changed
        /// </summary>
        event EventHandler SelectedObjectChanged;
        /// <summary>
        /// event fired when selected object's properties are changed by user
        /// </summary>
        event EventHandler SelectedObjectPropertiesChanged;

        /// <summary>
        /// event fired when conetent container need to be refreshed
        /// </summary>
        event EventHandler RefreshContainer;
    }
}
