/*
 * Holds one user's first-page desktop state and reads it from, or writes it to, a cache file for
 * that user in the all-users ConfigFile folder. The state covers favorite products, the favorites
 * folders, saved tree expansion and the selected product path. The favorite collections are wired
 * up lazily: the first get of each property hooks the child objects' save and delete events to
 * this object. This object then relays each change through OnFavoriteDataSave so that its
 * subscriber can persist the data. The hook flags are not serialized, so a loaded instance hooks
 * its children again on first access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using MsgOutput = SYDATO.A5.EAP.Common.Log.LogingFacade;

using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.CAD.Common.CADInterfaceImpl;
using SYDATO.A5.EAP.ObjectTree.Item;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.LocalCacheCentral.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity
{   
    [Serializable]
    public class DesktopFirstPageData
    {
        #region internal关联对象，在对象保存改变的时候需要存储文件进行存储
        #region 第一次显示的树节点对象
        /// <summary>
        /// Raised with this object as sender and null arguments when a favorite child reports a
        /// change or a favorite product is deleted. The attribute keeps the event's delegate list
        /// out of serialization.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler OnFavoriteDataSave;
        #endregion
        #endregion
        #region 需要序列化的私有对象定义:op
        private string _OwnerUserName;
        public string OwnerUserName
        {
            get { return _OwnerUserName; }
            set { _OwnerUserName = value; }
        }

        private string _ServerIP;
        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }
        #region MyFavoriteTree
        /// <summary>
        /// Persisted root of the favorites folder tree. It may be null in a new or older cache, in
        /// which case the getter creates it.
        /// </summary>
        private FavoriteFolder mRootFavoriteFolder = null;
        /// <summary>
        /// False until the first get of RootFavoriteFolder has hooked the folder's save event.
        /// Because it is not serialized, a loaded instance starts with it false and hooks once
        /// more.
        /// </summary>
        [System.NonSerialized]
        private bool mRootFavoriteFolderTag = false;

        public FavoriteFolder RootFavoriteFolder
        {
            get
            {
                // Runs once per instance. The folder name is reset to the localized string even
                // for a loaded folder, so the root shows in the current UI language whatever name
                // was stored.
                if (false == this.mRootFavoriteFolderTag)
                {
                    this.mRootFavoriteFolderTag = true;
                    if (null == this.mRootFavoriteFolder)
                    {
                        this.mRootFavoriteFolder = new FavoriteFolder(LangHelper.GetString("UIMySC"));
                    }
                    else
                    {
                        this.mRootFavoriteFolder.FolderName = LangHelper.GetString("UIMySC"); ;
                    }
                    this.mRootFavoriteFolder.OnFavoriteDataSave += new EventHandler(FirstPageData_OnFavoriteDataSave);
                }
                return this.mRootFavoriteFolder;
            }

        }
        /// <summary>
        /// Raw serialized list. Read it through FavoriteProducts, which filters and hooks it first.
        /// </summary>
        private List<MyProduct> mFavoriteProducts = null;
        [NonSerialized]
        private bool mFavoriteProductsTag = false;

        public List<MyProduct> FavoriteProducts
        {
            get
            {
                // On the first get the list is rebuilt. Entries whose IsValid is false are dropped
                // for good, because the filtered list replaces the stored one. Each kept product
                // gets its delete and save handlers, and a null list becomes an empty one. For
                // example, a stored list of three products with one invalid yields two hooked
                // products.
                if (false == this.mFavoriteProductsTag)
                {
                    this.mFavoriteProductsTag = true;
                    List<MyProduct> _CacheProducts = new List<MyProduct>();
                    if (this.mFavoriteProducts != null)
                    {
                        foreach (MyProduct Temp in this.mFavoriteProducts)
                        {
                            if (true == Temp.IsValid)
                            {
                                Temp.OnFavoriteDelete += new EventHandler(FavoriteProduct_OnFavoriteDelete);
                                Temp.OnFavoriteDataSave += new EventHandler(FirstPageData_OnFavoriteDataSave);
                                _CacheProducts.Add(Temp);
                            }
                        }
                    }
                    this.mFavoriteProducts = _CacheProducts;
                }
                return this.mFavoriteProducts;
            }
        }


        private MyCommoanFolder mCommoanFolder = null;
        [NonSerialized]
        private bool mCommoanFolderTag = false;

        public MyCommoanFolder FavoriteRootFolder
        {
            get
            {
                // Same one-time pattern as RootFavoriteFolder, creating an empty MyCommoanFolder
                // when none was stored.
                if (false == this.mCommoanFolderTag)
                {
                    this.mCommoanFolderTag = true;
                    if (null == this.mCommoanFolder)
                    {
                        this.mCommoanFolder = new MyCommoanFolder();
                    }
                    this.mCommoanFolder.OnFavoriteDataSave += new EventHandler(FirstPageData_OnFavoriteDataSave);
                }
                return this.mCommoanFolder;
            }
        }
        #endregion

        #region MyTreeDisplay
        private List<MyExpandedNode> _MyFirstPageRootNodes;
        public List<MyExpandedNode> MyFirstPageRootNodes
        {
            get { return _MyFirstPageRootNodes; }
            set { _MyFirstPageRootNodes = value; }
        }

        private List<MyExpandedNode> _MyDocumentTreeRootNodes;
        public List<MyExpandedNode> MyDocumentTreeRootNodes
        {
            get { return _MyDocumentTreeRootNodes; }
            set { _MyDocumentTreeRootNodes = value; }
        }

        private MyExpandedNode _MyPartTreeRootNode;
        public MyExpandedNode MyPartTreeRootNode
        {
            get { return _MyPartTreeRootNode; }
            set { _MyPartTreeRootNode = value; }
        } 
        #endregion

        #region 当前树视图选中Path
        private string _CurProductNodeFullPath;
        public string CurProductNodeFullPath
        {
            get { return _CurProductNodeFullPath; }
            set { _CurProductNodeFullPath = value; }
        } 
        #endregion
        #endregion

        #region 事件响应

        /// <summary>
        /// Shared handler for every child OnFavoriteDataSave event. It passes this object as
        /// sender, so the subscriber receives the whole page data rather than the child that
        /// changed.
        /// </summary>
        private void FirstPageData_OnFavoriteDataSave(object sender, EventArgs e)
        {
            if (null != this.OnFavoriteDataSave)
            {
                this.OnFavoriteDataSave(this, null);
            }
        }
        /// <summary>
        /// Raises the same event directly, for changes made by this class itself.
        /// </summary>
        private void Save()
        {
            if (null != this.OnFavoriteDataSave)
            {
                this.OnFavoriteDataSave(this, null);
            }
        }
        #endregion
        #region 操作收藏夹方法
        /// <summary>
        /// Returns null without change when a product with the same ClassID and ObjectID is already
        /// a favorite. For example, adding (5, 100) twice returns the new product the first time
        /// and null the second. Walking FavoriteProducts first also ensures mFavoriteProducts is
        /// loaded and non-null before the Add below. No save event is raised here.
        /// </summary>
        internal MyProduct AddFavoriteProduct(short ClassID, int ObjectID)
        {
            foreach (MyProduct Temp in this.FavoriteProducts)
            {
                if (Temp.ProductClassID == ClassID && Temp.ProductObjectID == ObjectID)
                {
                    return null;
                }
            }
            MyProduct _AddProduct = new MyProduct(ClassID, ObjectID);
            this.mFavoriteProducts.Add(_AddProduct);
            _AddProduct.OnFavoriteDelete += new EventHandler(FavoriteProduct_OnFavoriteDelete);
            _AddProduct.OnFavoriteDataSave += new EventHandler(FirstPageData_OnFavoriteDataSave);

            return _AddProduct;
        }

        /// <summary>
        /// Runs when a favorite product reports its deletion: the product is removed from the list
        /// and a save is raised. A sender that is not in the list is ignored and nothing is saved.
        /// </summary>
        private void FavoriteProduct_OnFavoriteDelete(object sender, EventArgs e)
        {
            if (null != sender && sender is MyProduct)
            {
                MyProduct _DeleteProduct = (MyProduct)sender;
                if (true == this.FavoriteProducts.Contains(_DeleteProduct))
                {
                    this.FavoriteProducts.Remove(_DeleteProduct);
                    this.Save();
                }
            }
        }
        #endregion
        #region 缓存文件操作
        /// <summary>
        /// Made anew for each save or load, for the file path of that call (the path differs, for
        /// example, for a different LastLoginUser).
        /// </summary>
        internal static DataCacheSerialize mDataCacheSerialize = null;



        /// <summary>
        /// Serializes DataCache to the user's cache file and records the path on the current system
        /// user. Any exception is written to debug output and gives a false result.
        /// </summary>
        internal static bool SaveFirstPageDataCache(DesktopFirstPageData DataCache)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("SaveFirstPageDataCache");


                string ReferenceFilePath = PublicClass.Instance.AllUsersPath + "\\SYDATO\\" + GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationName + "\\ConfigFile\\";

                if (!Directory.Exists(ReferenceFilePath))
                {
                    Directory.CreateDirectory(ReferenceFilePath);
                }

                string FolderPath = ReferenceFilePath;

                // One cache file per login name, for example "...CacheForalice.data" for the user
                // alice: the user the cache was loaded for, also when another user has logged in since.
                string FileName = "CAXAA5DesktopManagerFirstPageDataCacheFor" + (DataCache != null && DataCache.OwnerUserName != null ? DataCache.OwnerUserName : DesktopManager.CADUI.Global.GlobalController.CurDesktopController.EAPService.LastLoginUser) + ".data";  

                if (DataCache != null)
                {

                    FolderPath = FolderPath + FileName;


                    mDataCacheSerialize = new DataCacheSerialize(FolderPath);

                    mDataCacheSerialize.Serialize(DataCache);



                }

                // Runs with or without DataCache. FolderPath is the full file path only when
                // something was serialized; with a null DataCache the folder path itself is
                // recorded.
                DesktopManager.CADUI.Global.GlobalController.CurDesktopController.EAPService.CurSysUser.SetDesktopFirstPageData(FolderPath);







                //隐藏
                FileInfo info = new FileInfo(FolderPath);
                // After a save, a copy with an extra .tmp suffix is made next to the file,
                // replacing any earlier copy. The original is deleted only when the check below
                // finds the .tmp file, which is then marked hidden.
                if (info.Exists)
                {
                    FileInfo infoTmp = new FileInfo(FolderPath + ".tmp");
                    if (infoTmp.Exists)
                    {
                        infoTmp.Delete();
                    }
                    info.CopyTo(FolderPath + ".tmp", true);


                    FileInfo infoTmpAgain = new FileInfo(FileName + ".tmp");
                    if (infoTmpAgain.Exists)
                    {
                        infoTmpAgain.Attributes = FileAttributes.Hidden;
                        info.Delete();
                    }

                }



                return true;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                return false;
            }


        }




        /// <summary>
        /// Loads the cache for EAPService.LastLoginUser, not for a stored owner name, and creates
        /// the ConfigFile folder if needed. A missing file or a failed deserialization gives a new,
        /// empty instance. Any other exception is shown in a message box and also yields an empty
        /// instance.
        /// </summary>
        internal static DesktopFirstPageData GetDesktopFirstPageDataCache()
        {
            String CacheFileRoot = PublicClass.Instance.AllUsersPath + "\\SYDATO\\" + GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationName + "\\ConfigFile";

            if (!Directory.Exists(CacheFileRoot))
            {
                Directory.CreateDirectory(CacheFileRoot);
            }
            String DesktopFirstPageDataCachePath = CacheFileRoot + "\\CAXAA5DesktopManagerFirstPageDataCacheFor" + DesktopManager.CADUI.Global.GlobalController.CurDesktopController.EAPService.LastLoginUser + ".data";


            try
            {

                if (System.IO.File.Exists(DesktopFirstPageDataCachePath))
                {

                    try
                    {


                        mDataCacheSerialize = new DataCacheSerialize(DesktopFirstPageDataCachePath);
                        System.Diagnostics.Debug.WriteLine("GetDesktopFirstPageDataCache success");
                        return mDataCacheSerialize.DeSerialize();
                    }
                    catch
                    {
                        System.Diagnostics.Debug.WriteLine("GetDesktopFirstPageDataCache Error");
                        return new DesktopFirstPageData();
                    }
                }



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                return new DesktopFirstPageData();

            }

            return new DesktopFirstPageData();
        }


        //清除缓存
        internal void RemoveAllHistoryCaches()
        {
            // Deletes each favorite product, then clears the list and the root folder's desktop
            // links, and raises one save at the end. The products are iterated from a copy because
            // any product whose deletion raises OnFavoriteDelete is taken out of FavoriteProducts
            // by FavoriteProduct_OnFavoriteDelete during the loop.
            List<MyProduct> removeList = new List<MyProduct>();

            removeList.AddRange(this.FavoriteProducts);

            foreach (MyProduct product in removeList)
            {
                product.DeleteProductFavorite();
            }
            //清除记录
            this.FavoriteProducts.Clear();


            this.FavoriteRootFolder.RemoveAllDesktopLinks();


            if (null != this.OnFavoriteDataSave)
            {
                this.OnFavoriteDataSave(this, null);
            }

        }


        #endregion


    }
}
