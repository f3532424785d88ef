// Stand-in for the EB CAD program (see Program.cs): the server, application, document collection,
// path manager, session and module API that an add-on module is given, all on one object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using SYDATO.EB.Interop;

namespace SYDATO.Stubs.EBHost
{
    partial class Host : ICxServer, ICxApp, ICxDocumentColl, ICxPathMng, ICxDraftModuleAPI, ICxSession, ICxTarget, ICxVisualManager, ICxDbImage
    {
        public readonly List<Drawing> Documents = new List<Drawing>();
        public Drawing Active;
        /// <summary>Command key to the CLSID of its command class, from the inserted menu files.</summary>
        public readonly Dictionary<string, Guid> Commands = new Dictionary<string, Guid>();
        public readonly Dictionary<string, bool> Enabled = new Dictionary<string, bool>();
        public Action<string> RunCommand;
        private int untitled;

        public ICxSession Session { get { return this; } }

        // ICxServer
        public object GetExternalApp() { return this; }
        /// <summary>With no drawing open the host's active document is its empty one, on the default template.</summary>
        public ICxDocument GetActiveDocument() { return Active ?? NoDrawing; }
        public ICxDocumentColl GetDocumentColl() { return this; }
        public ICxPathMng GetPathMng() { return this; }

        // ICxPathMng: the host runs in Chinese (LCID 2052).
        public ushort GetLangID() { return 2052; }

        // ICxApp
        public void GetCxServer(ref ICxServer server) { server = this; }

        public void NewFile(string template = "0", bool sync = false)
        {
            string name = "Drawing" + (++untitled);
            bool blank = string.IsNullOrEmpty(template) || template == "0";
            var d = blank ? new Drawing(this, name) : Drawing.Load(this, template, name);
            d.Path = null;
            Documents.Add(d);
            Active = d;
            Console.WriteLine("new drawing {0}{1}", name, blank ? "" : " from " + template);
            Fire(DocumentManager, "documentCreated", d);
            Fire(DocumentManager, "documentActivated", d);
        }

        public void OpenFile(string file = "0", bool sync = false)
        {
            var d = Documents.FirstOrDefault(e => e.Path != null && string.Equals(Path.GetFullPath(e.Path), Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase));
            if (d == null)
            {
                d = Drawing.Load(this, file, Path.GetFileNameWithoutExtension(file));
                d.Path = file;
                Documents.Add(d);
                Console.WriteLine("opened {0} (version {1})", file, d.Version);
                Active = d;
                Fire(DocumentManager, "documentCreated", d);
            }
            Active = d;
            Fire(DocumentManager, "documentActivated", d);
        }

        public void CloseFile(ICxDocument document = null, bool sync = false)
        {
            var d = (Drawing)(document ?? Active);
            Fire(DocumentManager, "documentToBeDestroyed", d);
            Documents.Remove(d);
            bool wasActive = Active == d;
            if (wasActive) Active = Documents.LastOrDefault();
            Console.WriteLine("closed {0}", d.Path ?? d.Name);
            Fire(DocumentManager, "documentDestroyed", d.TitleName);
            if (wasActive && Active != null) Fire(DocumentManager, "documentActivated", Active);
        }

        public void SaveFileAs(int type, string file = "0", bool sync = false)
        {
            Active.Save(file, type);
            Console.WriteLine("saved {0} as type {1}", file, type);
            Fire(Editor, "saveComplete", Active, file);
        }

        public void ActiveDocument(ICxDocument document)
        {
            Active = (Drawing)document;
            Fire(DocumentManager, "documentActivated", Active);
        }

        // ICxDocumentColl: positions are 1-based, 0 ends a walk.
        public ulong GetCount() { return (ulong)Documents.Count; }
        public long GetHeadPosition() { return Documents.Count > 0 ? 1 : 0; }
        public ICxDocument GetNext(ref long pos)
        {
            var d = Documents[(int)pos - 1];
            pos = pos < Documents.Count ? pos + 1 : 0;
            return d;
        }

        // ICxDraftModuleAPI
        public void ApiUIInsertByXML(string file)
        {
            var x = new XmlDocument();
            string shipped;
            x.Load(Installed.TryGetValue(file, out shipped) ? shipped : file);
            var commands = x.SelectNodes("//Command").Cast<XmlElement>().ToList();
            foreach (var c in commands)
                Commands[c.GetAttribute("Key")] = new Guid(c.GetAttribute("Class"));
            Console.WriteLine("menu inserted from {0}: {1}", file, string.Join(" ", commands.Select(c => c.GetAttribute("Key"))));
        }

        public ICxServer ApiGetCxServer() { return this; }

        public void ApiEnableCommand(string key, bool enable)
        {
            bool was;
            if (Enabled.TryGetValue(key, out was) && was == enable) return;
            Enabled[key] = enable;
            Console.WriteLine("command {0} {1}", key, enable ? "enabled" : "disabled");
        }

        public string ApiGetDefautTmpID() { return Drawing.TemplateId; }

        // ICxSession
        public void GetVisualManager(ref ICxVisualManager manager) { manager = this; }
        public bool IsCommandEnable(string key) { bool e; return Enabled.TryGetValue(key, out e) && e; }

        // ICxVisualManager: the preview is drawn again after a change.
        public void GetPreviewImage2(ICxDataBase database, int width, int height, out ICxDbImage image) { image = this; }

        // ICxTarget: the session runs a command sent by name (CXMSG_EXECUTE_COMMAND_BY_NAME).
        public ICxTarget Parent { get; set; }
        public void RegisterChild(ICxTarget child) { }
        public void UnregisterChild(ICxTarget child) { }
        public void DisableTarget() { }
        public void EnableTarget() { }

        public void RespondMessage(ICxMessage message, ICxTarget source, ref CXMSGRET result)
        {
            if (message.Message != (uint)CXMSG.CXMSG_EXECUTE_COMMAND_BY_NAME) { result = CXMSGRET.CXMSGRET_Ignore; return; }
            if (message.sParam == "CX_DFT_charukonghang" && Active != null)
            {
                Active.InsertEmptyBomRow();
                Console.WriteLine("{0}: BOM row inserted", message.sParam);
            }
            else if (Commands.ContainsKey(message.sParam))
                RunCommand(message.sParam);
            else
            {
                result = CXMSGRET.CXMSGRET_Failed;
                return;
            }
            result = CXMSGRET.CXMSGRET_Done;
        }
    }

    class CmdAccount : ICxCmdAccount
    {
    }

    [ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IClassFactory
    {
        [PreserveSig] int CreateInstance(IntPtr outer, ref Guid iid, out IntPtr instance);
        [PreserveSig] int LockServer(bool lockServer);
    }

    /// <summary>
    /// The host's BOM row class (CLSID 58C6BDFA-F191-48B5-8E42-55AB111E4D6C), registered with the
    /// ole32 stand-in so that the add-on's Type.GetTypeFromCLSID + Activator.CreateInstance make a row.
    /// </summary>
    class DataItemClass : IClassFactory
    {
        public static readonly Guid Clsid = new Guid("58C6BDFA-F191-48B5-8E42-55AB111E4D6C");
        private readonly Bridge bridge;
        private DataItemClass(Bridge bridge) { this.bridge = bridge; }

        [DllImport("ole32.dll")]
        static extern int CoRegisterClassObject(ref Guid clsid, [MarshalAs(UnmanagedType.IUnknown)] object factory, uint context, uint flags, out uint cookie);

        public static void Register(Bridge bridge)
        {
            Guid clsid = Clsid;
            uint cookie;
            Marshal.ThrowExceptionForHR(CoRegisterClassObject(ref clsid, new DataItemClass(bridge), 4 /* CLSCTX_LOCAL_SERVER */, 1 /* REGCLS_MULTIPLEUSE */, out cookie));
        }

        /// <summary>
        /// Under the COM contract, CreateInstance returns the interface named by iid, and it
        /// refuses a non-null outer with CLASS_E_NOAGGREGATION when the class cannot be aggregated;
        /// this one ignores both arguments and always hands back, with S_OK, the IUnknown of a new
        /// empty row crossed to the add-on.
        /// </summary>
        public int CreateInstance(IntPtr outer, ref Guid iid, out IntPtr instance)
        {
            instance = Marshal.GetIUnknownForObject(bridge.ToAddon(new DataItem()));
            return 0;
        }

        /// <summary>
        /// Under COM, LockServer raises or lowers a lock count that keeps the server running; this
        /// one counts nothing and always returns S_OK.
        /// </summary>
        public int LockServer(bool lockServer) { return 0; }
    }
}
