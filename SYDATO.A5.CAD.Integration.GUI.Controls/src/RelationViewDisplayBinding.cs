/*
 * Hosts a grid of the objects linked to a root object through a link class, and registers it for
 * item lists whose first entry is "Link". The wrapper starts empty. InitializeUIAfterCreated then
 * reads the link class and root object from Arguments, builds the grid columns from the link class
 * and loads the root's associated objects. Grid selection is copied into a shared EntityContainer,
 * which keeps the selected link and the selected object separate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class RelationViewDisplayBinding : IDisplayBinding
    {
        #region IDisplayBinding 成员

        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Only the first entry is compared; the rest of the list does not affect the choice.
        /// </summary>
        public bool CanCreateContentForItems(ArrayList items)
        {
            return items[0].Equals("Link");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            // The wrapper holds no data yet; the link class and root object arrive later through
            // InitializeUIAfterCreated.
            return new RelationViewDisplayWrapper();
        }

        #endregion
    }

    public class RelationViewDisplayWrapper : AbstractViewContent, IHasEntityContainer
    {
        private MetaDataGrid grid;

        public RelationViewDisplayWrapper()
        {
            this.grid = new MetaDataGrid();
            this.grid.GetBlankContextMenu = this.GetBlankContextMenu;
            this.grid.GetItemContextMenu = this.GetMainContextMenu;
            // The container is created before HockEvent subscribes to selection changes, so the
            // handler always has a container to write into.
            this.EntityContainer = new EntityContainer();
            this.HockEvent();
        }

        #region 实现接口的方法

        public override string Category
        {
            get
            {
                return "Link";
            }
        }

        public override System.Windows.Forms.Control Control
        {
            get { return this.grid; }
        }

        public override void Dispose()
        {
            // The grid field is set to null afterwards, so Control returns null from then on.
            this.grid.Dispose();
            this.grid = null;           
        }

        #endregion

        /// <summary>
        /// 表格中选中的对象.
        /// </summary>
        public IGalvazoObject SelectedObject
        {
            get
            {
                return this.grid.SelectedObject as IGalvazoObject;
            }
        }
     
        public override void InitializeUIAfterCreated()
        {
            // The link class must be assigned before the root. The root setter reloads the grid,
            // and that reload reads EntityLinkClass for the role name and the tab title. A failed
            // cast leaves either value null.
            this.EntityLinkClass = this.Arguments[2] as IGalvazoLinkClass;
            this.RootEntity = this.Arguments[1] as IGalvazoObject;
        }

        public override void PopulateDataWhenLoad()
        {
        }

        public override string TabPageContextMenu
        {
            get { return "/CM/Workbench/Contents/Link/TabPage/ContextMenu"; }
        }

        public override string ContentContextMenu
        {
            get { return "/CM/Workbench/Contents/Link/ContextMenu"; }
        }

        /// <summary>
        /// 交互信息.
        /// </summary>
        public EntityContainer EntityContainer
        {
            get;
            private set;
        }

        /// <summary>
        /// 事件处理.
        /// </summary>
        private void HockEvent()
        {
            this.grid.SelectedObjectChanged += new EventHandler(grid_SelectedObjectChanged);
        }

        private void grid_SelectedObjectChanged(object sender, EventArgs e)
        {
            // Selecting a link updates only SelectedLink, so SelectedObject keeps the previous
            // object. Any other selection sets SelectedObject (null if it is not an
            // IGalvazoObject) and clears the link.
            if (this.grid.SelectedObject is IGalvazoLinkObject)
            {
                this.EntityContainer.SelectedLink = this.grid.SelectedObject as IGalvazoLinkObject;
            }
            else
            {
                this.EntityContainer.SelectedObject = this.grid.SelectedObject as IGalvazoObject;
                this.EntityContainer.SelectedLink = null;
            }
        }

        /// <summary>
        /// 联系类型.
        /// </summary>
        private IGalvazoLinkClass EntityLinkClass
        {
            get { return this.mLinkclass; }
            set
            {
                // This is a reference comparison, so assigning the same link class again does not
                // rebuild the columns.
                if (this.mLinkclass != value)
                {
                    this.mLinkclass = value;
                    this.OnEntityLinkClassChanged();
                }
            }
        }

        private void OnEntityLinkClassChanged()
        {
            this.grid.InitializeColumns(ListViewColumnMetaDataEx.CreateLinkColmns(this.EntityLinkClass ), false);
        }
        
        /// <summary>
        /// 主对象.
        /// </summary>
        private IGalvazoObject RootEntity
        {
            get { return this.mRootEntity; }
            set
            {
                // Assigning the same root again does not reload; RetrieveObjects forces a reload
                // instead.
                if (this.mRootEntity != value)
                {
                    this.mRootEntity = value;
                    this.OnRootEntityChanged();
                }
            }
        }

        private void OnRootEntityChanged()
        {
            // Associated objects are fetched through the link class's RoleAName, so the root and
            // the link class must both be non-null here.
            List<IGalvazoObject> roots = this.RootEntity.RetrieveAssociatedObjects(this.EntityLinkClass.RoleAName, "").ToList();
            this.grid.SetObjects(roots);
            this.TitleName = this.EntityLinkClass.ExternalName;
        }

        public void RetrieveObjects()
        {
            // The grid is cleared first, so only the newly retrieved objects are shown.
            this.grid.Clear();
            this.OnRootEntityChanged();
        }

        #region Var

        private IGalvazoLinkClass mLinkclass;
        private IGalvazoObject mRootEntity;
        #endregion
    }
}
