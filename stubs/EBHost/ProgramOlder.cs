// Stand-in for the EB CAD program (see Program.cs), with the older add-on (--addon its CAD side,
// SYDATO.A5.CADIntegration.EB.Implement.dll, beside its commands): command classes are found in the
// add-on's other assemblies too, and "cad ..." / "file ..." lines make the calls that the 2D
// integration facade makes on the add-on's CADInterface (AddOnHelper.Instance.CADInterface) and on
// its current file, for as long as the facade is not joined; "cad events" prints the interface and
// command events the add-on raises, as the facade's handlers would receive them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SYDATO.A5.CAD.Common;
using SYDATO.EB.Interop;
using IDictionary = SYDATO.A5.Collection.IDictionary;

namespace SYDATO.Stubs.EBHost
{
    static partial class Program
    {
        /// <summary>The command class with that CLSID, in the add-on or in the other assemblies of its folder.</summary>
        static Type CommandClass(Guid clsid)
        {
            Func<Assembly, Type> find = a =>
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                return types.FirstOrDefault(t => t.GUID == clsid && t.GetInterface(typeof(ICxCommand).FullName) != null);
            };
            Type type = find(addon);
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(addon.Location), "*.dll"))
            {
                if (type != null) break;
                try { type = find(Assembly.LoadFrom(file)); }
                catch (BadImageFormatException) { }
            }
            if (type == null) throw new TypeLoadException("no command class {" + clsid + "}");
            return type;
        }

        /// <summary>The older add-on's CADInterface; null with another add-on.</summary>
        static ICAD2DInterface Older
        {
            get
            {
                Type helper = addon.GetType("SYDATO.A5.CAD.Common.AddOnHelper");
                if (helper == null) return null;
                object instance = helper.GetProperty("Instance").GetValue(null);
                return (ICAD2DInterface)helper.GetProperty("CADInterface").GetValue(instance);
            }
        }

        /// <summary>
        /// A text dropped onto the drawing window (a tree node's drag data, "@:CLASS|ID"): the older
        /// add-on gets it as its drag data and its drag command event (AddOnHelper.FormWaiting). With no
        /// drawing open there is no drawing window to drop on.
        /// </summary>
        static void DropText(string data)
        {
            ICAD2DInterface cad = Older;
            if (cad == null) { Console.WriteLine("the add-on takes no dropped text"); return; }
            if (host.Active == null) { Console.WriteLine("no drawing is open: the drop is refused"); return; }
            cad.DragData = data;
            Type helper = addon.GetType("SYDATO.A5.CAD.Common.AddOnHelper");
            object instance = helper.GetProperty("Instance").GetValue(null);
            Console.WriteLine("dropped {0}", data);
            ((ICADCommandEvent)helper.GetProperty("FormWaiting").GetValue(instance)).OnDragDrop();
        }

        static string Describe(ICADFile f)
        {
            return f.Name + " " + (f.FilePath ?? "(new)") + (f.IsOpen ? "" : " not open") + (f.IsOpen && f.IsNew ? " new" : "") + (f.IsOpen && f.Changed ? " changed" : "");
        }

        static void CadCall(string line)
        {
            ICAD2DInterface cad = Older;
            if (cad == null) { Console.WriteLine("the add-on has no CADInterface"); return; }
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "current":
                    var c = cad.CurrentFile;
                    Console.WriteLine(c == null ? "current file: none" : "current file: " + Describe(c));
                    break;
                case "files":
                    foreach (var f in cad.GetOpenedFile()) Console.WriteLine("file " + Describe(f));
                    break;
                case "file": Console.WriteLine("file by name: " + Describe(cad.GetFileByName(Path.GetFullPath(rest)))); break;
                case "new":
                    string[] p = rest.Split(new[] { ' ' }, 2);
                    var n = cad.NewFile(p[0], p.Length > 1 ? p[1] : "");
                    Console.WriteLine(n == null ? "new file: none" : "new file: " + Describe(n));
                    break;
                case "types":
                    var types = cad.GetSaveDrawingTypes();
                    foreach (var k in types.Keys) Console.WriteLine("{0} = {1}", k, types.ValueByKey(k));
                    break;
                case "user":
                    cad.CurrentUser = rest;
                    Console.WriteLine("user: " + rest);
                    break;
                case "progress":
                    int at = rest.LastIndexOf(' ');
                    cad.SetProgressMeter(rest.Substring(0, at), uint.Parse(rest.Substring(at + 1)));
                    break;
                case "refresh": cad.Refresh(); break;
                case "events":
                    var events = new Events();
                    cad.AddEventHandler(events);
                    cad.SetCommandEventHandler(events);
                    Console.WriteLine("events are printed");
                    break;
                default: Console.WriteLine("unknown cad call {0}", w[0]); break;
            }
        }

        /// <summary>Calls on CADInterface's current file (ICAD2DFile) as the facade makes them.</summary>
        static void FileCall2D(string line)
        {
            ICAD2DFile file = Older.CurrentFile;
            if (file == null) { Console.WriteLine("no current file"); return; }
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "save": Console.WriteLine("save: {0}", file.Save()); break;
                case "saveas":
                    string[] p = rest.Split(new[] { ' ' }, 2);
                    string path = Path.GetFullPath(p[0]);
                    Console.WriteLine("saveas: {0}", p.Length > 1 ? file.SaveAs(path, int.Parse(p[1])) : file.SaveAs(path));
                    break;
                case "title":
                    if (rest.Length > 0) Console.WriteLine("update title: {0}", file.UpdateBlockTitle((IDictionary)Dict(rest)));
                    Console.WriteLine("title: " + Text(file.GetBlockTitle()));
                    break;
                case "frame":
                    if (rest.Length > 0) Console.WriteLine("update frame: {0}", file.UpdateFrame((IDictionary)Dict(rest)));
                    Console.WriteLine("frame: " + Text(file.GetBlockFrame()));
                    break;
                case "bom":
                    string[] b = rest.Split(new[] { ' ' }, 2);
                    switch (b[0])
                    {
                        case "add": Console.WriteLine("bom add: {0}", file.AddBOMDetail((IDictionary)Dict(b[1]))); break;
                        case "find": Console.WriteLine("bom row: {0}", file.GetBOMRowNo((IDictionary)Dict(b[1]))); break;
                        case "update":
                            string[] u = b[1].Split(new[] { ' ' }, 2);
                            Console.WriteLine("bom update: {0}", file.UpdateBOMDetail(int.Parse(u[0]), (IDictionary)Dict(u[1])));
                            break;
                    }
                    break;
                case "close": file.Close(); Console.WriteLine("close: done"); break;
                default: Console.WriteLine("unknown file call {0}", w[0]); break;
            }
        }

        static string Text(IDictionary d)
        {
            return string.Join("; ", d.Keys.Select(k => k + "=" + d.ValueByKey(k)));
        }

        /// <summary>Prints the events the add-on raises to the facade's handlers.</summary>
        class Events : ICADInterfaceEvent, ICADCommandEvent
        {
            static void Print(string e, ICADFile file = null) { Console.WriteLine("event {0}{1}", e, file == null ? "" : " " + Describe(file)); }
            public void OnCreateNewFile(ICADFile file) { Print("OnCreateNewFile", file); }
            public void OnOpenExistFile(ICADFile file) { Print("OnOpenExistFile", file); }
            public void OnDocumentActive(ICADFile file) { Print("OnDocumentActive", file); }
            public void OnDocumentSaved(ICADFile file) { Print("OnDocumentSaved", file); }
            public void OnLogin() { Print("OnLogin"); }
            public void OnLogout() { Print("OnLogout"); }
            public void OnSave() { Print("OnSave"); }
            public void OnCancelCheckOut() { Print("OnCancelCheckOut"); }
            public void OnCheckOut() { Print("OnCheckOut"); }
            public void OnCheckIn() { Print("OnCheckIn"); }
            public void OnHelp() { Print("OnHelp"); }
            public void OnOption() { Print("OnOption"); }
            public void OnAbout() { Print("OnAbout"); }
            public void OnDragDrop() { Print("OnDragDrop"); }
            public void OnSaveAs() { Print("OnSaveAs"); }
        }
    }
}
