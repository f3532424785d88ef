/*
 * Singleton that gives access to the current user's search settings and to the list of searchable
 * class names. SerachConfigs stores a "SerachConfigs" MetaData in the user's PrivateData on first
 * use, so callers always get back an object that is stored there. GetSearchClasses reads the Name
 * attribute of each SearchConfig/Classes/Class element in Config\SearchConfig.xml under the
 * application's config directory.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary;
using System.IO;
using System.Xml;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    internal class SearchConfigUtility
    {
        private SearchConfigUtility()
        {

        }

        /// <summary>
        /// Created eagerly when the type is initialised; the private constructor blocks any other
        /// instance.
        /// </summary>
        private static SearchConfigUtility mInstance = new SearchConfigUtility();

        public static SearchConfigUtility Instance
        {
            get
            {
                return SearchConfigUtility.mInstance;
            }
        }

        public MetaData SerachConfigs
        {
            get
            {
                MetaData serachConfig=null;
                // With no PrivateData yet, both the container and a new settings entry are created
                // and linked.
                if (EAPEntry.Instance.CurrentSession.CurUser.PrivateData == null)
                {
                    serachConfig = new MetaData("SerachConfigs");
                    EAPEntry.Instance.CurrentSession.CurUser.PrivateData = new MetaData();
                    EAPEntry.Instance.CurrentSession.CurUser.PrivateData.AddValue("SerachConfigs",
                        serachConfig);
                    return serachConfig;
                }
                serachConfig = EAPEntry.Instance.CurrentSession.CurUser.PrivateData.GetValue("SerachConfigs") as MetaData;
                // When PrivateData exists but has no usable entry, a new one is added to it.
                if (serachConfig == null)
                {
                    serachConfig = new MetaData("SerachConfigs");
                    EAPEntry.Instance.CurrentSession.CurUser.PrivateData.AddValue("SerachConfigs",
                       serachConfig);
                }
                return serachConfig;
            }
        }

        public List<string> GetSearchClasses()
        {
            List<string> classes = new List<string>();
            string mtStructConfigFile = Path.Combine(Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, "Config"), "SearchConfig.xml");
            // A missing config file gives an empty list.
            if(File.Exists(mtStructConfigFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(mtStructConfigFile);
                foreach (XmlNode node in doc.SelectNodes("SearchConfig/Classes/Class"))
                {
                    // A Class element without a Name attribute makes this line throw.
                    classes.Add(node.Attributes["Name"].Value);
                }
            }
            return classes;
        }

    }
}
