/*
 * Orders list-view items by one column fixed at construction. Favorite folders come before
 * IGalvazoObject items; after that, the column's cell values are compared with nulls first. The
 * result is negated when the column's current Sorting is descending. The folder rule returns
 * before that negation, so folders stay first in both directions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class FileSystemSortComparer : IComparer
    {
        private UltraListViewColumnBase column;

        public FileSystemSortComparer(UltraListViewColumnBase column)
        {
            this.column = column;
        }

        int System.Collections.IComparer.Compare(object x, object y)
        {
            UltraListViewItem item1 = x as UltraListViewItem;
            UltraListViewItem item2 = y as UltraListViewItem;
            // Reference equality: the same item compared with itself, or two nulls, counts as
            // equal.
            if (item1 == item2)
            {
                return 0;
            }

            //收藏夹排在对象之前
            if (item1.Tag is FavoriteFolder && item2.Tag is SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject)
            {
                return -1;
            }

            if (item2.Tag is FavoriteFolder && item1.Tag is SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject)
            {
                return 1;
            }

            int value = 0;

            //获取列值
            UltraListViewMainColumn mainColumn = column as UltraListViewMainColumn;
            UltraListViewSubItemColumn subItemColumn = column as UltraListViewSubItemColumn;

            // The main column compares each item's own Value; any other column reads the sub-item
            // cell for that column.
            object x1 = mainColumn != null ? item1.Value : item1.SubItems[subItemColumn].Value;
            object y1 = mainColumn != null ? item2.Value : item2.SubItems[subItemColumn].Value;

            if (x1 == null && y1 == null)
            {
                value = 0;
            }
            else if (x1 == null && y1 != null)
            {
                value = -1;
            }
            else if (x1 != null && y1 == null)
            {
                value = 1;
            }
            else if (x1 is IComparable && y1 is IComparable)
            {
                IComparable xc = x1 as IComparable;
                IComparable yc = y1 as IComparable;
                value = xc.CompareTo(yc);
            }
            // Example: values 3 and 5 give -1 ascending and 1 descending; null against "a" gives
            // -1, so nulls sort first ascending but last descending.
            if (column.Sorting == Sorting.Descending)
            {
                return value * -1;
            }
            return value;

        }
    }
}
