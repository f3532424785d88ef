/*
 * Reads an icon definition XML file, found through registry settings, into one IconItem per Item
 * element, keyed by the element's name. Each item keeps the item's own icon index plus a map from
 * state name to icon index, built from the item's enabled Icon children.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
   
    public class IconItem
    {
        public IconItem()
        {
            this.StateIcons = new Dictionary<string, int>();
        }

        public IconItem(string name, int index) : this()
        {
            this.ClassName = name;
            this.Index = index;
        }

        /// <summary>
        /// A repeated state name overwrites the earlier index instead of throwing, so the last one
        /// wins.
        /// </summary>
        public void Add(string state, int index)
        {
            if (this.StateIcons.ContainsKey(state))
            {
                this.StateIcons[state] = index;
            }
            else
            {
                this.StateIcons.Add(state, index);
            }
        }

        public static Dictionary<string, IconItem> GetItems()
        {
            Dictionary<string, IconItem> dictionary = new Dictionary<string, IconItem>();
            RegistryKey localMachine = Registry.LocalMachine;
            // Uses the first subkey under the PLM key and its CAXAVAULT Profile_PATH value, then
            // goes up two directory levels; for example, C:\A\B\profile becomes
            // C:\A\Syscfg\Commcfg\caxavault\icondefine.xml.
            string str = Path.Combine(Directory.GetParent(localMachine.OpenSubKey(string.Format(@"SOFTWARE\SYDATO\SYDATO PLM\{0}\CAXAVAULT", localMachine.OpenSubKey(@"SOFTWARE\SYDATO\SYDATO PLM").GetSubKeyNames()[0])).GetValue("Profile_PATH").ToString()).Parent.FullName, @"Syscfg\Commcfg\caxavault\icondefine.xml");
            XmlDocument document = new XmlDocument();
            document.Load(str);
            foreach (XmlNode node in document.GetElementsByTagName("Item"))
            {
                IconItem item = new IconItem(node.Attributes["name"].Value, int.Parse(node.Attributes["index"].Value));
                // Only Icon children with enable="true" become states.
                foreach (XmlNode node2 in node.SelectNodes("Icon[@enable=\"true\"]"))
                {
                    item.Add(node2.Attributes["name"].Value, int.Parse(node2.Attributes["index"].Value));
                }
                // Two Item elements with the same name make Add throw.
                dictionary.Add(node.Attributes["name"].Value, item);
            }
            return dictionary;
        }

        public string ClassName { get; set; }

        public int Index { get; set; }

        public Dictionary<string, int> StateIcons { get; set; }
    }
}   
