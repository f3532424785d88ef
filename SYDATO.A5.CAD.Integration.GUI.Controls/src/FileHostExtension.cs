/*
 * Extension methods that link database object nodes to CAD files: QueryDocuments searches down
 * from a host object for document nodes, and UpdateFile copies a node's attribute values onto a
 * CAD file's properties. UpdateFile gets its attribute-to-property name map from
 * GetPropertyMapping, which reads an XML configuration file and filters it by the file's
 * extension. Two pieces of static state are shared: UpdateFile consumes the last node in
 * UpdateFilePropertyDialog.this_ObjNode, and it appends messages to CannotUpdatedFiles, which no
 * code here clears.
 */
using System;
using IDictionary = SYDATO.A5.CAD.Integration.Common.IDictionary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Extension.FileName;
using SYDATO.A5.CAD.Integration.GUI.Controls.Dialog;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    static class FileHostExtension
    {
        /// <summary>
        /// 查询绑定的文档，如果className为空则查询所有的Document本身和子类
        /// </summary>
        public static IEnumerable<IGalvazoObjectNode> QueryDocuments(this IGalvazoObject host, string className = "")
        {
            bool queryAllDocument = string.IsNullOrEmpty(className);
            // With no className it queries "Document" and keeps leaves whose class's superclass is
            // named Document; otherwise it keeps leaves whose own class name matches, ignoring
            // case; both cases drop leaves where IsReferenceLink() is not 0.
            return host.QueryDown(queryAllDocument ? "Document" : className, true, queryAllDocument).GetLeafNodes(each => queryAllDocument ? ((IGalvazoClassBase)each.Entity.RefClass.SuperClass).ClassName.Equals("Document", StringComparison.OrdinalIgnoreCase) && each.Link.IsReferenceLink() == 0 : ((IGalvazoObjectBase)each.Entity).ClassName.Equals(className, StringComparison.OrdinalIgnoreCase) && each.Link.IsReferenceLink() == 0);
        }

        /// <summary>
        /// 更新文件属性
        /// </summary>
        /// <param name="part">数据库节点</param>
        /// <param name="file">文件</param>
        public static bool UpdateFile(this IGalvazoObject part,ICxCADFile file)
        {
            #region  最后一个节点是用户选出来的,这个数据库节点是真实的,直接取出来
            int checkCount = 0;
            // Any exception while reading the count is swallowed, leaving checkCount at 0, so the
            // passed-in part is used.
            try
            {
                checkCount = UpdateFilePropertyDialog.this_ObjNode.Count;
            }
            catch (Exception) { }

            if (checkCount > 0)
            {
                // The newest entry overrides the caller's part and is removed, so each call
                // consumes one entry from the end of the shared list.
                IGalvazoObject temp = UpdateFilePropertyDialog.this_ObjNode[checkCount - 1];
                if (temp != null)
                {
                    part = temp;
                    UpdateFilePropertyDialog.this_ObjNode.Remove(temp);
                }
            }
            #endregion

            #region 文件不存在时直接退出
            if (part == null || file == null)
            {
                return false;
            }
            #endregion

            try
            {
                bool isChange = true;

                if (part == null || file == null)
                {
                    return false;
                }

                // Creo/ProE files get all mapped values in a single UpdateBlockTitle call, keyed
                // by file property name, and this branch returns true whenever no exception is
                // thrown.
                if (EAPEntry.Instance.ApplicationName ==  "SYDATO Creo AddOn" || EAPEntry.Instance.ApplicationName ==  "SYDATO ProE AddOn")
                {
                    var isAssemblyFile = file.FileType.ToUpper().Contains("ASM");
                    var isPartFile = file.FileType.ToUpper().Contains("PRT");
                    var dict = GetPropertyMapping(file.FullName);
                    IDictionary updateDict = new SYDATO.A5.Collection.Dictionary();
                    foreach (var item in dict)
                    {
                        if (part.RawClass.AttributeExists(item.Key))
                        {
                            updateDict.Add(item.Value, part.GetValueAsString(item.Key));
                        }
                    }
                    file.UpdateBlockTitle(updateDict);
                    return isChange;
                }

                ICxCADRetrieveError error;
                // For other applications the file must retrieve as a part or assembly; otherwise a
                // message is recorded in CannotUpdatedFiles and false is returned.
                if (!file.Retrieve(out error).IsPartOrAssembly)
                {
                    CannotUpdatedFiles.Add(file.Name + "文件不支持属性填写");
                    return false;
                }

                var dictionary = GetPropertyMapping(file.FullName);
                foreach (KeyValuePair<string, string> keyValuePair in dictionary)
                {
                    if (part.RawClass.AttributeExists(keyValuePair.Key))
                    {
                        // The &= keeps writing the remaining properties after a failure: with
                        // three mapped attributes where the second write fails, the third is still
                        // written but the result is false.
                        isChange &= file.UpdataProperty(keyValuePair.Value, part.GetValueAsString(keyValuePair.Key));
                    }
                }

                return isChange;
            }
            catch (Exception)
            {

            }
            // Reached only when an exception was caught, such as a failed XML load in
            // GetPropertyMapping.
            return false;
        }

        /// <summary>
        /// 获取属性映射关系
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        static Dictionary<string, string> GetPropertyMapping(this string fileName)
        {
            // A null or empty fileName leaves the extension empty, which makes every MAP node pass
            // the filter below.
            string extension = string.Empty;

            if (!string.IsNullOrEmpty(fileName))
                extension = fileName.GetExtension();

            var dictionary = new Dictionary<string, string>();
            var xmldoc = new System.Xml.XmlDocument();
            // With no resolver, the loader does not fetch external resources such as DTDs
            // referenced by the file.
            xmldoc.XmlResolver = null;
            xmldoc.Load(Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, @"Syscfg\CommAppcfg", "3dpropnamemap.xml"));
            var mapNodeList = xmldoc.SelectNodes("/MAPS/MAP");
            foreach (System.Xml.XmlNode mapNode in mapNodeList)
            {
                // A MAP node applies when there is no extension, when it has no filefilter
                // attribute, or when its filefilter equals the extension, ignoring case.
                if (string.IsNullOrEmpty(extension) || mapNode.Attributes["filefilter"] == null || extension.Equals(mapNode.Attributes["filefilter"].InnerText, StringComparison.OrdinalIgnoreCase))
                {
                    // Nodes marked with Class "Document" are skipped; nodes with no Class
                    // attribute are kept.
                    if (mapNode.Attributes["Class"] == null || !"Document".Equals(mapNode.Attributes["Class"].InnerText, StringComparison.OrdinalIgnoreCase))
                    {
                        // The moniker and name attributes are read without null checks, so a node
                        // lacking either throws.
                        var moniker = mapNode.Attributes["moniker"].InnerText;
                        if (!dictionary.ContainsKey(moniker))
                        {
                            dictionary.Add(moniker, mapNode.Attributes["name"].InnerText);
                        }
                        else
                        {
                            // When monikers repeat, the later node wins: monikers X→A then X→B
                            // leave X mapped to B.
                            dictionary[moniker] = mapNode.Attributes["name"].InnerText;
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 设置属性出错的文件
        /// </summary>
        public static List<string> CannotUpdatedFiles = new List<string>();
    }
}
