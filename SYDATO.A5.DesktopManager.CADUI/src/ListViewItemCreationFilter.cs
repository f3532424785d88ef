/*
 * Stretches each tile of an Infragistics UltraListView in tiles view to the width of the control
 * and lays out the text elements inside each tile as two columns. The constructor stores the
 * starting tile size and hooks SizeChanged so that the tile width follows the control width.
 * BeforeCreateChildElements resizes each item element and refreshes the stored width. It returns
 * false, so the control still builds the child elements itself. AfterCreateChildElements then
 * shifts the image and positions the text children using that stored width and height.
 */
using System;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System.Drawing;

namespace SYDATO.A5.DesktopManager.CADUI
{
    class ListViewItemCreationFilter : IUIElementCreationFilter
    {
        /// <summary>
        /// Set once in the constructor. Used as the tile height on resize and as the text area
        /// height in AfterCreateChildElements.
        /// </summary>
        private int defaultItemHeight;
        /// <summary>
        /// Overwritten by BeforeCreateChildElements every time an item element is built, so it
        /// holds the width of the most recently laid out container.
        /// </summary>
        private int defaultItemWidth;
        private UltraListView listView;

        private int DefaultItemHeight
        {
            get { return defaultItemHeight; }
            set { defaultItemHeight = value; }
        }
        /// <summary>
        /// 获取图元默认的宽
        /// </summary>
        public int DefaultItemWidth
        {
            get { return defaultItemWidth; }
            set { defaultItemWidth = value; }
        }
        private UltraListView ListView
        {
            get { return listView; }
            set { listView = value; }
        }

        public ListViewItemCreationFilter(UltraListView listview)
        {
            ListView = listview;
            listview.SizeChanged += new EventHandler(OnListViewSizeChanged);
            DefaultItemWidth = listview.ViewSettingsTiles.ItemSize.Width;
            DefaultItemHeight = listview.ViewSettingsTiles.ItemSize.Height;
        }

        /// <summary>
        /// Keeps tiles 2 px narrower than the control while the height stays at the constructor
        /// value. For example, a control 300 px wide gives tiles of 298 x DefaultItemHeight.
        /// </summary>
        void OnListViewSizeChanged(object sender, EventArgs e)
        {
            // Tiles images size
            ListView.ViewSettingsTiles.ItemSize = new Size(ListView.Width - 2, DefaultItemHeight);
        }

        #region IUIElementCreationFilter 成员


        public void AfterCreateChildElements(UIElement parent)
        {
            if (parent is UltraListViewImageUIElement)
            {
                // Moves the image 2 px to the right and keeps its size.
                Point pt =parent.Rect.Location ;
                pt.Offset(2, 0);

                parent.Rect = new Rectangle(pt, parent.Rect.Size);
            }
            else if (parent is UltraListViewIconicTextAreaUIElement)
            {
                // The first count/2 children go to the left column and the rest go to the right.
                // With 5 children, 2 go left and 3 go right.
                UIElementsCollection LeftItems = new UIElementsCollection(0);
                UIElementsCollection RightItems = new UIElementsCollection(0);
                int count = parent.ChildElements.Count;
                for (int i = 0; i < count; i++)
                {
                    UIElement ele = parent.ChildElements[i];
                    if (i < count / 2)
                        LeftItems.Add(ele);
                    else
                        RightItems.Add(ele);
                }
                int width = DefaultItemWidth - 2;
                int height = DefaultItemHeight;
                int spWidth = 120; // 定义分割线右侧的宽度
                // Example: with DefaultItemWidth 300, width is 298 and itemWidth is 298-35-120 =
                // 143, which is at least 120, so the right column keeps 120. With DefaultItemWidth
                // 250, itemWidth would be 93, so spWidth becomes 0 and itemWidth becomes 213,
                // leaving the right column zero width.
                int itemWidth = width - 35 - spWidth; // 图元减去视图前面列表小图标占el35宽度，隔开图元右侧120的宽度
                spWidth = itemWidth >= spWidth ? spWidth : 0;
                itemWidth = width - 35 - spWidth;
                int index = 0;
                foreach (UIElement ele in LeftItems)
                {
                    index += 1;
                    // Splits the height evenly and stacks the elements from the inner top of the
                    // parent. Integer division drops the remainder, so a height of 50 over 3
                    // elements gives 16 px each.
                    int itemHeight = height / LeftItems.Count;
                    ele.Rect = new Rectangle(ele.Rect.Left, parent.RectInsideBorders.Top + (index - 1) * itemHeight, itemWidth, itemHeight);
                }
                index = 0;
                foreach (UIElement ele in RightItems)
                {
                    index += 1;
                    int itemHeight = height / RightItems.Count;
                    // Right-column elements start at their own left edge plus itemWidth, so they
                    // sit just after the left column.
                    ele.Rect = new Rectangle(ele.Rect.Left + itemWidth, parent.RectInsideBorders.Top + (index - 1) * itemHeight, spWidth, itemHeight);
                }
                // Places the text area 1 px inside its grandparent's corner and sizes it to the
                // full tile width and height.
                parent.Rect = new Rectangle(parent.Parent.Rect.Location.X + 1, parent.Parent.Rect.Location.Y + 1, width, height);
            }
        }

        public bool BeforeCreateChildElements(UIElement parent)
        {
            if (parent is UltraListViewItemUIElement)
            {

                // Recomputes the width from the item's container, minus 2 px, before the children
                // are built, so AfterCreateChildElements uses the current width.
                DefaultItemWidth = parent.Parent.RectInsideBorders.Width - 2;
                parent.Rect = new Rectangle(parent.Rect.Location, new Size(DefaultItemWidth, parent.Rect.Height));
            }
            return false;
        }

        #endregion
    }
}
