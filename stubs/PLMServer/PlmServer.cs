// Stand-in for the PLM server itself: objects, links, masters/revisions/iterations and raw SQL live in a
// SQLite database (plm.db) and files in a vault folder, both in the data folder that the setting
// PLMDataFolder (environment variable or appSettings) names; the schema comes from schema.xml there,
// or from the PLMData folder shipped beside this assembly.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace Interop.EAPLib
{
    internal static class PlmServer
    {
        internal const string DataFolderSetting = "PLMDataFolder";
        internal static Schema Schema;
        internal static SqliteConnection Db;
        internal static string DataFolder;
        internal static SchemaUser CurrentUser;

        internal static string VaultFolder { get { return Path.Combine(DataFolder, "vault"); } }

        /// <summary>Opens the data folder named by the setting (again when the setting changed).</summary>
        internal static void Open()
        {
            string folder = Environment.GetEnvironmentVariable(DataFolderSetting) ?? ConfigurationManager.AppSettings[DataFolderSetting];
            string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(PlmServer).Assembly.CodeBase).LocalPath), "PLMData");
            folder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? shipped : folder);
            if (Db != null && folder == DataFolder) return;
            if (Db != null) Db.Dispose();
            Directory.CreateDirectory(folder);
            string schemaFile = Path.Combine(folder, "schema.xml");
            Schema = new Schema(File.Exists(schemaFile) ? schemaFile : Path.Combine(shipped, "schema.xml"));
            DataFolder = folder;
            Db = new SqliteConnection("Data Source=" + Path.Combine(folder, "plm.db"));
            Db.Open();
            Exec("CREATE TABLE IF NOT EXISTS plm_ids (id INTEGER PRIMARY KEY AUTOINCREMENT)");
            foreach (var cls in Schema.Classes) CreateTable(cls);
        }

        internal static void RequireLogin()
        {
            if (CurrentUser == null) throw new COMException("No user is logged in.");
        }

        private static void CreateTable(MetaClass cls)
        {
            var columns = new List<string> { "Obj_id INTEGER PRIMARY KEY", "Class_id INTEGER", "creator TEXT", "creation_date TEXT", "last_modifier TEXT", "last_modify_date TEXT", "state INTEGER DEFAULT 1" };
            columns.AddRange(SystemColumns(cls).Select(c => c + (c.EndsWith("_id") || c.StartsWith("cur_") || c == "CRC" ? " INTEGER" : " TEXT")));
            // An attribute named like a fixed column (the lifecycle "state") is that column.
            columns.AddRange(cls.AllProperties.Where(p => !p.field_name.Equals("state", StringComparison.OrdinalIgnoreCase)).Select(p => "[" + p.field_name + "] " + p.SqlType));
            Exec(string.Format("CREATE TABLE IF NOT EXISTS [{0}] ({1})", cls.table_name, string.Join(", ", columns)));
            if (cls.IsLookup && Rows(string.Format("SELECT Obj_id FROM [{0}]", cls.table_name)).Count == 0)
                foreach (var item in cls.LookupItems)
                    Exec(string.Format("INSERT INTO [{0}] (Obj_id, Class_id, Lookup) VALUES (@id, @cls, @v)", cls.table_name), "@id", item.index, "@cls", cls.class_id, "@v", item.lookup_value);
        }

        internal static string[] SystemColumns(MetaClass cls)
        {
            if (cls.IsLink) return new[] { "A_class", "A_id", "B_class", "B_id" };
            if (cls.IsLookup) return new[] { "Lookup" };
            switch (cls.document_type)
            {
                case 1: return new[] { "checkout_user", "checkout_path", "checkout_date", "cur_revision", "cur_iteration" };
                case 2: return new[] { "revision_no", "master_id", "cur_iteration" };
                case 3: return new[] { "iteration_no", "revision_id", "master_id", "file_name", "vault_file", "CRC" };
                default: return new string[0];
            }
        }

        /// <summary>Every column of the class's table: the fixed ones, the document/link ones and the attributes.</summary>
        internal static HashSet<string> Columns(MetaClass cls)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Obj_id", "Class_id", "creator", "creation_date", "last_modifier", "last_modify_date", "state" };
            set.UnionWith(SystemColumns(cls));
            set.UnionWith(cls.AllProperties.Select(p => p.field_name));
            return set;
        }

        internal static uint NewId()
        {
            Exec("INSERT INTO plm_ids DEFAULT VALUES");
            return (uint)(long)Rows("SELECT last_insert_rowid() AS id")[0]["id"];
        }

        internal static int Exec(string sql, params object[] nameValues)
        {
            using (var cmd = Command(sql, nameValues)) return cmd.ExecuteNonQuery();
        }

        internal static List<Dictionary<string, object>> Rows(string sql, params object[] nameValues)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var cmd = Command(sql, nameValues))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            return rows;
        }

        private static SqliteCommand Command(string sql, object[] nameValues)
        {
            var cmd = new SqliteCommand(sql, Db);
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Finds an object by id in the class's table or a subclass's; null when it is not stored.</summary>
        internal static CxOtlObjectClass Find(string className, uint id)
        {
            var cls = Schema.ClassByName(className);
            if (cls == null) throw new COMException("Unknown class " + className);
            foreach (var c in Schema.SelfAndDescendants(cls))
            {
                var rows = Rows(string.Format("SELECT * FROM [{0}] WHERE Obj_id = @id AND Class_id = @cls", c.table_name), "@id", id, "@cls", c.class_id);
                if (rows.Count > 0) return new CxOtlObjectClass(c.internal_name, id, rows[0]);
            }
            return null;
        }

        internal static CxOtlObjectClass Load(ICxOtlIdentifierObject obj)
        {
            if (obj.get_id() == 0 && Schema.ClassByName(obj.get_class_name()).IsRoot) return (CxOtlObjectClass)obj; // a root is unsaved
            var found = Find(obj.get_class_name(), obj.get_id());
            if (found == null) throw new COMException(string.Format("Object {0} {1} does not exist.", obj.get_class_name(), obj.get_id()));
            return found;
        }

        /// <summary>Links of every link class that have obj at end A (asA) or at end B.</summary>
        internal static IEnumerable<CxOtlObjectClass> LinksOf(CxOtlObjectClass obj, MetaClass link, bool asA)
        {
            string end = asA ? "A" : "B";
            return Rows(string.Format("SELECT * FROM [{0}] WHERE Class_id = @cls AND {1}_id = @id AND (@id <> 0 OR {1}_class = @name)", link.table_name, end), "@cls", link.class_id, "@id", obj.get_id(), "@name", obj.get_class_name())
                .Select(r => new CxOtlObjectClass(link.internal_name, (uint)(long)r["Obj_id"], r));
        }

        internal static string Now { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }

        /// <summary>CRC-32 (IEEE) of a file, kept with each iteration as a signed 32-bit value.</summary>
        internal static int Crc32(string file)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in File.ReadAllBytes(file))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }

    /// <summary>Property bag handed across get_info/set_info.</summary>
    internal class PropertySet : CxPropertySet
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public CxStringArray get_names() { return new StringArray(Values.Keys); }
        public object get_value(string name) { object v; return Values.TryGetValue(name, out v) ? v : null; }
        public void set_value(string name, object value) { Values[name] = value; }
    }

    /// <summary>Any stored object: plain object, folder, master, revision, iteration (file) or link.</summary>
    public class CxOtlObjectClass : CxOtlRevision, CxOtlObject, CxOtlDocumentMaster, CxOtlFile, CxBclFolder, ICxOtlIteration, ICxOtlLink, ICxOtlRole
    {
        private string className;
        private uint id;
        internal Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private ICxOtlNode a, b;

        public CxOtlObjectClass() { }

        internal CxOtlObjectClass(string className, uint id, Dictionary<string, object> row)
        {
            this.className = className;
            this.id = id;
            Values = row;
        }

        internal MetaClass Class
        {
            get
            {
                var cls = PlmServer.Schema.ClassByName(className);
                if (cls == null) throw new COMException("Unknown class " + className);
                return cls;
            }
        }

        internal object this[string name]
        {
            get { object v; return Values.TryGetValue(name, out v) ? v : null; }
            set { Values[name] = value; }
        }

        internal uint IdOf(string column) { return this[column] == null ? 0 : Convert.ToUInt32(this[column]); }

        public uint get_id() { return id; }
        public void set_id(uint _objid) { id = _objid; }
        public string get_class_name() { return className; }
        public void set_class_name(string _name) { className = _name; }

        public ICxOtlNode nodeA
        {
            get { if (a == null && this["A_id"] != null) a = new CxOtlObjectClass((string)this["A_class"], IdOf("A_id"), new Dictionary<string, object>()); return a; }
            set { a = value; }
        }

        public ICxOtlNode nodeB
        {
            get { if (b == null && this["B_id"] != null) b = new CxOtlObjectClass((string)this["B_class"], IdOf("B_id"), new Dictionary<string, object>()); return b; }
            set { b = value; }
        }

        public void destroy() { erase(); }

        // ---- persistence ----
        public void store()
        {
            PlmServer.RequireLogin();
            var cls = Class;
            id = PlmServer.NewId();
            this["Class_id"] = cls.class_id;
            this["creator"] = this["last_modifier"] = PlmServer.CurrentUser.Name;
            this["creation_date"] = this["last_modify_date"] = PlmServer.Now;
            this["state"] = 1; // the server's lifecycle state: a new object is under work
            if (cls.IsLink)
            {
                if (a == null || b == null) throw new COMException("A link needs both ends.");
                this["A_class"] = ((ICxOtlIdentifierObject)a).get_class_name();
                this["A_id"] = ((ICxOtlIdentifierObject)a).get_id();
                this["B_class"] = ((ICxOtlIdentifierObject)b).get_class_name();
                this["B_id"] = ((ICxOtlIdentifierObject)b).get_id();
                if (IsUnstored("A") || IsUnstored("B")) throw new COMException("Both ends of a link must be stored first.");
            }
            CheckMandatory(cls);
            var columns = PlmServer.Columns(cls);
            var names = Values.Keys.Where(columns.Contains).ToList();
            names.Remove("Obj_id");
            var args = new List<object> { "@Obj_id", id };
            foreach (var n in names) { args.Add("@" + n); args.Add(Values[n]); }
            PlmServer.Exec(string.Format("INSERT INTO [{0}] (Obj_id, {1}) VALUES (@Obj_id, {2})", cls.table_name,
                string.Join(", ", names.Select(n => "[" + n + "]")), string.Join(", ", names.Select(n => "@" + n))), args.ToArray());
        }

        /// <summary>The link's end is not stored and is not a root (see MetaClass.IsRoot).</summary>
        private bool IsUnstored(string end)
        {
            var cls = PlmServer.Schema.ClassByName((string)this[end + "_class"]);
            return IdOf(end + "_id") == 0 && (cls == null || !cls.IsRoot);
        }

        /// <summary>A root object (id 0 of a root class) at this link's end A.</summary>
        internal bool FromRoot { get { return IdOf("A_id") == 0; } }

        private void CheckMandatory(MetaClass cls)
        {
            foreach (var p in cls.AllProperties.Where(p => (p.mandatory_type & METAPROPERTYMASK.PROPERTY_NOEMPTY) != 0))
                if (this[p.field_name] == null || this[p.field_name].ToString() == "")
                    throw new COMException(string.Format("{0} of {1} must not be empty.", p.internal_name, cls.internal_name));
        }

        public void restore()
        {
            var found = PlmServer.Load(this);
            className = found.className;
            Values = found.Values;
            a = b = null;
        }

        /// <summary>The client's update writes the attributes only; the server's state columns are its own.</summary>
        public void update() { Save(true); }

        internal void Save(bool attributesOnly)
        {
            PlmServer.RequireLogin();
            var cls = Class;
            CheckMandatory(cls);
            this["last_modifier"] = PlmServer.CurrentUser.Name;
            this["last_modify_date"] = PlmServer.Now;
            var columns = attributesOnly ? new HashSet<string>(cls.AllProperties.Where(p => (p.mandatory_type & METAPROPERTYMASK.PROPERTY_READONLY) == 0).Select(p => p.field_name), StringComparer.OrdinalIgnoreCase) : PlmServer.Columns(cls);
            columns.Add("last_modifier");
            columns.Add("last_modify_date");
            var names = Values.Keys.Where(n => columns.Contains(n) && !n.Equals("Obj_id", StringComparison.OrdinalIgnoreCase)).ToList();
            var args = new List<object> { "@Obj_id", id };
            foreach (var n in names) { args.Add("@" + n); args.Add(Values[n]); }
            if (PlmServer.Exec(string.Format("UPDATE [{0}] SET {1} WHERE Obj_id = @Obj_id", cls.table_name, string.Join(", ", names.Select(n => "[" + n + "] = @" + n))), args.ToArray()) == 0)
                throw new COMException(string.Format("Object {0} {1} does not exist.", className, id));
        }

        /// <summary>Deletes the object and the links that end at it.</summary>
        public void erase()
        {
            PlmServer.RequireLogin();
            var cls = Class;
            if (!string.IsNullOrEmpty(PlmServer.Load(this)["checkout_user"] as string))
                throw new COMException(className + " is checked out.");
            PlmServer.Exec(string.Format("DELETE FROM [{0}] WHERE Obj_id = @id", cls.table_name), "@id", id);
            if (!cls.IsLink)
                foreach (var link in PlmServer.Schema.Classes.Where(c => c.IsLink))
                    PlmServer.Exec(string.Format("DELETE FROM [{0}] WHERE (A_class = @c AND A_id = @id) OR (B_class = @c AND B_id = @id)", link.table_name), "@c", className, "@id", id);
        }

        public bool is_exist() { return id != 0 && PlmServer.Find(className, id) != null; }

        public CxPropertySet get_info()
        {
            var set = new PropertySet();
            foreach (var kv in Values) set.Values[kv.Key] = kv.Value;
            return set;
        }

        public void set_info(CxPropertySet _info)
        {
            var names = _info.get_names();
            for (uint i = 0; i < names.size(); i++) this[names.get_element(i)] = _info.get_value(names.get_element(i));
        }

        public string name { get { return this["name"] as string; } set { this["name"] = value; } }
        public DateTime creation_date { get { return Date("creation_date"); } set { this["creation_date"] = value.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public string creator { get { return this["creator"] as string; } set { this["creator"] = value; } }
        public DateTime last_modify_date { get { return Date("last_modify_date"); } set { this["last_modify_date"] = value.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public string last_modifier { get { return this["last_modifier"] as string; } set { this["last_modifier"] = value; } }

        private DateTime Date(string column)
        {
            DateTime d;
            return DateTime.TryParse(this[column] as string, out d) ? d : DateTime.MinValue;
        }

        // ---- master ----
        public ICxOtlRevision get_current_revision() { return Related(Class.RevisionClass, "cur_revision"); }
        public void set_current_revision(ICxOtlRevision _cur_rev) { SetStored("cur_revision", _cur_rev.get_id()); }
        public ICxOtlIteration get_current_iteration() { return Related(Class.IterationClass, "cur_iteration"); }
        public void set_current_iteration(ICxOtlIteration _cur_itr) { SetStored("cur_iteration", _cur_itr.get_id()); }

        /// <summary>Sets one state column on the stored object, leaving its other columns as stored.</summary>
        private void SetStored(string column, object value)
        {
            var stored = PlmServer.Load(this);
            stored[column] = value;
            stored.Save(false);
            Values = stored.Values;
        }

        private CxOtlObjectClass Related(string cls, string column)
        {
            return IdOf(column) == 0 ? null : PlmServer.Find(cls, IdOf(column));
        }

        // ---- roles ----
        private List<object> rels, objs;

        /// <summary>The objects reached from this one through the named role (the role of the end this object is at), with the links.</summary>
        public ICxOtlRole query_role(string _role_name)
        {
            var role = new CxOtlObjectClass { rels = new List<object>(), objs = new List<object>() };
            var cls = Class;
            foreach (var link in PlmServer.Schema.Classes.Where(c => c.IsLink))
            {
                if (link.roleA == _role_name && cls.IsA((MetaClass)link.classA))
                    foreach (var l in PlmServer.LinksOf(this, link, true)) { role.rels.Add(l); role.objs.Add(PlmServer.Load((ICxOtlIdentifierObject)l.nodeB)); }
                if (link.roleB == _role_name && cls.IsA((MetaClass)link.classB))
                    foreach (var l in PlmServer.LinksOf(this, link, false).Where(l => !l.FromRoot)) { role.rels.Add(l); role.objs.Add(PlmServer.Load((ICxOtlIdentifierObject)l.nodeA)); }
            }
            return role;
        }

        public void get_related_object(out object _rels, out object _objs)
        {
            _rels = rels.ToArray();
            _objs = objs.ToArray();
        }

        public void get_related_object_by(CxExpression _exp, out object _rels, out object _objs) { get_related_object(out _rels, out _objs); }

        public override string ToString() { return className + "|" + id; }
    }
}
