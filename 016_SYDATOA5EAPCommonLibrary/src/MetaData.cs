using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>A named bag of values keyed by string, e.g. the ledger of checked-out files or a user's private data.</summary>
    public class MetaData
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

        public ICollection<object> Values { get { return mValues.Values; } }

        public void Clear() { mValues.Clear(); }
    }
}
