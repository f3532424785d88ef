using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>A named bag of values keyed by string, e.g. the ledger of checked-out files or a user's private data.</summary>
    public class MetaData : IDisplayObject
    {
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        public MetaData() : this(string.Empty) { }

        public MetaData(string name) { Name = name; }

        public string Name { get; set; }

        public object this[string key]
        {
            get { return GetValue(key); }
            set { mValues[key] = value; }
        }

        public void AddValue(string key, object value) { mValues[key] = value; }

        /// <summary>Sets a value (as AddValue) and tells the views showing this record.</summary>
        public void SetValue(string key, object value)
        {
            mValues[key] = value;
            if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        public object GetValue(string key)
        {
            object value;
            return mValues.TryGetValue(key, out value) ? value : null;
        }

        public string GetString(string key)
        {
            object value = GetValue(key);
            return value == null ? string.Empty : value.ToString();
        }

        public bool ContainsKey(string key) { return mValues.ContainsKey(key); }

        public ICollection<string> Keys { get { return mValues.Keys; } }

        /// <summary>A copy of the values (an object[]).</summary>
        public ICollection<object> Values { get { return mValues.Values.ToArray(); } }

        public void Clear() { mValues.Clear(); }

        /// <summary>A record has no child records.</summary>
        public List<IDisplayObject> GetChildObjects() { return null; }

        /// <summary>A record holds its values; there is nothing to read again.</summary>
        public void Refresh() { }

        public event EventHandler Deleted;

        public event EventHandler PropertiesChanged;
    }
}
