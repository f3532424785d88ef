/*
 * Keeps one product from the browse history together with the drawings opened under it, as an
 * object that can be serialized. Server-side state is marked non-serialized: the product entity,
 * the event subscribers and the flag showing that the drawing list was rebuilt. After loading, the
 * first read of RefDrawingMasters therefore drops invalid drawings and re-attaches their delete
 * handlers. Adding or removing a drawing raises OnFavoriteDataSave. Deleting the product itself
 * only raises OnFavoriteDelete.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 浏览历史中的产品及其下打开过的图纸
    /// </summary>
    [Serializable()]
    public class MyProduct
    {
        public MyProduct(short ClassID, int ObjectID)
        {
            mProductClassID = ClassID;
            mProductObjectID = ObjectID;
        }

        /// <summary>
        /// Only the class and object IDs are kept with the product; the entity is fetched again
        /// from the object ID.
        /// </summary>
        private short mProductClassID;
        private int mProductObjectID;
        /// <summary>
        /// Stored validity flag; once it is set to false, IsValid reports false without asking the
        /// server.
        /// </summary>
        private bool mIsValid = true;

        [NonSerialized()]
        private IEAPProductEntity mProductEntity = null;

        public short ProductClassID
        {
            get { return mProductClassID; }
        }

        public int ProductObjectID
        {
            get { return mProductObjectID; }
        }

        internal IEAPProductEntity GetProductEntity()
        {
            if (null == mProductEntity)
            {
                // A null result is not cached, so the next call asks the server again.
                mProductEntity = GlobalController.CurDesktopController.EAPService.GetProduct(mProductObjectID);
            }
            return mProductEntity;
        }

        /// <summary>
        /// 产品仍在服务器上时有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (false == mIsValid)
                {
                    return false;
                }
                // Otherwise the product is valid only if the server returns an entity and that
                // entity still exists, which can cost a server call the first time.
                IEAPProductEntity _Product = GetProductEntity();
                return null != _Product && _Product.Exists();
            }
            set { mIsValid = value; }
        }

        private List<MyDrawMaster> mRefDrawingMasters = null;
        [NonSerialized()]
        private bool mRefDrawingMastersTag = false;

        /// <summary>
        /// 该产品下打开过的图纸
        /// </summary>
        public List<MyDrawMaster> RefDrawingMasters
        {
            get
            {
                // The rebuild runs once per instance. It keeps only drawings whose IsValid is true
                // and subscribes to their delete event, and it permanently drops the invalid ones
                // from the stored list. A null stored list becomes an empty one.
                if (!mRefDrawingMastersTag)
                {
                    mRefDrawingMastersTag = true;
                    List<MyDrawMaster> _Tempmns = new List<MyDrawMaster>();
                    if (null != mRefDrawingMasters)
                    {
                        foreach (MyDrawMaster _Draw in mRefDrawingMasters)
                        {
                            if (_Draw.IsValid)
                            {
                                _Tempmns.Add(_Draw);
                                _Draw.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);
                            }
                        }
                    }
                    mRefDrawingMasters = _Tempmns;
                }
                return mRefDrawingMasters;
            }
        }

        /// <summary>
        /// 增加图纸；已有的返回null
        /// </summary>
        internal MyDrawMaster AddFavoriteDrawing(Int16 ClassID, Int32 ObjectID, string _FullPathTag, string _FullPathCaption)
        {
            // Reading the property first ensures the list exists and is filtered before
            // mRefDrawingMasters is used below. A duplicate must match both the class ID and the
            // object ID.
            foreach (MyDrawMaster _Dm in this.RefDrawingMasters)
            {
                if ((_Dm.RawDrawClassID == ClassID) && (_Dm.RawDrawObjectID == ObjectID))
                {
                    return null;
                }
            }
            MyDrawMaster _New = new MyDrawMaster(ClassID, ObjectID);
            _New.IsValid = true;
            _New.FavoriteDate = System.DateTime.Now;
            _New.FullPathTag = _FullPathTag;
            _New.FullPathCaption = _FullPathCaption;
            this.mRefDrawingMasters.Add(_New);
            _New.OnFavoriteDelete += new EventHandler(FavoriteDrawMaster_OnFavoriteDelete);
            // Notifies listeners that the list changed; this method itself writes nothing.
            if (null != OnFavoriteDataSave)
            {
                OnFavoriteDataSave(this, null);
            }
            return _New;
        }

        /// <summary>
        /// 从浏览历史中删除该产品
        /// </summary>
        internal void DeleteProductFavorite()
        {
            // Only raises the event; taking the product out of the history is left to the handler,
            // and with no handler nothing changes.
            if (null != OnFavoriteDelete)
            {
                OnFavoriteDelete(this, null);
            }
        }

        [field: NonSerialized]
        internal event EventHandler OnFavoriteDelete;

        [field: NonSerialized]
        internal event EventHandler OnFavoriteDataSave;

        private void FavoriteDrawMaster_OnFavoriteDelete(object sender, EventArgs e)
        {
            MyDrawMaster _Draw = sender as MyDrawMaster;
            // Going through the property ensures the list is built. A sender that is not a
            // MyDrawMaster, or a drawing not in the list, is ignored and raises no save event.
            if (null != _Draw && RefDrawingMasters.Contains(_Draw))
            {
                this.mRefDrawingMasters.Remove(_Draw);
                if (null != OnFavoriteDataSave)
                {
                    OnFavoriteDataSave(this, null);
                }
            }
        }
    }
}
