/*
 * Holds application-wide shared state in static fields: the current desktop controller, three
 * desktop tab references, a lazily created batch check-in object, the current product node path
 * and a saved expanded-node snapshot for each of the three trees. For each tree, a Get method
 * either returns the saved snapshot or rebuilds one from the live tree's top-level nodes. The
 * controller's AutoSaveExpandedBusinessTree setting and whether the tab is present decide which.
 * The first-page and document-tree methods always read that setting, so CurDesktopController must
 * be assigned before they are called. GenerateWinterMark separately composes two images into a new
 * bitmap.
 */
using System.Collections.Generic;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.EAP.Common;
using System.Drawing;

namespace SYDATO.A5.DesktopManager.CADUI.Global
{
    public static class GlobalController
    {
        /// <summary>
        /// Shared by every caller of this class. The Get methods below read its Configuration, and
        /// LocalCheckOutItem reads its EAPService.
        /// </summary>
        private static IDesktopController desktopController;

        public static IDesktopController CurDesktopController
        {
            get { return GlobalController.desktopController; }
            set { GlobalController.desktopController = value; }
        }

        /// <summary>
        /// While this is null, GetMyPartTreeRootNode returns the saved MyPartTreeRootNode whatever
        /// the configuration says.
        /// </summary>
        private static DesktopProductStructure productStructureTab;

        public static DesktopProductStructure ProductStructureTab
        {
            get { return GlobalController.productStructureTab; }
            set { GlobalController.productStructureTab = value; }
        }

        /// <summary>
        /// While this is null and auto-save is on, GetMyFirstPageRootNodes returns an empty list
        /// rather than the saved snapshot.
        /// </summary>
        private static DesktopFirstPage firstPageTab;

        public static DesktopFirstPage FirstPageTab
        {
            get { return GlobalController.firstPageTab; }
            set { GlobalController.firstPageTab = value; }
        }

        /// <summary>
        /// While this is null, GetMyDocumentTreeRootNodes returns the saved MyDocumentTreeRootNodes
        /// whatever the configuration says.
        /// </summary>
        private static DesktopDocumentsTree documentsTreeTab;

        public static DesktopDocumentsTree DocumentsTreeTab
        {
            get { return GlobalController.documentsTreeTab; }
            set { GlobalController.documentsTreeTab = value; }
        }

        private static DocmentBatchCheckIn mDocmentBatchCheckIn = null;

        public static DocmentBatchCheckIn DocmentBatchCheckIn
        {
            get
            {
                // Created on the first read, and the same instance is returned afterwards. There
                // is no setter, so it cannot be replaced or cleared from outside.
                if (mDocmentBatchCheckIn == null)
                {
                    mDocmentBatchCheckIn = new DocmentBatchCheckIn();
                }
                return mDocmentBatchCheckIn;
            }
        }

        /// <summary>
        /// Saved snapshot handed back by GetMyFirstPageRootNodes when auto-save is off. Only the
        /// setter writes it, so it is null until someone assigns it.
        /// </summary>
        private static List<MyExpandedNode> myFirstPageRootNodes;

        public static List<MyExpandedNode> MyFirstPageRootNodes
        {
            get { return GlobalController.myFirstPageRootNodes; }
            set { GlobalController.myFirstPageRootNodes = value; }
        }

        /// <summary>
        /// 获取首页树的根节点展开状态列表
        /// </summary>
        /// <returns>首页树的根节点展开状态列表</returns>
        public static List<MyExpandedNode> GetMyFirstPageRootNodes()
        {
            // With auto-save off, the stored snapshot is returned as is, including null if it was
            // never assigned.
            if (!CurDesktopController.Configuration.AutoSaveExpandedBusinessTree)
            {
                return MyFirstPageRootNodes;
            }
            List<MyExpandedNode> result = new List<MyExpandedNode>();
            if (FirstPageTab != null && FirstPageTab.FirstPageTree != null && FirstPageTab.FirstPageTree.Nodes != null)
            {
                // Only top-level nodes are visited. Each favourite folder, history cache root or
                // local check-out root adds its own snapshot. Other node types are skipped, so the
                // list can be shorter than the node collection.
                foreach (UltraTreeNode node in FirstPageTab.FirstPageTree.Nodes)
                {
                    if (node is MyFavoriteFolderNode)
                    {
                        result.Add(((MyFavoriteFolderNode)node).GetExpandedNode());
                    }
                    else if (node is MyHistoryCacheRootNode)
                    {
                        result.Add(((MyHistoryCacheRootNode)node).GetExpandedNode());
                    }
                    else if (node is MyLocalCheckOutRootNode)
                    {
                        result.Add(((MyLocalCheckOutRootNode)node).GetExpandedNode());
                    }
                }
            }

            return result;
        }


        private static List<MyExpandedNode> myDocumentTreeRootNodes;

        public static List<MyExpandedNode> MyDocumentTreeRootNodes
        {
            get { return GlobalController.myDocumentTreeRootNodes; }
            set { GlobalController.myDocumentTreeRootNodes = value; }
        }

        /// <summary>
        /// 获取文档树的根节点展开状态列表
        /// </summary>
        /// <returns>文档树的根节点展开状态列表</returns>
        public static List<MyExpandedNode> GetMyDocumentTreeRootNodes()
        {
            // Unlike the first page, a missing documents tab also falls back to the stored
            // snapshot. The live tree is therefore read only when auto-save is on and the tab
            // exists.
            if (!CurDesktopController.Configuration.AutoSaveExpandedBusinessTree || DocumentsTreeTab == null)
            {
                return MyDocumentTreeRootNodes;
            }
            List<MyExpandedNode> result = new List<MyExpandedNode>();
            if (DocumentsTreeTab != null && DocumentsTreeTab.DocumentObjectTree != null && DocumentsTreeTab.DocumentObjectTree.Nodes != null)
            {
                // Only FolderNode and MasterDrawNode roots are captured; any other root type is
                // left out of the result.
                foreach (UltraTreeNode node in DocumentsTreeTab.DocumentObjectTree.Nodes)
                {
                    if (node is FolderNode)
                    {
                        result.Add(((FolderNode)node).GetExpandedNode());
                    }
                    else if (node is MasterDrawNode)
                    {
                        result.Add(((MasterDrawNode)node).GetExpandedNode());
                    }
                }
            }

            return result;
        }

        private static string curProductNodeFullPath;

        public static string CurProductNodeFullPath
        {
            get { return GlobalController.curProductNodeFullPath; }
            set { GlobalController.curProductNodeFullPath = value; }
        }

        private static MyExpandedNode myPartTreeRootNode;

        public static MyExpandedNode MyPartTreeRootNode
        {
            get { return GlobalController.myPartTreeRootNode; }
            set { GlobalController.myPartTreeRootNode = value; }
        }

        /// <summary>
        /// 获取产品结构树的根节点展开状态
        /// </summary>
        /// <returns>产品结构树的根节点展开状态</returns>
        public static MyExpandedNode GetMyPartTreeRootNode()
        {
            // Stays null when the tree or its node collection is null, or when the chosen root is
            // not a ProductNode.
            MyExpandedNode result = null;
            if (ProductStructureTab == null)
            {
                return MyPartTreeRootNode;
            }
            if (ProductStructureTab != null && ProductStructureTab.ProductBOMTree != null && ProductStructureTab.ProductBOMTree.Nodes != null)
            {
                if (ProductStructureTab.ProductBOMTree.Nodes.Count > 0)
                {
                    UltraTreeNode firstNode = null;
                    // Picks the first visible root; if no root is visible, the loop ends on the
                    // last one. For example, roots [A hidden, B visible, C] give B, and [A hidden,
                    // B hidden] also give B.
                    foreach (UltraTreeNode node in ProductStructureTab.ProductBOMTree.Nodes)
                    {
                        firstNode = node;
                        if (firstNode.Visible)
                        {
                            break;
                        }
                    }
                    if (firstNode is ProductNode)
                    {
                        if (!CurDesktopController.Configuration.AutoSaveExpandedBusinessTree)
                        {
                            // With auto-save off, the saved snapshot is reused only while it
                            // refers to the same product object. If there is no snapshot or it
                            // names a different object, a fresh one is made with only the class
                            // and object IDs set.
                            if (MyPartTreeRootNode == null || MyPartTreeRootNode.ExpandedNodeObjectID != ((ProductNode)firstNode).Entity.ObjectID)
                            {
                                result = new MyExpandedNode();
                                result.ExpandedNodeClassID = ((ProductNode)firstNode).Entity.ClassID;
                                result.ExpandedNodeObjectID = ((ProductNode)firstNode).Entity.ObjectID;
                            }
                            else
                            {
                                result = MyPartTreeRootNode;
                            }
                        }
                        else
                        {
                            result = ((ProductNode)firstNode).GetExpandedNode();
                        }
                    }
                }
                else
                {
                    // An empty tree yields the saved snapshot rather than null.
                    return MyPartTreeRootNode;
                }
            }
            return result;
        }

        #region GenerateWinterMark

        /// <summary>
        /// 打印水印
        /// </summary>
        /// <param name="imgPhoto"></param>
        /// <param name="imgWatermark"></param>
        /// <returns></returns>
        public static Image GenerateWinterMark(Image imgPhoto, Image imgWatermark)
        {
            // Both images are drawn into a new bitmap with the photo's size and resolution, so
            // neither input image is modified.
            Bitmap bmPhoto = new Bitmap(imgPhoto.Width, imgPhoto.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);
            bmPhoto.MakeTransparent();
            Graphics g = Graphics.FromImage(bmPhoto);              //把原文件转换成图象格式   

            g.DrawImage(imgPhoto, new Point(0, 0));                   //把图片置在新的对象中。   
            // The watermark is copied so that MakeTransparent alters the copy, not the caller's
            // image.
            Bitmap bitmaptmp = new Bitmap(imgWatermark, imgWatermark.Size);
            bitmaptmp.MakeTransparent();
            // The watermark's top-left corner lands 3 pixels left of and 4 pixels below the
            // origin, so its leftmost 3 columns fall outside the result.
            g.DrawImage(bitmaptmp, new Point(-3, 4));
            return bmPhoto;
        }

        #endregion GenerateWinterMark
    }
}
