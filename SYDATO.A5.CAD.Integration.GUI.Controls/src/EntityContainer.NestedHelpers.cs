/*
 * Nested helpers for the entity container turn .prt drawing files into .jt output with external
 * converters, read retrieve results from XML, and locate mapping files through the registry.
 * LWFilesCreator runs a converter found two folders above the executable. It then either renames
 * and zips everything in TempDir, or leaves the raw output in TransferDir. The static TempDir and
 * TransferDir are deleted and recreated on every call, so overlapping conversions into the same
 * folder overwrite each other. The transfer path starts its converter through the DLLCPP interop
 * declarations. The two public commands open workbench pads when a master is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Core;
using SYDATO.A5.CAD.Integration.GUI.Core.Files;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary.Session.Auth;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public partial class EntityContainer : IEntityContainer, IClipboardHandler,
         IEAPAuthoorityObjectHandler, IEntityBaseBehavior, IFileHostContainer, IFileHost, IFileMasterContainer, IFileLifecycleHandler
    {
        #region 资源输出功能

        /// <summary>
        /// 输出功能
        /// </summary>
        internal class LWFilesCreator
        {
            /// <summary>
            /// 记录log的文件
            /// </summary>
            private string logFile = string.Empty;

            /// <summary>
            /// ini文件全路径
            /// </summary>
            private string IniFilePath = string.Empty;

            /// <summary>
            /// temp目录
            /// </summary>
            public static string TempDir = @"C:\LWVault\temp";

            /// <summary>
            /// transfer目录
            /// </summary>
            public static string TransferDir = @"C:\LWVault\transfer";

            /// <summary>
            /// Win32 call that copies the value of key in section of the ini file into retVal, up
            /// to size characters, and returns how many characters it copied.
            /// </summary>
            [DllImport("kernel32")]
            public static extern int GetPrivateProfileString(
                string section, string key, string def, StringBuilder retVal, int size, string filePath);
            /// <summary>
            /// 从ini文件中读取数据
            /// </summary>
            /// <param name="Section">块名</param>
            /// <param name="Key">键</param>
            /// <returns>值</returns>
            private string ReadInivalue(string Section, string Key)
            {
                // Holds 1024 characters, and the same number is passed as the size, so longer
                // values come back cut short.
                StringBuilder temp = new StringBuilder(1024);
                // A missing key yields the empty default and a count of 0, so this method returns
                // string.Empty for both missing and empty values.
                if (GetPrivateProfileString(Section, Key, "", temp, 1024, IniFilePath) > 0)
                {
                    return temp.ToString();
                }
                return string.Empty;
            }
            /// <summary>
            /// 创建并压缩JT文件
            /// </summary>
            /// <param name="filename">要转换的文件</param>
            /// <returns>.zip全名</returns>
            public string CreateJTFile(string filename)
            {
                try
                {
                    // Swaps the last extension for .zip, e.g. "C:\w\a.prt" gives "C:\w\a.zip". A
                    // name with no '.' makes Substring(0, -1) throw, which the catch turns into an
                    // empty result.
                    string zipFileName = filename.Substring(0, filename.LastIndexOf('.')) + ".zip";

                    // Two levels above the executable, e.g. "C:\P\bin\app.exe" gives "C:\P". The
                    // UGII, PVTRANS and DXFDWG folders are looked up under it.
                    string path = Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName;
                    string exePath = string.Empty;
                    string args = string.Empty;
                    // Clearing TempDir keeps output from an earlier file out of this zip, because
                    // every file left in TempDir is compressed below.
                    if (Directory.Exists(TempDir))
                    {
                        Directory.Delete(TempDir, true);
                    }
                    Directory.CreateDirectory(TempDir);
                    // One Process object serves whichever branch runs. Input that is not .prt
                    // starts nothing.
                    Process pCATPRTTOJT = new Process();
                    //NX的zip文件
                    if ((!filename.ToLower().Substring(filename.LastIndexOf("\\") + 1).Contains("dwg")) && filename.ToLower().EndsWith(".prt"))
                    {
                        // Reached when the lower-cased name after the last backslash lacks "dwg"
                        // and the path ends in ".prt".
                        exePath = Path.Combine(path, "UGII", @"run_ugtopv.bat");
                        // When the batch file is absent, each file in PVTRANS is copied into UGII
                        // unless a file of that name is already there. A missing PVTRANS folder
                        // throws, which lands in the catch.
                        if (!File.Exists(exePath))
                        {
                            string[] strwString = Directory.GetFiles(path + "\\" + @"PVTRANS");
                            foreach (string fwPath in strwString)
                            {

                                string wmatches = fwPath.Substring(fwPath.LastIndexOf("\\") + 1);
                                if (!File.Exists(path + "\\" + @"UGII\" + wmatches))
                                {
                                    File.Copy(fwPath, path + "\\" + @"UGII\" + wmatches);
                                }


                            }
                        }
                        // The input path, the tessUG.config file and the output folder are each
                        // quoted so paths with spaces survive. Forcing output into TempDir puts
                        // the results where the zip step reads them.
                        args = "\"" + filename + "\" -config=\"" + path + @"\PVTRANS\tessUG.config" + "\"" +
                                 " -force_output_dir=\"" + TempDir + "\"" +
                                 " -generate_assy_jt";
                        pCATPRTTOJT.StartInfo = new ProcessStartInfo(exePath, args);
                        pCATPRTTOJT.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        pCATPRTTOJT.Start();
                        // Waits with no timeout, so the caller is blocked until the converter
                        // exits. Only then are its files complete for the rename and zip steps.
                        pCATPRTTOJT.WaitForExit();
                        pCATPRTTOJT.Close();
                    }
                    //UG的dwg文件
                    else if (filename.ToLower().Substring(filename.LastIndexOf("\\") + 1).Contains("dwg") && filename.ToLower().EndsWith(".prt"))
                    {
                        // Used for .prt files whose name contains "dwg". It is seeded from the
                        // DXFDWG folder in the same way when missing.
                        exePath = Path.Combine(path, "UGII", @"dxfdwg.exe");
                        if (!File.Exists(exePath))
                        {
                            string[] strwString = Directory.GetFiles(path + "\\" + @"DXFDWG");
                            foreach (string fwPath in strwString)
                            {

                                string wmatches = fwPath.Substring(fwPath.LastIndexOf("\\") + 1);
                                if (!File.Exists(path + "\\" + @"UGII\" + wmatches))
                                {
                                    File.Copy(fwPath, path + "\\" + @"UGII\" + wmatches);
                                }


                            }
                        }
                        int pos = filename.LastIndexOf("\\");
                        // E.g. "C:\w\A_dwg.prt" gives TempDir\A_dwg.dwg, and targetFile2 becomes
                        // TempDir\A_dwg.jt. Replace changes every ".prt" or ".PRT" in the name,
                        // not only the extension.
                        string targetFile = TempDir + "\\" + filename.Substring(pos + 1).Replace(@".prt", ".dwg").Replace(@".PRT", ".dwg");
                        string targetFile2 = targetFile.Replace(@".dwg", ".jt").Replace(@".DWG", ".jt");
                        byte[] bins = new byte[8];
                        // Writes eight zero bytes at the .jt path before the converter runs. That
                        // file then sits in TempDir and is zipped together with the .dwg output.
                        File.WriteAllBytes(targetFile2, bins);
                        // This converter takes its input and output as i= and o= pairs rather than
                        // as positional arguments.
                        args = "i=\"" + filename + "\" o=\"" + targetFile + "\"";
                        pCATPRTTOJT.StartInfo = new ProcessStartInfo(exePath, args);
                        pCATPRTTOJT.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        pCATPRTTOJT.Start();
                        pCATPRTTOJT.WaitForExit();
                        pCATPRTTOJT.Close();
                    }
                    // Runs after either branch and before zipping, so a renamed .jt goes into the
                    // archive under its source-derived name.
                    ConvertDesJTNameIndex(filename);
                    // TempDir was just recreated, so this is normally true. If no converter ran,
                    // the file list is empty but the zip call still happens.
                    if (Directory.Exists(TempDir))
                    {
                        string[] files = Directory.GetFiles(TempDir);
                        //调C#底层的zip方法压缩
                        SYDATO.A5.EAP.CommonLibrary.EAPEntry.Instance.CurrentSession.DocumentManager.ZipLWFiles(files, zipFileName);
                        
                        return zipFileName;
                    }
                    else
                    {
                        return string.Empty;
                    }

                }
                catch (Exception ex)
                {
                    // Any failure, including a failed copy, a failed process start or a failed
                    // zip, shows the full exception text and returns empty. Callers must treat ""
                    // as no archive.
                    ExMessage.Information(ex.ToString());
                    return string.Empty;
                }
            }

            /// <summary>
            /// Renames the converter's output from the underscored name it is expected to have to
            /// the source file's own name with a .jt extension. A rename happens only when that
            /// exact underscored file exists.
            /// </summary>
            private void ConvertDesJTNameIndex(string filename)
            {
                // Without TempDir there is nothing to rename. The method simply returns.
                if (!Directory.Exists(TempDir))
                {
                    return;
                }
                string[] files = Directory.GetFiles(TempDir);
                int pos = filename.LastIndexOf("\\");
                string tfile = filename.Substring(pos + 1).Replace(@".prt", ".jt").Replace(@".PRT", ".jt");
                // E.g. "my part-1.v2.prt" gives tfile "my part-1.v2.jt". Spaces and dashes become
                // underscores, giving "my_part_1.v2.jt".
                string desJTNameIndex = tfile.Replace(' ', '_').Replace('-', '_');
                pos = desJTNameIndex.LastIndexOf('.');
                // Dots before the final one become underscores, so the example ends as
                // "my_part_1_v2.jt", the name looked for in TempDir.
                desJTNameIndex = desJTNameIndex.Substring(0, pos).Replace('.', '_') + ".jt";
                string filenameIndex = TempDir + "\\" + desJTNameIndex;
                for (int i = 0; i < files.Length; i++)
                {
                    // Plain ordinal string equality, so it matches only when case and separators
                    // agree with what GetFiles returned.
                    if (files[i] == filenameIndex)
                    {
                        // If a file with the target name already exists, it is kept and the
                        // underscored file stays as it is.
                        if (File.Exists(TempDir + "\\" + tfile))
                        {
                            break;
                        }
                        // Renames the underscored file to the source-derived name, e.g.
                        // my_part_1_v2.jt becomes "my part-1.v2.jt".
                        File.Move(files[i], TempDir + "\\" + tfile);
                        break;
                    }
                }
                return;
            }

            /// <summary>
            /// 创建JT文件到transfer目录
            /// </summary>
            /// <param name="filename">要转换的文件</param>
            internal void CreateJTFileToTransferDir(string filename)
            {
                // Runs the same conversions into TransferDir, but starts the process through
                // ShellExecuteEx, then does no rename and no zip. There is no catch, so exceptions
                // reach the caller.
                string exePath = string.Empty;
                string args = string.Empty;

                string path = Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName;
                // TransferDir is emptied first, so only this file's output is left there
                // afterwards.
                if (Directory.Exists(TransferDir))
                {
                    Directory.Delete(TransferDir, true);
                }
                Directory.CreateDirectory(TransferDir);
                //NX的zip文件
                if (!(filename.ToLower().Substring(filename.LastIndexOf("\\") + 1).Contains("dwg")) && filename.ToLower().EndsWith(".prt"))
                {
                    exePath = Path.Combine(path, "UGII", @"run_ugtopv.bat");
                    if (!File.Exists(exePath))
                    {
                        // Same seeding from PVTRANS as in CreateJTFile, with the folder path built
                        // by Path.Combine.
                        string[] strwString = Directory.GetFiles(Path.Combine(path, @"PVTRANS"));
                        foreach (string fwPath in strwString)
                        {

                            string wmatches = fwPath.Substring(fwPath.LastIndexOf("\\") + 1);
                            if (!File.Exists(path + "\\" + @"UGII\" + wmatches))
                            {
                                File.Copy(fwPath, path + "\\" + @"UGII\" + wmatches);
                            }


                        }
                    }
                    // Same arguments as the zip path, except that output is forced into
                    // TransferDir.
                    args = "\"" + filename + "\" -config=\"" + path + @"\PVTRANS\tessUG.config" + "\"" +
                             " -force_output_dir=\"" + TransferDir + "\"" +
                             " -generate_assy_jt";

                    // Fills SHELLEXECUTEINFO for ShellExecuteEx. SEE_MASK_NOCLOSEPROCESS asks the
                    // shell to return the process handle in hProcess, which the wait below needs.
                    DLLCPP.SHELLEXECUTEINFO shellInfo = new DLLCPP.SHELLEXECUTEINFO();
                    shellInfo.cbSize = 60;
                    shellInfo.fMask = (uint)DLLCPP.ShellExecuteMaskFlags.SEE_MASK_NOCLOSEPROCESS;
                    shellInfo.lpVerb = "open";
                    shellInfo.lpFile = exePath;
                    shellInfo.lpParameters = args;
                    // SW_HIDE (0) starts the converter with no visible window, matching the Hidden
                    // window style of the zip path.
                    shellInfo.nShow = (int)DLLCPP.ShowCommands.SW_HIDE;

                    DLLCPP.ShellExecuteEx(ref shellInfo);

                    // Waits up to 36 * 60 * 1000 = 2,160,000 ms, which is 36 minutes, in an
                    // alertable wait. After a timeout the method returns even if the converter is
                    // still running.
                    DLLCPP.WaitForSingleObjectEx(shellInfo.hProcess, 36 * 60 * 1000, true);
                }
                //UG的dwg文件
                else if (filename.ToLower().Substring(filename.LastIndexOf("\\") + 1).Contains("dwg") && filename.ToLower().EndsWith(".prt"))
                {
                    exePath = Path.Combine(path, "UGII", @"dxfdwg.exe");
                    if (!File.Exists(exePath))
                    {
                        string[] strwString = Directory.GetFiles(path + "\\" + @"DXFDWG");
                        foreach (string fwPath in strwString)
                        {

                            string wmatches = fwPath.Substring(fwPath.LastIndexOf("\\") + 1);
                            if (!File.Exists(path + "\\" + @"UGII\" + wmatches))
                            {
                                File.Copy(fwPath, path + "\\" + @"UGII\" + wmatches);
                            }
                        }
                    }
                    int pos = filename.LastIndexOf("\\");
                    // E.g. "C:\w\A_dwg.prt" gives TransferDir\A_dwg.dwg, and the eight-byte .jt
                    // file is written beside it.
                    string targetFile = TransferDir + "\\" + filename.Substring(pos + 1).Replace(@".prt", ".dwg").Replace(@".PRT", ".dwg");
                    string targetFile2 = targetFile.Replace(@".dwg", ".jt").Replace(@".DWG", ".jt");
                    byte[] bins = new byte[8];
                    File.WriteAllBytes(targetFile2, bins);
                    args = "i=\"" + filename + "\" o=\"" + targetFile + "\"";

                    DLLCPP.SHELLEXECUTEINFO shellInfo = new DLLCPP.SHELLEXECUTEINFO();
                    shellInfo.cbSize = 60;
                    shellInfo.fMask = (uint)DLLCPP.ShellExecuteMaskFlags.SEE_MASK_NOCLOSEPROCESS;
                    shellInfo.lpVerb = "open";
                    shellInfo.lpFile = exePath;
                    shellInfo.lpParameters = args;
                    shellInfo.nShow = (int)DLLCPP.ShowCommands.SW_HIDE;

                    DLLCPP.ShellExecuteEx(ref shellInfo);

                    // Same bounded 36-minute wait as the other branch, on the dxfdwg.exe process
                    // handle.
                    DLLCPP.WaitForSingleObjectEx(shellInfo.hProcess, 36 * 60 * 1000, true);
                }
            }
        }

        #endregion

        /// <summary>
        /// 需要重新输出的CAD文件
        /// </summary>
        public List<string> icsFile = new List<string>();
        public List<string> exbFile = new List<string>();
        private Dictionary<int, IGalvazoMaster> ModifyDocuments = new Dictionary<int, IGalvazoMaster>();

        /// <summary>
        /// 从LotInput.xml文件中得到的所有文件名的列表
        /// </summary>
        private List<string> DocumentchildrenName = new List<string>();
        /// <summary>
        /// 存储图纸原材料文件夹下的文件名的列表
        /// </summary>
        private List<string> oldDocumentchildrenName = new List<string>();


        #region 公开方法


        #region ViewFileLinks
        /// <summary>
        /// 显示选中所有选中图纸的关联记录
        /// </summary>
        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "View", "")]
        public void ViewFileLinks()
        {
            // With nothing selected the command does nothing. Otherwise the pad shows links for
            // the current selection.
            if (SelectedMaster == null)
            {
                return;
            }
            // The pad is found by its registered name, so the string must match the pad's
            // registration.
            WorkbenchSingleton.Workbench.ShowPad("FileLinks");
        }
        #endregion

        #region ViewFileRevisions
        /// <summary>
        /// 显示选中图纸的版本历史
        /// </summary>
        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "View", "")]
        public void ViewFileRevisions()
        {
            if (SelectedMaster == null)
            {
                return;
            }
            // The revision pad is looked up by name, as in ViewFileLinks.
            WorkbenchSingleton.Workbench.ShowPad("FileRevision");
        }
        #endregion


        #endregion

        /// <summary>
        /// 数据接收类
        /// </summary>
        private class LotInputForXML
        {
            /// <summary>
            /// 得到图纸属性
            /// </summary>
            /// <param name="xmlDoc">XML文档</param>
            /// <param name="node">该部件图纸节点</param>
            /// <param name="para">属性节点名</param>
            /// <returns>图纸属性数组</returns>
            public static ICxCADFileProperty[] getProperty(XmlDocument xmlDoc, XmlNode node, string para)
            {
                // The XPath is relative to node, so only that node's own Properties children whose
                // element name equals para ("Property" or "LinkProperty") are read.
                XmlNodeList nodelist = node.SelectNodes("Properties/" + para);
                List<ICxCADFileProperty> ls = new List<ICxCADFileProperty>();
                foreach (XmlNode iNode in nodelist)
                {
                    XmlElement ele = (XmlElement)iNode;
                    string name = ele.GetAttribute("name");
                    string value = ele.GetAttribute("value");
                    // GetAttribute returns "" for a missing attribute, so absent names or values
                    // become empty strings, and an absent type falls through to Unkonwn.
                    string type = ele.GetAttribute("type");

                    EnumPropertyType eType;
                    // The type matching is case-sensitive, e.g. "string" or "Double" is stored as
                    // Unkonwn. The order of the XML elements is kept in the array.
                    if (type.Equals("String"))
                    {
                        eType = EnumPropertyType.String;
                    }
                    else if (type.Equals("Int"))
                    {
                        eType = EnumPropertyType.Int;
                    }
                    else if (type.Equals("Unkonwn"))
                    {
                        eType = EnumPropertyType.Unkonwn;
                    }
                    else if (type.Equals("Float"))
                    {
                        eType = EnumPropertyType.Float;
                    }
                    else
                    {
                        eType = EnumPropertyType.Unkonwn;
                    }
                    ICxCADFileProperty icfpt = new CxCADFileProperty(name, eType, value);
                    ls.Add(icfpt);
                }
                return ls.ToArray();
            }

            /// <summary>
            /// 得到部件的关联图纸
            /// </summary>
            /// <param name="xmlDoc">XML文档</param>
            /// <param name="node">部件节点</param>
            /// <returns>关联结果数组</returns>
            public static CxCADRetrieveResult[] getRelations(XmlDocument xmlDoc, XmlNode node)
            {
                // Only the direct Relations/Node children are read here. Deeper levels are reached
                // through the recursive call below.
                XmlNodeList templist = node.SelectNodes("Relations/Node");
                List<CxCADRetrieveResult> ls = new List<CxCADRetrieveResult>();
                foreach (XmlNode temp in templist)
                {
                    XmlElement ele = temp as XmlElement;
                    string file = ele.GetAttribute("File");

                    bool isPartOrAsm = true;
                    // Only the exact text "True" counts. "true", "1" or a missing attribute all
                    // give false.
                    if (ele.GetAttribute("IsPartOrAssembly") == "True")
                    {
                        isPartOrAsm = true;
                    }
                    else
                    {
                        isPartOrAsm = false;
                    }
                    CxCADRetrieveResult r = new CxCADRetrieveResult(file);
                    r.IsPartOrAssembly = isPartOrAsm;
                    r.Properies = getProperty(xmlDoc, temp, "Property");
                    r.LinkProperties = getProperty(xmlDoc, temp, "LinkProperty");
                    // Recurses once per nesting level of Relations/Node, so the result tree
                    // mirrors the XML. Leaf nodes keep RelatedResult as the constructor left it.
                    if (temp.SelectNodes("Relations/Node").Count > 0)
                    {
                        r.RelatedResult = getRelations(xmlDoc, temp);
                        ls.Add(r);
                    }
                    else
                    {
                        ls.Add(r);
                    }

                }
                return ls.ToArray();
            }

            /// <summary>
            /// 得到图纸的检索结果
            /// </summary>
            /// <param name="xmlPath">XML文件路径</param>
            /// <returns>图纸检索结果</returns>
            public static ICxCADRetrieveResult getResult(string xmlPath)
            {
                // A missing file writes a console message and returns null, so callers must check
                // for null before use.
                if (File.Exists(xmlPath))
                {
                    string file = xmlPath;
                    bool isPartOrAsm = true;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(xmlPath);
                    // Absolute XPath: expects a root element named ICxCADRetrieveResult with a
                    // Node child that describes the top part.
                    XmlNode root = doc.SelectSingleNode("/ICxCADRetrieveResult/Node");
                    XmlElement ele = (XmlElement)root;
                    // The returned result carries the File attribute, not the XML file's path.
                    file = ele.GetAttribute("File");
                    if (ele.GetAttribute("IsPartOrAssembly") == "True")
                    {
                        isPartOrAsm = true;
                    }
                    else
                    {
                        isPartOrAsm = false;
                    }
                    CxCADRetrieveResult result = new CxCADRetrieveResult(file);
                    result.IsPartOrAssembly = isPartOrAsm;
                    result.Properies = getProperty(doc, root, "Property");
                    result.LinkProperties = getProperty(doc, root, "LinkProperty");
                    // The root's relations are read recursively, which builds the whole tree in
                    // one call.
                    result.RelatedResult = getRelations(doc, root);
                    return result;
                }
                else
                {
                    Console.WriteLine("该路径不存在！");
                    return null;
                }

            }
        }

        /// <summary>
        /// Name/value pair; GetMaps stores a MAP's name attribute as Key and its moniker attribute
        /// as Value.
        /// </summary>
        private class PartPropertyInfo
        {
            public string Key { get; set; }
            public string Value { get; set; }

            public PartPropertyInfo(string k, string v)
            {
                Key = k;
                Value = v;
            }
        }

        private class RetrieveHelper
        {
            private string configFilePath;

            /// <summary>
            /// The argument is used as a file name inside ConfigFileDir, not as a class name.
            /// </summary>
            public List<PartPropertyInfo> GetConfigs(String className)
            {
                return GetMaps(className);
            }
            /// <summary>
            /// Set as a side effect of the first ConfigFileDir read. It stays null until then.
            /// </summary>
            public string EAPMainVersion { get; set; }

            public bool ValidateInteger(string str)
            {
                //此判断是整数中是对象存在数字
                Regex rg = new Regex(@"^\d+$");
                // True only for one or more digits and nothing else, e.g. "610" is true while
                // "6.1" or "" is false.
                if (rg.IsMatch(str))
                    return true;
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Resolved lazily and cached in configFilePath. Every read after the first success
            /// skips the registry.
            /// </summary>
            private string ConfigFileDir
            {
                get
                {
                    if (string.IsNullOrEmpty(configFilePath))
                    {
                        RegistryKey baseKey;
                        bool val = false;
                        // Opens the registry view matching the OS bitness. On 64-bit Windows it
                        // retries in the 32-bit view below when the key is not found.
                        if (Environment.Is64BitOperatingSystem)
                            baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        else
                            baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        RegistryKey myKey = baseKey.OpenSubKey(@"SOFTWARE\SYDATO\SYDATO PLM");
                        if (Environment.Is64BitOperatingSystem && myKey == null)
                        {
                            baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                            myKey = baseKey.OpenSubKey(@"SOFTWARE\SYDATO\SYDATO PLM");
                        }
                        // The key must exist and have at least one subkey. Otherwise an exception
                        // is thrown, and it is thrown again on every read because nothing is
                        // cached.
                        if (myKey != null && myKey.SubKeyCount > 0)
                        {
                            //610版本注册表优化
                            if (myKey.GetValueNames().Contains("CurrentRevison"))
                            {
                                // A CurrentRevison value, when present and non-null, is used as
                                // the version subkey name directly.
                                if (myKey.GetValue("CurrentRevison") != null)
                                {
                                    EAPMainVersion = myKey.GetValue("CurrentRevison").ToString();
                                    val = true;
                                }
                            }
                            if (!val)
                            {
                                // Otherwise it scans the subkey names from the last back to the
                                // first and keeps the first all-digit one, e.g. [A, 7, B] picks
                                // "7". If none match, the name at index 0 remains.
                                for (int i = 0; i < myKey.SubKeyCount; i++)
                                {
                                    EAPMainVersion = myKey.GetSubKeyNames()[myKey.SubKeyCount - i - 1];
                                    if (ValidateInteger(EAPMainVersion))
                                    {
                                        EAPMainVersion = myKey.GetSubKeyNames()[myKey.SubKeyCount - i - 1];
                                        break;
                                    }
                                }
                            }
                            // E.g. a Profile_PATH of "D:\A\B\profile" gives parent D:\A\B, then
                            // D:\A, and so "D:\A\Syscfg\CommAppcfg". A missing subkey or value
                            // throws NullReferenceException.
                            string d = myKey.OpenSubKey(EAPMainVersion).GetValue("Profile_PATH").ToString();
                            configFilePath = Path.Combine(Directory.GetParent(d).Parent.FullName, "Syscfg", "CommAppcfg");
                        }
                        else
                            throw new Exception("未能正确获取平台信息，无法提取图纸信息。请检查平台的注册表项。");
                    }
                    return configFilePath;
                }
            }

            private List<PartPropertyInfo> GetMaps(string fileName)
            {

                List<PartPropertyInfo> results = new List<PartPropertyInfo>();
                XmlDocument doc = new XmlDocument();
                // Loading throws if the file is missing or not well-formed XML. Reading
                // ConfigFileDir here may also throw the registry exception.
                doc.Load(Path.Combine(ConfigFileDir, fileName));
                XmlNodeList classNodes = doc.SelectNodes("/MAPS/MAP");


                foreach (XmlNode node in classNodes)
                {
                    // Only MAP elements whose class is exactly "Document" are kept. Such an
                    // element must also carry name and moniker, or the Value access throws.
                    if (node.Attributes["class"] != null && node.Attributes["class"].Value == "Document")
                        results.Add(new PartPropertyInfo(node.Attributes["name"].Value, node.Attributes["moniker"].Value));
                }
                return results;

            }
        }

        /// <summary>
        /// 调用C++的dll
        /// </summary>
        private class DLLCPP
        {
            /// <summary>
            /// 执行shell命令
            /// </summary>
            /// <param name="hwnd">IntPtr.Zero</param>
            /// <param name="lpszOp">null</param>
            /// <param name="lpszFile">document path</param>
            /// <param name="lpszParams">null</param>
            /// <param name="lpszDir">null</param>
            /// <param name="FsShowCmd">(int)ShowCommands.SW_SHOW</param>
            /// <returns></returns>
            [DllImport("shell32.dll")]
            public static extern int ShellExecute(IntPtr hwnd, StringBuilder lpszOp, StringBuilder lpszFile, StringBuilder lpszParams, StringBuilder lpszDir, int FsShowCmd);

            /// <summary>
            /// CharSet.Auto matches the struct's CharSet.Auto, so the LPTStr fields marshal with
            /// the same character width as the call. It returns true on success.
            /// </summary>
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

            /// <summary>
            /// Waits on a handle until it is signalled or dwMilliseconds pass. bAlertable true lets
            /// queued APCs end the wait early.
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern uint WaitForSingleObjectEx(IntPtr hHandle, uint dwMilliseconds, bool bAlertable); 


            /// <summary>
            /// Sequential layout sends the fields in declaration order. That order must match the
            /// Win32 SHELLEXECUTEINFO struct, so fields must not be reordered or removed.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]

            public struct SHELLEXECUTEINFO
            {
                public int cbSize;
                public UInt32 fMask;
                public IntPtr hwnd;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpVerb;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpFile;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpParameters;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpDirectory;
                public int nShow;
                public IntPtr hInstApp;
                public IntPtr lpIDList;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpClass;
                public IntPtr hkeyClass;
                public UInt32 dwHotKey;
                public IntPtr hIcon;
                /// <summary>
                /// Filled by ShellExecuteEx only when SEE_MASK_NOCLOSEPROCESS is set and a new
                /// process was started.
                /// </summary>
                public IntPtr hProcess;
            }

            /// <summary>
            /// [Flags] lets values be OR-ed together. Some members are themselves combinations,
            /// e.g. CLASSKEY 0x3 = 0x1 | 0x2 and INVOKEIDLIST 0xC = 0x4 | 0x8.
            /// </summary>
            [Flags]
            public enum ShellExecuteMaskFlags : uint
            {
                SEE_MASK_DEFAULT = 0x00000000,
                SEE_MASK_CLASSNAME = 0x00000001,
                SEE_MASK_CLASSKEY = 0x00000003,
                SEE_MASK_IDLIST = 0x00000004,
                SEE_MASK_INVOKEIDLIST = 0x0000000C,
                SEE_MASK_HOTKEY = 0x00000020,
                SEE_MASK_NOCLOSEPROCESS = 0x00000040,
                SEE_MASK_CONNECTNETDRV = 0x00000080,
                SEE_MASK_NOASYNC = 0x00000100,
                /// <summary>
                /// Shares 0x100 with SEE_MASK_NOASYNC, so the two names denote the same bit.
                /// </summary>
                SEE_MASK_FLAG_DDEWAIT = 0x00000100,
                SEE_MASK_DOENVSUBST = 0x00000200,
                SEE_MASK_FLAG_NO_UI = 0x00000400,
                SEE_MASK_UNICODE = 0x00004000,
                SEE_MASK_NO_CONSOLE = 0x00008000,
                SEE_MASK_ASYNCOK = 0x00100000,
                SEE_MASK_HMONITOR = 0x00200000,
                SEE_MASK_NOZONECHECKS = 0x00800000,
                SEE_MASK_NOQUERYCLASSSTORE = 0x01000000,
                SEE_MASK_WAITFORINPUTIDLE = 0x02000000,
                SEE_MASK_FLAG_LOG_USAGE = 0x04000000
            }

            /// <summary>
            /// Several names are aliases with the same value, e.g. SW_NORMAL and SW_SHOWNORMAL are
            /// both 1, and SW_MAX equals SW_FORCEMINIMIZE at 11.
            /// </summary>
            public enum ShowCommands : int
            {
                /// <summary>
                /// The value passed as nShow by CreateJTFileToTransferDir to keep the converter
                /// windowless.
                /// </summary>
                SW_HIDE = 0,
                SW_SHOWNORMAL = 1,
                SW_NORMAL = 1,
                SW_SHOWMINIMIZED = 2,
                SW_SHOWMAXIMIZED = 3,
                SW_MAXIMIZE = 3,
                SW_SHOWNOACTIVATE = 4,
                SW_SHOW = 5,
                SW_MINIMIZE = 6,
                SW_SHOWMINNOACTIVE = 7,
                SW_SHOWNA = 8,
                SW_RESTORE = 9,
                SW_SHOWDEFAULT = 10,
                SW_FORCEMINIMIZE = 11,
                SW_MAX = 11
            }

        }
    }
}
