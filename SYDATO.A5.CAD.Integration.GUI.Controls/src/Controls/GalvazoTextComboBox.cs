/*
 * Shows a GalvazoUIAttribute as a drop-down list. The constructor stores the attribute and runs
 * Initialize, which names and sizes the box, lets a subclass fill the items through InitiItems,
 * subscribes to the attribute's state and value events and only then initializes the attribute, so
 * events raised while it starts up reach the box.
 */
using System;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// A drop-down list bound to an attribute: subclasses fill the items (InitiItems) and show
    /// the attribute's value; the list is enabled only while the attribute is written.
    /// </summary>
    internal class GalvazoTextComboBox : ComboBox, IGalvazoAttributeUI
    {
        public GalvazoTextComboBox(GalvazoUIAttribute attributeUI, string text)
        {
            UIAttribute = attributeUI;
            // The user can only pick listed items, not type free text.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Text = text;
            Initialize();
        }

        public bool IsValidated { get; set; }

        public EnumControlState State
        {
            get { return UIAttribute.State; }
            set { UIAttribute.State = value; }
        }

        public GalvazoUIAttribute UIAttribute { get; private set; }

        public void Initialize()
        {
            Name = UIAttribute.Name;
            Width = 300;
            // Items are filled before the handlers and UIAttribute.Initialize, so a value raised
            // during start-up can match an item.
            InitiItems();
            UIAttribute.GalvazoUIStateChanged += UIAttribute_GalvazoUIStateChanged;
            UIAttribute.GalvazoValueChanged += UIAttribute_GalvazoValueChanged;
            UIAttribute.Initialize();
        }

        protected internal virtual void InitiItems() { }

        private void UIAttribute_GalvazoUIStateChanged(object sender, EventArgs e)
        {
            // Enabled only when the attribute is writable and also in the Write state.
            Enabled = UIAttribute.CanWrite && UIAttribute.State == EnumControlState.Write;
        }

        /// <summary>
        /// Virtual, so a subclass can map the value to one of its own items.
        /// </summary>
        protected virtual void UIAttribute_GalvazoValueChanged(object sender, EventArgs e)
        {
            SelectedItem = UIAttribute.GalvazoValue;
        }
    }
}
