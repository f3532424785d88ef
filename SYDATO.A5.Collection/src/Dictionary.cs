/*
 * Gives COM clients a string-keyed dictionary of arbitrary values through the dual IDictionary
 * interface, backed by a private generic Dictionary. Add, ValueByKey and RemoveKey check
 * ContainsKey first. As a result, duplicate adds are ignored, lookups of absent keys return null,
 * and removing an absent key does nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SYDATO.A5.Collection
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("E126CEE4-5A3C-45B1-87AB-19E9B6B4D494")]
    [ComVisible(true)]
    public class Dictionary:IDictionary
    {
        /// <summary>
        /// 字典
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void Add(string key, object val)
        {
            if (!mRawDictionary.ContainsKey(key))
            {
                // The first value wins: Add("a", 1) followed by Add("a", 2) leaves 1 stored.
                mRawDictionary.Add(key, val);
            }
        }

        /// <summary>
        /// 字典是否包含此Key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key) 
        {
            return mRawDictionary.ContainsKey(key);
        }

        /// <summary>
        /// 根据Key返回
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object ValueByKey(string key) 
        {
            if (!mRawDictionary.ContainsKey(key))
            {
                // Null also comes back for a key stored with a null value, so only ContainsKey can
                // tell the two cases apart.
                return null;
            } 
            else
            {
                return mRawDictionary[key];
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Count
        {
            get
            {
                return mRawDictionary.Count;
            }
        }


        /// <summary>
        /// 获取所有的键
        /// </summary>
        public string[] Keys
        {
            get
            {
                List<string> keys = new List<string>();
                // The keys are copied into a new array, so callers get a snapshot that later Add
                // or RemoveKey calls do not change.
                keys.AddRange(mRawDictionary.Keys);
                return keys.ToArray();
            }
        }

        /// <summary>
        /// 根据Key来删除字典数据项
        /// </summary>
        /// <param name="key"></param>
        public void RemoveKey(string key) 
        {
            if (mRawDictionary.ContainsKey(key))
            {
                mRawDictionary.Remove(key);
            }
        }

        /// <summary>
        /// This uses the default string comparer, so keys are case-sensitive and "A" and "a" are
        /// distinct; a null key makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> mRawDictionary = new Dictionary<string,object>();
    }
}
