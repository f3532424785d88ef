using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SYDATO.A5.Collection
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7810")]
    [ComVisible(true)]
    public interface IDictionary : SYDATO.A5.CAD.Integration.Common.IDictionary
    {
        /// <summary>
        /// 字典
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        void Add(string key, object val);

        /// <summary>
        /// 字典是否包含此Key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        bool ContainsKey(string key);

        /// <summary>
        /// 根据Key返回
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        object ValueByKey(string key);

        /// <summary>
        /// 数量
        /// </summary>
        int Count { get; }

        /// <summary>
        /// 获取所有的键
        /// </summary>
        string[] Keys { get; }

        /// <summary>
        /// 根据Key来删除字典数据项
        /// </summary>
        /// <param name="key"></param>
        void RemoveKey(string key);

    }
}
