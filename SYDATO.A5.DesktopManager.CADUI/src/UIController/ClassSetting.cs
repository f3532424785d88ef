/*
 * Sort settings and the comparer that uses them: ClassSetting keeps a ForceSort flag and a list of
 * sortable attributes, each with a direction, and mySortClass orders entities or CompositeEntity
 * wrappers by those attributes' string values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.DesktopManager.CADUI.UIController
{
    /// <summary>
    /// 一类对象（文件夹、零件、图纸）的子项排序设置
    /// </summary>
    public class ClassSetting
    {
        private readonly List<ClassSettingItem> mItems = new List<ClassSettingItem>();

        /// <summary>
        /// 强制排序：值相同时按排序项的先后继续比较
        /// </summary>
        public bool ForceSort { get; set; }

        /// <summary>
        /// 可排序的属性
        /// </summary>
        public List<ClassSettingItem> Items
        {
            get { return mItems; }
        }
    }

    /// <summary>
    /// 一个排序属性
    /// </summary>
    public class ClassSettingItem
    {
        public string AttrName { get; set; }

        /// <summary>
        /// 在排序菜单中选中时参与排序
        /// </summary>
        public bool CheckedInMenu { get; set; }

        /// <summary>
        /// 1 升序，-1 降序
        /// </summary>
        public int SortOrder { get; set; }
    }

    /// <summary>
    /// 按属性排序对象（IEAPEntityBase，或 CompositeEntity 的对象）
    /// </summary>
    public class mySortClass : IComparer
    {
        private readonly bool mForceSort;
        private readonly string[] mAttrNames;
        private readonly int[] mOrders;

        /// <summary>
        /// attrNames and orders run in parallel, and orders needs at least as many entries as
        /// attrNames.
        /// </summary>
        public mySortClass(bool forceSort, string[] attrNames, int[] orders)
        {
            mForceSort = forceSort;
            mAttrNames = attrNames;
            mOrders = orders;
        }

        public int Compare(object x, object y)
        {
            IEAPEntityBase ex = EntityOf(x);
            IEAPEntityBase ey = EntityOf(y);
            if (null == ex || null == ey)
            {
                // A missing entity sorts before a present one: x missing and y present gives 0 - 1
                // = -1, and both missing give 0.
                return (null == ex ? 0 : 1) - (null == ey ? 0 : 1);
            }
            for (int i = 0; i < mAttrNames.Length; i++)
            {
                // Values are compared as text under the current culture, so "10" sorts before "9".
                int result = string.Compare(ex.GetValueAsString(mAttrNames[i]), ey.GetValueAsString(mAttrNames[i]), StringComparison.CurrentCulture);
                if (result != 0)
                {
                    return mOrders[i] < 0 ? -result : result;
                }
                // Without ForceSort only the first attribute counts and a tie returns 0. With it,
                // a tie moves on to the next attribute: equal first values, then "B" against "A"
                // under order -1, give -1.
                if (!mForceSort)
                {
                    break;
                }
            }
            return 0;
        }

        private static IEAPEntityBase EntityOf(object value)
        {
            if (value is CompositeEntity)
            {
                return ((CompositeEntity)value).Entity;
            }
            return value as IEAPEntityBase;
        }
    }
}
