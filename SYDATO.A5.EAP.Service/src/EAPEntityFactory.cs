/*
 * Keeps one static cache of entity wrappers for each entity type T, keyed by strings, so repeated
 * lookups of the same stored object return the same instance. Stored objects use
 * "ClassID|ObjectID" keys. New objects get a temporary "ClassID|GUID" key, which UpdateEntity
 * replaces with the ID key after insert. The class ID used in keys comes from a lazily created
 * throwaway instance of T.
 */
using System;
using System.Collections.Generic;

using SYDATO.A5.EAP.Common;

namespace SYDATO.A5.EAP.Service
{
  static class EAPEntityFactory<T> where T : EAPEntityBase,new()
  {
      static T tmpObj = null;
      public static short ClassID
      {
          get
          {
              // Builds one T on first use only to read its ClassID; every key formed below depends
              // on this value.
              if (null == tmpObj)
                  tmpObj = new T();
              return tmpObj.ClassID;
          }
      }
      static Dictionary<string, T> Cache = new Dictionary<string, T>();

      public static T GetEntity(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase objectbase)
      {
          if (objectbase == null)
          {
              return default(T);
          }

          // This overload keys by the object's own ObjectKey rather than a string built here, so
          // it shares entries with the ID overload only when that key has the same
          // "ClassID|ObjectID" form.
          string strObjectID = objectbase.ObjectKey;
          if (!Cache.ContainsKey(strObjectID))
          {
              T obj = new T();
              if (objectbase != null)
              {
                  obj.Init(objectbase);
                  Cache.Add(strObjectID, obj);
                  return Cache[strObjectID];
              }

              return default(T);
          }
          else
          {
              return Cache[strObjectID];
          }
      }

      public static T GetEntity(int objectid)
      {
          // For example, class 3213 and object 57 give the key "3213|57".
          string strObjectID = string.Format("{0}|{1}", ClassID.ToString(), objectid.ToString());

          if (!Cache.ContainsKey(strObjectID))
          {
              T obj = new T();
              obj.ObjectKey = strObjectID;

              SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase objectbase =
                EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveObject(ClassID,
                objectid);

              // A missing or nonexistent object returns null and is not cached, so the next call
              // queries the store again.
              if ((objectbase != null) && (objectbase.Exists()))
              {
                  obj.Init(objectbase);
                  Cache.Add(strObjectID, obj);
                  return Cache[strObjectID];
              }

              return default(T);
          }

          return Cache[strObjectID];
      }

      public static T NewEntity()
      {
          // The fresh GUID makes the key unique, so each call creates, initializes and caches a
          // new store object.
          string strObjectID = string.Format("{0}|{1}", ClassID.ToString(), Guid.NewGuid().ToString());

          if (!Cache.ContainsKey(strObjectID))
          {
              T obj = new T();
              obj.ObjectKey = strObjectID;
              obj.Init(
                CommonLibrary.EAPLibEngine.Instance.CurSession.ObjectStore.NewObject(ClassID));
              Cache.Add(strObjectID, obj);
          }
          return Cache[strObjectID];
      }

      public static void UpdateEntity(T obj)
      {
          // Only objects that exist in the store and belong to exactly this factory's class are
          // re-keyed; others are left untouched.
          if (obj.Exists() && obj.ClassID == ClassID)
          {
              string strOldKey = obj.ObjectKey;
              string strNewKey = string.Format("{0}|{1}", obj.ClassID.ToString(), obj.ObjectID.ToString());

              if (Cache.ContainsKey(strOldKey))
              {
                  Cache.Remove(strOldKey);
              }

              obj.ObjectKey = strNewKey;

              // Any entry already under the real key is dropped so that this instance replaces it
              // and Add does not throw on a duplicate key.
              if (Cache.ContainsKey(strNewKey))
              {
                  Cache.Remove(strNewKey);
              }
              Cache.Add(strNewKey, obj);
          }
      }

      public static void ClearCache()
      {
        // Replaces the dictionary, so entities handed out earlier stay usable, but later lookups
        // build new instances.
        Cache = new Dictionary<string, T>();
      }

  }
}
