// Stand-in for the EB CAD program ("EB host"), which can't be had here. It loads an add-on module
// (AddonModule of SYDATO.A5.CAD.EB.AddOn) the way the host does: Initialize(module API), Load, and
// UnLoad at the end, giving it this program's own implementations of the SYDATO.EB.Interop
// interfaces (Host.cs, Drawing.cs). It inserts the menu files the add-on hands it, binds each
// command key to its command class (by CLSID) and runs a command by key (Initialize, Start).
// Drawings are plain XML files. It reads one command a line from standard input and prints what
// happened; a dialog the add-on shows takes the next line as its answer ("answer Yes", "answer OK
// Part1"). See README for the commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.EB.Interop;

namespace SYDATO.Stubs.EBHost
{
    static partial class Program
    {
        static Host host = new Host();
        static Assembly addon;
        static ICxAddonModule module;
        static ICxCADRetrieveEngine engine;
        static Bridge bridge;
        static readonly HashSet<Form> answered = new HashSet<Form>();
        static readonly HashSet<Form> announced = new HashSet<Form>();
        static readonly HashSet<Form> watched = new HashSet<Form>();
        static readonly System.Collections.Concurrent.BlockingCollection<string> input = new System.Collections.Concurrent.BlockingCollection<string>();

        [STAThread]
        static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            string addonFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYDATO.A5.CAD.EB.AddOn.dll");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--plm" && i + 1 < args.Length) RegisterPlm(Path.GetFullPath(args[++i]));
                else if (args[i] == "--addon" && i + 1 < args.Length) addonFile = Path.GetFullPath(args[++i]);
                else { Console.WriteLine("usage: EBHost.exe [--plm DIR] [--addon FILE] < commands"); return 2; }
            }
            var dialogs = new System.Windows.Forms.Timer { Interval = 100 };
            dialogs.Tick += (s, e) => AnswerDialogs();
            dialogs.Start();
            host.RunCommand = Run;

            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null) input.Add(read);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();

            LoadAddOn(addonFile);
            SyncPanel();
            string line;
            while ((line = ReadLine()) != null)
            {
                SyncPanel(); // the window the messages handled while waiting for the line handed over
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { if (!PanelLine(line)) Execute(line); }
                catch (Exception ex) { Console.WriteLine("error: {0}: {1}", ex.GetType().Name, ex.Message); }
                SyncPanel();
                if (host.Terminated) break;
            }
            module.UnLoad();
            module.UnInitialize();
            Console.WriteLine("add-on unloaded");
            return 0;
        }

        /// <summary>
        /// What the PLM installer leaves in the registry: HKLM\SOFTWARE\SYDATO\SYDATO PLM\&lt;version&gt;
        /// (ServicePack, Profile_PATH) and its add-on key, so that the engine finds its configuration
        /// folders: DIR (EAP) and DIR/AddOn (the add-on: Config\AutoSave.xml, copied from the add-on
        /// when missing, and its Help folder).
        /// </summary>
        static void RegisterPlm(string dir)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYDATO\SYDATO PLM\2011"))
            {
                key.SetValue("ServicePack", "SP1");
                key.SetValue("Profile_PATH", dir + @"\Config\Profile.ini");
                using (var app = key.CreateSubKey("New SYDATO EB AddOn"))
                    app.SetValue("Profile_PATH", dir + @"\AddOn\Config\Profile.ini");
            }
            string autosave = Path.Combine(dir, "AddOn", "Config", "AutoSave.xml");
            if (!System.IO.File.Exists(autosave))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(autosave));
                System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "AutoSave.xml"), autosave);
            }
            // The add-on's help (a blank placeholder) where the engine's help command looks: DIR/AddOn/Help.
            Directory.CreateDirectory(Path.Combine(dir, "AddOn", "Help"));
            foreach (string help in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help")))
                System.IO.File.Copy(help, Path.Combine(dir, "AddOn", "Help", Path.GetFileName(help)), true);
            // DIR is also the EAP configuration folder (the library's when EAPPath is DIR's parent; 019 checks out
            // into its checkout~~): the configuration files shipped beside the host, the drawing map also under the
            // spelling the older line's facade reads (SysCfg\CommAppCfg), which a case-sensitive file system keeps
            // apart, and an empty list of check-outs, as the install holds them.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
            foreach (string file in new[] { "Config/UserConfigs.xml", "EntityTreeConfig.xml", "Syscfg/Commcfg/Vault.xml", "Syscfg/CommAppcfg/propnamemap.xml" })
                Install(Path.Combine(config, file), Path.Combine(dir, file));
            Install(Path.Combine(config, "Syscfg", "CommAppcfg", "propnamemap.xml"), Path.Combine(dir, "SysCfg", "CommAppCfg", "propnamemap.xml"));
            if (!System.IO.File.Exists(Path.Combine(dir, "checkout~~", "checkout.xml")))
            {
                Directory.CreateDirectory(Path.Combine(dir, "checkout~~"));
                System.IO.File.WriteAllText(Path.Combine(dir, "checkout~~", "checkout.xml"), "<Checkout/>");
            }
            Console.WriteLine("PLM registered at {0}", dir);
        }

        /// <summary>Copies an installed file where it is missing.</summary>
        static void Install(string from, string to)
        {
            if (System.IO.File.Exists(to)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            System.IO.File.Copy(from, to);
        }

        /// <summary>
        /// Installs the add-on's menu files where its module looks for them
        /// (%CommonProgramFiles%\SYDATO Shared\SYDATO CAD\Modules\EAP\&lt;language&gt;\), then creates the
        /// module class (the ICxAddonModule type with a CLSID) and initializes and loads it.
        /// </summary>
        static void LoadAddOn(string file)
        {
            string modules = Path.Combine(Path.GetDirectoryName(file), "Modules", "EAP");
            if (Directory.Exists(modules))
                foreach (var menu in Directory.GetFiles(modules, "*.xml", SearchOption.AllDirectories))
                {
                    string lang = Path.GetFileName(Path.GetDirectoryName(menu));
                    string target = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)
                        + "\\SYDATO Shared\\SYDATO CAD\\Modules\\EAP\\" + lang + "\\" + Path.GetFileName(menu);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    System.IO.File.Copy(menu, target, true);
                    host.Installed[target] = menu;
                }
            addon = Assembly.LoadFrom(file);
            bridge = new Bridge(addon);
            host.Bridge = bridge;
            DataItemClass.Register(bridge);
            Type type = addon.GetExportedTypes().First(t => t.GetInterface(typeof(ICxAddonModule).FullName) != null && !t.IsAbstract
                && t.GetCustomAttributes(typeof(GuidAttribute), false).Length > 0);
            module = bridge.ToHost<ICxAddonModule>(Activator.CreateInstance(type));
            Console.WriteLine("add-on module {0} {{{1}}}", type.FullName, type.GUID.ToString().ToUpper());
            module.Initialize(host);
            module.Load();
            Console.WriteLine("add-on loaded");
        }

        /// <summary>Runs a command by key as the host does: creates its class, Initialize, Start.</summary>
        static void Run(string key)
        {
            Guid clsid;
            if (!host.Commands.TryGetValue(key, out clsid)) { Console.WriteLine("unknown command {0}", key); return; }
            Type type = CommandClass(clsid);
            Console.WriteLine("run {0} ({1}, {2})", key, type.Name, host.IsCommandEnable(key) ? "enabled" : "disabled");
            var command = bridge.ToHost<ICxCommand>(Activator.CreateInstance(type));
            command.Initialize(new CmdAccount());
            try
            {
                command.Start();
                Console.WriteLine("{0} ended: {1}", key, command.GetCmdEndDetail());
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} failed: {1}: {2}", key, ex.GetType().Name, ex.Message);
            }
        }

        static void Execute(string line)
        {
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "new": host.NewFile(rest, true); break;
                case "open": host.OpenFile(rest, true); break;
                case "close": host.CloseFile(null, true); break;
                case "activate":
                    host.ActiveDocument(host.Documents.First(d => d.Name == rest || d.Path == rest));
                    break;
                case "edit":
                    host.Active.ModifyFlag = true;
                    Console.WriteLine("{0} changed", host.Active.TitleName);
                    break;
                case "docs":
                    foreach (var d in host.Documents)
                        Console.WriteLine("{0}{1} {2}{3}", d == host.Active ? "* " : "  ", d.Name, d.Path ?? "(new)", d.ModifyFlag ? " (changed)" : "");
                    break;
                case "show": Show(host.Active); break;
                case "menu":
                    foreach (var kv in host.Enabled) Console.WriteLine("{0} {1}{2}", kv.Key, kv.Value ? "enabled" : "disabled", host.Commands.ContainsKey(kv.Key) ? "" : " (no command class)");
                    break;
                case "wait":
                    var end = DateTime.Now.AddSeconds(double.Parse(rest));
                    while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(50); }
                    break;
                case "engine": Engine(rest); break;
                case "file": if (Older != null) FileCall2D(rest); else FileCall(rest); break;
                case "cad": CadCall(rest); break;
                case "drop": DropText(rest); break;
                default: Run(line); break;
            }
        }

        static void Show(Drawing d)
        {
            Console.WriteLine("{0} {1} version {2}{3}", d.Name, d.Path ?? "(new)", d.Version, d.ModifyFlag ? " (changed)" : "");
            Console.WriteLine("title: " + string.Join("; ", d.Title.Select(kv => kv.Key + "=" + kv.Value)));
            Console.WriteLine("frame: " + string.Join("; ", d.Frame.Select(kv => kv.Key + "=" + kv.Value)));
            if (d.Headers == null) { Console.WriteLine("bom: none"); return; }
            Console.WriteLine("bom: " + string.Join(" | ", d.Headers));
            foreach (var r in d.Rows) Console.WriteLine("  " + string.Join(" | ", r));
        }

        /// <summary>
        /// The calls the integration shell makes on the retrieve engine the add-on hands to its
        /// engine (the add-on's RetrieveEngine class, made over this host's server), for as long as
        /// the shell can't run here.
        /// </summary>
        static void Engine(string line)
        {
            if (engine == null)
            {
                Type type = addon.GetExportedTypes().First(t => typeof(ICxCADRetrieveEngine).IsAssignableFrom(t));
                engine = (ICxCADRetrieveEngine)Activator.CreateInstance(type, bridge.ToAddon(host));
            }
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "files":
                    foreach (var f in engine.OpendFiles) Console.WriteLine("file {0} {1}{2}{3}", f.Name, f.FullName ?? "(new)", f.IsNew ? " new" : "", f.Changed ? " changed" : "");
                    break;
                case "active":
                    var a = engine.ActiveFile;
                    Console.WriteLine(a == null ? "active file: none" : "active file: " + a.Name + " " + (a.FullName ?? "(new)"));
                    break;
                case "opened": Console.WriteLine("opened: {0}", engine.IsFileOpened(rest)); break;
                case "open": Console.WriteLine("open: {0}", engine.OpenFile(rest)); break;
                case "create":
                    string[] p = rest.Split(new[] { ' ' }, 2);
                    var c = engine.CreateFile(p[0], p.Length > 1 ? p[1] : "");
                    Console.WriteLine("created: {0}", c == null ? "none" : c.Name);
                    break;
                case "version": Console.WriteLine("version: {0}", engine.Version); break;
                default: Console.WriteLine("unknown engine call {0}", w[0]); break;
            }
        }

        /// <summary>Calls on the active file (ICxCADFile) as the shell makes them.</summary>
        static void FileCall(string line)
        {
            if (engine == null) Engine("active");
            ICxCADFile file = engine.ActiveFile;
            if (file == null) { Console.WriteLine("no active file"); return; }
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "types": Console.WriteLine(string.Join("\n", file.SaveTypes.Where(t => t != null))); break;
                case "save":
                    file.SaveType = rest.Length > 0 ? rest : null;
                    Console.WriteLine("save: {0}", file.Save());
                    break;
                case "saveas":
                    string[] p = rest.Split(new[] { ' ' }, 2);
                    file.SaveType = p.Length > 1 ? p[1] : null;
                    Console.WriteLine("saveas: {0}", file.SaveAs(Path.GetFullPath(p[0])));
                    break;
                case "title":
                    if (rest.Length > 0) Console.WriteLine("update title: {0}", file.UpdateBlockTitle(Dict(rest)));
                    Console.WriteLine("title: " + string.Join("; ", file.GetBlockTitle().Where(t => t != null)));
                    break;
                case "frame":
                    if (rest.Length > 0) Console.WriteLine("update frame: {0}", file.UpdateFrame(Dict(rest)));
                    var frame = file.GetBlockFrame();
                    Console.WriteLine("frame: " + string.Join("; ", frame.Keys.Select(k => k + "=" + frame.ValueByKey(k))));
                    break;
                case "bom":
                    string[] b = rest.Split(new[] { ' ' }, 2);
                    switch (b[0])
                    {
                        case "add": Console.WriteLine("bom add: {0}", file.AddBOMDetail(Dict(b[1]))); break;
                        case "find": Console.WriteLine("bom row: {0}", file.GetBOMRowNo(Dict(b[1]))); break;
                        case "delete": Console.WriteLine("bom delete: {0}", file.DeleteBOMDetail(int.Parse(b[1]))); break;
                        case "update":
                            string[] u = b[1].Split(new[] { ' ' }, 2);
                            Console.WriteLine("bom update: {0}", file.UpdateBOMDetail(int.Parse(u[0]), Dict(u[1])));
                            break;
                    }
                    break;
                case "close": Console.WriteLine("close: {0}", file.Close()); break;
                default: Console.WriteLine("unknown file call {0}", w[0]); break;
            }
        }

        /// <summary>"TAG=VALUE;TAG=VALUE" as the add-on's dictionary.</summary>
        static IDictionary Dict(string text)
        {
            var d = new SYDATO.A5.Collection.Dictionary();
            foreach (var pair in text.Split(';'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) d.Add(pair.Substring(0, i).Trim(), pair.Substring(i + 1).Trim());
            }
            return d;
        }

        /// <summary>
        /// A dialog the add-on shows (on any thread) is printed and answered with the next input
        /// line: "answer RESULT [TEXT]" closes it with that DialogResult, TEXT going into its first
        /// text box. Any other line, or the end of the input, answers Cancel.
        /// </summary>
        /// <summary>
        /// The next command line, or null at the end of the input; the windows keep painting while
        /// none has come. As a CAD program's message loop does between the user's actions, the
        /// messages already queued (the older add-on's posted commands) are handled first.
        /// </summary>
        static string ReadLine()
        {
            string line;
            Application.DoEvents();
            while (!input.TryTake(out line, 50))
            {
                if (input.IsCompleted) return null;
                Application.DoEvents();
            }
            return line;
        }

        static void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Visible || !form.Modal || !answered.Add(form)) continue;
                // A dialog shown again (the shell's workbench) is announced and answered again.
                if (watched.Add(form))
                    form.VisibleChanged += (s, e) => { if (!((Form)s).Visible) { answered.Remove((Form)s); announced.Remove((Form)s); } };
                var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                string message = text != null ? (string)text.GetValue(form)
                    : string.Join(" ", Controls(form).OfType<Label>().Select(l => l.Text));
                if (announced.Add(form))
                    Console.WriteLine("dialog [{0}] {1} ({2})", form.Text, message,
                        string.Join("/", Controls(form).OfType<Button>().Select(b => b.Text)));
                string line = ReadLine();
                Console.WriteLine("> " + line);
                // A dialog that closed itself while the host waited (the auto-save prompt) takes no answer.
                if (!form.Visible) { Console.WriteLine("dialog [{0}] closed before the answer", form.Text); continue; }
                Form acted = form;
                if (Ui.Act(form, line, () => answered.Remove(acted))) continue;
                string[] w = (line ?? "").Trim().Split(new[] { ' ' }, 3);
                DialogResult result;
                if (w[0] != "answer" || w.Length < 2 || !Enum.TryParse(w[1], true, out result))
                {
                    Console.WriteLine("not an answer: Cancel");
                    result = DialogResult.Cancel;
                }
                var boxes = Controls(form).OfType<TextBox>().ToList();
                Form f = form;
                Action close = () =>
                {
                    // With several text boxes, TEXT gives them their texts in order, split at ';'.
                    string[] texts = w.Length < 3 ? new string[0] : boxes.Count > 1 ? w[2].Split(';') : new[] { w[2] };
                    for (int i = 0; i < texts.Length && i < boxes.Count; i++) boxes[i].Text = texts[i];
                    // OK on a dialog whose accept button does its own work (a login) clicks that button;
                    // if the dialog stays open, the next line answers it again.
                    if (result == DialogResult.OK && f.AcceptButton != null && f.AcceptButton.DialogResult == DialogResult.None)
                    {
                        f.AcceptButton.PerformClick();
                        if (f.Visible)
                        {
                            Console.WriteLine("dialog [{0}] stays: {1}", f.Text, string.Join(" ", Controls(f).OfType<Label>().Select(l => l.Text)));
                            answered.Remove(f);
                        }
                    }
                    else f.DialogResult = result;
                };
                if (f.InvokeRequired) f.BeginInvoke(close); else close();
            }
        }

        static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in Controls(c)) yield return d;
            }
        }
    }
}
