/*
 * A serializable cache entry for one drawing in the directory tree, keyed by its class ID and
 * object ID. The drawing entity is fetched lazily through the global desktop controller's EAP
 * service, and IsValid depends on that fetch succeeding. Clearing IsFavorite asks the user to
 * confirm and, on Yes, raises OnFavoriteDelete so a subscriber can remove the drawing from
 * favorites. The entity and the event handlers are not serialized, so a deserialized copy fetches
 * the entity again and needs its handlers attached again.
 */
using System;
using System.Text;
using SYDATO.A5.EAP.Common;
using System.Windows.Forms;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CAD.DataEntity;
using SYDATO.A5.DesktopManager.CADUI.Global;
namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 目录树数据缓存对象
    /// </summary>
    [Serializable()]
    public class MyDrawMaster
    {
        /// <summary>
        /// Only the two IDs are set here; the new entry starts out not favorite, valid, with null
        /// paths and the default FavoriteDate.
        /// </summary>
        public MyDrawMaster(short ClassID, int ObjectID)
        {
            RawDrawClassID = ClassID;
            RawDrawObjectID = ObjectID;
        }

        private short mRawDrawClassID;

        private int mRawDrawObjectID;
        private string mCheckOutAddress;

        /// <summary>
        /// Excluded from serialization, so the entity is fetched again by GetDrawingEntity on a
        /// deserialized copy.
        /// </summary>
        [NonSerialized()]
        private IEAPDrawingEntity mDrawingEntity = null;

        private bool mIsFavorite = false;
        private bool mIsValid = true;

        /// <summary>
        /// 原始图纸类代码
        /// </summary>
        public short RawDrawClassID
        {
            get { return mRawDrawClassID; }
            set { mRawDrawClassID = value; }
        }

        /// <summary>
        /// 原始图纸对象ID
        /// </summary>
        public int RawDrawObjectID
        {
            get { return mRawDrawObjectID; }
            set { mRawDrawObjectID = value; }
        }
        /// <summary>
        /// 图纸的键值
        /// </summary>
        public string DrawMasterKey
        {
            // Joins the two IDs with a pipe, e.g. class 3 and object 1205 give "3|1205".
            get { return RawDrawClassID + "|" + RawDrawObjectID; }
        }

        /// <summary>
        /// 检入地址
        /// </summary>
        public string CheckOutAddress
        {
            get { return mCheckOutAddress; }
            set { mCheckOutAddress = value; }
        }

        /// <summary>
        /// 取得该图纸的实体类
        /// </summary>
        /// <returns></returns>
        internal IEAPDrawingEntity GetDrawingEntity()
        {
            // A null result from the service is not remembered, so each later call asks the
            // service again.
            if (null == mDrawingEntity)
            {
                mDrawingEntity = GlobalController.CurDesktopController.EAPService.GetDrawing(RawDrawClassID, RawDrawObjectID);
            }
            return mDrawingEntity;
        }

        /// <summary>
        /// 是否已经收藏
        /// </summary>
        public bool IsFavorite
        {
            get
            {
                return mIsFavorite;
            }
            set
            {
                // Setting true never prompts; setting false, even when it is already false, shows
                // a Yes/No dialog.
                mIsFavorite = value;
                if (false == mIsFavorite)
                {
                    if (MessageBox.Show(LangHelper.GetString("UICommonCancelFavarite"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DeleteDrawFavorite();
                    }
                    else
                    {
                        // Declining restores the flag, so after a No the property still reads true
                        // and no event is raised.
                        mIsFavorite = true;
                    }
                }
            }
        }

        private string mFullPathTag = null;

        /// <summary>
        /// 获取或设置完整路径，中间用“\”间隔
        /// </summary>
        public string FullPathTag
        {
            get { return mFullPathTag; }
            set { mFullPathTag = value; }
        }

        private string mFullPathText = null;

        /// <summary>
        /// 获取或设置完整路径，中间用“\”间隔
        /// </summary>
        public string FullPathCaption
        {
            get { return mFullPathText; }
            set { mFullPathText = value; }
        }

        /// <summary>
        /// 收藏时间
        /// </summary>
        private DateTime mFavoriteDate;

        /// <summary>
        /// 收藏时间
        /// </summary>
        public DateTime FavoriteDate
        {
            get { return mFavoriteDate; }
            set { mFavoriteDate = value; }
        }


        #region 从收藏夹删除图纸的事件
        /// <summary>
        /// Subscribers are not serialized and must be attached again after deserialization.
        /// </summary>
        [NonSerialized()]
        private EventHandler OnFavoriteDeleteEvent;

        internal void DeleteDrawFavorite()
        {
            // With no subscribers the call does nothing; subscribers receive this entry as sender
            // and null event args.
            if (null != OnFavoriteDeleteEvent)
            {
                OnFavoriteDeleteEvent(this, null);
            }
        }

        internal event EventHandler OnFavoriteDelete
        {
            add { OnFavoriteDeleteEvent += value; }
            remove { OnFavoriteDeleteEvent -= value; }
        }
        #endregion


        /// <summary>
        /// 当前图纸是否有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                // An entry marked invalid returns false without calling the service.
                if (false == mIsValid)
                {
                    return false;
                }
                else
                {
                    //是否有权限
                    if (null == GetDrawingEntity())
                    {
                        return false;
                    }
                    return mIsValid;
                }
            }
            set
            {
                // Setting true does not force IsValid to read true, because the getter still needs
                // a non-null entity.
                mIsValid = value;
            }
        }
    }
}
