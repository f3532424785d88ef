/*
 * Writes and reads the first-page cache files with BinaryFormatter: DataCachesSerialize handles a
 * DesktopFirstPageDatas and DataCacheSerialize a single DesktopFirstPageData, each tied to one
 * file path. Both readers pass the types named in the file through CacheTypeBinder, which throws
 * for types outside the cache's own assembly. The plural reader lets any failure reach its caller.
 * The single reader returns null instead, and while it reads it matches assembly names from the
 * file by simple name against assemblies already loaded.
 */
using System.IO;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using System;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopTutorialPage;
using SYDATO.A5.DesktopManager.CADUI.DialogForm.MainDesignForm;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using SYDATO.A5.Integration.Common;






namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    #region 整个序列化类的实现
    #region 左侧的树形背景内容实体
    /// <summary>
    /// 保存数据到临时文件类
    /// </summary>
    internal class DataCachesSerialize
    {
        private string mSerializeFileFullPath = "";
        public DataCachesSerialize(string SerializeFileFullPath)
        {
            mSerializeFileFullPath = SerializeFileFullPath;
        }
        public void Serialize(DesktopFirstPageDatas mDataCaches)
        {

            // FileMode.Create replaces any existing file, so each save writes the whole object
            // graph afresh.
            FileStream _serStream = new FileStream(mSerializeFileFullPath, FileMode.Create);
            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(_serStream, mDataCaches);
            }
            finally
            {
                if (_serStream != null)
                {
                    _serStream.Dispose();
                }
            }
        }
        public DesktopFirstPageDatas DeSerialize()
        {
           
            // A missing file, a refused type or a bad stream throws to the caller; the stream is
            // disposed either way.
            FileStream _streamReader = new FileStream(mSerializeFileFullPath, FileMode.Open);
            try
            {
                BinaryFormatter deserializer = new BinaryFormatter();
                deserializer.Binder = new CacheTypeBinder();
                return (DesktopFirstPageDatas)deserializer.Deserialize(_streamReader);


            }
            finally
            {
                if (_streamReader != null)
                {
                    _streamReader.Dispose();
                }
            }
        }
    }
    /// <summary>
    /// Binds only the cache's own types (and lists and arrays of them); a file naming any other
    /// type is refused.
    /// </summary>
    internal sealed class CacheTypeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // typeName plus assemblyName form an assembly-qualified name, and false makes an
            // unknown type come back null, which is then refused below.
            Type _type = Type.GetType(typeName + ", " + assemblyName, false);
            // The type checked is a List<T>'s T, an array's element type, or else the type itself,
            // so List<FavoriteFolder> is judged by FavoriteFolder.
            Type _item = (_type != null && _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) ? _type.GetGenericArguments()[0] : (_type != null && _type.IsArray ? _type.GetElementType() : _type);
            // A type from any assembly other than DesktopFirstPageData's, such as the framework's
            // Dictionary, throws with the type name; the wrapped type's assembly decides, not the
            // list or array around it.
            if (_item == null || _item.Assembly != typeof(DesktopFirstPageData).Assembly)
            {
                throw new SerializationException(typeName);
            }
            return _type;
        }
    }
    #endregion
    #region 右侧的每个产品的内容实体
    /// <summary>
    /// 保存数据到临时文件类
    /// </summary>
    internal class DataCacheSerialize
    {
        private string mSerializeFileFullPath = "";
        public DataCacheSerialize(string SerializeFileFullPath)
        {
            mSerializeFileFullPath = SerializeFileFullPath;
        }
        public void Serialize(DesktopFirstPageData mDataCaches)
        {

            FileStream _serStream = new FileStream(mSerializeFileFullPath, FileMode.Create);
            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(_serStream, mDataCaches);
            }
            finally
            {
                if (_serStream != null)
                {
                    _serStream.Dispose();
                }
            }
        }
        public DesktopFirstPageData DeSerialize()
        {
            try
            {
                //序列化dll
                System.Reflection.Assembly _Assembly = System.Reflection.Assembly.Load(typeof(DesktopFirstPageData).Assembly.FullName.ToString());
                // The resolver is hooked only for this read and is removed in the finally below,
                // whether the read succeeds or fails.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

              
                FileStream _streamReader = new FileStream(mSerializeFileFullPath, FileMode.Open);
                DesktopFirstPageData data = null;
                try
                {
                    BinaryFormatter deserializer = new BinaryFormatter();
                    deserializer.Binder = new CacheTypeBinder();
                    data = (DesktopFirstPageData)deserializer.Deserialize(_streamReader);
                }
                finally
                {
                    if (_streamReader != null)
                    {
                        _streamReader.Dispose();
                    }
                }
                return data;
            }
            catch
            {
                // Any failure, including a missing file or a type the binder refuses, gives null
                // rather than an exception.
                return null;
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }
            
        }
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly _Tmp = null;

            // Only the part before the first comma is kept, so a request for "Name, Version=...,
            // Culture=..." matches a loaded assembly named Name whatever its other parts; with no
            // match the method returns null and resolution fails.
            string _assemblyName = args.Name.Split(',')[0];
            System.Reflection.Assembly[] _assemblyList = AppDomain.CurrentDomain.GetAssemblies();
            foreach (System.Reflection.Assembly asm in _assemblyList)
            {
                if (_assemblyName == asm.FullName.Split(',')[0])
                {
                    _Tmp = asm;
                    break;
                }
            }

            return _Tmp;
        }
        
    }
    #endregion

 
    #endregion
}
