// Stand-in for the Infragistics WinForms controls (Infragistics.Shared): the keyed collections
// that tree nodes and list items live in, and the hooks called when an object joins or leaves one.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    /// <summary>An object that can sit in a keyed collection (a tree node, a list item, a button).</summary>
    public abstract class KeyedSubObjectBase
    {
        public string Key { get; set; }

        public object Tag { get; set; }

        /// <summary>Called after the object is added to the collection.</summary>
        protected internal virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
        }

        /// <summary>Called after the object is removed from the collection.</summary>
        protected internal virtual void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
        }
    }

    /// <summary>An ordered collection whose items can also be found by key.</summary>
    public abstract class KeyedSubObjectsCollectionBase : IEnumerable
    {
        protected readonly List<KeyedSubObjectBase> List = new List<KeyedSubObjectBase>();

        public int Count
        {
            get { return List.Count; }
        }

        public bool Exists(string key)
        {
            return IndexOf(key) >= 0;
        }

        public int IndexOf(string key)
        {
            return List.FindIndex(item => item.Key == key);
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToArray().GetEnumerator();
        }

        /// <summary>The first item with the key, or null; the typed key indexers return it.</summary>
        protected KeyedSubObjectBase ItemByKey(string key)
        {
            return List.Find(item => item.Key == key);
        }

        /// <summary>Adds at the index and tells the item.</summary>
        protected void InternalInsert(int index, KeyedSubObjectBase item)
        {
            List.Insert(index, item);
            item.OnAddedToCollection(this);
        }

        /// <summary>Removes the item and tells it.</summary>
        protected void InternalRemove(KeyedSubObjectBase item)
        {
            if (List.Remove(item))
                item.OnRemovedFromCollection(this);
        }
    }
}
