// Stand-in for ICSharpCode.Core (the add-in tree library): an .addin file, its runtime
// assemblies and the objects it creates. Written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ICSharpCode.Core
{
    /// <summary>
    /// One .addin file:
    /// &lt;AddIn name=".."&gt;
    ///   &lt;Runtime&gt;&lt;Import assembly="X.dll"&gt;&lt;Doozer name=".." class=".."/&gt;&lt;ConditionEvaluator name=".." class=".."/&gt;&lt;/Import&gt;&lt;/Runtime&gt;
    ///   &lt;Path name="/a/b"&gt; codons, optionally inside &lt;Condition name=".." action="Exclude|Disable"&gt; &lt;/Path&gt;
    /// &lt;/AddIn&gt;
    /// A codon's child elements go to the path "/a/b/{id}".
    /// </summary>
    public class AddIn
    {
        private readonly List<string> imports = new List<string>();
        private List<Assembly> assemblies;

        internal readonly Dictionary<string, string> DoozerClasses = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> EvaluatorClasses = new Dictionary<string, string>();
        internal readonly List<KeyValuePair<string, Codon>> Codons = new List<KeyValuePair<string, Codon>>();

        public string Name { get; private set; }

        public string FileName { get; private set; }

        public static AddIn Load(string fileName)
        {
            AddIn addIn = new AddIn();
            addIn.FileName = Path.GetFullPath(fileName);
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            addIn.Name = doc.DocumentElement.GetAttribute("name");
            foreach (XmlElement element in ChildElements(doc.DocumentElement))
            {
                if (element.Name == "Runtime")
                {
                    foreach (XmlElement import in ChildElements(element))
                    {
                        addIn.imports.Add(import.GetAttribute("assembly"));
                        foreach (XmlElement item in ChildElements(import))
                        {
                            Dictionary<string, string> target = item.Name == "Doozer" ? addIn.DoozerClasses : addIn.EvaluatorClasses;
                            target[item.GetAttribute("name")] = item.GetAttribute("class");
                        }
                    }
                }
                else if (element.Name == "Path")
                {
                    addIn.ReadCodons(element.GetAttribute("name"), element, new Condition[0]);
                }
            }
            return addIn;
        }

        private void ReadCodons(string path, XmlElement parent, Condition[] conditions)
        {
            foreach (XmlElement element in ChildElements(parent))
            {
                Properties properties = ReadProperties(element);
                if (element.Name == "Condition")
                {
                    List<Condition> inner = new List<Condition>(conditions);
                    inner.Add(new Condition(element.GetAttribute("name"), properties));
                    ReadCodons(path, element, inner.ToArray());
                    continue;
                }
                Codon codon = new Codon(this, element.Name, properties, conditions);
                Codons.Add(new KeyValuePair<string, Codon>(path, codon));
                ReadCodons(path + "/" + codon.Id, element, new Condition[0]);
            }
        }

        private static Properties ReadProperties(XmlElement element)
        {
            Properties properties = new Properties();
            foreach (XmlAttribute attribute in element.Attributes)
                properties[attribute.Name] = attribute.Value;
            return properties;
        }

        private static IEnumerable<XmlElement> ChildElements(XmlElement parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement)
                    yield return (XmlElement)node;
            }
        }

        /// <summary>
        /// The runtime assemblies: one already loaded under the same name is used as it is,
        /// else the file beside the .addin file, else the assembly of that name.
        /// </summary>
        private List<Assembly> Assemblies
        {
            get
            {
                if (assemblies == null)
                {
                    assemblies = new List<Assembly>();
                    foreach (string import in imports)
                        assemblies.Add(LoadAssembly(import));
                }
                return assemblies;
            }
        }

        private Assembly LoadAssembly(string import)
        {
            string name = import.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || import.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                ? Path.GetFileNameWithoutExtension(import) : import;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (loaded.GetName().Name == name)
                    return loaded;
            }
            string file = Path.Combine(Path.GetDirectoryName(FileName), import);
            if (File.Exists(file))
                return Assembly.LoadFrom(file);
            return Assembly.Load(name);
        }

        /// <summary>Finds the class in the runtime assemblies; null when none holds it.</summary>
        public Type FindType(string className)
        {
            foreach (Assembly assembly in Assemblies)
            {
                Type type = assembly.GetType(className);
                if (type != null)
                    return type;
            }
            return null;
        }

        /// <summary>Creates an object of the named class from the runtime assemblies; null when none holds it.</summary>
        public object CreateObject(string className)
        {
            Type type = FindType(className);
            return type == null ? null : Activator.CreateInstance(type, true);
        }
    }
}
