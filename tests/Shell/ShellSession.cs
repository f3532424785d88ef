using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SYDATO.Tests.Shell
{
    /// <summary>
    /// Runs the EB host stand-in with the add-on, the engine and the integration shell, as a user
    /// does: its own PLM folders (registry folder, which is the EAP folder's Config, PLM data, work
    /// folder) and a script of commands.
    /// </summary>
    internal sealed class ShellSession : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "shell-" + Path.GetRandomFileName());

        public string WorkDirectory { get { return Path.Combine(Folder, "work"); } }

        /// <summary>Where a drawing is checked out to (the host's temporary folder).</summary>
        public string CheckedOut(string file) { return Path.Combine(Folder, "tmp", "EAP", "checkout~~", file); }

        /// <summary>Where a stored drawing is fetched to for viewing (the desktop's temp folder).</summary>
        public string TempFile(string file) { return Path.Combine(Folder, "tmp", "EAP", "temp~~", file); }

        /// <summary>Another add-on for the host (--addon), or null for its own.</summary>
        public string AddOn;

        public string Run(params string[] commands)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "EBHost.exe")}\" --plm \"{Path.Combine(Folder, "eap", "Config")}\""
                + (AddOn == null ? "" : $" --addon \"{AddOn}\""))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = Directory.CreateDirectory(Folder).FullName,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["PLMDataFolder"] = Path.Combine(Folder, "data");
            start.EnvironmentVariables["EAPWorkDirectory"] = WorkDirectory;
            start.EnvironmentVariables["EAPPath"] = Path.Combine(Folder, "eap");
            start.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(Folder, "tmp")).FullName;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Folder, "registry");
            // A home of its own: Mono's file dialogs start in the folder the last run on this machine left in ~/.mono.
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(Folder, "home")).FullName;
            using (var host = Process.Start(start))
            {
                var input = new StreamWriter(host.StandardInput.BaseStream, new UTF8Encoding(false));
                foreach (var line in commands) input.WriteLine(line);
                input.Close();
                var error = host.StandardError.ReadToEndAsync();
                string output = host.StandardOutput.ReadToEnd();
                if (!host.WaitForExit(180000)) host.Kill();
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
