/*
 * Test support singleton that reads paths of sample CAD files from TestConfig.xml and logs results
 * in the configured work directory. The configuration is loaded once, when the static instance is
 * created. It uses the Config element whose name matches the running application's name. Log
 * appends one formatted line per call, and Warning and Result format their text before logging it.
 */
using System.Xml;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class TestHelper
    {

        /// <summary>
        /// Created during type initialization, so a failure in LoadConfig surfaces as a
        /// TypeInitializationException the first time Instance is used. Such failures include a
        /// missing file, node or attribute.
        /// </summary>
        private static TestHelper helper = new TestHelper();

        private TestHelper()
        {
            LoadConfig();
        }

        private void LoadConfig()
        {
            XmlDocument xDoc = new XmlDocument();
            // The relative path is resolved against the process's current directory.
            xDoc.Load("TestConfig.xml");

            WorkDirectory = xDoc.DocumentElement.Attributes["WorkDirectory"].Value;

            XmlNode node = xDoc.SelectSingleNode(string.Format("/Configs/Config[@name='{0}']", EAPEntry.Instance.ApplicationName));

            // Each item's value attribute is joined to WorkDirectory. As with Path.Combine, a
            // value that is already an absolute path replaces the directory.
            PartOne = Path.Combine(WorkDirectory, node.SelectSingleNode("Item[@name='PartOne']").Attributes["value"].Value);
            PartTwo = Path.Combine(WorkDirectory, node.SelectSingleNode("Item[@name='PartTwo']").Attributes["value"].Value);
            PartOneRename = Path.Combine(WorkDirectory, node.SelectSingleNode("Item[@name='PartOneRename']").Attributes["value"].Value);
            PartOneSaveAs = Path.Combine(WorkDirectory, node.SelectSingleNode("Item[@name='PartOneSaveAs']").Attributes["value"].Value);

            Product = Path.Combine(WorkDirectory, node.SelectSingleNode("Item[@name='Product']").Attributes["value"].Value);

            // The old log and any leftover renamed part are deleted so each run starts without
            // earlier output.
            if (File.Exists(Path.Combine(WorkDirectory, "log.txt")))
            {
                File.Delete(Path.Combine(WorkDirectory, "log.txt"));
            }

            if (File.Exists(Path.Combine(WorkDirectory, PartOneRename)))
            {
                File.Delete(Path.Combine(WorkDirectory, PartOneRename));
            }
        }

        public static TestHelper Instance
        {
            get { return helper; }
        }

        public string WorkDirectory
        {
            get;
            set;
        }

        public void Log(string message, params object[] paras)
        {
            // File.AppendText creates the file if needed, so the first call after startup begins a
            // new log.
            using (StreamWriter sw = File.AppendText(Path.Combine(WorkDirectory, "Log.txt")))
            {
                sw.WriteLine(string.Format(message, paras));
                sw.Flush();
                sw.Close();
            }
        }

        public void Warning(string method, string message)
        {
            // PadLeft adds asterisks on the left only up to 50 characters. A 20-character line
            // gets 30, and a line of 50 or more gets none.
            Log(string.Format("警告：{0}. Reason:{1}", method, message).PadLeft(50, '*'));
        }

        public void Result(string method, bool result, string reason)
        {
            Log(string.Format("{0}: {1}. Reason:{2}", method, result ? "成功" : "失败", reason).PadLeft(50, '*'));
        }
        /// <summary>
        /// Shortcut that logs success with an empty reason.
        /// </summary>
        public void Result(string method)
        {
            Result(method, true, "");
        }

        public void Message(string message)
        {
            ExMessage.Information(message);
        }

        public string PartOne
        {
            get;
            private set;
        }

        public string PartTwo
        {
            get;
            private set;
        }

        public string Product
        {
            get;
            private set;
        }

        public string PartOneSaveAs
        {
            get;
            private set;
        }

        public string PartOneRename
        {
            get;
            private set;
        }
    }
}
