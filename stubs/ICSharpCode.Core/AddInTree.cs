// Stand-in for ICSharpCode.Core (the add-in tree library): the tree of paths that the loaded
// .addin files fill, the doozers and condition evaluators, and building items from a path.
// Written from its callers in this tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ICSharpCode.Core
{
    /// <summary>The codons registered under one path, in file order.</summary>
    public class AddInTreeNode
    {
        public AddInTreeNode(string path)
        {
            Path = path;
            Codons = new List<Codon>();
        }

        public string Path { get; private set; }

        public List<Codon> Codons { get; private set; }

        /// <summary>
        /// Builds each codon, passing it the items built from its own child path. Codons that
        /// build nothing (excluded by a condition) are left out.
        /// </summary>
        public ArrayList BuildChildItems(object caller)
        {
            ArrayList items = new ArrayList();
            foreach (Codon codon in Codons)
            {
                ArrayList subItems = null;
                AddInTreeNode child = AddInTree.GetTreeNode(Path + "/" + codon.Id, false);
                if (child != null)
                    subItems = child.BuildChildItems(caller);
                object item = codon.BuildItem(caller, subItems);
                if (item != null)
                    items.Add(item);
            }
            return items;
        }
    }

    public static class AddInTree
    {
        private static readonly Dictionary<string, AddInTreeNode> nodes = new Dictionary<string, AddInTreeNode>();
        private static readonly List<AddIn> addIns = new List<AddIn>();

        public static readonly Dictionary<string, IDoozer> Doozers = new Dictionary<string, IDoozer>();
        public static readonly Dictionary<string, IConditionEvaluator> ConditionEvaluators = new Dictionary<string, IConditionEvaluator>();

        static AddInTree()
        {
            Doozers["Class"] = new ClassDoozer();
            Doozers["MenuItem"] = new MenuItemDoozer();
            Doozers["ToolbarItem"] = new MenuItemDoozer();
            Doozers["FileType"] = new FileTypeDoozer();
        }

        public static IList<AddIn> AddIns
        {
            get { return addIns.AsReadOnly(); }
        }

        /// <summary>Loads an .addin file: registers its doozers and evaluators, then its codons.</summary>
        public static AddIn Load(string fileName)
        {
            AddIn addIn = AddIn.Load(fileName);
            foreach (KeyValuePair<string, string> entry in addIn.DoozerClasses)
                Doozers[entry.Key] = (IDoozer)Create(addIn, entry.Value);
            foreach (KeyValuePair<string, string> entry in addIn.EvaluatorClasses)
                ConditionEvaluators[entry.Key] = (IConditionEvaluator)Create(addIn, entry.Value);
            foreach (KeyValuePair<string, Codon> entry in addIn.Codons)
            {
                AddInTreeNode node = GetTreeNode(entry.Key, false);
                if (node == null)
                {
                    node = new AddInTreeNode(entry.Key);
                    nodes.Add(entry.Key, node);
                }
                node.Codons.Add(entry.Value);
            }
            addIns.Add(addIn);
            return addIn;
        }

        private static object Create(AddIn addIn, string className)
        {
            object result = addIn.CreateObject(className);
            if (result == null)
                throw new TypeLoadException("Class " + className + " of " + addIn.FileName + " not found.");
            return result;
        }

        public static bool ExistsTreeNode(string path)
        {
            return nodes.ContainsKey(path.TrimEnd('/'));
        }

        public static AddInTreeNode GetTreeNode(string path, bool throwOnNotFound)
        {
            AddInTreeNode node;
            if (nodes.TryGetValue(path.TrimEnd('/'), out node))
                return node;
            if (throwOnNotFound)
                throw new KeyNotFoundException("Add-in tree path " + path + " not found.");
            return null;
        }

        /// <summary>The items built from the codons under the path; empty when the path is missing and throwOnNotFound is false.</summary>
        public static ArrayList BuildItems(string path, object caller, bool throwOnNotFound)
        {
            AddInTreeNode node = GetTreeNode(path, throwOnNotFound);
            return node == null ? new ArrayList() : node.BuildChildItems(caller);
        }

        public static ArrayList BuildItems(string path, object caller)
        {
            return BuildItems(path, caller, true);
        }
    }

    /// <summary>&lt;Class id=".." class=".."/&gt;: an object of the class.</summary>
    internal class ClassDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return false; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return codon.AddIn.CreateObject(codon["class"]);
        }
    }
}
