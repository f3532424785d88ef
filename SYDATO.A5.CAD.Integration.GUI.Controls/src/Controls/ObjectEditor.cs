using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// The attribute form of one object: a control per attribute of its class (text, date,
    /// look-up list or object picker). It shows the object (View), edits it (Update) or creates a
    /// new one linked under a parent (NewChildAndLink); Save writes the values, Cancel drops them.
    /// </summary>
    public class ObjectEditor : UserControl, IEntityEditor
    {
        /// <summary>
        /// Column 0 holds the attribute labels and column 1 their controls, one row per attribute.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel();
        private readonly List<GalvazoUIAttribute> attributes = new List<GalvazoUIAttribute>();
        private EnumMode mode;
        private bool isRef;
        private IGalvazoObject parentObject;
        private IGalvazoLinkClass newLinkClass;

        public ObjectEditor()
        {
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;
            table.ColumnCount = 2;
            Controls.Add(table);
            EntityContainer = new EntityContainer();
            Dock = DockStyle.Fill;
        }

        public Func<ContextMenuStrip> GetMainContextMenu { get; set; }

        public event EventHandler ModeChanged;

        public EntityContainer EntityContainer { get; private set; }

        public IGalvazoObject CurrentObject { get; private set; }

        public IGalvazoLinkObject CurrentLink { get; private set; }

        public EnumMode CurrentMode
        {
            get { return mode; }
            // Every attribute control switches state before ModeChanged fires, so handlers see the
            // final state. Only View reads; Update and NewChildAndLink write.
            private set
            {
                mode = value;
                EnumControlState state = mode == EnumMode.View ? EnumControlState.Read : EnumControlState.Write;
                foreach (GalvazoUIAttribute attribute in attributes) attribute.State = state;
                if (ModeChanged != null) ModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The flag reaches the entity container only on the next Show.
        /// </summary>
        public void SetIsRef(bool _isRef = false) { isRef = _isRef; }

        public void ShowObject(IGalvazoLinkObject assignedLink)
        {
            // The form shows the link's role-B object, and the link is kept as CurrentLink.
            Show(assignedLink.RoleBObject, assignedLink, EnumMode.View);
        }

        public void ShowObject(IGalvazoObject assignedObject)
        {
            Show(assignedObject, null, EnumMode.View);
        }

        public void UpdateObject(IGalvazoLinkObject assignedObject)
        {
            Show(assignedObject.RoleBObject, assignedObject, EnumMode.Update);
        }

        public void UpdateObjectOnly(IGalvazoObject assignedObject)
        {
            Show(assignedObject, null, EnumMode.Update);
        }

        public void CreateObject(IGalvazoObject roleAObject, short linkClassID)
        {
            // The ID must name a link class; otherwise the cast gives null.
            CreateObject(roleAObject, EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByID(linkClassID) as IGalvazoLinkClass);
        }

        public void CreateObject(IGalvazoObject roleAObject, IGalvazoLinkClass linkClass)
        {
            // Save links the new object under this parent with this link class.
            parentObject = roleAObject;
            newLinkClass = linkClass;
            // The new object is of the link class's ClassB and is only inserted on Save.
            Show(EAPEntry.Instance.CurrentSession.ObjectStore.NewObject(linkClass.ClassB.ClassId) as IGalvazoObject, null, EnumMode.NewChildAndLink);
        }

        public void CreateObject(IGalvazoObject roleAObject, IGalvazoClass roleBClass)
        {
            CreateObject(roleAObject, EAPEntry.Instance.CurrentSession.MetaInfo.GetLinkClass(roleAObject.ClassId, roleBClass.ClassId));
            // When roleBClass is not the link class's ClassB, the first new object is replaced by
            // one of roleBClass, while the parent and link class stay as set.
            if (roleBClass.ClassId != newLinkClass.ClassB.ClassId)
                Show(EAPEntry.Instance.CurrentSession.ObjectStore.NewObject(roleBClass.ClassId) as IGalvazoObject, null, EnumMode.NewChildAndLink);
        }

        private void Show(IGalvazoObject entity, IGalvazoLinkObject link, EnumMode newMode)
        {
            CurrentObject = entity;
            CurrentLink = link;
            EntityContainer.SelectedObject = entity;
            EntityContainer.SelectedLink = link;
            EntityContainer.isref_node = isRef;
            // A right click on the form gives the view's menu (edit, save, cancel).
            if (table.ContextMenuStrip == null && GetMainContextMenu != null) table.ContextMenuStrip = GetMainContextMenu();
            BuildControls();
            // The mode is set after BuildControls because the new controls are built Read and take
            // their real state only here.
            CurrentMode = newMode;
        }

        private void BuildControls()
        {
            table.SuspendLayout();
            table.Controls.Clear();
            table.RowCount = 0;
            attributes.Clear();
            foreach (IGalvazoClassAttribute attribute in CurrentObject.RawClass.Attributes)
            {
                GalvazoUIAttribute ui = new GalvazoUIAttribute(CurrentObject, attribute, EnumControlState.Read);
                attributes.Add(ui);
                // After the increment, RowCount - 1 is the new row: the first attribute goes to
                // row 0.
                table.RowCount++;
                table.Controls.Add(new Label { Text = attribute.ExternalName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount - 1);
                table.Controls.Add(CreateControl(ui), 1, table.RowCount - 1);
            }
            table.ResumeLayout();
        }

        private static Control CreateControl(GalvazoUIAttribute ui)
        {
            // Both date types get a picker, and every type not listed gets a text box.
            switch (ui.Attribute.AttributeType)
            {
                case EnumMetaDataTypes.PROPERTY_DATE:
                case EnumMetaDataTypes.PROPERTY_DATETIME:
                    return new GalvazoDateTimePicker(ui);
                case EnumMetaDataTypes.PROPERTY_ENUM:
                    return new GalvazoLookupComboBox(ui);
                case EnumMetaDataTypes.PROPERTY_REFCLASS:
                    return new GalvazoObjectPicker(ui);
                default:
                    return new GalvazoTextBox(ui);
            }
        }

        public void Edit()
        {
            if (CurrentObject != null) CurrentMode = EnumMode.Update;
        }

        /// <summary>Writes the entered values; a new object is stored and linked under its parent.</summary>
        public void Save()
        {
            // Values go into the object before it is inserted or updated.
            foreach (GalvazoUIAttribute attribute in attributes) attribute.Save();
            if (mode == EnumMode.NewChildAndLink)
            {
                // The object is inserted before it is linked to the parent, and the parent is told
                // of the new link last.
                CurrentObject.Insert();
                IGalvazoLinkObject link = CurrentObject.LinkToRoleAObject(newLinkClass.ClassId, parentObject, null);
                CurrentLink = link;
                EntityContainer.SelectedLink = link;
                parentObject.RaiseEvent(EnumObjectEventTypes.AddLinkObject);
            }
            else
            {
                CurrentObject.Update();
                CurrentObject.RaiseEvent(EnumObjectEventTypes.UpdateAfter);
            }
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            // Back in View, every control turns read-only.
            CurrentMode = EnumMode.View;
        }

        /// <summary>Drops the entered values and shows the stored ones again.</summary>
        public void Cancel()
        {
            // Only Update reloads the stored values. An unsaved new object is left as typed and
            // only turns read-only.
            if (mode == EnumMode.Update && CurrentObject != null)
            {
                CurrentObject.Refresh();
                foreach (GalvazoUIAttribute attribute in attributes) attribute.Initialize();
            }
            CurrentMode = EnumMode.View;
        }
    }
}
