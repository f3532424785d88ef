/*
 * A serializable tree of favorite folders, each holding sub-folders and favorite drawings, that
 * reports its changes through OnFavoriteDataSave. A folder hooks its children's save and delete
 * events, so a save raised in a hooked sub-folder climbs through each parent's Save to the root.
 * Events and the two hook flags are not serialized, so after a load the flags are false and the
 * Children and RefDrawingMasters getters hook everything again on first access. Code inside the
 * class reads the lists through those getters before touching the fields directly, which makes
 * sure the lists exist.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 收藏夹：子收藏夹和收藏的图纸
    /// </summary>
    [global::System.Serializable()]
    public class FavoriteFolder
    {
        /// <summary>
        /// Both lists stay null until their getters are first read.
        /// </summary>
        public FavoriteFolder(string _FolderName)
        {
            mFolderName = _FolderName;
        }

        #region - - - - - - - - 属性信息 - - - - - - - 

        private string mFolderName;

        /// <summary>
        /// 收藏夹名称
        /// </summary>
        public string FolderName
        {
            get { return mFolderName; }
            set
            {
                // Setting the same name raises nothing and saves nothing.
                if (mFolderName == value)
                {
                    return;
                }
                mFolderName = value;
                if (null != OnAfterFolderModify)
                {
                    OnAfterFolderModify(this, null);
                }
                Save();
            }
        }

        private List<FavoriteFolder> mChildren = null;
        [System.NonSerialized()]
        private bool mChildrenTag = false;

        /// <summary>
        /// 子收藏夹
        /// </summary>
        public List<FavoriteFolder> Children
        {
            get
            {
                // The events are not serialized; after a load they are hooked again on first access.
                if (!mChildrenTag)
                {
                    mChildrenTag = true;
                    // A folder built by the constructor, or loaded with no children, gets an empty
                    // list here.
                    if (null == mChildren)
                    {
                        mChildren = new List<FavoriteFolder>();
                    }
                    foreach (FavoriteFolder _Child in mChildren)
                    {
                        HookSubFolder(_Child);
                    }
                }
                return mChildren;
            }
        }

        private List<MyDrawMaster> mRefDrawingMasters = null;
        [System.NonSerialized()]
        private bool mRefDrawingMastersTag = false;

        /// <summary>
        /// 收藏图纸列表
        /// </summary>
        public List<MyDrawMaster> RefDrawingMasters
        {
            get
            {
                if (!mRefDrawingMastersTag)
                {
                    mRefDrawingMastersTag = true;
                    // The list is replaced by one holding only drawings with IsValid true, so
                    // invalid ones are dropped for good and are missing from the next save.
                    List<MyDrawMaster> _ValidDraws = new List<MyDrawMaster>();
                    if (null != mRefDrawingMasters)
                    {
                        foreach (MyDrawMaster _Draw in mRefDrawingMasters)
                        {
                            if (_Draw.IsValid)
                            {
                                _ValidDraws.Add(_Draw);//剔除无效的图纸
                                _Draw.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);
                            }
                        }
                    }
                    mRefDrawingMasters = _ValidDraws;
                }
                return mRefDrawingMasters;
            }
        }
        #endregion

        #region - - - - - - - - 方法信息 - - - - - - - 

        /// <summary>
        /// 增加子收藏夹
        /// </summary>
        internal FavoriteFolder AddSubFolder(string _FolderName)
        {
            FavoriteFolder _New = new FavoriteFolder(_FolderName);
            // Reading Children makes sure the list exists and the older children are hooked;
            // HookSubFolder then wires the new folder, and its remove-then-add keeps a single
            // subscription.
            this.Children.Add(_New);
            HookSubFolder(_New);
            if (null != OnAddedSubFolder)
            {
                OnAddedSubFolder(_New, null);
            }
            Save();
            return _New;
        }

        /// <summary>
        /// 删除收藏夹
        /// </summary>
        internal void DeleteFolder()
        {
            // The folder does not remove itself: its parent's SubFolder_OnFolderDelete removes it
            // and saves, and a folder with no subscriber stays as it is.
            if (null != OnFolderDelete)
            {
                OnFolderDelete(this, null);
            }
        }

        /// <summary>
        /// 删除所有收藏图纸
        /// </summary>
        internal void DeleteAllDrawing()
        {
            List<MyDrawMaster> _AutoRemove = new List<MyDrawMaster>();
            // The loop runs over a copy: if DeleteDrawFavorite raises OnFavoriteDelete,
            // FavoriteDrawMaster_OnFavoriteDelete removes the drawing from the live list, which
            // would break an enumeration of that list.
            _AutoRemove.AddRange(this.RefDrawingMasters);
            foreach (MyDrawMaster _Draw in _AutoRemove)
            {
                _Draw.DeleteDrawFavorite();
            }
            // Clear then empties whatever is left, and a single Save follows.
            RefDrawingMasters.Clear();
            Save();
        }

        /// <summary>
        /// 增加收藏图纸；已收藏过的返回null
        /// </summary>
        internal MyDrawMaster AddFavoriteDrawing(Int16 ClassID, Int32 ObjectID, string _FullPathTag, string _FullPathCaption)
        {
            // Reading RefDrawingMasters here also creates mRefDrawingMasters, which the Add below
            // uses directly. A drawing with the same ClassID and ObjectID returns null with no
            // event and no save.
            foreach (MyDrawMaster _Dm in this.RefDrawingMasters)
            {
                if ((_Dm.RawDrawClassID == ClassID) && (_Dm.RawDrawObjectID == ObjectID))
                {
                    return null;
                }
            }

            MyDrawMaster _New = new MyDrawMaster(ClassID, ObjectID);
            _New.IsValid = true;
            _New.IsFavorite = true;
            _New.FavoriteDate = System.DateTime.Now;
            _New.FullPathTag = _FullPathTag;
            _New.FullPathCaption = _FullPathCaption;
            this.mRefDrawingMasters.Add(_New);
            _New.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);

            if (null != OnAddedFavoriteDrawing)
            {
                OnAddedFavoriteDrawing(_New, null);
            }
            Save();
            return _New;
        }

        private void HookSubFolder(FavoriteFolder _Child)
        {
            // Removing before adding leaves exactly one subscription of each handler, however
            // often a child is hooked.
            _Child.OnFavoriteDataSave -= new EventHandler(SubFolder_OnFavoriteDataSave);
            _Child.OnFavoriteDataSave += new EventHandler(SubFolder_OnFavoriteDataSave);
            _Child.OnFolderDelete -= new EventHandler(SubFolder_OnFolderDelete);
            _Child.OnFolderDelete += new EventHandler(SubFolder_OnFolderDelete);
        }

        private void Save()
        {
            // Raised on this folder; a parent that hooked it answers by calling its own Save, so
            // the event climbs toward the root.
            if (null != OnFavoriteDataSave)
            {
                OnFavoriteDataSave(this, null);
            }
        }
        #endregion

        #region - - - - - - - - - 自定义事件 - - - - - - - - - 
        /// <summary>
        /// 收藏数据修改，需要保存
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnFavoriteDataSave;

        /// <summary>
        /// 收藏夹被删除（sender 为该收藏夹）
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnFolderDelete;

        /// <summary>
        /// 增加了子收藏夹（sender 为新的子收藏夹）
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnAddedSubFolder;

        /// <summary>
        /// 收藏夹名称修改
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnAfterFolderModify;

        /// <summary>
        /// 增加了收藏图纸（sender 为新的 MyDrawMaster）
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnAddedFavoriteDrawing;

        private void SubFolder_OnFavoriteDataSave(object sender, EventArgs e)
        {
            Save();
        }

        private void SubFolder_OnFolderDelete(object sender, EventArgs e)
        {
            // Remove returns false for a folder that is not in this list, and then nothing is
            // saved.
            if (this.Children.Remove(sender as FavoriteFolder))
            {
                Save();
            }
        }

        private void FavoriteDrawMaster_OnFavoriteDelete(object sender, EventArgs e)
        {
            MyDrawMaster _Draw = sender as MyDrawMaster;
            // Only drawings still in this folder's list are removed and saved; reading
            // RefDrawingMasters makes sure the list exists before the direct Remove.
            if (null != _Draw && RefDrawingMasters.Contains(_Draw))
            {
                this.mRefDrawingMasters.Remove(_Draw);
                Save();
            }
        }
        #endregion
    }
}
