/*
 * Edits an XML file in place, changing the CONFIG entries under one BEHAVIORMETHOD. The arguments
 * are the file path, the method name, and then one or more operations, applied in order to a
 * single in-memory XmlDocument: "+name" adds an entry copied from a template, "-name" removes one,
 * and "old:new" renames one. The file is written once, after all operations; any exception is
 * printed, so a failure before Save writes nothing.
 */
using System;
using System.Xml;

namespace UpdateVersionControl
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // At least three arguments are required: the file, the method, and at least one
                // operation.
                if(args.Length == 0 || args.Length < 3)
                {
                    Console.WriteLine("Invalid args");
                    return;
                }

                string fileName = args[0];
                string methodName = args[1];

                var file = new System.IO.FileInfo(fileName);
                // Only the ReadOnly bit is cleared and other attributes are kept; otherwise Save
                // would fail on a read-only file.
                System.IO.File.SetAttributes(fileName,
                  file.Attributes & ~System.IO.FileAttributes.ReadOnly);

                var xmlDoc = new XmlDocument();
                xmlDoc.Load(fileName);

                for(int i = 2; i < args.Length; ++i)
                {
                    var appName = args[i];
                    if(appName.StartsWith("+"))
                    {
                        // Replace strips every "+", not just the leading one, so "+A+B" targets
                        // "AB". Removing any existing entry first means a repeated add leaves one
                        // entry, not duplicates.
                        var nodeExisted = xmlDoc.SelectSingleNode(string.Format("/EVENTS/BEHAVIORMETHOD[@name='{0}']/CONFIG[@AppName='{1}']", methodName, appName.Replace("+", "")));
                        if(nodeExisted != null)
                        {
                            nodeExisted.ParentNode.RemoveChild(nodeExisted);
                        }

                        // The entry whose AppName is "SydatoVault;" serves as the template. If the
                        // method has none, the add does nothing beyond the removal above and
                        // prints nothing.
                        var nodeSydatoVault = xmlDoc.SelectSingleNode(string.Format("/EVENTS/BEHAVIORMETHOD[@name='{0}']/CONFIG[@AppName='SydatoVault;']", methodName));
                        if(nodeSydatoVault != null)
                        {
                            // Clone copies the template's children too; the copy is appended at
                            // the end of the same BEHAVIORMETHOD.
                            var nodeNew = nodeSydatoVault.Clone();
                            nodeNew.Attributes["AppName"].Value = appName.Replace("+", "");
                            nodeSydatoVault.ParentNode.AppendChild(nodeNew);
                            Console.WriteLine(string.Format("为{0}增加域{1}", methodName, appName.Replace("+", "")));
                        }
                    }
                    else if(appName.StartsWith("-"))
                    {
                        // SelectSingleNode finds only the first match, so one "-" removes one
                        // entry even if duplicates exist.
                        var nodeExisted = xmlDoc.SelectSingleNode(string.Format("/EVENTS/BEHAVIORMETHOD[@name='{0}']/CONFIG[@AppName='{1}']", methodName, appName.Replace("-", "")));
                        if(nodeExisted != null)
                        {
                            nodeExisted.ParentNode.RemoveChild(nodeExisted);
                            Console.WriteLine(string.Format("为{0}删除域{1}", methodName, appName.Replace("-", "")));
                        }
                    }
                    else
                    {
                        // The argument must hold exactly one colon: "A:B" renames A to B, while
                        // "A" or "A:B:C" is skipped silently.
                        var subConfigs = appName.Split(':');
                        if (subConfigs.Length != 2)
                            continue;

                        var nodeExisted = xmlDoc.SelectSingleNode(string.Format("/EVENTS/BEHAVIORMETHOD[@name='{0}']/CONFIG[@AppName='{1}']", methodName, subConfigs[0]));
                        if (nodeExisted != null)
                        {
                            nodeExisted.Attributes["AppName"].Value = subConfigs[1];
                            Console.WriteLine(string.Format("为{0}修改域{1}", methodName, appName));
                        }
                    }
                }

                xmlDoc.Save(fileName);
            }
            catch(Exception e)
            {
                Console.WriteLine("UpdateVersionControl error:" + e.ToString());
            }
        }
    }
}
