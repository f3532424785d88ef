// Stand-in for ICSharpCode.Core (the add-in tree library): codons, their properties and
// conditions, and the interfaces that doozers, condition evaluators and commands implement.
// Written from its callers in this tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>The attributes of a codon or condition element; a missing key reads as "".</summary>
    public class Properties
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string key]
        {
            get
            {
                string value;
                return values.TryGetValue(key, out value) ? value : string.Empty;
            }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }
    }

    /// <summary>What happens to an item whose condition fails.</summary>
    public enum ConditionFailedAction
    {
        Nothing,
        Exclude,
        Disable
    }

    /// <summary>Evaluates the conditions registered under its name.</summary>
    public interface IConditionEvaluator
    {
        bool IsValid(object caller, Condition condition);
    }

    /// <summary>Builds the object a codon stands for.</summary>
    public interface IDoozer
    {
        /// <summary>True when the doozer evaluates the codon's conditions itself.</summary>
        bool HandleConditions { get; }

        object BuildItem(object caller, Codon codon, ArrayList subItems);
    }

    /// <summary>Builds the items of a submenu when the menu is built.</summary>
    public interface ISubmenuBuilder
    {
        ToolStripItem[] BuildSubmenu(Codon codon, object owner);
    }

    /// <summary>A &lt;Condition name="..." action="..."&gt; element around codons.</summary>
    public class Condition
    {
        public Condition(string name, Properties properties)
        {
            Name = name;
            Properties = properties;
            string action = properties["action"];
            Action = action.Length == 0 ? ConditionFailedAction.Exclude
                : (ConditionFailedAction)Enum.Parse(typeof(ConditionFailedAction), action, true);
        }

        public string Name { get; private set; }

        public Properties Properties { get; private set; }

        public ConditionFailedAction Action { get; private set; }

        public string this[string key]
        {
            get { return Properties[key]; }
        }

        /// <summary>Asks the evaluator registered under this condition's name.</summary>
        public bool IsValid(object caller)
        {
            IConditionEvaluator evaluator;
            if (!AddInTree.ConditionEvaluators.TryGetValue(Name, out evaluator))
                throw new InvalidOperationException("Condition evaluator " + Name + " not found.");
            return evaluator.IsValid(caller, this);
        }

        /// <summary>The strongest action among the conditions that fail (Exclude over Disable).</summary>
        public static ConditionFailedAction GetFailedAction(IEnumerable<Condition> conditions, object caller)
        {
            ConditionFailedAction result = ConditionFailedAction.Nothing;
            foreach (Condition condition in conditions)
            {
                if (condition.IsValid(caller))
                    continue;
                if (condition.Action == ConditionFailedAction.Exclude)
                    return ConditionFailedAction.Exclude;
                if (condition.Action == ConditionFailedAction.Disable)
                    result = ConditionFailedAction.Disable;
            }
            return result;
        }
    }

    /// <summary>One element of an add-in tree path; its element name picks the doozer.</summary>
    public class Codon
    {
        public Codon(AddIn addIn, string name, Properties properties, Condition[] conditions)
        {
            AddIn = addIn;
            Name = name;
            Properties = properties;
            Conditions = conditions;
        }

        public AddIn AddIn { get; private set; }

        public string Name { get; private set; }

        public string Id
        {
            get { return Properties["id"]; }
        }

        public Properties Properties { get; private set; }

        public Condition[] Conditions { get; private set; }

        public string this[string key]
        {
            get { return Properties[key]; }
        }

        /// <summary>
        /// Builds the item through the doozer named like the codon. When the doozer leaves the
        /// conditions to the tree, a codon whose conditions exclude it gives null.
        /// </summary>
        public object BuildItem(object caller, ArrayList subItems)
        {
            IDoozer doozer;
            if (!AddInTree.Doozers.TryGetValue(Name, out doozer))
                throw new InvalidOperationException("Doozer " + Name + " not found.");
            if (!doozer.HandleConditions && Condition.GetFailedAction(Conditions, caller) == ConditionFailedAction.Exclude)
                return null;
            return doozer.BuildItem(caller, this, subItems);
        }
    }

    /// <summary>A command run by a menu item or toolbar button built from a codon.</summary>
    public abstract class AbstractCommand
    {
        /// <summary>The object the menu was built for (a view, a pad or the workbench).</summary>
        public object Owner { get; set; }

        /// <summary>The codon that declared the command.</summary>
        public Codon Codon { get; set; }

        public abstract void Run();
    }

    public abstract class AbstractMenuCommand : AbstractCommand
    {
    }
}
