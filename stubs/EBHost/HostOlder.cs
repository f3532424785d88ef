// Stand-in for the EB CAD program (see Program.cs): the members of the host's interfaces that only
// the older add-on's interop copy declares (003: server, UI manager, progress meter, profile,
// licence manager, reactor manager, session, document collection, application). The host's own
// copy (the newer add-on's) lacks them, so these are plain public methods, which Bridge.cs calls
// by name. The host keeps the reactors the add-on registers and fires them (Host.cs): the
// document manager's on new, open, activate and close, the editor's saveComplete on save.
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.EB.Interop;

namespace SYDATO.Stubs.EBHost
{
    partial class Host
    {
        public const int Editor = 3;           // CX_TRIGGER_EDITOR3
        public const int DocumentManager = 5;  // CX_TRIGGER_APDOCMNG
        public Bridge Bridge;
        public bool Terminated;
        /// <summary>
        /// The menu files this run installed, by install path, to the add-on's own copies: host runs
        /// share the install folder (Mono has no per-machine folder for it), and another run's
        /// add-on may have installed its own file there since; a run reads its add-on's copy.
        /// </summary>
        public readonly Dictionary<string, string> Installed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The empty document the host shows with no drawing open.</summary>
        public readonly Drawing NoDrawing;
        private readonly Dictionary<int, List<object>> reactors = new Dictionary<int, List<object>>();
        private readonly UIManager ui;

        public Host()
        {
            NoDrawing = new Drawing(this, null) { TemplateID = "ID_DEFAULT_TMPL" };
            ui = new UIManager(this);
        }

        // ICxServer (older copy)
        public void Terminate() { Terminated = true; Console.WriteLine("terminate: the host ends after this line"); }
        public Profile GetProfile() { return new Profile(); }
        public LicenceManager GetLicenceManager() { return new LicenceManager(); }
        public UIManager GetUIManager() { return ui; }
        public ReactorManager GetReactorMng() { return new ReactorManager(this); }
        /// <summary>The CAD program's licence is not here: the server is never authorized.</summary>
        public bool IsServerAuthorized() { return false; }

        // ICxApp (older copy): SaveFile is SaveFileAs's older name.
        public void SaveFile(int type, string file, bool sync) { SaveFileAs(type, file, sync); }

        // ICxDocumentColl (older copy): the drawing at a position.
        public ICxDocument GetAt(long pos) { return Documents[(int)pos - 1]; }

        // ICxSession (older copy)
        public void EnableCommmand(string key, bool enable) { ApiEnableCommand(key, enable); }

        public List<object> Reactors(int type)
        {
            List<object> list;
            if (!reactors.TryGetValue(type, out list)) reactors[type] = list = new List<object>();
            return list;
        }

        /// <summary>Calls the member on each reactor registered for the trigger; a reactor's error is printed.</summary>
        public void Fire(int type, string member, params object[] args)
        {
            string face = type == Editor ? "ICxEditorReactor3" : "ICxApDocManagerReactor";
            foreach (var reactor in Reactors(type).ToArray())
            {
                try { Bridge.Fire(reactor, face, member, args); }
                catch (Exception ex) { Console.WriteLine("error: {0}.{1}: {2}: {3}", face, member, ex.GetType().Name, ex.Message); }
            }
        }
    }

    class UIManager
    {
        private readonly Host host;
        private readonly ProgressMeter meter = new ProgressMeter();
        private int dialogs;
        public UIManager(Host host) { this.host = host; }

        /// <summary>The host is the root of its UI targets.</summary>
        public void GetCurrentUITargetRoot(ref ICxTarget target) { target = host; }
        public ProgressMeter GetProgressMeter() { return meter; }
        /// <summary>The host's windows are disabled while an add-on dialog is up; there is no main window handle here.</summary>
        public uint EnterDlgModel() { dialogs++; return 0; }
        public void ExitDlgModel() { if (dialogs > 0) dialogs--; }

        public void SetDocumentTitle(ICxDocument document, string title)
        {
            var d = (Drawing)document;
            Console.WriteLine("title of {0}: {1}", d.TitleName, title);
            d.TitleName = title;
        }
    }

    class ProgressMeter
    {
        private uint limit = 100;
        private string text;
        public void Start(string display) { text = display; }
        public void Stop(bool redraw) { Console.WriteLine("progress: {0} done", text); }
        public void SetLimit(uint limit) { this.limit = limit; }
        public void MeterProgress(uint meter) { Console.WriteLine("progress: {0} {1}/{2}", text, meter, limit); }
    }

    class Profile
    {
        public void GetProductName(out string name) { name = "EB"; }
        public string GetProductPubBuild() { return "2015.1"; }
    }

    /// <summary>The CAD program's licence is not here: nothing is updated.</summary>
    class LicenceManager
    {
        public void UpdateOuterLicence() { Console.WriteLine("licence: not authorized"); }
    }

    class ReactorManager
    {
        private readonly Host host;
        public ReactorManager(Host host) { this.host = host; }
        public Trigger GetReactorProxy(int type) { return new Trigger(host, type); }
    }

    /// <summary>The host's list of reactors for one trigger type.</summary>
    class Trigger
    {
        private readonly Host host;
        private readonly int type;
        public Trigger(Host host, int type) { this.host = host; this.type = type; }
        public void AddCxReactor(object reactor) { if (!host.Reactors(type).Contains(reactor)) host.Reactors(type).Add(reactor); }
        public void RemoveCxReactor(object reactor) { host.Reactors(type).Remove(reactor); }
    }
}
