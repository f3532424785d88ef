/*
 * Loads the root products from the EAP service once, wraps each product entity in a
 * RootProductItem, and keeps the items both as a list and as a dictionary keyed by product code.
 * Both collections are filled together on the first read of AllRootProductItems and kept for the
 * controller's lifetime. AllRootProductItemsDic therefore stays null until AllRootProductItems has
 * been read once.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.CADUI;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    /// <summary>
    /// 产品结构树
    /// 主要定义了所有当前EAP应用下所有产品、零部件节点数（左侧树）
    /// </summary>
    internal class ProductStructureController
    {
        /// <summary>
        /// 产品结构控件
        /// </summary>
        private DesktopProductStructure mOwnerControl = null;
        /// <summary>
        /// 根节点列表
        /// </summary>
        private List<RootProductItem> mAllRootProductItems = null;
        /// <summary>
        /// 根节点字典
        /// </summary>
        private Dictionary<string, RootProductItem> mAllRootProductItemsDic = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="OwnerControl"></param>
        public ProductStructureController(DesktopProductStructure OwnerControl)
        {
            this.mOwnerControl = OwnerControl;
        }
        /// <summary>
        /// 获得当前EAP应用下所有根产品列表
        /// </summary>
        /// <returns></returns>
        public List<RootProductItem> AllRootProductItems
        {
            get
            {
                // The null check makes the load happen once. Later reads return the same list even
                // if the products in the database change, because nothing here clears it.
                if (null == this.mAllRootProductItems)
                {
                    //第一步：初始化
                    this.mAllRootProductItems = new List<RootProductItem>();
                    this.mAllRootProductItemsDic = new Dictionary<string, RootProductItem>();
                    //第二步：查询数据库里所有根产品 
                    IEAPProductEntity[] allProducts = GlobalController.CurDesktopController.EAPService.GetAllProducts();
                    // A null result from the service leaves both collections empty rather than
                    // null.
                    if (null != allProducts)
                    {
                        foreach (IEAPProductEntity rootProductEntity in allProducts)
                        {
                            //产品包装成业务类型
                            RootProductItem curRootProductItem = new RootProductItem(rootProductEntity);
                            //是否已经存在此产品
                            if (false == this.mAllRootProductItemsDic.ContainsKey(curRootProductItem.ProductId))
                            {
                                // When product codes repeat, the first entity is kept. For codes
                                // A, B, A the list holds A and B and the second A is dropped, so
                                // the list and the dictionary always hold the same items.
                                this.mAllRootProductItems.Add(curRootProductItem);
                                this.mAllRootProductItemsDic.Add(curRootProductItem.ProductId, curRootProductItem);
                            }
                        }
                    }
                }

                return this.mAllRootProductItems;
            }
        }
        /// <summary>
        /// 获得根节点字典
        /// </summary>
        public Dictionary<string, RootProductItem> AllRootProductItemsDic
        {
            // This returns null if AllRootProductItems has not been read yet, so callers must read
            // that property first.
            get { return this.mAllRootProductItemsDic; }
        }
    }
}
