/*
 * Gives the program one lazily created engine and passes application initialization on to
 * EAPEntry. The nested class's static constructor builds the engine the first time Instance is
 * read. A private routine reads a resource listing XML from the configuration directory and
 * registers each listed assembly's images as neutral images.
 */
using System.IO;
using System.Resources;
using System.Reflection;
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary;
using System.Xml;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class EAPUIEngine
    {
        /// <summary>
        /// The static constructor runs only when Nested.server is first read, so the engine is
        /// created on the first Instance access.
        /// </summary>
        class Nested
        {
            //static参数Nested只能被引擎访问
            internal static readonly EAPUIEngine server;
            static Nested()
            {
                server = new EAPUIEngine();
            }
        }
        
        /// <summary>
        /// Because the constructor is private, Instance is the only way to get the engine.
        /// </summary>
        private EAPUIEngine(){}

        public static EAPUIEngine Instance
        {
            get
            {
                return Nested.server;
            }
        }
        public void Initilize( string applicationName)
        {
           EAPEntry.Instance.Initialize(applicationName,false);
        }
        private void LoadResource()
        {
            XmlDocument doc = new XmlDocument();
            // If the listing file is missing, nothing is registered.
            if (!File.Exists(Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, "data\\resources\\resources.xml"))) return;
            doc.Load(Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory,"data\\resources\\resources.xml"));
            XmlNodeList nodeList = doc.GetElementsByTagName("Resource");
            string resFile = string.Empty;
            foreach (XmlNode node in nodeList)
            {
                // Each Resource element's file attribute is resolved inside the same
                // data\resources folder, and entries whose file does not exist are skipped.
                resFile = Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory,"data\\resources\\"+node.Attributes["file"].Value);
                if (File.Exists(resFile))
                {
                    // The name attribute is the base name the ResourceManager looks up in the
                    // assembly loaded from that file.
                    ResourceService.RegisterNeutralImages(new ResourceManager(node.Attributes["name"].Value, Assembly.LoadFrom(resFile)));
                }
            }
            doc.Clone();
        }

    }
}
