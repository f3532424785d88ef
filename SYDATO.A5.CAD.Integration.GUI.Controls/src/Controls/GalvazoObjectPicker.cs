/*
 * Shows an attribute's referenced object as read-only text in the form "[code] name". Data flows
 * one way only: the attribute's value events update Text, and nothing typed into the box is
 * written back. Initialize subscribes to the attribute's state and value events and caches the
 * referenced class. It calls UIAttribute.Initialize last, after the handlers are attached. The
 * state controls the background colour and the mouse cursor, and it is read from the attribute
 * each time it is needed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SYDATO.A5.EAP.CommonLibrary.Core.Subscription;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.StaticSchema;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    internal class GalvazoObjectPicker : TextBox, IGalvazoAttributeUI
    {
        public GalvazoObjectPicker(GalvazoUIAttribute attributeUI)
        {
            // Assigned before Initialize, which reads the attribute's Name, ReferencedClass and
            // events.
            UIAttribute = attributeUI;
            Initialize();
        }

        #region IGalvazoAttributeUI Members

        public bool IsValidated
        {
            get;
            set;
        }

        /// <summary>
        /// Delegates to the attribute, so the control and the attribute always report the same
        /// state.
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

        #endregion IGalvazoAttributeUI Members

        /// <summary>
        /// 绑定的属性
        /// </summary>
        public GalvazoUIAttribute UIAttribute { get; set; }
        /// <summary>
        /// 缓存的结果
        /// </summary>
        List<IGalvazoObjectBase> AllObjectCache { get; set; }
        /// <summary>
        /// 元对象类
        /// </summary>
        private IGalvazoClass RefClass { get; set; }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            this.Name = UIAttribute.Name;
            this.Width = 300;

            this.Click += new System.EventHandler(this.GalvazoTextBox_Click);

            UIAttribute.GalvazoUIStateChanged += new System.EventHandler(this.UIAttribute_GalvazoUIStateChanged);
            UIAttribute.GalvazoValueChanged += new System.EventHandler(this.UIAttribute_GalvazoValueChanged);

            // Taken from the attribute's metadata once, during initialization.
            RefClass = UIAttribute.Attribute.ReferencedClass;

            UIAttribute.Initialize();
        }

        /// <summary>
        /// 响应鼠标移动事件
        /// </summary>
        /// <param name="e">
        /// A <see cref="MouseEventArgs"/> that contains the event data.
        /// </param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The cursor is re-evaluated on every mouse move, so a state change shows up without
            // any extra refresh: an I-beam in Read state and a hand otherwise.
            if (UIAttribute.State == EnumControlState.Read)
            {
                Cursor = Cursors.IBeam;
            }
            else
            {
                Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// 预留点击事件，目前不用处理
        /// </summary>
        /// <param name="sender">A <see cref="System.Object"/> object.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> object.</param>
        void GalvazoTextBox_Click(object sender, System.EventArgs e)
        {
            switch (UIAttribute.State)
            {
                case EnumControlState.Read:
                    break;
                case EnumControlState.Write:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 当UIAttribute UI状态改变的时候,要更新文本框的状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIAttribute_GalvazoUIStateChanged(object sender, EventArgs e)
        {
            // The box is read-only in every case; only the background shows whether the attribute
            // can be edited. It uses the window colour only when the attribute is writable and the
            // state is not Read, and the control colour otherwise.
            if (UIAttribute.CanWrite)
            {
                this.ReadOnly = true;
                if (UIAttribute.State == EnumControlState.Read)
                {
                    this.BackColor = System.Drawing.SystemColors.Control;
                }
                else
                {
                    this.BackColor = System.Drawing.SystemColors.Window;
                }
            }
            else
            {
                this.ReadOnly = true;
                this.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// 当UIAttribute 的值有变化的时候, 要更新文本框显示的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIAttribute_GalvazoValueChanged(object sender, EventArgs e)
        {
            // Any value that is not an IGalvazoObjectBase shows as an empty box.
            if (UIAttribute.GalvazoValue != null && UIAttribute.GalvazoValue is IGalvazoObjectBase)
            {
                // Builds the text from the object's "code" and "name" values; an object with code
                // A1 and name Bolt is shown as "[A1] Bolt".
                this.Text = string.Format("[{0}] {1}", (UIAttribute.GalvazoValue as IGalvazoObjectBase).GetValueAsString("code"), (UIAttribute.GalvazoValue as IGalvazoObjectBase).GetValueAsString("name"));
            }
            else
            {
                this.Text = string.Empty;
            }
        }
    }
}
