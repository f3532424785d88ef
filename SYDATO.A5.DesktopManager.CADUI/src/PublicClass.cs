/*
 * Holds desktop-wide objects behind one lazily created instance: a clipboard, a keyed store of
 * sort settings, one reusable properties window and a create-and-store flow for new objects.
 * ShowDetails keeps a single ObjectDetailsForm alive across calls, which works because that form
 * hides itself when the user closes it. EditObj fills an entity's defaults, lets the user edit
 * them in ObjectEditForm, writes back the changed values, inserts the entity on the server and, if
 * that succeeds, hands it to the tree node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIController;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 桌面各节点共用的对象：剪贴板、对象属性窗口、排序设置、全部用户目录
    /// </summary>
    public class PublicClass
    {
        private static PublicClass mInstance = null;

        public static PublicClass Instance
        {
            get
            {
                // Created on first access and returned on every later call.
                if (null == mInstance)
                {
                    mInstance = new PublicClass();
                }
                return mInstance;
            }
        }

        private readonly GalvazoClipBorad mClipBorad = new GalvazoClipBorad();
        private readonly Dictionary<string, ClassSetting> mClassSettings = new Dictionary<string, ClassSetting>();

        /// <summary>
        /// 客户端剪贴板
        /// </summary>
        public GalvazoClipBorad ClipBorad
        {
            get { return mClipBorad; }
        }

        /// <summary>
        /// 对象属性窗口；未显示过时为null
        /// </summary>
        public Form frmDetails { get; private set; }

        /// <summary>
        /// 全部用户的数据目录
        /// </summary>
        public string AllUsersPath
        {
            get { return SYDATO.A5.Collection.Ole32.GetAllUserPath(); }
        }

        /// <summary>
        /// 显示对象（及其关联）的属性
        /// </summary>
        public void ShowDetails(IEAPEntityBase entity, IEAPEntityBase link, bool isBorrow = false)
        {
            // A new window is made only when there is none or it was disposed; a window the user
            // closed is only hidden, so it is reused in its last size and position.
            if (null == frmDetails || frmDetails.IsDisposed)
            {
                frmDetails = new ObjectDetailsForm();
            }
            ((ObjectDetailsForm)frmDetails).ShowEntity(entity, link, isBorrow);
            // The rows are refilled before this check, so a window that is already visible just
            // updates in place.
            if (!frmDetails.Visible)
            {
                frmDetails.Show();
            }
        }

        /// <summary>
        /// 子项排序设置：className 为 folder、part、drawing，viewIndex 为 0（文档树）或 1（产品结构树）
        /// </summary>
        public ClassSetting GetClassCfg(string className, int viewIndex)
        {
            // One setting per class name and view pair: className "part" with viewIndex 1 gives
            // key "part|1". The first request creates an empty ClassSetting, and later requests
            // return that same instance, so every caller sees changes made to it.
            string key = className + "|" + viewIndex;
            ClassSetting setting;
            if (!mClassSettings.TryGetValue(key, out setting))
            {
                setting = new ClassSetting();
                mClassSettings.Add(key, setting);
            }
            return setting;
        }

        /// <summary>
        /// 编辑新建的对象，确定后存入服务器并关联到节点下
        /// </summary>
        public void EditObj(TreeNodeBase node, IEAPEntityBase entity, IEAPEntityBase link)
        {
            // A null node or entity ends the call with no dialog and nothing stored.
            if (null == node || null == entity)
            {
                return;
            }
            // Defaults are filled before the form is built, so they appear as the boxes' starting
            // text.
            entity.FillDefaults();
            using (ObjectEditForm form = new ObjectEditForm(entity))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The values reach the entity before Insert, so the server receives the edited
                    // object.
                    form.ApplyValues();
                    try
                    {
                        // The node is told about the object only when Insert reports true; on
                        // false nothing more happens.
                        if (entity.Insert())
                        {
                            node.OnSave(entity, ref link);
                        }
                    }
                    catch (SYDATO.A5.EAP.CommonLibrary.GalvazoException ex)
                    {
                        // The server refuses the object (an empty name): shown as the object editor does, nothing stored.
                        SYDATO.A5.Collection.ExMessage.Error(ex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 对象属性窗口：对象和关联的属性名称与值
    /// </summary>
    internal class ObjectDetailsForm : Form
    {
        /// <summary>
        /// Two columns: each attribute's display name and its value as a string.
        /// </summary>
        private readonly ListView mList = new ListView();

        public ObjectDetailsForm()
        {
            this.Text = "对象属性";
            this.Size = new Size(360, 420);
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            mList.Dock = DockStyle.Fill;
            mList.View = View.Details;
            mList.FullRowSelect = true;
            mList.Columns.Add("属性", 120);
            mList.Columns.Add("值", 200);
            this.Controls.Add(mList);
        }

        internal void ShowEntity(IEAPEntityBase entity, IEAPEntityBase link, bool isBorrow)
        {
            // Redrawing is held off while the rows are replaced: the entity's rows come first,
            // then the link's rows, if there is a link.
            mList.BeginUpdate();
            mList.Items.Clear();
            AddAttributes(entity);
            if (null != link)
            {
                AddAttributes(link);
            }
            mList.EndUpdate();
        }

        private void AddAttributes(IEAPEntityBase entity)
        {
            if (null == entity || null == entity.Attributes)
            {
                return;
            }
            // Each row's label is the attribute's display name when DisplayAttributes has the key,
            // otherwise the raw key; a null entity or attribute set adds no rows.
            SYDATO.A5.Collection.IDictionary names = entity.DisplayAttributes;
            foreach (string key in entity.Attributes.Keys)
            {
                string name = (null != names && names.ContainsKey(key)) ? Convert.ToString(names.ValueByKey(key)) : key;
                mList.Items.Add(new ListViewItem(new string[] { name, entity.GetValueAsString(key) }));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window is kept and shown again by the next ShowDetails.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            // Other close reasons, such as the application ending, are not cancelled, so the
            // window closes normally.
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// 新建对象的属性输入窗口：每个属性一个文本框
    /// </summary>
    internal class ObjectEditForm : Form
    {
        private readonly IEAPEntityBase mEntity;
        /// <summary>
        /// Pairs each attribute key with its box, in the order the attributes were enumerated, so
        /// ApplyValues can write back by key.
        /// </summary>
        private readonly List<KeyValuePair<string, TextBox>> mBoxes = new List<KeyValuePair<string, TextBox>>();

        public ObjectEditForm(IEAPEntityBase entity)
        {
            mEntity = entity;
            this.Text = "对象属性";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.AutoScroll = true;
            SYDATO.A5.Collection.IDictionary names = entity.DisplayAttributes;
            if (null != entity.Attributes)
            {
                foreach (string key in entity.Attributes.Keys)
                {
                    string name = (null != names && names.ContainsKey(key)) ? Convert.ToString(names.ValueByKey(key)) : key;
                    TextBox box = new TextBox();
                    box.Width = 200;
                    box.Text = entity.GetValueAsString(key);
                    table.Controls.Add(new Label { Text = name, AutoSize = true, Anchor = AnchorStyles.Left });
                    table.Controls.Add(box);
                    mBoxes.Add(new KeyValuePair<string, TextBox>(key, box));
                }
            }
            this.Controls.Add(table);
            DialogButtons.AddOkCancel(this);
            // Height is 74 plus 28 per attribute, capped at 480: 5 attributes give 40 + 140 + 34 =
            // 214. From 15 attributes on (74 + 420 = 494) the height stays at 480 and the table
            // scrolls.
            this.ClientSize = new Size(340, Math.Min(480, 40 + 28 * mBoxes.Count + 34));
        }

        /// <summary>
        /// 把输入的值写回对象（只写改动过的属性）
        /// </summary>
        internal void ApplyValues()
        {
            foreach (KeyValuePair<string, TextBox> pair in mBoxes)
            {
                // A box whose text still equals the entity's current string value is skipped, so
                // untouched attributes get no SetValue call.
                if (pair.Value.Text != mEntity.GetValueAsString(pair.Key))
                {
                    mEntity.SetValue(pair.Key, pair.Value.Text);
                }
            }
        }
    }
}
