using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>A local file as the integration handles it: open it in the CAD program, find files by name.</summary>
    internal class FileHandler
    {
        public string FullName { get; set; }

        public static FileHandler Attach(string filename)
        {
            return new FileHandler { FullName = filename };
        }

        /// <summary>Opens the file in the CAD program (already open counts as opened).</summary>
        public bool Open(string password, bool readOnly)
        {
            if (EAPEntry.Instance.RetrieveEngine == null || !File.Exists(FullName)) return false;
            return EAPEntry.Instance.RetrieveEngine.IsFileOpened(FullName) || EAPEntry.Instance.RetrieveEngine.OpenFile(FullName);
        }

        /// <summary>The file name as the CAD program knows it (no revision marks in this integration).</summary>
        public string GetClearFileName(string fullname)
        {
            return fullname;
        }

        /// <summary>The files named like filename (wildcards allowed, any case) in the folder and, if asked, its subfolders.</summary>
        public IEnumerable<string> SearchFile(string folder, string filename, bool searchChildFolder = true)
        {
            if (!Directory.Exists(folder)) return new string[0];
            return Directory.GetFiles(folder, "*", searchChildFolder ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(f => Matches(Path.GetFileName(f), filename)).ToList();
        }

        private static bool Matches(string name, string pattern)
        {
            string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(name, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
