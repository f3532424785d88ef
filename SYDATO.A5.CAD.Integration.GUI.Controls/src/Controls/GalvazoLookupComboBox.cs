/*
 * Shows an attribute's lookup values in a combo box built on GalvazoTextComboBox. InitiItems fills
 * the items, each value's Name is displayed, and a new selection is written back to the attribute.
 * When the attribute changes, the matching item is selected.
 */
using System;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;

using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// 枚举类型的ui交互类
    /// </summary>
    internal class GalvazoLookupComboBox : GalvazoTextComboBox, IGalvazoAttributeUI
    {

        public GalvazoLookupComboBox(GalvazoUIAttribute attributeUI) : base(attributeUI, String.Empty)
        {
            // Runs after the base constructor has finished, and InitiItems reads the attribute's
            // lookup class directly rather than this property.
            this.LookupClass = this.UIAttribute.Attribute.LookupClass;
            this.SelectedIndexChanged += GalvazoLookupComboBox_SelectedIndexChanged;
        }

        void GalvazoLookupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UIAttribute.GalvazoValueChanged -= UIAttribute_GalvazoValueChanged;
            // SelectedItem can be null when nothing is selected, and that null is passed on as the
            // attribute value.
            this.UIAttribute.SetGalvazoValue(this.SelectedItem);
            this.UIAttribute.GalvazoValueChanged += UIAttribute_GalvazoValueChanged;
        }

        /// <summary>
        /// 枚举类
        /// </summary>
        IGalvazoLookUpClass LookupClass
        {
            get;
            set;
        }
        /// <summary>
        /// 设置每行内容
        /// </summary>
        protected internal override void InitiItems()
        {
            foreach (IGalvazoLookUpValue lookupvalue in this.UIAttribute.Attribute.LookupClass.LookUpValues)
            {
                this.Items.Add(lookupvalue);
            }
            // Items show their Name property, and ID is the member used as each item's value.
            this.DisplayMember = "Name";
            this.ValueMember = "ID";
        }

        protected override void UIAttribute_GalvazoValueChanged(object sender, EventArgs e)
        {
            // A value that is not an IGalvazoLookUpValue becomes null, which clears the selection.
            this.SelectedItem = this.UIAttribute.GalvazoValue as IGalvazoLookUpValue;
        }
    }
}
