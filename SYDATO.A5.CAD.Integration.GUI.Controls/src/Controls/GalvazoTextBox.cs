/*
 * Binds a text box to a GalvazoUIAttribute in both directions. Each text change writes the trimmed
 * text to the attribute, and each attribute value change sets Text from the value's ToString. The
 * attribute's state toggles ReadOnly. Initialize attaches all three handlers before calling
 * UIAttribute.Initialize, so the initial state and value reach the box.
 */
using System;

using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// 数值属性的UI交互控件
    /// </summary>
    internal class GalvazoTextBox : TextBox, IGalvazoAttributeUI
    {
        public GalvazoTextBox(GalvazoUIAttribute attributeUI)
        {
            // Must be assigned before Initialize, which reads the attribute's Name and subscribes
            // to its events.
            this.UIAttribute = attributeUI;
            Initialize();
        }
        #region IGalvazoAttributeUI Members
        /// <summary>
        /// 是否校验通过
        /// </summary>
        public bool IsValidated
        {
            get;
            set;
        }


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

        #endregion IGalvazoAttributeUI Members
        /// <summary>
        /// 绑定的数据
        /// </summary>
        public GalvazoUIAttribute UIAttribute { get; set; }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            this.Name = UIAttribute.Name;
            this.Width = 300;

            UIAttribute.GalvazoUIStateChanged += new System.EventHandler(this.UIAttribute_GalvazoUIStateChanged);
            // Subscribed before UIAttribute.Initialize, so any initial value that changes Text is
            // also written back, in trimmed form.
            this.TextChanged += GalvazoTextBox_TextChanged;
            UIAttribute.GalvazoValueChanged += new System.EventHandler(this.UIAttribute_GalvazoValueChanged);
            UIAttribute.Initialize();
        }
        /// <summary>
        /// 文本改变的事件，这里要更新邦定的内容
        /// </summary>
        /// <param name="sender">A <see cref="System.Object"/> object.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> object.</param>
        void GalvazoTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Detaching first stops SetGalvazoValue's value event from setting Text again while
            // the user is typing. The handler is reattached afterwards.
            this.UIAttribute.GalvazoValueChanged -= UIAttribute_GalvazoValueChanged;
            // Trimming means an empty or all-space box stores an empty string, not null. Setting
            // Text from an attribute value of "  12 " raises this handler, which writes back "12".
            UIAttribute.SetGalvazoValue(this.Text.Trim());
            this.UIAttribute.GalvazoValueChanged += UIAttribute_GalvazoValueChanged;
        }
        /// <summary>
        /// 数值状态改变事件
        /// </summary>
        /// <param name="sender">A <see cref="System.Object"/> object.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> object.</param>
        private void UIAttribute_GalvazoUIStateChanged(object sender, EventArgs e)
        {
            if (this.UIAttribute.CanWrite)
            {
                // Editable only when the attribute is writable and the state is not Read; a
                // non-writable attribute always makes the box read-only.
                this.ReadOnly = this.UIAttribute.State == EnumControlState.Read;
            }
            else
            {
                this.ReadOnly = true;
            }
        }
        /// <summary>
        /// UI改变的事件，这里要修改显示内容
        /// </summary>
        /// <param name="sender">A <see cref="System.Object"/> object.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> object.</param>
        private void UIAttribute_GalvazoValueChanged(object sender, EventArgs e)
        {
            // A null value clears the box; anything else is shown through its ToString.
            if (UIAttribute.GalvazoValue == null)
            {
                this.Text = string.Empty;
            }
            else
            {
                this.Text = UIAttribute.GalvazoValue.ToString();
            }
        }
    }
}
