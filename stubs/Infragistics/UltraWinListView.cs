// Stand-in for the Infragistics WinForms controls (Infragistics.Win.UltraWinListView): a list view
// built on the WinForms ListView. Each UltraListViewItem keeps a WinForms ListViewItem whose
// sub-items follow the order of SubItemColumns. Draw and creation filters are kept but not called:
// the ListView lays out and draws its own items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Wraps a WinForms ListView, giving each UltraListViewItem a ListViewItem tagged back to it;
    /// Items.Add links an item to the list, and Refresh copies its value, sub-item texts, fore
    /// color and image into that ListViewItem. Infragistics draws its list itself, but here the
    /// ListView supplies all look and behaviour, and many settings are only stored.
    /// </summary>
    public enum UltraListViewStyle
    {
        Details,
        List,
        Icons,
        Tiles
    }

    public enum SelectionType
    {
        Default,
        None,
        Single,
        Extended
    }

    public enum Sorting
    {
        None,
        Ascending,
        Descending
    }

    public abstract class UltraListViewColumnBase
    {
        public string Key { get; set; }

        public string Text { get; set; }

        public int Width { get; set; }

        /// <summary>
        /// Stored only: this stub never sorts items, while Infragistics orders them by a column
        /// whose Sorting is set.
        /// </summary>
        public Sorting Sorting { get; set; }

        public int VisiblePositionInDetailsView { get; set; }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn()
        {
        }

        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
            Text = key;
        }

        public DefaultableBoolean VisibleInDetailsView { get; set; }

        public int VisiblePositionInTilesView { get; set; }
    }

    public class UltraListViewSubItemColumnsCollection : IEnumerable
    {
        private readonly List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();
        private readonly UltraListView owner;

        internal UltraListViewSubItemColumnsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public UltraListViewSubItemColumn this[int index]
        {
            get { return columns[index]; }
        }

        public UltraListViewSubItemColumn this[string key]
        {
            get { return columns.Find(c => c.Key == key); }
        }

        public int IndexOf(UltraListViewSubItemColumn column)
        {
            return columns.IndexOf(column);
        }

        public UltraListViewSubItemColumn Add(string key)
        {
            UltraListViewSubItemColumn column = new UltraListViewSubItemColumn(key);
            Add(column);
            return column;
        }

        public void Add(UltraListViewSubItemColumn column)
        {
            columns.Add(column);
            owner.ColumnsChanged();
        }

        public void AddRange(UltraListViewSubItemColumn[] range)
        {
            columns.AddRange(range);
            owner.ColumnsChanged();
        }

        public void Clear()
        {
            columns.Clear();
            owner.ColumnsChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }

    public class UltraListViewSubItem
    {
        public UltraListViewSubItem()
        {
        }

        public UltraListViewSubItem(object value, Appearance appearance)
        {
            Value = value;
            Appearance = appearance;
        }

        public object Value { get; set; }

        public Appearance Appearance { get; set; }

        public string Text
        {
            get { return Value == null ? string.Empty : Value.ToString(); }
        }
    }

    /// <summary>The sub-items of an item, by position or by column.</summary>
    public class UltraListViewSubItemsCollection : IEnumerable
    {
        private readonly UltraListViewItem item;
        private readonly List<UltraListViewSubItem> subItems;

        internal UltraListViewSubItemsCollection(UltraListViewItem item, List<UltraListViewSubItem> subItems)
        {
            this.item = item;
            this.subItems = subItems;
        }

        public int Count
        {
            get { return subItems.Count; }
        }

        public UltraListViewSubItem this[int index]
        {
            get
            {
                while (subItems.Count <= index)
                    subItems.Add(new UltraListViewSubItem());
                return subItems[index];
            }
        }

        /// <summary>The sub-item at the column's place in the list's SubItemColumns; null while the item is in no list.</summary>
        public UltraListViewSubItem this[UltraListViewSubItemColumn column]
        {
            get
            {
                UltraListView list = item.Control;
                int index = list == null ? -1 : list.SubItemColumns.IndexOf(column);
                return index < 0 ? null : this[index];
            }
        }

        public UltraListViewSubItem this[string key]
        {
            get
            {
                UltraListView list = item.Control;
                return list == null ? null : this[list.SubItemColumns[key]];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return subItems.GetEnumerator();
        }
    }

    public class UltraListViewItem : KeyedSubObjectBase
    {
        private readonly List<UltraListViewSubItem> subItems;
        private object value;

        public UltraListViewItem() : this(null, null)
        {
        }

        public UltraListViewItem(object value, UltraListViewSubItem[] subItems)
        {
            this.subItems = subItems == null ? new List<UltraListViewSubItem>() : new List<UltraListViewSubItem>(subItems);
            Inner = new ListViewItem();
            Inner.Tag = this;
            Value = value;
        }

        internal ListViewItem Inner { get; private set; }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Refresh();
            }
        }

        public string Text
        {
            get { return value == null ? string.Empty : value.ToString(); }
        }

        public UltraListViewSubItemsCollection SubItems
        {
            get { return new UltraListViewSubItemsCollection(this, subItems); }
        }

        public Appearance Appearance { get; set; } = new Appearance();

        /// <summary>The list the item is in; null while it is in none.</summary>
        public UltraListView Control { get; internal set; }

        public bool IsInEditMode
        {
            get { return Control != null && Control.EditedItem == this; }
        }

        public bool Selected
        {
            get { return Inner.Selected; }
            set { Inner.Selected = value; }
        }

        public void BeginEdit()
        {
            if (Control != null)
                Control.BeginEdit(this);
        }

        /// <summary>Leaves edit mode; with cancel true the text typed so far is dropped.</summary>
        public void EndEdit(bool cancel)
        {
            if (IsInEditMode)
                Control.EndEdit(cancel);
        }

        /// <summary>Shows the current value and sub-item values in the ListView.</summary>
        public void Refresh()
        {
            Inner.Text = Text;
            Inner.SubItems.Clear();
            Inner.Text = Text;
            foreach (UltraListViewSubItem subItem in subItems)
                Inner.SubItems.Add(subItem.Text);
            if (Appearance != null && !Appearance.ForeColor.IsEmpty)
                Inner.ForeColor = Appearance.ForeColor;
            if (Control != null && Appearance != null && Appearance.Image is Image)
                Inner.ImageKey = Control.ImageKeyOf((Image)Appearance.Image);
        }
    }

    public class UltraListViewItemsCollection : KeyedSubObjectsCollectionBase
    {
        private readonly UltraListView owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public UltraListViewItem this[int index]
        {
            get { return (UltraListViewItem)List[index]; }
        }

        public UltraListViewItem this[string key]
        {
            get { return (UltraListViewItem)ItemByKey(key); }
        }

        public bool Contains(UltraListViewItem item)
        {
            return List.Contains(item);
        }

        public UltraListViewItem Add(string key, object value)
        {
            UltraListViewItem item = new UltraListViewItem(value, null);
            item.Key = key;
            Add(item);
            return item;
        }

        public void Add(UltraListViewItem item)
        {
            item.Control = owner;
            item.Refresh();
            owner.InnerList.Items.Add(item.Inner);
            InternalInsert(Count, item);
        }

        public void AddRange(UltraListViewItem[] items)
        {
            owner.InnerList.BeginUpdate();
            foreach (UltraListViewItem item in items)
                Add(item);
            owner.InnerList.EndUpdate();
        }

        public void Remove(UltraListViewItem item)
        {
            if (!List.Contains(item))
                return;
            owner.InnerList.Items.Remove(item.Inner);
            InternalRemove(item);
            item.Control = null;
        }

        public void Clear()
        {
            foreach (UltraListViewItem item in List.ToArray())
                Remove(item);
        }
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable
    {
        private readonly List<UltraListViewItem> items = new List<UltraListViewItem>();

        internal UltraListViewSelectedItemsCollection(ListView list)
        {
            foreach (ListViewItem item in list.SelectedItems)
                items.Add((UltraListViewItem)item.Tag);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public UltraListViewItem this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection selectedItems)
        {
            SelectedItems = selectedItems;
        }

        public UltraListViewSelectedItemsCollection SelectedItems { get; private set; }
    }

    /// <summary>
    /// Apart from AllowEdit, which BeginEdit checks, these settings are only stored, so
    /// SelectionType, HotTracking and the appearances change nothing. The ListView keeps
    /// HideSelection false and its own default multiple selection, while Infragistics applies them.
    /// </summary>
    public class UltraListViewItemSettings
    {
        public DefaultableBoolean AllowEdit { get; set; }

        public Appearance Appearance { get; set; }

        public bool HideSelection { get; set; }

        public bool HotTracking { get; set; }

        public Appearance HotTrackingAppearance { get; set; }

        public Appearance SelectedAppearance { get; set; }

        public SelectionType SelectionType { get; set; }
    }

    /// <summary>
    /// Only ItemSize reaches the ListView, as its TileSize, and only when both sides are positive;
    /// ImageSize, Spacing and SubItemAppearance are stored without effect.
    /// </summary>
    public class UltraListViewTilesViewSettings
    {
        private readonly UltraListView owner;
        private Size itemSize = new Size(200, 50);

        internal UltraListViewTilesViewSettings(UltraListView owner)
        {
            this.owner = owner;
        }

        public Size ItemSize
        {
            get { return itemSize; }
            set
            {
                itemSize = value;
                if (value.Width > 0 && value.Height > 0)
                    owner.InnerList.TileSize = value;
            }
        }

        public Size ImageSize { get; set; }

        public Size Spacing { get; set; }

        public Appearance SubItemAppearance { get; set; }

        public bool SubItemsVisibleByDefault { get; set; }
    }

    public class UltraListViewListViewSettings
    {
        public bool MultiColumn { get; set; }
    }

    public class ScrollBarLook
    {
        public Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle ViewStyle { get; set; }
    }

    public class UltraListViewItemUIElement : UIElement
    {
        public UltraListViewItemUIElement(UIElement parent, Rectangle rect, UltraListViewItem item) : base(parent, rect, item)
        {
        }
    }

    public class UltraListViewImageUIElement : UIElement
    {
        public UltraListViewImageUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }

    public class UltraListViewIconicTextAreaUIElement : UIElement
    {
        public UltraListViewIconicTextAreaUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }

    public class UltraListView : UltraControlBase
    {
        private readonly ListView list;
        private readonly UltraListViewItemsCollection items;
        private readonly UltraListViewSubItemColumnsCollection subItemColumns;
        private readonly UltraListViewMainColumn mainColumn = new UltraListViewMainColumn();
        private readonly UltraListViewItemSettings itemSettings = new UltraListViewItemSettings();
        private readonly UltraListViewTilesViewSettings tiles;
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private UltraListViewStyle view;

        public UltraListView() : this(new ListView())
        {
        }

        private UltraListView(ListView list) : base(list)
        {
            this.list = list;
            list.HideSelection = false;
            list.LargeImageList = new ImageList();
            list.SmallImageList = list.LargeImageList;
            items = new UltraListViewItemsCollection(this);
            subItemColumns = new UltraListViewSubItemColumnsCollection(this);
            tiles = new UltraListViewTilesViewSettings(this);
            ViewSettingsList = new UltraListViewListViewSettings();
            ScrollBarLook = new ScrollBarLook();
            View = UltraListViewStyle.Details;
            list.SelectedIndexChanged += delegate
            {
                if (ItemSelectionChanged != null)
                    ItemSelectionChanged(this, new ItemSelectionChangedEventArgs(new UltraListViewSelectedItemsCollection(list)));
            };
            list.AfterLabelEdit += (s, e) =>
            {
                UltraListViewItem item = list.Items[e.Item].Tag as UltraListViewItem;
                EditedItem = null;
                list.LabelEdit = false;
                if (item != null && e.Label != null)
                    item.Value = e.Label;
            };
        }

        internal ListView InnerList
        {
            get { return list; }
        }

        /// <summary>The items selected now.</summary>
        public UltraListViewSelectedItemsCollection SelectedItems
        {
            get { return new UltraListViewSelectedItemsCollection(list); }
        }

        /// <summary>The item at a point of the control's client area, or null.</summary>
        public UltraListViewItem ItemFromPoint(Point point)
        {
            ListViewItem item = list.GetItemAt(point.X, point.Y);
            return item == null ? null : item.Tag as UltraListViewItem;
        }

        internal UltraListViewItem EditedItem { get; private set; }

        public UltraListViewItemsCollection Items
        {
            get { return items; }
        }

        public UltraListViewMainColumn MainColumn
        {
            get { return mainColumn; }
        }

        public UltraListViewSubItemColumnsCollection SubItemColumns
        {
            get { return subItemColumns; }
        }

        public UltraListViewItemSettings ItemSettings
        {
            get { return itemSettings; }
        }

        public UltraListViewTilesViewSettings ViewSettingsTiles
        {
            get { return tiles; }
        }

        public UltraListViewListViewSettings ViewSettingsList { get; private set; }

        public ScrollBarLook ScrollBarLook { get; private set; }

        /// <summary>Kept, not called: the ListView draws its own items.</summary>
        public IUIElementDrawFilter DrawFilter { get; set; }

        /// <summary>Kept, not called: the ListView lays out its own items.</summary>
        public IUIElementCreationFilter CreationFilter { get; set; }

        public UltraListViewStyle View
        {
            get { return view; }
            set
            {
                view = value;
                list.View = value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile
                    : value == UltraListViewStyle.List ? System.Windows.Forms.View.List
                    : value == UltraListViewStyle.Icons ? System.Windows.Forms.View.LargeIcon
                    : System.Windows.Forms.View.Details;
            }
        }

        /// <summary>The focused item.</summary>
        public UltraListViewItem ActiveItem
        {
            get { return list.FocusedItem == null ? null : list.FocusedItem.Tag as UltraListViewItem; }
            set
            {
                if (value != null)
                {
                    value.Inner.Focused = true;
                    value.Inner.Selected = true;
                }
            }
        }

        public event ItemSelectionChangedEventHandler ItemSelectionChanged;

        public override UIElement UIElement
        {
            get
            {
                // A new element tree is built on each read, with one child per item shown in the
                // ListView and nothing below it. It holds no image or text elements, unlike the
                // fuller tree that Infragistics keeps.
                UIElement root = new UIElement(null, ClientRectangle, this);
                foreach (UltraListViewItem item in items)
                {
                    if (item.Inner.ListView == list)
                        new UltraListViewItemUIElement(root, item.Inner.Bounds, item);
                }
                return root;
            }
        }

        internal void BeginEdit(UltraListViewItem item)
        {
            if (itemSettings.AllowEdit == DefaultableBoolean.False)
                return;
            EditedItem = item;
            list.LabelEdit = true;
            item.Inner.BeginEdit();
        }

        internal void EndEdit(bool cancel)
        {
            EditedItem = null;
            // The cancel argument is ignored in this stub, and the ListView's label editor is not
            // closed, so a later AfterLabelEdit can still set the value. In Infragistics, EndEdit
            // closes the editor and cancel decides whether the text is kept.
            list.LabelEdit = false;
        }

        /// <summary>Rebuilds the ListView columns: the main column, then each sub-item column shown in details view.</summary>
        internal void ColumnsChanged()
        {
            list.Columns.Clear();
            // MainColumn text and width reach the ListView only here, so changing them takes
            // effect at the next change to SubItemColumns; Infragistics updates the header at
            // once.
            list.Columns.Add(mainColumn.Text ?? string.Empty, mainColumn.Width > 0 ? mainColumn.Width : 100);
            foreach (UltraListViewSubItemColumn column in subItemColumns)
                list.Columns.Add(column.Text ?? column.Key, column.VisibleInDetailsView == DefaultableBoolean.False ? 0 : (column.Width > 0 ? column.Width : 100));
        }

        internal string ImageKeyOf(Image image)
        {
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                key = "i" + imageKeys.Count;
                imageKeys.Add(image, key);
                list.LargeImageList.Images.Add(key, image);
            }
            return key;
        }
    }
}
