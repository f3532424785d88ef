/*
 * Loads the current user's first-page cache, publishes its tree roots and current product path to
 * GlobalController, and wires the cache so favorite changes are written back to its file.
 */
using System;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 首页的数据控制：读取当前用户的首页缓存，缓存改动后写回
    /// </summary>
    internal class FirstPageController
    {
        private readonly DesktopFirstPage mOwnerPage;

        public FirstPageController(DesktopFirstPage ownerPage)
        {
            mOwnerPage = ownerPage;
        }

        /// <summary>
        /// 当前用户的首页缓存；树的展开状态交给 GlobalController，收藏改动后保存缓存文件
        /// </summary>
        internal DesktopFirstPageData GetFirstPageDataCache()
        {
            DesktopFirstPageData cache = DesktopFirstPageData.GetDesktopFirstPageDataCache();
            // Stamps the cache with the last login user before its contents are handed out.
            cache.OwnerUserName = GlobalController.CurDesktopController.EAPService.LastLoginUser;
            GlobalController.MyFirstPageRootNodes = cache.MyFirstPageRootNodes;
            GlobalController.MyDocumentTreeRootNodes = cache.MyDocumentTreeRootNodes;
            GlobalController.MyPartTreeRootNode = cache.MyPartTreeRootNode;
            GlobalController.CurProductNodeFullPath = cache.CurProductNodeFullPath;
            // From here on, each OnFavoriteDataSave the cache raises writes the whole cache back
            // through SaveFirstPageDataCache.
            cache.OnFavoriteDataSave += delegate { DesktopFirstPageData.SaveFirstPageDataCache(cache); };
            return cache;
        }
    }
}
