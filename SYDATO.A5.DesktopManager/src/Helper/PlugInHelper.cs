/*
 * Finds and creates desktop control plug-ins and caches one set per user name. On the first call
 * for a name, it finds the plug-in folder from the registry or an assembly location and scans the
 * DLLs that match. From these it creates one instance per control type whose attribute matches
 * DesktopMain.Instance.OwnerApplicationType. Later calls with the same name return the cached
 * dictionary, holding the same instances.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.Common;

namespace SYDATO.A5.DesktopManager.Helper
{
    class PlugInHelper
    {
        /// <summary>
        /// Cache keyed by user name. It is created on first use and never cleared here.
        /// </summary>
        static Dictionary<string, Dictionary<EnumDesktopControlType, IDesktopControl>> mAllUsersDesktopControls = null;

        /// <summary>
        /// Example: calling with "A" twice returns the same dictionary object, and "B" gets its own
        /// newly created instances. If loading throws, the exception passes up before the Add, so
        /// nothing is cached for that name and the next call tries again.
        /// </summary>
        public static Dictionary<EnumDesktopControlType, IDesktopControl> GetUserDesktopControls(string _UserName)
        {
            if (mAllUsersDesktopControls == null)
            {
                mAllUsersDesktopControls = new Dictionary<string, Dictionary<EnumDesktopControlType, IDesktopControl>>();
            }
            if (mAllUsersDesktopControls.ContainsKey(_UserName))
            {
                return mAllUsersDesktopControls[_UserName];
            }
            else
            {
                Dictionary<EnumDesktopControlType, IDesktopControl> mDesktopControls = new Dictionary<EnumDesktopControlType, IDesktopControl>();
                LoadDesktopControlPlugs(mDesktopControls);
                mAllUsersDesktopControls.Add(_UserName, mDesktopControls);
                return mDesktopControls;
            }
        }

        private static void LoadDesktopControlPlugs(Dictionary<EnumDesktopControlType, IDesktopControl> mDesktopControls)
        {
            System.Diagnostics.Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "LoadDesktopControlPlugs", System.Reflection.Assembly.GetCallingAssembly().Location));
            string lp_PluginPath = "";
            // If the key is missing, the version list is empty and the code falls back to the
            // calling assembly's folder.
            Microsoft.Win32.RegistryKey lp_PLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
            string[] lp_CAXAPLMVersions = lp_PLMKey != null ? lp_PLMKey.GetSubKeyNames() : new string[0];
            if (lp_CAXAPLMVersions.Length > 0)
            {
                try
                {
                    // Uses the first subkey name in the order GetSubKeyNames returns. A missing
                    // subkey or Path value throws here and leads to the executing assembly's
                    // folder, with a trailing backslash.
                    lp_PluginPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM\\" + lp_CAXAPLMVersions[0] + "\\SYDATOIntegration").GetValue("Path").ToString();
                }
                catch (Exception)
                {
                    lp_PluginPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                }
            }
            else
            {
                // GetCallingAssembly is the assembly of the method that called this one, here
                // GetUserDesktopControls.
                lp_PluginPath = Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location);
            }
            // Only files named SYDATO.A5.DesktopManager.*UI.dll in the top folder are scanned;
            // subfolders are not searched.
            string[] lp_DLLFiles = System.IO.Directory.GetFiles(lp_PluginPath, "SYDATO.A5.DesktopManager.*UI.dll");

            // Example: "C:\X\AutoCAD 2010" with no matching DLLs is cut back to "C:\X" and scanned
            // again. The cut uses the first "\AutoCAD", which must not be at position 0. A folder
            // that does not exist makes GetFiles throw to the caller.
            if (lp_DLLFiles.Length == 0 && lp_PluginPath.IndexOf("\\AutoCAD") > 0)
            {
                lp_PluginPath = lp_PluginPath.Substring(0, lp_PluginPath.IndexOf("\\AutoCAD"));
                lp_DLLFiles = System.IO.Directory.GetFiles(lp_PluginPath, "SYDATO.A5.DesktopManager.*UI.dll");
            }

            foreach (String lp_DLLFile in lp_DLLFiles)
            {
                try
                {
                    System.Reflection.Assembly lp_Assembly = System.Reflection.Assembly.LoadFrom(lp_DLLFile);
                    Type[] types = lp_Assembly.GetTypes();
                    foreach (Type type in types)
                    {
                        // The interface is matched by its simple name, not by type identity.
                        if (type.GetInterface("IDesktopControl") != null)
                        {
                            DesktopControlAttribute[] mTypedesktopControlAttributes = type.GetCustomAttributes(typeof(DesktopControlAttribute), false) as DesktopControlAttribute[];
                            // Types with no DesktopControlAttribute or with more than one are
                            // skipped. Attributes inherited from a base class are not looked at.
                            if (mTypedesktopControlAttributes != null && mTypedesktopControlAttributes.Length == 1)
                            {
                                if (DesktopMain.Instance.OwnerApplicationType == mTypedesktopControlAttributes[0].DesktopApplicationType)
                                {
                                    // The first type found for a control type wins and later ones
                                    // are ignored; which one is first depends on the file order
                                    // and GetTypes order. Activator needs a public parameterless
                                    // constructor.
                                    if (!mDesktopControls.ContainsKey(mTypedesktopControlAttributes[0].DesktopControlType))
                                    {
                                        mDesktopControls.Add(mTypedesktopControlAttributes[0].DesktopControlType,
                                            Activator.CreateInstance(type) as IDesktopControl);
                                    }
                                }
                            }

                        }
                    }

                }
                catch (System.Reflection.ReflectionTypeLoadException ex)
                {
                    // Each loader exception is logged before the rethrow. The rethrow stops the
                    // scan of the remaining files.
                    System.Diagnostics.Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.Server.Shell", "GetEAPInstance::RaiseReflectionTypeLoadException", ex.Message));
                    foreach (Exception mInnerException in ex.LoaderExceptions)
                    {
                        System.Diagnostics.Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.Integration.Server.Shell", "GetEAPInstance::RaiseReflectionTypeLoadException", mInnerException.Message));
                    }
                    throw ex;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a bad assembly or a constructor that throws, is
                    // logged and rethrown. This also stops the scan.
                    System.Diagnostics.Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "LoadDesktopControlPlugs::RaiseError", ex.Message));
                    throw ex;
                }

            }

        }
    }
}
