/*
 * Caches EAP object-store entities per type T, keyed by the object's own ObjectKey or by strings
 * of the form "classId|objectId". Each closed type such as EAPEntityFactory<X> keeps its own cache
 * and class-ID instance, because a generic class's static fields are separate for each type
 * argument. Entries come from objects the caller passes in, from lookups in the current session's
 * store, or from new objects the store creates.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Entity.MetaData.Core;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls.Tree.DragDrop
{
    /// <summary>
    /// 工厂模式生成EAPObject实体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal static class EAPEntityFactory<T>
        where T : IGalvazoObjectBase
    {
        /// <summary>
        /// 类型定义对象
        /// </summary>
        static private T tmpObj = default(T);

        /// <summary>
        /// T's class ID comes from a throwaway instance of T that is created on first access; T
        /// needs a public parameterless constructor, or Activator throws at run time.
        /// </summary>
        public static short ClassID
        {
            get
            {
                if (tmpObj == null)
                    tmpObj = Activator.CreateInstance<T>();
                return tmpObj.ClassId;
            }
        }


        /// <summary>
        /// 实体对象的缓冲池
        /// </summary>
        static private Dictionary<string,IGalvazoObjectBase> Cache = new Dictionary<string,IGalvazoObjectBase>();

        /// <summary>
        /// Key = 类定义ID|实体ID
        /// </summary>
        /// <param name="objectbase"></param>
        /// <returns></returns>
        public static IGalvazoObjectBase GetEntity(IGalvazoObjectBase objectbase)
        {
            if (objectbase == null)
                return null;
            // The object's own ObjectKey is the cache key, so distinct instances that report the
            // same key share one slot, and the first one registered wins.
            string key= objectbase.ObjectKey;
            if (!Cache.ContainsKey(key))
            {
                T tmpObj = default(T);
                if (objectbase != null)
                {
                    // On a miss this caches the passed object; later calls
                    // with the same key get that instance.
                    Cache.Add(key, objectbase);
                    return Cache[key];
                }
                return null;
            }
            else
            {
                return Cache[key];
            }
        }

        /// <summary>
        /// 从EAP数据库中取得指定的实体
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="objectid"></param>
        /// <returns></returns>
        public static IGalvazoObjectBase GetEntity(short ClassID, int objectid)
        {   
            // For example, ClassID 12 and objectid 345 give the key "12|345", which is the same
            // form UpdateEntity uses.
            string key = string.Format("{0}|{1}", ClassID.ToString(), objectid.ToString());
            if (!Cache.ContainsKey(key))
            {
                IGalvazoObjectBase resultobj = EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(ClassID, objectid);
                // Null or non-existent results are not cached, so a later call asks the store
                // again.
                if (resultobj != null && resultobj.Exists())
                {
                    Cache.Add(key, resultobj);
                    return Cache[key];
                }
                return null;
            }
            else
            {
                return Cache[key];
            }
        }

        public static IGalvazoObjectBase NewEntity(){
            // A fresh GUID in the key makes a cache hit practically impossible, so each call
            // creates a new store object and caches it under that one-off key.
            string key = string.Format("{0}|{1}", EAPEntityFactory<T>.ClassID.ToString(), Guid.NewGuid().ToString());
            if (!Cache.ContainsKey(key))
            {
                IGalvazoObjectBase newobj = EAPEntry.Instance.CurrentSession.ObjectStore.NewObject(EAPEntityFactory<T>.ClassID);
                Cache.Add(key, newobj);
            }
            return Cache[key];        
        }

        /// <summary>
        /// 更新缓存池
        /// </summary>
        /// <param name="obj"></param>
        public static void UpdateEntity(T obj)
        {
            // Objects that do not exist or whose class differs from T's are ignored.
            if (obj.Exists())
                if (obj.ClassId == EAPEntityFactory<T>.ClassID)
                {
                    string key = obj.ObjectKey;
                    string key2 = string.Format("{0}|{1}", obj.ClassId.ToString(), obj.ObjectId.ToString());
                    // Both possible old entries are removed first, so the Add below cannot throw
                    // on a duplicate key.
                    if (Cache.ContainsKey(key))
                        Cache.Remove(key);
                    if (Cache.ContainsKey(key2))
                        Cache.Remove(key2);
                    Cache.Add(key2, obj);
                }
        }

        /// <summary>
        /// 清空缓冲池
        /// </summary>
        public static void ClearCache()
        {
            // This empties only the cache for this T; the instance behind ClassID is kept.
            Cache = new Dictionary<string, IGalvazoObjectBase>();
        }


    }

    
}
