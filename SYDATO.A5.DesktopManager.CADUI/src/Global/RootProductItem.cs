/*
 * Wraps one product entity as a tree node and property-grid item, reading each displayed value
 * from the entity on first access and caching it in a field. The icons come from the current
 * desktop configuration. The root part nodes are fetched through the entity's relation query, one
 * RootPartNode per relation. The caption joins the product code and name, and ToString returns it.
 * Once a value is cached, later changes to the entity do not show through this item.
 */
using System.Collections.Generic;

using System.ComponentModel;

using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.DesktopManager.CADUI;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
	/// <summary>
	/// 产品结构节点
	/// RootProductItem
	/// </summary>
	internal class RootProductItem
    {
        /// <summary>
        /// 本节点对应的产品实体
        /// </summary>
        private IEAPProductEntity mProductEntity = null;
        /// <summary>
        /// 显示的节点图标
        /// </summary>
        private System.Drawing.Image mClassIcon = null;
        /// <summary>
        /// 节点状态图标
        /// </summary>
        private System.Drawing.Image mStateIcon = null;
        /// <summary>
        /// 产品代号
        /// </summary>
        private string mProductId = string.Empty;
        /// <summary>
        /// 产品名称
        /// </summary>
        private string mProductName = string.Empty;
        /// <summary>
        /// 产品描述
        /// </summary>
        private string mDescription = string.Empty;
        /// <summary>
        /// 根零部件节点列表
        /// </summary>
        private List<RootPartNode> mRootPartNodes = null;

        /// <summary>
        /// This caches the caption built from ProductId and ProductName; an empty string means it
        /// has not been built yet.
        /// </summary>
        private string mComboCaption = string.Empty;
        /// <summary>
        /// 默认构造函数
        /// </summary>
        /// <param name="productEntity">产品实体</param>
        public RootProductItem(IEAPProductEntity productEntity)
        {
            // Only the entity is stored here and every other value is derived from it later. A
            // null entity therefore fails on the first read of a property that uses it, not at
            // construction.
            this.mProductEntity = productEntity;
        }
        /// <summary>
        /// 获取当前节点对应的产品实体
        /// </summary>
        [Browsable(false)]
        public IEAPProductEntity RawProductEntity
        {
            get { return this.mProductEntity; }
        }
        /// <summary>
        /// 节点的显示图标
        /// </summary>
        [Browsable(false)]
        [DisplayName("产品类图标")]
        public System.Drawing.Image ClassIcon
        {
            get
            {
                //加载一次即可
                if (null == this.mClassIcon)
                {
                    // The icon is read from the configuration once and kept for this item.
                    this.mClassIcon = GlobalController.CurDesktopController.Configuration.ProductClassIcon;
                }

                return this.mClassIcon;
            }
        }
        /// <summary>
        /// 节点当前的状态图标
        /// </summary>
        [Browsable(false)]
        [DisplayName("产品状态图标")]
        public System.Drawing.Image StateIcon
        {
            get
            {
                // Only the two literal state values below map to icons. For any other state the
                // field stays null, the getter returns null, and the comparison runs again on
                // every read.
                if (null == this.mStateIcon)
                {
                    //更新产品节点的状态图标
                    if (((IEAPEntityBase)this.mProductEntity).StateExt == "设计")
                    {
                        this.mStateIcon = GlobalController.CurDesktopController.Configuration.ProductDesignStateIcon;
                    }
                    else if (((IEAPEntityBase)this.mProductEntity).StateExt == "发布")
                    {
                        this.mStateIcon = GlobalController.CurDesktopController.Configuration.ProductReleaseStateIcon;
                    }
                }

                return this.mStateIcon;
            }
        }
        /// <summary>
        /// 节点对应的产品代号
        /// </summary>
        [DisplayName("产品代号")]
        public string ProductId
        {
            get
            {
                // string.Empty doubles as the "not loaded" marker. An entity whose code is empty
                // is therefore re-read on every access, while a null code is stored and returned
                // as null from then on.
                if (this.mProductId == string.Empty)
                {
                    this.mProductId = this.mProductEntity.IdentityNo;
                }

                return this.mProductId;
            }
        }
        /// <summary>
        /// 节点对应的产品名称
        /// </summary>
        [DisplayName("产品名称")]
        public string ProductName
        {
            get
            {
                // This follows the same lazy pattern and empty-string marker as ProductId.
                if (this.mProductName == string.Empty)
                {
                    this.mProductName = this.mProductEntity.Name;
                }

                return this.mProductName;
            }
        }
        /// <summary>
        /// 节点对应的产品描述
        /// </summary>
        [DisplayName("产品描述")]
        public string Description
        {
            get
            {
                if (this.mDescription == string.Empty)
                {
                    this.mDescription = this.mProductEntity.Description;
                }

                return this.mDescription;
            }
        }
        /// <summary>
        /// 产品节点下所有的零部件根节点
        /// </summary>
        [DisplayName("所有根零部件节点")]
        [Browsable(false)]//产品的根零部件节点不通过属性面板 
        public List<RootPartNode> RootPartNodes
        {
            get
            {
                if (null == this.mRootPartNodes)
                {
                    this.mRootPartNodes = new List<RootPartNode>();

                    //查询产品与根零部件的关系
                    IEAPPrd2PartEntity searchConditions = null;//不需要过滤条件
                    // Each returned relation entity becomes one RootPartNode, in the order the
                    // query returns them. A null or empty result leaves an empty list, which is
                    // cached and not queried again.
                    IEAPPrd2PartEntity[] mPart2Product = this.mProductEntity.RelatedRootParts(searchConditions);
                    if (null != mPart2Product && mPart2Product.Length > 0)
                    {
                        foreach (IEAPPrd2PartEntity rootPartEntity in mPart2Product)
                        {
                            RootPartNode rootNode = new RootPartNode(rootPartEntity);
                            this.mRootPartNodes.Add(rootNode);
                        }
                    }
                }

                return this.mRootPartNodes;
            }
            set
            {
                // Assigning null discards the cache, so the next get queries the relations again.
                // Any other list replaces the loaded nodes as it is.
                this.mRootPartNodes = value;
            }
        }

        [DisplayName("")]
        [Browsable(true)]
        public string ComboCaption
        {
            get
            {
                if (mComboCaption == string.Empty)
                {
                    // For code P01 and name Gear the caption is "[P01] Gear". Even with an empty
                    // code and name the result "[] " is not empty, so it is built only once and
                    // later name changes do not show.
                    mComboCaption = "[" + this.ProductId + "] " + this.ProductName;
                }

                return this.mComboCaption;
            }
        }

        [Browsable(false)]
        public override string ToString()
        {
            {
                // Formatting the item as text yields the caption, so anything that displays items
                // through ToString shows "[code] name".
                return ComboCaption;
            }
        }
    }
}
