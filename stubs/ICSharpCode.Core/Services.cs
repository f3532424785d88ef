// Stand-in for ICSharpCode.Core (the add-in tree library): resource lookup, ${res:...} string
// parsing and the file-type codon. Written from its callers in this tree.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;

namespace ICSharpCode.Core
{
    public static class ResourceService
    {
        private static readonly List<ResourceManager> managers = new List<ResourceManager>();

        /// <summary>Adds a resource set that GetBitmap and GetString search, newest first.</summary>
        public static void RegisterNeutralImages(ResourceManager manager)
        {
            managers.Insert(0, manager);
        }

        /// <summary>The string of that name in the registered resources; the name itself when none holds it.</summary>
        public static string GetString(string name)
        {
            foreach (ResourceManager manager in managers)
            {
                try
                {
                    string value = manager.GetString(name);
                    if (value != null)
                        return value;
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return name;
        }

        /// <summary>The image of that name in the registered resources; null when none holds it.</summary>
        public static Bitmap GetBitmap(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            foreach (ResourceManager manager in managers)
            {
                try
                {
                    Bitmap bitmap = manager.GetObject(name) as Bitmap;
                    if (bitmap != null)
                        return bitmap;
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return null;
        }
    }

    public static class StringParser
    {
        /// <summary>Replaces each ${res:Name} with ResourceService.GetString("Name").</summary>
        public static string Parse(string input)
        {
            if (input == null)
                return null;
            return Regex.Replace(input, @"\$\{res:([^}]+)\}", m => ResourceService.GetString(m.Groups[1].Value));
        }
    }

    /// <summary>What a &lt;FileType id=".." extension=".prt;.asm"/&gt; codon builds.</summary>
    public class FileTypeDescriptor
    {
        public FileTypeDescriptor(Codon codon)
        {
            Id = codon.Id;
            Extension = codon["extension"];
        }

        public string Id { get; private set; }

        public string Extension { get; private set; }
    }

    internal class FileTypeDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return false; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new FileTypeDescriptor(codon);
        }
    }
}
