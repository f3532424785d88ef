using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// A list of display objects (a DisplayDataItem each, LinkObjectItem for links) with columns
    /// described by MetaData: the main column shows the first column, sub-item columns the rest.
    /// Its style follows the names the list-style commands give (LargeIcon, SmallIcon, Tile,
    /// List, Details).
    /// </summary>
    public class MetaDataListView : UltraListView
    {
        private List<MetaData> columns = new List<MetaData>();

        public MetaDataListView()
        {
            Dock = DockStyle.Fill;
        }

        public Func<ContextMenuStrip> GetBlankContextMenu { get; set; }

        public Func<IDisplayObject, ContextMenuStrip> GetSelectedDataContextMenu { get; set; }

        public IDisplayObject SelectedObject
        {
            // Only the first selected item counts. The result is null when nothing is selected or
            // its tag is not an IDisplayObject.
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag as IDisplayObject : null; }
        }

        public IEnumerable<object> SelectedObjects
        {
            get { return SelectedItems.Cast<UltraListViewItem>().Select(i => i.Tag).ToList(); }
        }

        public void InitializeColumns(List<MetaData> settings)
        {
            // Only a boxed true under "hidden" hides a column; a missing key, false or the string
            // "true" keeps it.
            columns = settings.Where(c => !Equals(c["hidden"], true)).ToList();
            SubItemColumns.Clear();
            // At least one column must stay visible, because the first one becomes the main
            // column.
            MainColumn.Key = columns[0].GetColumnName();
            MainColumn.Text = columns[0].GetColumnText();
            foreach (MetaData column in columns.Skip(1))
                SubItemColumns.Add(column.GetColumnName()).Text = column.GetColumnText();
        }

        /// <summary>Shows the objects, each as an item with one sub-item per column.</summary>
        public void SetObjects(IEnumerable<IDisplayObject> objects)
        {
            Items.Clear();
            foreach (IDisplayObject data in objects)
            {
                // Sub-item i holds column i + 1, the same order in which InitializeColumns added
                // the sub-item columns.
                UltraListViewSubItem[] subItems = columns.Skip(1).Select(c => new UltraListViewSubItem(Value(data, c.GetColumnName()), null)).ToArray();
                // With no columns, the item text is the object's ToString.
                object main = columns.Count > 0 ? Value(data, columns[0].GetColumnName()) : data.ToString();
                Items.Add(data is IGalvazoLinkObject ? new LinkObjectItem(main, data as IGalvazoLinkObject, subItems) : new DisplayDataItem(main, data, subItems));
            }
        }

        private static object Value(IDisplayObject data, string name)
        {
            // A "B." name reads the link's role-B object with the prefix cut, so "B.name" reads
            // "name" there as a string. On a non-link the whole name, prefix included, goes to
            // GetValue.
            if (name.StartsWith("B.") && data is IGalvazoLinkObject)
                return (data as IGalvazoLinkObject).RoleBObject.GetValueAsString(name.Substring(2));
            return data.GetValue(name);
        }

        /// <summary>Shows the item's object's values again.</summary>
        internal void RefreshItem(DisplayDataItem item)
        {
            if (columns.Count == 0) return;
            item.Value = Value(item.Data, columns[0].GetColumnName());
            int i = 0;
            // Sub-item i is refreshed from column i + 1, so this must keep the order SetObjects
            // used.
            foreach (MetaData column in columns.Skip(1))
                item.SubItems[i++].Value = Value(item.Data, column.GetColumnName());
            item.Refresh();
        }

        public void SetViewStyle(string style)
        {
            switch (style)
            {
                case "LargeIcon":
                // Both icon styles give the same Icons view.
                case "SmallIcon": View = UltraListViewStyle.Icons; break;
                case "Tile": View = UltraListViewStyle.Tiles; break;
                case "List": View = UltraListViewStyle.List; break;
                // Any other name, null included, falls back to Details.
                default: View = UltraListViewStyle.Details; break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            // The menu depends on the item under the pointer, not on the selection. Over an item
            // with no item-menu callback, no menu is shown.
            UltraListViewItem item = ItemFromPoint(e.Location);
            ContextMenuStrip menu = null;
            if (item != null && GetSelectedDataContextMenu != null)
                menu = GetSelectedDataContextMenu(item.Tag as IDisplayObject);
            else if (item == null && GetBlankContextMenu != null)
                menu = GetBlankContextMenu();
            if (menu != null) menu.Show(this, e.Location);
        }
    }
}
