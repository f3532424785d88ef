using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SYDATO.Tests.AddOn
{
    /// <summary>
    /// Runs the EB host stand-in (EBHost.exe) with the add-on, as a user does: a PLM folder of its
    /// own and a script of commands on standard input. Returns what the host printed.
    /// </summary>
    internal static class EBHostSession
    {
        public static string NewPlmFolder(string autoSave = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ebhost-" + Path.GetRandomFileName());
            if (autoSave != null)
            {
                Directory.CreateDirectory(Path.Combine(dir, "AddOn", "Config"));
                File.WriteAllText(Path.Combine(dir, "AddOn", "Config", "AutoSave.xml"), autoSave);
            }
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string plm, params string[] commands)
        {
            return RunAddOn(null, plm, commands);
        }

        /// <summary>The older add-on's CAD side, in 002's output folder beside its commands.</summary>
        public static string OlderAddOn
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../SYDATO.A5.CADIntegration.EB.Actions/bin/Debug/SYDATO.A5.CADIntegration.EB.Implement.dll")); }
        }

        /// <summary>A run with the given add-on (--addon), null for the host's own.</summary>
        public static string RunAddOn(string addon, string plm, params string[] commands)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string args = $"\"{Path.Combine(bin, "EBHost.exe")}\" --plm \"{plm}\"" + (addon == null ? "" : $" --addon \"{addon}\"");
            var start = new ProcessStartInfo("mono", args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = plm,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono's HKLM of this run only: runs at the same time would each point the add-on at their own folder.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(plm, "registry");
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
    }
}
