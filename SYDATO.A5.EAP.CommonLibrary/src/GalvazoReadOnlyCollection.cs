using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>
    /// Keyed collection behind IGalvazoReadOnlyCollection; items keep the order they were added in,
    /// and adding under a key that is present replaces the item.
    /// </summary>
    public class GalvazoReadOnlyCollection<T> : IGalvazoReadOnlyCollection<T>
    {
        private readonly List<object> mKeys = new List<object>();
        private readonly Dictionary<object, T> mItems = new Dictionary<object, T>();

        public int Count { get { return mKeys.Count; } }

        public void Add(object ItemKey, T Item)
        {
            if (!mItems.ContainsKey(ItemKey)) mKeys.Add(ItemKey);
            mItems[ItemKey] = Item;
        }

        public T GetItemByKey(object ItemKey)
        {
            T item;
            return ItemKey != null && mItems.TryGetValue(ItemKey, out item) ? item : default(T);
        }

        public bool ContainsKey(object ItemKey) { return ItemKey != null && mItems.ContainsKey(ItemKey); }

        public bool ContainsValue(T Item) { return mItems.Values.Contains(Item); }

        public void RemoveByKey(object ItemKey)
        {
            if (mItems.Remove(ItemKey)) mKeys.Remove(ItemKey);
        }

        /// <summary>Adds the other collection's items under their keys.</summary>
        public void MergeInto(GalvazoReadOnlyCollection<T> other)
        {
            foreach (var key in other.mKeys) Add(key, other.mItems[key]);
        }

        public IEnumerator<T> GetEnumerator() { return mKeys.Select(k => mItems[k]).ToList().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
