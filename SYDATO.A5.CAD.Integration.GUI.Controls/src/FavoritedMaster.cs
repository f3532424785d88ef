/*
 * Wraps a document master so it can be shown as a favorite through the IDisplayObject key-value
 * interface. GetValue reads six lowercase keys live from the master, and ContainsKey reports the
 * same six. The constructor re-raises the master's Deleted event with this wrapper as the sender.
 * Equality and hashing rest on the master's ObjectId and ClassId, so two wrappers of one document
 * match in sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// EPDC文件
    /// </summary>
    [Serializable]
    class FavoritedMaster : IDisplayObject
    {
        /// <summary>
        /// EPDC文档
        /// </summary>
        public IGalvazoMaster Master { get; private set; }

        public FavoritedMaster(IGalvazoMaster master)
        {
            // The master must not be null and must implement IDisplayObject, or the cast or
            // subscription below throws.
            this.Master = master;
            ((IDisplayObject)this.Master).Deleted += (sender, e) =>
            {
                // Subscribers are not serialized, so after deserialization the event has none
                // until handlers are attached again.
                if (Deleted != null)
                {
                    // Listeners receive the favorite wrapper as the sender, not the master.
                    Deleted(this, e);
                }
            };
        }

        /// <summary>
        /// 设置文档属性
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        public virtual void SetValue(string name, object value)
        {
            // Every name, including "name", falls through without changing the master or raising
            // PropertiesChanged.
            switch (name)
            {
                case "name":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 获取文档属性
        /// </summary>
        /// <param name="name">属性名</param>
        /// <returns>属性值</returns>
        public virtual object GetValue(string name)
        {
            if (Master == null)
            {
                // Without a master, every key yields an empty string rather than null.
                return string.Empty;
            }
            switch (name)
            {
                case "name":
                    return Master.Name;
                case "size":
                    // Size and revision come from CurrentIterator, the master's current version,
                    // not the master itself.
                    return Master.CurrentIterator.Size;
                case "createtime":
                    return Master.CreationDateStr;
                case "type":
                    return Master.FileType;
                case "state":
                    return Extension.GetDisplayState(Master);
                case "revision":
                    return Master.CurrentIterator.IteratorNo;
                default:
                    return string.Empty;
            }
            
        }
        /// <summary>
        /// 是否包含属性
        /// </summary>
        /// <param name="name">属性名</param>
        /// <returns></returns>
        public virtual bool ContainsKey(string name)
        {
            // Matching is case-sensitive, and these keys must stay in step with the cases in
            // GetValue.
            if (name == "name" || name == "size" || name =="type"
                || name == "createtime" || name == "state" || name == "revision")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 文档属性修改（订阅者不随收藏保存）
        /// </summary>
        [field: NonSerialized]
        public event EventHandler PropertiesChanged;
        /// <summary>
        /// 文档删除（订阅者不随收藏保存）
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Deleted;

        /// <summary>
        /// 获取子对象
        /// 为什么返回null，显示模型按文档版本号分组，把所有版本集成到左边版本树上
        /// </summary>
        /// <returns></returns>
        public List<IDisplayObject> GetChildObjects()
        {
            
            // Callers get null, not an empty list, and must check for it.
            return null;
            
        }

        public override bool Equals(object obj)
        {
            FavoritedMaster other = obj as FavoritedMaster;
            if (other == null)
            {
                return false;
            }
            // The ObjectId and ClassId test lets two separate master instances of the same
            // document compare equal.
            if (this.Master.Equals(other.Master) 
                ||(this.Master.ObjectId == other.Master.ObjectId
                && this.Master.ClassId == other.Master.ClassId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashing uses the master's ObjectId and ClassId, so wrappers equal by ObjectId and ClassId
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // For ObjectId 5 and ClassId 2 this gives 5 * 31 + 2 = 157.
            return Master.ObjectId * 31 + Master.ClassId;
        }

        /// <summary>
        /// 刷新文档
        /// </summary>
        public void Refresh()
        {
            // GetValue caches nothing, so refreshing the master is enough to update what is
            // displayed.
            this.Master.Refresh();
        }
    }
}
