/*
 * Saves a DesktopConfiguration to a single file with BinaryFormatter and reads it back. The
 * constructor fixes the path. Serialize creates or overwrites that file, and DeSerialize opens the
 * existing one. While reading, an AssemblyResolve handler matches requested assemblies by simple
 * name against those already loaded, and ConfigurationTypeBinder limits which types the stream may
 * name. Any failure while reading is shown in a message box and yields null.
 */
using System;
using System.IO; 
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SYDATO.A5.DesktopManager.Common.Interface;
using System.Windows.Forms;

namespace SYDATO.A5.DesktopManager.Helper
{
    /// <summary>
    /// 日期：　　2010-5-27
    /// 任务编号：UAP-8
    /// 修改备注：实现桌面配置数据的序列化和反序列化
    /// </summary>
    public class DesktopConfigurationSerialize
    {
        private string mSerializeFileFullPath = "";
        public DesktopConfigurationSerialize(string SerializeFileFullPath)
        {
            mSerializeFileFullPath = SerializeFileFullPath;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="mConfiguration"></param>
        public void Serialize(DesktopConfiguration mConfiguration)
        {
            // FileMode.Create truncates an existing file before writing, so the previous contents
            // are replaced.
            using (FileStream fs = new FileStream(mSerializeFileFullPath, FileMode.Create))
            {
                BinaryFormatter loBinaryFormatter = new BinaryFormatter();
                loBinaryFormatter.Serialize(fs, mConfiguration);
            }
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public DesktopConfiguration DeSerialize()
        {
            try
            {
                Assembly.Load(this.GetType().Assembly.FullName.ToString());
                // The handler is attached only for this read; the finally block detaches it on
                // every path, including the return inside the using block and the catch.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                using (FileStream fs = new FileStream(mSerializeFileFullPath, FileMode.Open))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new ConfigurationTypeBinder();
                    return (DesktopConfiguration)binaryFormatter.Deserialize(fs);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a missing file or a type refused by the binder, ends here,
                // so callers must expect null.
                MessageBox.Show(e.ToString());
                return null;
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }
        }
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            string assemblyName = args.Name;
            //目前需要加载的程序集的名字
            assemblyName = assemblyName.Split(new char[] { ',' })[0];
            Assembly[] tempAssemblys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly tempAssembly in tempAssemblys)
            {
                if (assemblyName == tempAssembly.FullName.Split(new char[] { ',' })[0])
                {
                    assembly = tempAssembly;
                    break;
                }
            }
            return assembly;
        }
    }
    /// <summary>
    /// Binds only the configuration's own types, text and images (and lists and arrays of them);
    /// a file naming any other type is refused.
    /// </summary>
    internal sealed class ConfigurationTypeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Passing false makes an unknown type come back as null instead of throwing, and the
            // check below then refuses it.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            // Only one level is unwrapped. For example, List<string> is checked as string, but
            // List<List<string>> is checked as List<string>, whose assembly is none of those
            // allowed, so it is refused.
            Type item = (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) ? type.GetGenericArguments()[0] : (type != null && type.IsArray ? type.GetElementType() : type);
            if (item == null || (item != typeof(string) && !typeof(Image).IsAssignableFrom(item)
                && item.Assembly != typeof(DesktopConfiguration).Assembly && item.Assembly != typeof(IMetaClassIconDefine).Assembly))
            {
                throw new SerializationException(typeName);
            }
            // The full requested type is returned, not the unwrapped element type that was
            // checked.
            return type;
        }
    }
}
