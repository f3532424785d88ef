/*
 * Keeps a serializable list of home-page data entries, one for each user name and server IP pair,
 * and persists the whole container to one data file under the all-users configuration folder.
 * GetCurFirstPageData finds or creates the entry for a user and server and subscribes to its save
 * event, which writes the whole container again. Writes and reads share one static serializer.
 * GetDesktopFirstPageDataCaches loads the container back and returns null when the file is absent
 * or cannot be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{
    /// <summary>
    /// 首页先关数据缓存类
    /// </summary>
    [Serializable]
    public class DesktopFirstPageDatas
    {
        /// <summary>
        /// Tracks entries whose save event is already hooked; being excluded from serialization, it
        /// is null after loading and is recreated on first use.
        /// </summary>
        [System.NonSerialized]
        private List<DesktopFirstPageData> mGotFirstPageDatas = null;


        /// <summary>
        /// 为指定的用户返回一个首页数据对象
        /// </summary>
        internal  DesktopFirstPageData GetCurFirstPageData(string _UserName, string _ServerIP)
        {
            DesktopFirstPageData _Result = null;

            if (mGotFirstPageDatas == null)
            {
                mGotFirstPageDatas = new List<DesktopFirstPageData>();
            }

            // The FirstPageDataes getter creates the list on demand, so this branch is entered
            // even for a freshly loaded or empty container.
            if (FirstPageDataes != null)
            {
                foreach (DesktopFirstPageData PageData in FirstPageDataes)
                {
                    if (PageData.OwnerUserName == _UserName &&
                        PageData.ServerIP == _ServerIP)
                    {
                        // Prevents hooking the same entry twice, which would run Save twice for
                        // one event.
                        if (!mGotFirstPageDatas.Contains(PageData))
                        {
                            PageData.OnFavoriteDataSave += new EventHandler(PageData_OnFavoriteDataSave);
                            mGotFirstPageDatas.Add(PageData);
                        }
                        _Result = PageData;
                        // The first entry matching both user name and server IP wins; later
                        // duplicates are never returned.
                        return _Result;
                    }
                }

                // No match: a new entry is created, stored, hooked, and written to disk at once so
                // it persists even if it is never edited.
                _Result = new DesktopFirstPageData();
                _Result.OwnerUserName = _UserName;
                _Result.ServerIP = _ServerIP;
                this.FirstPageDataes.Add(_Result);
                mGotFirstPageDatas.Add(_Result);
                _Result.OnFavoriteDataSave += new EventHandler(PageData_OnFavoriteDataSave);
                SaveFirstPageDataCaches(this);
            }
            return _Result;
        }

        private void PageData_OnFavoriteDataSave(object sender, EventArgs e)
        {
            this.Save();
        }


        private List<DesktopFirstPageData> mFirstPageDataes = null;
        public List<DesktopFirstPageData> FirstPageDataes
        {
            get 
            {
                if (null == mFirstPageDataes)
                {
                    mFirstPageDataes = new List<DesktopFirstPageData>();
                }
                return mFirstPageDataes;
            }
        }


        private void Save()
        {
            SaveFirstPageDataCaches(this);
        }
        /// <summary>
        /// Shared by every container; it is built with the file path from whichever call comes
        /// first and then reused.
        /// </summary>
        private static DataCachesSerialize mDataCachesSerialize = null;
        internal static bool  SaveFirstPageDataCaches(DesktopFirstPageDatas DataCaches)
        {
            try
            {
                string _ConfigFilePath;
                string _FavoriteDataCachesPath;

                // Yields AllUsersPath\SYDATO\<ApplicationName>\ConfigFile; the folder is created
                // if missing.
                _ConfigFilePath = PublicClass.Instance.AllUsersPath + "\\SYDATO\\" + GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationName + "\\ConfigFile";

                if (!Directory.Exists(_ConfigFilePath))
                {
                    Directory.CreateDirectory(_ConfigFilePath);
                }

                _FavoriteDataCachesPath = _ConfigFilePath + "\\";

                // With a null container nothing is written, yet the method still reports true.
                if (DataCaches != null)
                {
                    _FavoriteDataCachesPath = _FavoriteDataCachesPath + "SYDATO.A5.DesktopManager.DesktopFirstPageDataCaches.data";
                    if (mDataCachesSerialize == null)
                    {
                        mDataCachesSerialize = new DataCachesSerialize(_FavoriteDataCachesPath);
                    }

                    mDataCachesSerialize.Serialize(DataCaches);
                }
                return true;
            }
            catch
            {
                // Any exception, from creating the folder or from serializing, becomes a false
                // result.
                return false;
            }
        }

        /// <summary>
        /// Callers must handle null, returned both when the file does not exist and when
        /// deserialization throws.
        /// </summary>
        internal static DesktopFirstPageDatas GetDesktopFirstPageDataCaches()
        { 
            DesktopFirstPageDatas _DataCaches = null;

            string _ConfigFilePath;
            _ConfigFilePath = PublicClass.Instance.AllUsersPath + "\\SYDATO\\" + GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationName + "\\ConfigFile";

            // The configuration folder is created even on a read, before checking for the file.
            if (!Directory.Exists(_ConfigFilePath))
            {
                Directory.CreateDirectory(_ConfigFilePath);
            }

            string _FavoriteDataCachesPath = _ConfigFilePath + "\\SYDATO.A5.DesktopManager.DesktopFirstPageDataCaches.data";

            try
            {
                if (File.Exists(_FavoriteDataCachesPath))
                {
                    try
                    {
                        if (mDataCachesSerialize == null)
                        {
                            mDataCachesSerialize = new DataCachesSerialize(_FavoriteDataCachesPath);
                        }

                        return (DesktopFirstPageDatas)mDataCachesSerialize.DeSerialize();
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }
            return _DataCaches;
        }

        

    }
}
