/*
 * Builds the children of a folder node in the favorites dialog. Subfolders are always created, and
 * favorite drawings only while the dialog's show-drawings box is checked.
 */
using System;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    /// <summary>
    /// “我的收藏夹”对话框中的收藏夹节点：子收藏夹，勾选“显示图纸”时也显示收藏的图纸
    /// </summary>
    internal class FavoriteFolderNode : MyFavoriteFolderNode
    {
        public FavoriteFolderNode(FavoriteFolder folder) : base(folder)
        {
        }

        public override TreeNodeBase CreateNode(string key, object value)
        {
            if (value is FavoriteFolder)
            {
                return new FavoriteFolderNode((FavoriteFolder)value);
            }
            // The form is found through the tree control. A node not yet attached to a control, or
            // hosted in another form, never creates drawing children. The box is read as each
            // child is created, so toggling it affects only children built afterwards.
            FrmMyFavoriteFolders form = null == this.Control ? null : this.Control.FindForm() as FrmMyFavoriteFolders;
            if (value is MyDrawMaster && null != form && form.IsShowDraw)
            {
                return base.CreateNode(key, value);
            }
            return null;
        }
    }

    internal partial class FrmMyFavoriteFolders
    {
        /// <summary>
        /// 是否显示收藏的图纸
        /// </summary>
        internal bool IsShowDraw
        {
            get { return CheckIsShowDraw.Checked; }
        }
    }
}
