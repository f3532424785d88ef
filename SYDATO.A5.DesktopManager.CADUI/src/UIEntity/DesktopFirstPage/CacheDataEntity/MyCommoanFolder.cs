/*
 * Keeps the list of favourited drawings under a localized folder name, with each entry identified
 * by a class ID and an object ID. On first read, the list drops entries whose IsValid is false and
 * subscribes to each remaining entry's OnFavoriteDelete. Adding, deleting or clearing entries
 * raises OnFavoriteDataSave, so a subscriber can persist the whole object.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 收藏数据
    /// </summary>
    [global::System.Serializable()]
    public class MyCommoanFolder
    {
        #region - - - - - - - - 属性信息 - - - - - - - 

        //===========================================
        // 不可见属性
        //===========================================
        /// <summary>
        /// 我的文档目录
        /// </summary>
        public string CommoanFolderName
        {
            get
            {
                // The folder caption comes from the language resource on every read, so it is
                // never stored with the serialized data.
                string _Return = LanguageHelper.LangHelper.GetString("UICommonDoc");

                return _Return;
            }
        }
        //.....................................
        // 收藏的图纸
        //.....................................

        /// <summary>
        /// 收藏图纸列表
        /// </summary>
        public List<MyDrawMaster> RefDrawingMasters
        {
            get
            {
                // The tag is NonSerialized, so after deserialization it is false again and the
                // filtering and handler wiring below run once more on the next read.
                if (!mRefDrawingMastersTag)
                {
                    mRefDrawingMastersTag = true;

                    List<MyDrawMaster> _ValidDraws = new List<MyDrawMaster>();

                    if (null != mRefDrawingMasters)
                    {
                        foreach (MyDrawMaster _Draw in mRefDrawingMasters)
                        {
                            if (_Draw.IsValid)
                            {
                                _ValidDraws.Add(_Draw);//剔除无效的图纸
                                // The event is not serialized, so handlers must be attached again
                                // for entries that come from a cache.
                                _Draw.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);// 防止旧的缓存中不包含关联关系
                            }
                        }
                        mRefDrawingMasters = _ValidDraws;
                    }
                    else
                    {
                        // An empty list replaces a null field, so callers and AddFavoriteDrawing
                        // can use the list without a null check.
                        mRefDrawingMasters = _ValidDraws;//确保非空
                    }
                }
                return mRefDrawingMasters;
            }
        }
        [System.NonSerialized()]
        private bool mRefDrawingMastersTag = false;

        /// <summary>
        /// 收藏图纸列表
        /// </summary>
        private List<MyDrawMaster> mRefDrawingMasters = null;
        #endregion

        #region - - - - - - - - 方法信息 - - - - - - - 

        /// <summary>
        /// 增加收藏图纸
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="ObjectID"></param>
        /// <param name="_FullPathTag"></param>
        /// <param name="_FullPathCaption"></param>
        /// <returns></returns>
        internal MyDrawMaster AddFavoriteDrawing(Int16 ClassID, Int32 ObjectID, string _FullPathTag, string _FullPathCaption)
        {
            //
            //1.0， 检查是不是没有添加过
            foreach (MyDrawMaster _Dm in this.RefDrawingMasters)
            {
                // A duplicate needs both IDs to match; for example, class 3 with object 10 and
                // class 4 with object 10 are separate entries.
                if ((_Dm.RawDrawClassID == ClassID) && (_Dm.RawDrawObjectID == ObjectID))
                {
                    return null;//直接返回，不必处理
                }
            }

            //
            //2.0， 添加收藏图纸
            MyDrawMaster _New = new MyDrawMaster(ClassID, ObjectID);
            _New.IsValid = true;
            _New.FavoriteDate = System.DateTime.Now;
            _New.FullPathTag = _FullPathTag;
            _New.FullPathCaption = _FullPathCaption;
            // Using the field directly is fine because the loop above went through the property,
            // which has already made the field non-null.
            this.mRefDrawingMasters.Add(_New);

            _New.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);

            if (null != OnFavoriteDataSave)
            {
                OnFavoriteDataSave(this, null);
            }

            return _New;
        }

        #endregion - - - - - - 属性接口方法 - - - - - 

        #region - - - - - - - - - 自定义事件 - - - - - - - - - 
        /// <summary>
        /// 收藏图纸修改
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnFavoriteDataSave;//总的事件,文件只能存到此处，郁闷啊

        /// <summary>
        /// Removes an entry that reports its own deletion and asks for a save, but only if the
        /// entry is still in the list.
        /// </summary>
        private void FavoriteDrawMaster_OnFavoriteDelete(object sender, EventArgs e)
        {
            if ((null != sender) && (sender is MyDrawMaster))
            {
                MyDrawMaster _FolderMaster = (MyDrawMaster)sender;
                if (RefDrawingMasters.Contains(_FolderMaster))
                {
                    this.mRefDrawingMasters.Remove(_FolderMaster);

                    if (null != OnFavoriteDataSave)
                    {
                        OnFavoriteDataSave(this, null);
                    }
                }
            }
        }

        #endregion - - - - - - - - - 自定义事件 - - - - - - - - - 


        /// <summary>
        /// 删除所有桌面链接收藏
        /// </summary>
        internal void RemoveAllDesktopLinks()
        {
            List<MyDrawMaster> _AutoRemove = new List<MyDrawMaster>();
            // Loops over a copy because the delete handler above can remove entries from the live
            // list while the loop is running.
            _AutoRemove.AddRange(this.RefDrawingMasters);
            foreach (MyDrawMaster _WmLink in _AutoRemove)
            {
                _WmLink.DeleteDrawFavorite();
            }
            // The save event is raised once after clearing, rather than once per entry.
            RefDrawingMasters.Clear();
            if (null != OnFavoriteDataSave)
            {
                OnFavoriteDataSave(this, null);
            }
        }
    }
}
