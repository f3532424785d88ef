/*
 * Shows a two-column list of attribute captions and values. The attributes of the drawing fetched
 * by object ID come first, then those of the linked entity. A Close button is also the cancel
 * button, so Escape closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    /// <summary>
    /// 本地出库图纸的属性窗口：图纸（按对象标识）及其关联的属性
    /// </summary>
    internal class OpenActionForm : Form
    {
        public OpenActionForm(int objectId, IEAPEntityBase link, bool isBorrow)
        {
            this.Text = "查看属性";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Size = new Size(360, 420);
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("属性", 120);
            list.Columns.Add("值", 200);
            // Either source may be null or have no attributes, and then it adds no rows.
            AddAttributes(list, GlobalController.CurDesktopController.EAPService.GetDrawing("Drawing", objectId));
            AddAttributes(list, link);
            Button close = new Button { Text = "关闭", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            this.Controls.Add(list);
            this.Controls.Add(close);
            this.CancelButton = close;
        }

        private static void AddAttributes(ListView list, IEAPEntityBase entity)
        {
            if (null == entity || null == entity.Attributes)
            {
                return;
            }
            SYDATO.A5.Collection.IDictionary names = entity.DisplayAttributes;
            foreach (string key in entity.Attributes.Keys)
            {
                // The caption comes from DisplayAttributes when it has the key; otherwise the raw
                // key itself is shown.
                string name = (null != names && names.ContainsKey(key)) ? Convert.ToString(names.ValueByKey(key)) : key;
                list.Items.Add(new ListViewItem(new string[] { name, entity.GetValueAsString(key) }));
            }
        }
    }
}
