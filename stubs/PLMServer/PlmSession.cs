// Stand-in for the PLM server's session side: session manager, connection and login, licence calls
// (always refused: there is no licence server), raw SQL through a transaction's database connection,
// the object factory, and the revision, document and lifecycle services over the data in PlmServer; the export
// (output_file) asks for its folder with a folder dialog, as the server's COM client library does. Printing stands in
// for the printer: the latest file of each printed document is recorded in the data folder's print folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.PLMComApiLib;

namespace Interop.EAPLib
{
    /// <summary>
    /// Keeps a static list of sessions and serves each session from the shared PlmServer data:
    /// login on a session's connection sets PlmServer.CurrentUser, which RequireLogin checks before
    /// most data calls. A document is a master linked to a revision, then to an iteration whose
    /// file is copied into the vault folder. Check-out copies that file to a local path and marks
    /// the master with user, path and date; check-in stores the local file as the next iteration
    /// and clears the marks. Release moves state 1 to 2, obsolete 2 to 3, and new_release 2 back to
    /// 1 under the next revision letter.
    /// </summary>
    public class CxPlmSessionMgrClass : CxPlmSessionMgr
    {
        private static readonly List<PlmSession> sessions = new List<PlmSession>();

        public object all_sessions { get { lock (sessions) return sessions.Cast<object>().ToArray(); } }

        public ICxPlmSession create_session()
        {
            var session = new PlmSession();
            lock (sessions) sessions.Add(session);
            return session;
        }

        public void remove_session(ICxPlmSession session) { lock (sessions) sessions.Remove((PlmSession)session); }
    }

    public class CxCslPersonClass : CxCslPerson
    {
        public string name { get; set; }
        public uint id { get; internal set; }
        public string ext_name { get; internal set; }
        public string description { get; internal set; }
        public DateTime login_time { get; internal set; }
    }

    internal class PlmConnection : CxPlmConnection
    {
        public string server_address { get; set; }
        public uint server_port { get; set; }
        public uint client_port { get; set; }
        public bool remote_connection { get; set; }
        public CxCslPerson current_user { get; set; }

        public void login(CxCslPerson _person, string _pwd)
        {
            PlmServer.Open();
            var user = PlmServer.Schema.Users.FirstOrDefault(u => u.Name == _person.name);
            if (user == null || user.Password != _pwd) throw new COMException("Wrong user name or password.");
            var person = (CxCslPersonClass)_person;
            person.id = user.Id;
            person.ext_name = user.ExtName;
            person.description = user.Description;
            person.login_time = DateTime.Now;
            current_user = person;
            PlmServer.CurrentUser = user;
        }

        public bool is_login() { return current_user != null; }

        public void logout(CxCslPerson _person)
        {
            current_user = null;
            PlmServer.CurrentUser = null;
        }

        public bool singlesign_login(short _login_strategy, string _login_strategy_data, CxCslPerson _person) { return false; }

        /// <summary>There is no licence server behind this stand-in: every request is refused.</summary>
        public void use_license(string _appname, out object _b_can_use, out object _trial_message)
        {
            _b_can_use = false;
            _trial_message = "No licence is available for " + _appname + ".";
        }

        public void release_license(string _appname) { }
    }

    internal class Transaction : CxCslTransaction
    {
        public ICxDalDatabase database_connection { get; } = new Database();
    }

    /// <summary>Runs the SQL that the client sends on the server's own database.</summary>
    internal class Database : ICxDalDatabase
    {
        private string sql;
        private List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        private int position;

        public int record_count { get { return rows.Count; } }
        public object get_field(string field) { object v; return position < rows.Count && rows[position].TryGetValue(field, out v) ? v : null; }
        public bool is_eof() { return position >= rows.Count; }
        public void move_next() { position++; }
        public void initialize_sql(string sql) { this.sql = sql; }

        public void execute_sql()
        {
            PlmServer.RequireLogin();
            position = 0;
            if (sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase)) rows = PlmServer.Rows(sql);
            else { PlmServer.Exec(sql); rows = new List<Dictionary<string, object>>(); }
        }
    }

    /// <summary>The server's users, any of them by id.</summary>
    internal class SecurityCenter : CxCslSecurityCenter
    {
        public CxCslPerson get_person(uint _person_id)
        {
            var user = PlmServer.Schema.Users.FirstOrDefault(u => u.Id == _person_id);
            if (user == null) throw new COMException("No user has the id " + _person_id + ".");
            return new CxCslPersonClass { name = user.Name, id = user.Id, ext_name = user.ExtName, description = user.Description };
        }
    }

    internal class ServerInfo : CxServerInfo
    {
        public string server_ip { get; set; }
        public string server_name { get; set; }
        public uint server_port { get; set; }
        public short server_state { get; set; }
    }

    internal class Vault : CxOtlVault
    {
        public CxServerInfo server_info { get; set; } = new ServerInfo { server_name = Environment.MachineName };
        public string vault_path { get { return PlmServer.VaultFolder; } }
    }

    /// <summary>One client session: factory, metadata and the revision, document and lifecycle services.</summary>
    internal class PlmSession : ICxPlmSession, ICxPlmMetaMgr, ICxOtlObjectFactory, ICxBclRevisionControl, ICxBclDocumentManagerment, ICxBclLifecycleControl, ICxBclLogon
    {
        private readonly PlmConnection connection = new PlmConnection();
        private bool opened;

        public void open() { PlmServer.Open(); opened = true; }
        public bool is_open() { return opened; }
        public CxCslTransaction create_transaction() { return new Transaction(); }
        public CxDalPersistenceDeviceInfo get_persistence_device() { return null; }
        public CxPlmConnection get_connection() { return connection; }
        public CxCslSecurityCenter get_security_center() { return new SecurityCenter(); }
        public CxOtlVault get_vault() { return new Vault(); }
        public CxMetaDictionary dictionary { get { return PlmServer.Schema; } }

        public ICxOtlObject raw_create(string _class_name)
        {
            if (PlmServer.Schema.ClassByName(_class_name) == null) throw new COMException("Unknown class " + _class_name);
            var obj = new CxOtlObjectClass();
            obj.set_class_name(PlmServer.Schema.ClassByName(_class_name).internal_name);
            return obj;
        }

        public CxOtlObjectCollectionIterator get_all_objects(string class_name) { throw new NotSupportedException(); }

        /// <summary>The encryption option the schema sets for the add-on and role (any role when it names none); none set means no encryption.</summary>
        public void get_encrypt_option(string _addoned_cad_type, string _person_role, out object _is_encrypt, out object _option_xml)
        {
            PlmServer.RequireLogin();
            var option = PlmServer.Schema.EncryptOptions.FirstOrDefault(o => o.GetAttribute("addon") == _addoned_cad_type && (!o.HasAttribute("role") || o.GetAttribute("role") == _person_role));
            _is_encrypt = option != null && option.GetAttribute("encrypt") == "true";
            _option_xml = option == null ? string.Empty : option.InnerXml;
        }

        // ---- revision control ----
        private static CxOtlObjectClass Master(object master)
        {
            var m = PlmServer.Load((ICxOtlIdentifierObject)master);
            if (m.Class.document_type != 1) throw new COMException(m.get_class_name() + " is not a document master.");
            return m;
        }

        private static string CheckedOutBy(CxOtlObjectClass m) { return m["checkout_user"] as string; }

        public void checkout(ICxOtlMaster _master_obj, string _path, bool _open_flag, TRANSACTION_MODE _trans_mode)
        {
            PlmServer.RequireLogin();
            var m = Master(_master_obj);
            if (!string.IsNullOrEmpty(CheckedOutBy(m))) throw new COMException(m.name + " is already checked out by " + CheckedOutBy(m) + ".");
            if (Convert.ToInt32(m["state"] ?? 0) >= 2) throw new COMException(m.name + " is released and cannot be checked out.");
            var iteration = (CxOtlObjectClass)m.get_current_iteration();
            Directory.CreateDirectory(_path);
            string local = Path.GetFullPath(Path.Combine(_path, (string)iteration["file_name"]));
            File.Copy(Path.Combine(PlmServer.VaultFolder, (string)iteration["vault_file"]), local, true);
            m["checkout_user"] = PlmServer.CurrentUser.Name;
            m["checkout_path"] = local;
            m["checkout_date"] = PlmServer.Now;
            m.Save(false);
        }

        private static CxOtlObjectClass CheckedOutToMe(ICxOtlMaster master)
        {
            PlmServer.RequireLogin();
            var m = Master(master);
            if (CheckedOutBy(m) != PlmServer.CurrentUser.Name) throw new COMException(m.name + " is not checked out by " + PlmServer.CurrentUser.Name + ".");
            return m;
        }

        /// <summary>Stores the checked-out file as the next iteration of the current revision.</summary>
        public void checkin(ICxOtlMaster _master_obj, TRANSACTION_MODE _trans_mode)
        {
            var m = CheckedOutToMe(_master_obj);
            string local = (string)m["checkout_path"];
            if (!File.Exists(local)) throw new COMException("The checked-out file " + local + " is missing.");
            var revision = (CxOtlObjectClass)m.get_current_revision();
            var last = (CxOtlObjectClass)m.get_current_iteration();
            var iteration = NewIteration(m, revision, local, (Convert.ToInt32(last["iteration_no"]) + 1).ToString());
            m["cur_iteration"] = iteration.get_id();
            m["checkout_user"] = m["checkout_path"] = m["checkout_date"] = null;
            m.Save(false);
        }

        public void continue_checkout(ICxOtlMaster _master_obj, bool _open_flag) { CheckedOutToMe(_master_obj); }

        public void cancel_checkout(ICxOtlMaster _master_obj, TRANSACTION_MODE _trans_mode)
        {
            var m = CheckedOutToMe(_master_obj);
            m["checkout_user"] = m["checkout_path"] = m["checkout_date"] = null;
            m.Save(false);
        }

        public CxPropertySet get_checkout_info(ICxOtlMaster _master_obj)
        {
            var m = Master(_master_obj);
            var set = new PropertySet();
            foreach (var key in new[] { "checkout_user", "checkout_path", "checkout_date" }) set.Values[key] = m[key];
            // The check-out joins the master to its user (role B): that user's id.
            var user = PlmServer.Schema.Users.FirstOrDefault(u => u.Name == CheckedOutBy(m));
            if (user != null) set.Values["roleb_id"] = user.Id;
            return set;
        }

        // ---- documents ----
        private static CxOtlObjectClass Stored(string cls, Action<CxOtlObjectClass> fill)
        {
            var obj = new CxOtlObjectClass();
            obj.set_class_name(cls);
            fill(obj);
            obj.store();
            return obj;
        }

        private static void Link(MetaClass link, ICxOtlObject a, ICxOtlObject b)
        {
            Stored(link.internal_name, l => { l.nodeA = a; l.nodeB = b; });
        }

        /// <summary>The link class joining the two classes (with the role, if given); the one whose ends are nearest the classes wins.</summary>
        private static MetaClass LinkBetween(MetaClass a, MetaClass b, string role)
        {
            return PlmServer.Schema.Classes.Where(l => l.IsLink && a.IsA((MetaClass)l.classA) && b.IsA((MetaClass)l.classB) && (role == null || l.roleA == role || l.roleB == role))
                .OrderBy(l => Distance(a, (MetaClass)l.classA) + Distance(b, (MetaClass)l.classB)).FirstOrDefault();
        }

        private static int Distance(MetaClass cls, MetaClass ancestor)
        {
            int distance = 0;
            for (var c = cls; c != ancestor; c = c.Parent) distance++;
            return distance;
        }

        private static CxOtlObjectClass NewIteration(CxOtlObjectClass master, CxOtlObjectClass revision, string file, string number)
        {
            var cls = PlmServer.Schema.ClassByName(master.Class.IterationClass);
            var iteration = Stored(cls.internal_name, i =>
            {
                i["iteration_no"] = number;
                i["revision_id"] = revision.get_id();
                i["master_id"] = master.get_id();
                i["file_name"] = Path.GetFileName(file);
                if (cls.AllProperties.Any(p => p.field_name == "name")) i["name"] = Path.GetFileName(file);
                if (cls.AllProperties.Any(p => p.field_name == "filetype")) i["filetype"] = FileTypeOf(file);
            });
            string vaultFile = iteration.get_id() + "_" + Path.GetFileName(file);
            Directory.CreateDirectory(PlmServer.VaultFolder);
            File.Copy(file, Path.Combine(PlmServer.VaultFolder, vaultFile), true);
            iteration["vault_file"] = vaultFile;
            iteration["CRC"] = PlmServer.Crc32(file);
            iteration.Save(false);
            Link(LinkBetween(revision.Class, cls, null), revision, iteration);
            revision["cur_iteration"] = iteration.get_id();
            revision.Save(false);
            return iteration;
        }

        /// <summary>A document's file type: its file's extension, lower case, without the dot ("exb").</summary>
        private static string FileTypeOf(string file)
        {
            return Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
        }

        private static CxOtlObjectClass NewRevision(CxOtlObjectClass master, string number)
        {
            var cls = PlmServer.Schema.ClassByName(master.Class.RevisionClass);
            var revision = Stored(cls.internal_name, r => { r["revision_no"] = number; r["master_id"] = master.get_id(); });
            Link(LinkBetween(master.Class, cls, null), master, revision);
            return revision;
        }

        /// <summary>Creates a master with its first revision and iteration holding the file, linked under parent by role.</summary>
        internal static CxOtlObjectClass CreateDocument(ICxOtlObject parent, string documentClass, string role, string filePath, bool keepCheckout)
        {
            PlmServer.RequireLogin();
            var cls = PlmServer.Schema.ClassByName(documentClass);
            if (cls == null || cls.document_type != 1) throw new COMException(documentClass + " is not a document class.");
            if (!File.Exists(filePath)) throw new COMException("The file " + filePath + " does not exist.");
            MetaClass link = null;
            CxOtlObjectClass parentObj = parent == null ? null : PlmServer.Load(parent);
            if (parentObj != null && (link = LinkBetween(parentObj.Class, cls, role)) == null)
                throw new COMException(string.Format("{0} cannot hold {1} as {2}.", parentObj.get_class_name(), documentClass, role));
            var master = Stored(cls.internal_name, m =>
            {
                if (cls.AllProperties.Any(p => p.field_name == "name")) m["name"] = Path.GetFileName(filePath);
                if (cls.AllProperties.Any(p => p.field_name == "filetype")) m["filetype"] = FileTypeOf(filePath);
            });
            var revision = NewRevision(master, "A");
            var iteration = NewIteration(master, revision, filePath, "1");
            master["cur_revision"] = revision.get_id();
            master["cur_iteration"] = iteration.get_id();
            if (keepCheckout)
            {
                master["checkout_user"] = PlmServer.CurrentUser.Name;
                master["checkout_path"] = Path.GetFullPath(filePath);
                master["checkout_date"] = PlmServer.Now;
            }
            master.Save(false);
            if (link != null) Link(link, parentObj, master);
            return master;
        }

        public CxOtlDocumentMaster attach_file(ICxOtlObject pParent, string _document_class_name, string _document_role, string _file_path, TRANSACTION_MODE _trans_mode)
        {
            return CreateDocument(pParent, _document_class_name, _document_role, _file_path, false);
        }

        public CxOtlDocumentMaster input_file(CxBclFolder _folder, string _document_class_name, string _file_path, bool _keep_checkout, TRANSACTION_MODE _trans_mode)
        {
            return CreateDocument(_folder, _document_class_name, null, _file_path, _keep_checkout);
        }

        public object lot_input_file(CxBclFolder _folder, string _document_class_name, ref object _file_paths, bool _keep_checkout, TRANSACTION_MODE _trans_mode)
        {
            return ((IEnumerable<object>)_file_paths).Select(f => (object)CreateDocument(_folder, _document_class_name, null, (string)f, _keep_checkout)).ToArray();
        }

        public object lot_input_file_to_object(ICxOtlObject _obj, string _document_class_name, string _document_role, ref object _file_paths, bool _keep_checkout, TRANSACTION_MODE _trans_mode)
        {
            return ((IEnumerable<object>)_file_paths).Select(f => (object)CreateDocument(_obj, _document_class_name, _document_role, (string)f, _keep_checkout)).ToArray();
        }

        /// <summary>
        /// Imports the local folder under the folder in one transaction: its subfolders become Folders under it, its files
        /// documents of the class that takes their extension, each with its first iteration in the vault.
        /// </summary>
        public void input_folder(CxBclFolder _folder, string _local_path, TRANSACTION_MODE _trans_mode)
        {
            PlmServer.RequireLogin();
            var stored = Directory.CreateDirectory(PlmServer.VaultFolder).GetFiles().Select(f => f.Name).ToList();
            PlmServer.Exec("BEGIN");
            try
            {
                InputFolder(_folder, _local_path);
                PlmServer.Exec("COMMIT");
            }
            catch
            {
                // The vault files of the rolled-back documents go with them.
                PlmServer.Exec("ROLLBACK");
                foreach (var file in Directory.GetFiles(PlmServer.VaultFolder).Where(f => !stored.Contains(Path.GetFileName(f)))) File.Delete(file);
                throw;
            }
        }

        private static void InputFolder(ICxOtlObject folder, string localPath)
        {
            foreach (string file in Directory.GetFiles(localPath)) CreateDocument(folder, DocumentClassOf(file).internal_name, null, file, false);
            foreach (string dir in Directory.GetDirectories(localPath))
            {
                var parent = PlmServer.Load(folder);
                var sub = Stored("Folder", f => f["name"] = Path.GetFileName(dir));
                Link(LinkBetween(parent.Class, sub.Class, null), parent, sub);
                InputFolder(sub, dir);
            }
        }

        /// <summary>The document class that takes the file's extension, as the client picks it for a single import.</summary>
        private static MetaClass DocumentClassOf(string file)
        {
            var cls = PlmServer.Schema.Classes.FirstOrDefault(c => c.document_type == 1 && c.file_extensions.Split('|').Contains(FileTypeOf(file)));
            if (cls == null) throw new COMException("No document class takes ." + FileTypeOf(file) + " files.");
            return cls;
        }

        /// <summary>The printer's stand-in: the document's latest file is recorded in the print folder of the data folder.</summary>
        private static void Print(CxOtlObjectClass master)
        {
            var iteration = (CxOtlObjectClass)master.get_current_iteration();
            string printed = Directory.CreateDirectory(Path.Combine(PlmServer.DataFolder, "print")).FullName;
            File.Copy(Path.Combine(PlmServer.VaultFolder, (string)iteration["vault_file"]), Path.Combine(printed, (string)iteration["file_name"]), true);
        }

        public void print_document(CxOtlDocumentMaster _document)
        {
            PlmServer.RequireLogin();
            Print(Master(_document));
        }

        /// <summary>Prints each document of the class under the folder or part (and the parts below it); the print mode is the printer's.</summary>
        public void lot_print_document(CxBclFolder _folder, string _document_class_name, short _print_mode)
        {
            PlmServer.RequireLogin();
            foreach (var document in DocumentsBelow(PlmServer.Load(_folder), PlmServer.Schema.ClassByName(_document_class_name)).ToList()) Print(document);
        }

        /// <summary>
        /// As the server's client library does: asks for the folder to write to, then writes there the latest file of each
        /// document of the class linked under the object (for a product or part, under the parts of its structure too).
        /// </summary>
        public void output_file(CxBclFolder _folder, string _document_class_name)
        {
            PlmServer.RequireLogin();
            var documents = DocumentsBelow(PlmServer.Load(_folder), PlmServer.Schema.ClassByName(_document_class_name)).ToList();
            using (var dialog = new FolderBrowserDialog { SelectedPath = Environment.CurrentDirectory })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                foreach (var iteration in documents.Select(d => (CxOtlObjectClass)d.get_current_iteration()))
                    File.Copy(Path.Combine(PlmServer.VaultFolder, (string)iteration["vault_file"]), Path.Combine(dialog.SelectedPath, (string)iteration["file_name"]), true);
            }
        }

        private static IEnumerable<CxOtlObjectClass> DocumentsBelow(CxOtlObjectClass obj, MetaClass documentClass)
        {
            foreach (var link in PlmServer.Schema.Classes.Where(l => l.IsLink && obj.Class.IsA((MetaClass)l.classA)))
                foreach (var child in PlmServer.LinksOf(obj, link, true).Select(l => PlmServer.Load((ICxOtlIdentifierObject)l.nodeB)))
                {
                    if (child.Class.document_type == 1 && child.Class.IsA(documentClass)) yield return child;
                    else if (child.Class.IsA(PlmServer.Schema.ClassByName("Part"))) foreach (var d in DocumentsBelow(child, documentClass)) yield return d;
                }
        }

        public string get_checkout_to_local_path(CxOtlDocumentMaster _document) { return Master(_document)["checkout_path"] as string; }

        public CxOtlDocumentMaster get_document_by_checkout_file(string _local_file_path)
        {
            string full = Path.GetFullPath(_local_file_path);
            foreach (var cls in PlmServer.Schema.Classes.Where(c => c.document_type == 1))
                foreach (var row in PlmServer.Rows(string.Format("SELECT Obj_id FROM [{0}] WHERE Class_id = @c AND checkout_path = @p", cls.table_name), "@c", cls.class_id, "@p", full))
                    return PlmServer.Find(cls.internal_name, (uint)(long)row["Obj_id"]);
            return null;
        }

        public CxOtlFile get_master_lastest_file(CxOtlDocumentMaster _document) { return (CxOtlObjectClass)Master(_document).get_current_iteration(); }

        public void reattach_master_lastest_file(CxOtlDocumentMaster _document, CxOtlFile _file, string _local_file_path)
        {
            var iteration = PlmServer.Load(_file);
            File.Copy(Path.Combine(PlmServer.VaultFolder, (string)iteration["vault_file"]), _local_file_path, true);
        }

        public void download_iteration_file(ICxOtlIteration _iteration, string _local_file_path, bool _is_cnovert)
        {
            var iteration = PlmServer.Load(_iteration);
            if (iteration.Class.document_type != 3) throw new COMException(iteration.get_class_name() + " is not an iteration.");
            string dir = Path.GetDirectoryName(Path.GetFullPath(_local_file_path));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(PlmServer.VaultFolder, (string)iteration["vault_file"]), _local_file_path, true);
        }

        /// <summary>Templates are kept per file type (a template without one goes under its extension).</summary>
        private static string TemplateFolder(string fileType, bool isSystem, string file = null)
        {
            return Path.Combine(PlmServer.DataFolder, "templates", fileType ?? Path.GetExtension(file).TrimStart('.'), isSystem ? "system" : PlmServer.CurrentUser.Name);
        }

        public void add_template_file(string _file_type, bool _is_system, string _template_file)
        {
            PlmServer.RequireLogin();
            string dir = TemplateFolder(_file_type, _is_system, _template_file);
            Directory.CreateDirectory(dir);
            File.Copy(_template_file, Path.Combine(dir, Path.GetFileName(_template_file)), true);
        }

        public void remove_template_file(string _file_type, bool _is_system, string _template_file)
        {
            PlmServer.RequireLogin();
            string dir = TemplateFolder(_file_type, _is_system, _template_file);
            if (!Directory.Exists(dir)) return;
            foreach (var f in Directory.GetFiles(dir).Where(f => _template_file == null || Path.GetFileName(f) == Path.GetFileName(_template_file))) File.Delete(f);
        }

        public object get_template_file(string _file_type, bool _is_system)
        {
            PlmServer.RequireLogin();
            string root = Path.Combine(PlmServer.DataFolder, "templates");
            // No file type asks for the templates of every type.
            var dirs = _file_type != null ? new[] { TemplateFolder(_file_type, _is_system) }
                : Directory.Exists(root) ? Directory.GetDirectories(root).Select(d => TemplateFolder(Path.GetFileName(d), _is_system)).ToArray() : new string[0];
            return dirs.Where(Directory.Exists).SelectMany(Directory.GetFiles).Cast<object>().ToArray();
        }

        public void update_folder_by_document(CxBclFolder _folder, CxOtlDocumentMaster _document, string _file, ref object _pParamObjs, TRANSACTION_MODE _trans_mode) { throw new NotSupportedException(); }
        public void get_lastest_files(CxBclFolder _folder) { throw new NotSupportedException(); }
        public void checkout(CxBclFolder _folder, string _path) { throw new NotSupportedException(); }
        public void checkin(CxBclFolder _folder) { throw new NotSupportedException(); }
        public void cancel_checkout(CxBclFolder _folder) { throw new NotSupportedException(); }

        public void get_lightweight_file_param(CxOtlDocumentMaster _document, ICxOtlIteration _iteration, string _app_scene, out CxOtlFile _file_obj, out int _file_type, out int _convert_type, out object _referenced_files, out int _lightweight_file_type, out string _lightweight_file_ext)
        {
            throw new NotSupportedException();
        }

        // ---- lifecycle ----
        private static void SetState(ICxOtlObject obj, int state, int required)
        {
            PlmServer.RequireLogin();
            var o = PlmServer.Load(obj);
            int current = Convert.ToInt32(o["state"] ?? 1);
            if (required >= 0 && current != required) throw new COMException(string.Format("{0} is in state {1}, not {2}.", o.name, current, required));
            if (!string.IsNullOrEmpty(o["checkout_user"] as string)) throw new COMException(o.name + " is checked out.");
            o["state"] = state;
            o.Save(false);
        }

        public void release(ICxOtlObject _enter_obj, TRANSACTION_MODE _trans_mode) { SetState(_enter_obj, 2, 1); }

        /// <summary>A released master gets a new working revision whose first iteration holds the latest file.</summary>
        public void new_release(ICxOtlObject _enter_obj, TRANSACTION_MODE _trans_mode)
        {
            SetState(_enter_obj, 1, 2);
            var m = PlmServer.Load(_enter_obj);
            if (m.Class.document_type != 1) return;
            var last = (CxOtlObjectClass)m.get_current_iteration();
            var oldRevision = (CxOtlObjectClass)m.get_current_revision();
            var revision = NewRevision(m, ((char)(((string)oldRevision["revision_no"])[0] + 1)).ToString());
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            string file = Path.Combine(temp, (string)last["file_name"]);
            File.Copy(Path.Combine(PlmServer.VaultFolder, (string)last["vault_file"]), file);
            var iteration = NewIteration(m, revision, file, "1");
            Directory.Delete(temp, true);
            m["cur_revision"] = revision.get_id();
            m["cur_iteration"] = iteration.get_id();
            m.Save(false);
        }

        public void obsolete(ICxOtlObject _enter_obj, TRANSACTION_MODE _trans_mode) { SetState(_enter_obj, 3, 2); }

        public void remove(ICxOtlObject _enter_obj, TRANSACTION_MODE _trans_mode)
        {
            PlmServer.Load(_enter_obj).erase();
        }

        private static void LinkByRole(ICxOtlObject target, string role, ICxOtlObject source, bool reference)
        {
            PlmServer.RequireLogin();
            var t = PlmServer.Load(target);
            var s = PlmServer.Load(source);
            var link = LinkBetween(t.Class, s.Class, role);
            if (link == null) throw new COMException(string.Format("{0} cannot hold {1} as {2}.", t.get_class_name(), s.get_class_name(), role));
            Stored(link.internal_name, l =>
            {
                l.nodeA = t;
                l.nodeB = s;
                if (link.AllProperties.Any(p => p.field_name == "reference")) l["reference"] = reference;
            });
        }

        public void copy(ICxOtlObject _target_obj, string _role, ICxOtlObject _source_obj, TRANSACTION_MODE _trans_mode) { LinkByRole(_target_obj, _role, _source_obj, false); }

        public void move(ICxOtlObject _target_obj, string _role, ICxOtlObject _source_obj, ICxOtlLink _source_link, TRANSACTION_MODE _trans_mode)
        {
            LinkByRole(_target_obj, _role, _source_obj, false);
            if (_source_link != null) PlmServer.Load((ICxOtlIdentifierObject)_source_link).erase();
        }

        public void reference(ICxOtlObject _target_obj, string _role, ICxOtlObject _source_obj, TRANSACTION_MODE _trans_mode) { LinkByRole(_target_obj, _role, _source_obj, true); }
    }
}
