using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>
    /// This is a separate interface, not System.Collections.IDictionary, so COM clients see only
    /// these string-keyed members.
    /// </summary>
    [ComVisible(true)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7810")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDictionary
    {
        ///<summary>
        ///函数：Add 
        ///功能：哈希表，Add
        ///参数：key:  (I) 键 
        ///      val:  (I) 值 
        ///返回值：无 
        ///</summary>
        void Add(string key, object val);

        ///<summary>
        ///函数：ContainsKey 
        ///功能：哈希表，ContainsKey
        ///参数：key:  (I) 键
        ///返回值：bool 
        ///</summary>
        bool ContainsKey(string key);

        ///<summary>
        ///函数：ValueByKey 
        ///功能：哈希表，ValueByKey
        ///参数：key:  (I) 键
        ///返回值：object 
        ///</summary>
        object ValueByKey(string key);

        //hashTable Properties
        ///<summary>
        ///属性：Count 
        ///功能：哈希表，计数
        ///参数：无
        ///返回值：int
        ///</summary>
        int Count
        {
            // Count is read-only; the collection changes only through Add and RemoveKey.
            get;
        }


        ///<summary>
        ///属性：Keys 
        ///功能：哈希表，键的集合
        ///参数：无
        ///返回值：string[]
        ///</summary>
        string[] Keys
        {
            // Keys are returned as a string array so COM clients get a plain SAFEARRAY.
            get;
        }


        ///<summary>
        ///函数：RemoveKey 
        ///功能：哈希表，RemoveKey
        ///参数：key:  (I) 键
        ///返回值： 无
        ///</summary>
        void RemoveKey(string key);
    }
}
