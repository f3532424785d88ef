/*
 * Binds a WinForms date picker to a GalvazoUIAttribute in both directions. The constructor stores
 * the attribute and then calls Initialize. Initialize sets a custom date-and-time display and
 * hooks the picker's value and checkbox events. It then subscribes to the attribute's state and
 * value events and calls UIAttribute.Initialize last, so anything that call raises is already
 * handled. Changes made in the picker reach the attribute through SetGalvazoValue, and attribute
 * changes set Checked and Value on the picker.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    internal class GalvazoDateTimePicker : DateTimePicker, IGalvazoAttributeUI
    {
        public GalvazoDateTimePicker(GalvazoUIAttribute uiAttribute)
        {
            // The attribute has to be assigned before Initialize, which reads its Name and
            // subscribes to its events.
            UIAttribute = uiAttribute;
            Initialize();
        }

        #region IGalvazoAttributeUI Members

        public bool IsValidated { get; set; }


        /// <summary>
        /// The state is kept on the attribute rather than on the control, so reading or setting it
        /// here goes straight through to UIAttribute.
        /// </summary>
        public EnumControlState State
        {
            get
            {
                return UIAttribute.State;
            }
            set
            {
                UIAttribute.State = value;
            }
        }

        public GalvazoUIAttribute UIAttribute { get; private set; }

        #endregion IGalvazoAttributeUI Members

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            Name = UIAttribute.Name;
            Width = 300;
            // This pattern shows the date with 年月日 markers plus the time to the second; it only
            // takes effect because Format is switched to Custom on the next line.
            CustomFormat = "yyyy年MM月dd日 HH:mm:ss";
            Format = DateTimePickerFormat.Custom;
            // The checkbox lets the date be left unset, and an unchecked picker is written to the
            // attribute as null.
            ShowCheckBox = true;
            ValueChanged += new EventHandler(GalvazoDateTimePicker_ValueChanged);
            // Any CheckBox among the child controls is routed to the same handler, so toggling it
            // also pushes the value to the attribute.
            foreach (Control control in Controls)
            {
                if (control is CheckBox)
                {
                    (control as CheckBox).CheckedChanged += new EventHandler(GalvazoDateTimePicker_ValueChanged);
                }
            }

            UIAttribute.GalvazoUIStateChanged += new EventHandler(UIAttribute_GalvazoUIStateChanged);
            UIAttribute.GalvazoValueChanged += new EventHandler(UIAttribute_GalvazoValueChanged);
            UIAttribute.Initialize();
        }

        /// <summary>
        /// 当DateTimePicker的值有变化的时候, 要更新UIAttribute的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GalvazoDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Detached while writing so the echo from SetGalvazoValue does not reparse the value and
            // set Checked and Value again.
            UIAttribute.GalvazoValueChanged -= UIAttribute_GalvazoValueChanged;
            // Checked sends the current Value, and unchecked sends null, so the attribute never
            // holds a date the user has switched off.
            if (Checked)
            {
                UIAttribute.SetGalvazoValue(Value);
            }
            else
            {
                UIAttribute.SetGalvazoValue(null);
            }
            UIAttribute.GalvazoValueChanged += UIAttribute_GalvazoValueChanged;
        }

        /// <summary>
        /// 当UIAttribute UI状态改变的时候,要更新DateTimePicker的状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIAttribute_GalvazoUIStateChanged(object sender, EventArgs e)
        {
            // The picker is enabled only when the attribute is writable and its state is Write;
            // every other combination disables it.
            if (UIAttribute.CanWrite)
            {
                Enabled = UIAttribute.State == EnumControlState.Write;
            }
            else
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// 当UIAttribute 的值有变化的时候, 要更新DateTimePicker显示的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIAttribute_GalvazoValueChanged(object sender, EventArgs e)
        {
            // A null or empty value unchecks the picker and leaves Value as it was. Any other
            // value goes through ToString and DateTime.Parse, which uses the current culture and
            // throws FormatException on text it cannot read.
            if (UIAttribute.GalvazoValue != null && UIAttribute.GalvazoValue.ToString() != "")
            {
                Checked = true;
                Value = DateTime.Parse(UIAttribute.GalvazoValue.ToString());
            }
            else
            {
                Checked = false;
            }
        }
    }
}
