/*
 * Provides the workbench view for the desktop. DesktopDisplayBinding accepts item lists whose
 * first element is "Desktop" and creates a DesktopDisplayWrapper, which hosts a DesktopBoard
 * control. The constructor wires the board's events so that selection changes and left clicks on
 * items update a shared EntityContainer. Context menus are chosen by the type of the selected
 * data. PopulateDataWhenLoad fills the board from the desktop folder, and Dispose saves favourite
 * data before releasing the board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.CAD.Integration.Controls.Common.ListView;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.Commands;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary.Interface;
using SYDATO.A5.EAP.CommonLibrary.Object;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

using Infragistics.Win.UltraWinTree;
using SYDATO.A5.CAD.Integration.Controls.Common.EAPListView.ChildElements;

using MessageBox = SYDATO.A5.UI.CustomDialog.MessageBox;


namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Binds only by item list; creating content for a file name is always declined.
    /// </summary>
    public class DesktopDisplayBinding : IDisplayBinding
    {
        #region IDisplayBinding 成员

        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public ViewContent.IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(System.Collections.ArrayList items)
        {
            // Only the first element is compared, so items must hold at least one element; an
            // empty list makes the indexer throw.
            return items[0].Equals("Desktop");
        }

        public ViewContent.IViewContent CreateContectForItems(System.Collections.ArrayList items)
        {
            return new DesktopDisplayWrapper();
        }

        #endregion
    }

    public class DesktopDisplayWrapper : AbstractViewContent, IHasFavoriteContainer, IHasEntityContainer, IListViewContainer
    {
        #region PublicProperty

        public bool EnableMultipleFiles
        {
            get
            {
                // True only when exactly one list item is selected; zero or several give false.
                if (1 == this.desktop.ListView.SelectedItems.Count)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public override string Category
        {
            get
            {
                return "Desktop" ;
            }
        }

        public override Control Control
        {
            get
            {
                return desktop;
            }
        }
        #endregion

        #region Constructors

        public DesktopDisplayWrapper()
        {
            desktop = new DesktopBoard();
            this.desktop.Init();
            // The category string "Desktop" doubles as the resource key for the tab title.
            this.TitleName = ApplicationService.Instance.GetString(Category);
            this.desktop.ItemSelectionChanged += new EventHandler(desktop_ItemSelectionChanged);

            // Removing before adding keeps the board from holding more than one subscription of
            // this handler.
            this.desktop.MouseUp -= new MouseEventHandler(desktop_MouseUp);
            this.desktop.MouseUp += new MouseEventHandler(desktop_MouseUp);

            this.desktop.ListView.GetBlankContextMenu = GetBlankContextMenu;
            // Picks the menu branch by the runtime type of the clicked data; any other type falls
            // back to the main context menu.
            this.desktop.ListView.GetSelectedDataContextMenu = delegate(IDisplayObject data)
            {
                if (data is FavoritedMaster)
                    return GetBranchContextMenu("Entity");
                else if (data is EAPLocalDirectory)
                    return GetBranchContextMenu("LocalDirectory");
                else if (data is EAPLocalFile)
                    return GetBranchContextMenu("LocalFile");
                else
                    return GetMainContextMenu();
            };

            this.EntityContainer = new EntityContainer();

            // The handler tests only the type of the active content, so it refreshes when any
            // desktop view becomes active, not just this instance.
            WorkbenchSingleton.Workbench.ActiveViewContentChanged += new EventHandler(WorkbenchActiveViewContentChanged);
         
        }

        void WorkbenchActiveViewContentChanged(object sender, EventArgs e)
        {
            if (WorkbenchSingleton.Workbench.ActiveViewContent is DesktopDisplayWrapper)
            {
                this.EntityContainer.RefreshEntity();
            }
        }


        private void desktop_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Reacts only to a left-button release over an item, so clicks on blank space
                // leave the container's selection as it was.
                if (e.Button.Equals(MouseButtons.Left) && this.desktop.IsItemFromPoint(new Point(e.X, e.Y)))
                {
                    // Cast throws if any selected object is not an IGalvazoObjectBase, and the
                    // catch below then shows the message instead of updating the mappers.
                    this.EntityContainer.SelectedObjects = this.desktop.SelectedObjects.Cast<IGalvazoObjectBase>();
                    if (this.EntityContainer.SelectedObjects == null || 1 > this.EntityContainer.SelectedObjects.Count())
                        return;
                    // Mappers are rebuilt from the full multi-selection, one per object.
                    this.EntityContainer.SelectedMappers = SetRelations(this.EntityContainer.SelectedObjects);
                }
            }
            catch (Exception ex)
            {
                ExMessage.Information(ex.Message);
            }
        }

        /// <summary>
        /// 获取详细属性关系映射对象
        /// </summary>
        private List<ObjectMapper> SetRelations(IEnumerable<IGalvazoObjectBase> objs)
        {
            try
            {
                // A null sequence gives null rather than an empty list; an empty sequence gives an
                // empty list.
                if (objs == null)
                    return null;

                List<ObjectMapper> mapper = new List<ObjectMapper>();
                foreach (var obj in objs)
                {
                    // Each object is cast with "as", so one that is not an IGalvazoObject gives a
                    // mapper built on null.
                    mapper.Add(new ObjectMapper(obj as IGalvazoObject, null));
                }
                return mapper;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the message, which
                // the mouse handler's catch then displays.
                throw new Exception(ex.Message);
            }
        }

        private void desktop_ItemSelectionChanged(object sender, EventArgs e)
        {
            SelectedDataChanged = true;

            // A master is shown directly and any previous link is cleared.
            if (this.desktop.SelectedObject != null && (this.desktop.SelectedObject is IGalvazoMaster))
            {
                this.EntityContainer.SelectedObject = this.desktop.SelectedObject as IGalvazoMaster;
                this.EntityContainer.SelectedLink = null;
            }
            else if (this.desktop.SelectedObject != null && (this.desktop.SelectedObject is EAPLocalFile))
            {
                // Local files and favourites resolve to their Master, and SelectedLink is left as
                // it was in these two branches.
                this.EntityContainer.SelectedObject = (this.desktop.SelectedObject as EAPLocalFile).Master;
                
            }
            else if (this.desktop.SelectedObject != null && (this.desktop.SelectedObject is FavoritedMaster))
            {
                this.EntityContainer.SelectedObject = (this.desktop.SelectedObject as FavoritedMaster).Master;
                 
            }
            else
            {
                // Null or unrecognised selections clear both the link and the object.
                this.EntityContainer.SelectedLink = null;
                this.EntityContainer.SelectedObject = null;
            }
        }

        /// <summary>
        /// Created and initialised in the constructor and released in Dispose, after which it is
        /// null.
        /// </summary>
        DesktopBoard desktop;

        #endregion

        #region Private Properyies

        /// <summary>
        /// Set to true on every selection change.
        /// </summary>
        private bool SelectedDataChanged { get; set; }

        #endregion

        #region IEditorViewContent成员

        public override void InitializeUIAfterCreated()
        {

        }


        public override void PopulateDataWhenLoad()
        {

            desktop.PopulateRoot(DesktopUtility.Instance.DesktopFolder);
        }

        public override void Dispose()
        {
            // Favourites are saved while the board still exists, before it is disposed.
            DesktopUtility.Instance.SaveFavariteData();

            desktop.Dispose();
            // After this, members that go through desktop, such as Control, FavoriteContainer and
            // SetViewStyle, meet a null board.
            desktop = null;
        }

        #endregion

        public override string ContentContextMenu
        {
            get
            {

                return "/CM/Workbench/Contents/Desktop/ContextMenu";
            }
        }

        #region IFavoriteContainer 成员

        public IFavoriteContainer FavoriteContainer
        {
            get
            {
                // The board itself acts as the favourite container.
                return this.desktop;
            }
        }

        #endregion

        public EntityContainer EntityContainer
        {
            get;
            private set;
        }

        public void SetViewStyle(string style)
        {
            // The style string is passed straight to the board's list view.
            desktop.ListView.SetViewStyle(style);
        }
    }
}
