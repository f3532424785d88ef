using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Config
{
    /// <summary>
    /// One node of a tree configuration: the class it shows, the link class that leads to it from
    /// its parent, the link class that nests it in itself (a folder in a folder), and its children.
    /// A root node may name the object it shows (Value, an object id).
    /// </summary>
    public class NodeConfig
    {
        private readonly List<NodeConfig> children = new List<NodeConfig>();

        public string ClassName { get; set; }

        public string LinkClassName { get; set; }

        public string NestLinkClassName { get; set; }

        public string Value { get; set; }

        public bool Hidden { get; set; }

        /// <summary>The configuration whose children a node of this one gets (itself, or the nesting node).</summary>
        public NodeConfig Target { get; set; }

        public bool IsNestedNode { get { return !string.IsNullOrEmpty(NestLinkClassName); } }

        /// <summary>The child nodes, with the node itself again (through its nest link) when it nests.</summary>
        public List<NodeConfig> Children
        {
            get
            {
                if (!IsNestedNode) return children;
                List<NodeConfig> all = new List<NodeConfig> { new NodeConfig { ClassName = ClassName, LinkClassName = NestLinkClassName, Target = this, Hidden = true } };
                all.AddRange(children);
                return all;
            }
        }

        internal List<NodeConfig> OwnChildren { get { return children; } }

        public IGalvazoClass GetClass()
        {
            return EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(ClassName) as IGalvazoClass;
        }

        public IGalvazoLinkClass GetNestLinkClass()
        {
            return EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(NestLinkClassName) as IGalvazoLinkClass;
        }
    }

    /// <summary>A tree the pads show: its name, caption, icon and root nodes.</summary>
    public class TreeConfig
    {
        public TreeConfig()
        {
            Roots = new List<NodeConfig>();
        }

        public string TreeName { get; set; }

        public string ExternalName { get; set; }

        public string IconPath { get; set; }

        public List<NodeConfig> Roots { get; private set; }
    }

    /// <summary>
    /// Reads the tree configurations from EntityTreeConfig.xml (in the EAP configuration folder,
    /// else the one shipped beside this assembly):
    /// &lt;Trees&gt;&lt;Tree name externalName icon&gt;&lt;Node class link nestLink value hidden&gt;...
    /// </summary>
    public class EntityTreeConfigHelper
    {
        public const string FileName = "EntityTreeConfig.xml";

        private static EntityTreeConfigHelper instance;
        private Dictionary<string, TreeConfig> trees;

        public static EntityTreeConfigHelper Instance
        {
            get { return instance ?? (instance = new EntityTreeConfigHelper()); }
        }

        private Dictionary<string, TreeConfig> Trees
        {
            get
            {
                if (trees == null) trees = Load();
                return trees;
            }
        }

        public TreeConfig GetConfig(string treeName)
        {
            TreeConfig config;
            return Trees.TryGetValue(treeName, out config) ? config : null;
        }

        /// <summary>Every node of every tree that shows the class.</summary>
        public List<NodeConfig> GetNode(string className)
        {
            List<NodeConfig> found = new List<NodeConfig>();
            foreach (TreeConfig tree in Trees.Values)
                Collect(tree.Roots, className, found);
            return found;
        }

        private static void Collect(IEnumerable<NodeConfig> nodes, string className, List<NodeConfig> found)
        {
            foreach (NodeConfig node in nodes)
            {
                if (node.ClassName == className) found.Add(node);
                Collect(node.OwnChildren, className, found);
            }
        }

        private static Dictionary<string, TreeConfig> Load()
        {
            Dictionary<string, TreeConfig> result = new Dictionary<string, TreeConfig>();
            string file = Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, FileName);
            if (!File.Exists(file))
                file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(EntityTreeConfigHelper).Assembly.CodeBase).LocalPath), "Config", FileName);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement tree in doc.SelectNodes("/Trees/Tree"))
            {
                TreeConfig config = new TreeConfig
                {
                    TreeName = tree.GetAttribute("name"),
                    ExternalName = tree.GetAttribute("externalName"),
                    IconPath = tree.GetAttribute("icon")
                };
                foreach (XmlElement node in tree.SelectNodes("Node"))
                    config.Roots.Add(ReadNode(node));
                result[config.TreeName] = config;
            }
            return result;
        }

        private static NodeConfig ReadNode(XmlElement element)
        {
            NodeConfig node = new NodeConfig
            {
                ClassName = element.GetAttribute("class"),
                LinkClassName = element.GetAttribute("link"),
                NestLinkClassName = element.GetAttribute("nestLink"),
                Value = element.GetAttribute("value"),
                Hidden = element.GetAttribute("hidden") == "true"
            };
            node.Target = node;
            foreach (XmlElement child in element.SelectNodes("Node"))
                node.OwnChildren.Add(ReadNode(child));
            return node;
        }
    }
}
