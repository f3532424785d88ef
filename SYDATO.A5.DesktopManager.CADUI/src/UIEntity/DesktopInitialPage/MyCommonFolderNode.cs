/*
 * Shows a common-documents folder as a tree node whose children are drawing nodes built from the
 * folder's drawing masters. Each child node is kept in a map keyed by its drawing entity's
 * ObjectKey, and the map entry is dropped when that drawing's favorite-delete event fires. When
 * the CAD side reports an opened file, the handler is marshalled to the UI thread, and the opened
 * drawing may be added to the folder as a favorite with a new child node. The node is visible only
 * while the folder holds drawing masters. The CAD, folder-save and configuration handlers are
 * attached in OnAddedToCollection and detached in OnRemovedFromCollection, and expansion and
 * selection can be saved to and restored from MyExpandedNode snapshots.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.Common.Interface;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage
{
    /// <summary>
    /// Implements ICADInterfaceEvent so the node itself can be registered with the CAD interface as
    /// an event receiver.
    /// </summary>
    class MyCommonFolderNode : TreeNodeBase, SYDATO.A5.CAD.Common.ICADInterfaceEvent
    {

        /// <summary>
        /// Folder model behind this node; the constructor dereferences it, so it must not be null
        /// when the node is created.
        /// </summary>
        private MyCommoanFolder mCommoanFolder = null;
        /// <summary>
        /// Maps a drawing entity's ObjectKey to its child node; Dictionary.Add throws on a key that
        /// is already present, so callers check or rely on unique keys.
        /// </summary>
        private Dictionary<string, MyDrawMasterNode> mAllDrawingNodesDic = new Dictionary<string, MyDrawMasterNode>();

        public MyCommonFolderNode(MyCommoanFolder _CommoanFolder)
        {
            mCommoanFolder = _CommoanFolder;
            
            this.ObjectKey = mCommoanFolder.CommoanFolderName;
            // A folder with no drawing masters starts hidden; mCommoanFolder_OnFavoriteDataSave
            // updates visibility later.
            if (_CommoanFolder.RefDrawingMasters.Count == 0)
                this.Visible = false;
        }

        /// <summary>
        /// Only two configuration events matter here: ShowPalettePanel triggers Refresh and
        /// TreeNodeAllowToExpand triggers NodeAllowToExpand; any other value is ignored.
        /// </summary>
        void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            if (e == EnumConfigurationEventTypes.ShowPalettePanel)
            {
                Refresh();
            }
            else if (e == EnumConfigurationEventTypes.TreeNodeAllowToExpand)
            {
                NodeAllowToExpand();
            }
        }

        public override bool CanDragDrop => false;

        public override System.Drawing.Image LoadClassIcon()
        {
            return GlobalController.CurDesktopController.Configuration.CommonFolderIcon;
        }

        public override string LoadDisplayText()
        {
            return LangHelper.GetString("UICommonDoc");
        }

        public override bool IsAllowToExpandTag
        {
            get
            {
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }



        /// <summary>
        /// Builds a new dictionary on every access, keyed by DrawMasterKey; a null folder or list
        /// yields an empty dictionary, and two masters with the same key make Add throw.
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                Dictionary<string, object> results = new Dictionary<string, object>();
                if (mCommoanFolder != null && mCommoanFolder.RefDrawingMasters != null)
                {
                    foreach (MyDrawMaster md in mCommoanFolder.RefDrawingMasters)
                    {
                        results.Add(md.DrawMasterKey, md);
                    }
                }
                return results;
            }
        }


       
        /// <summary>
        /// Returns null for values that are not MyDrawMaster and for nodes without an Entity;
        /// otherwise registers the node under its entity's ObjectKey and subscribes to the master's
        /// favorite-delete event so that map entry can be dropped later.
        /// </summary>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase returnValue = null;
            if (value != null && value is MyDrawMaster)
            {
                MyDrawMasterNode draw = new MyDrawMasterNode(value as MyDrawMaster);
                if (draw.Entity == null)
                {
                    return null;
                }
                mAllDrawingNodesDic.Add(draw.Entity.ObjectKey, draw);
                (value as MyDrawMaster).OnFavoriteDelete += new EventHandler(FavoriteDrawing_OnFavoriteDelete);
                returnValue = draw;
            }
            return returnValue;
        }

        public MyCommoanFolder RawFavoriteDrawFolder
        {
            get
            {
                return mCommoanFolder;
            }
        }

        /// <summary>
        /// Both named items get a localized caption; every item, including unknown names, is left
        /// visible and enabled, and the default case keeps the caller's caption.
        /// </summary>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            switch (name)
            {
                case "mnuRemoveDesktopLink":
                    caption = LangHelper.GetString("UIDelCommonDoc");
                    visible = true;
                    enable = true;
                    break;
                case "mnuRefreshHistory":
                    visible = true;
                    enable = true;
                    caption = LangHelper.GetString("UIRefreshHistory");
                    break;
                default:
                    {
                        visible = true;
                        enable = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// Removing links needs a Yes answer in a confirmation box; refresh calls ForceRefresh
        /// directly, and any other name does nothing.
        /// </summary>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuRemoveDesktopLink":
                    if (System.Windows.Forms.MessageBox.Show(LangHelper.GetString("UIComfirmDelCommonDoc"), LangHelper.GetString("GlobalEAP"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        mCommoanFolder.RemoveAllDesktopLinks();
                    }
                    break;
                case "mnuRefreshHistory":
                    ForceRefresh();
                    break;
            }
        }


        #region

        /// <summary>
        /// Only the map entry is removed, using the key from GetDrawingEntity().ObjectKey; the tree
        /// node itself is not taken out of Nodes here.
        /// </summary>
        private void FavoriteDrawing_OnFavoriteDelete(object sender, EventArgs e)
        {
            if (sender is MyDrawMaster && mAllDrawingNodesDic != null)
            {
                MyDrawMaster md = sender as MyDrawMaster;
                if (mAllDrawingNodesDic.ContainsKey(md.GetDrawingEntity().ObjectKey))
                {
                    MyDrawMasterNode mdn = mAllDrawingNodesDic[md.GetDrawingEntity().ObjectKey];
                    mAllDrawingNodesDic.Remove(md.GetDrawingEntity().ObjectKey);
                }
            }
        }

        /// <summary>
        /// Resolves the opened file's path to a drawing entity and, if it qualifies, asks the
        /// folder to add it as a favorite and appends a child node; called through Control.Invoke
        /// from OnOpenExistFile, so it runs on the control's thread.
        /// </summary>
        void DoCADEvent(ICADFile _LocalCADFile)
        {
            string _LocalFilePath = _LocalCADFile.FilePath;

            IEAPDrawingEntity drawEntity = GlobalController.CurDesktopController.IntegrationFacade.GetDrawingByFilePath(_LocalFilePath);
            if (drawEntity == null)
            {
                return;
            }
            //判断是否属于此Tree节点保存
            if (this.Children != null && mAllDrawingNodesDic.ContainsKey(drawEntity.ObjectKey))
            {
                MyDrawMasterNode mdm = mAllDrawingNodesDic[drawEntity.ObjectKey];
                if (mdm.RefDrawingMaster.FullPathTag == GlobalController.CurDesktopController.CurDrawingFavoritePath)
                {
                    return;
                }
                return;
            }

            // Continues only when the opened drawing is the controller's current drawing and no
            // product is attached to it.
            if (GlobalController.CurDesktopController.CurDrawingEntity != drawEntity || GlobalController.CurDesktopController.ProductOfCurDrawing != null)
            {
                return;
            }

            string filePath = "";
            string filePath2 = "";
            filePath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
            filePath2 = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;
            // An empty favorite path means there is nowhere to file the drawing, so nothing is
            // added.
            if (filePath == "")
            {
                return;
            }

            // A null result from AddFavoriteDrawing means the folder did not add a master, and the
            // method stops.
            MyDrawMaster mdm1 = mCommoanFolder.AddFavoriteDrawing(drawEntity.ClassID, drawEntity.ObjectID, GlobalController.CurDesktopController.CurDrawingFavoritePath, GlobalController.CurDesktopController.CurDrawingFavoritePathExt);
            if (mdm1 == null)
            {
                return;
            }
            mdm1.OnFavoriteDelete += new EventHandler(FavoriteDrawing_OnFavoriteDelete);

            Expanded = true;
            // The ContainsKey check keeps the later Dictionary.Add from throwing when the drawing
            // is already mapped.
            if (mdm1 != null && !mAllDrawingNodesDic.ContainsKey(mdm1.GetDrawingEntity().ObjectKey))
            {
                MyDrawMasterNode mdm2 = new MyDrawMasterNode(mdm1);
                Nodes.Add(mdm2);
                mAllDrawingNodesDic.Add(mdm2.Entity.ObjectKey, mdm2);
            }
        }

        /// <summary>
        /// Base runs first; the three subscriptions made here are the ones OnRemovedFromCollection
        /// undoes, so both methods must stay in step.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.AddEventHandler(this);
            mCommoanFolder.OnFavoriteDataSave += new EventHandler(mCommoanFolder_OnFavoriteDataSave);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);

        }

        /// <summary>
        /// Visibility follows the count after each save, for example zero masters hides the node
        /// and one or more shows it.
        /// </summary>
        void mCommoanFolder_OnFavoriteDataSave(object sender, EventArgs e)
        {
            if (mCommoanFolder.RefDrawingMasters.Count > 0)
                this.Visible = true;
            else
                this.Visible = false;
        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegates compare equal by target and
        /// method; base runs last, mirroring the order used when the node is added.
        /// </summary>
        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.RemoveEventHandler(this);
            mCommoanFolder.OnFavoriteDataSave -= new EventHandler(mCommoanFolder_OnFavoriteDataSave);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// A collapsed node returns with only its text and selection recorded and IsExpandedNode
        /// left at its default; when expanded, only visible MyDrawMasterNode children are captured.
        /// </summary>
        internal MyExpandedNode GetExpandedNode()
        {
            MyExpandedNode myEn = new MyExpandedNode();
            myEn.ExpandedNodeText = this.Text;
            myEn.ExpandedChildrenNode = new List<MyExpandedNode>();
            myEn.IsSelectedNode = this.Selected;
            if (!Expanded)
            {
                return myEn;
            }
            myEn.IsExpandedNode = Expanded;
            foreach (UltraTreeNode item in Nodes)
            {
                if (item.Visible)
                {
                    if (item is MyDrawMasterNode)
                    {
                        myEn.ExpandedChildrenNode.Add(((MyDrawMasterNode)item).GetExpandedNode());
                    }
                }
            }

            return myEn;
        }

        /// <summary>
        /// Matches DoCADEvent's signature so it can be passed to Control.Invoke.
        /// </summary>
        public delegate void ThreadDelegate(ICADFile _LocalCADFile);

        /// <summary>
        /// Selection is restored and the node made active before the expansion check, so a selected
        /// but collapsed node is still reselected.
        /// </summary>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            if (_ExpandedNode.IsSelectedNode)
            {
                Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
            if (!_ExpandedNode.IsExpandedNode)
            {
                return;
            }
            Expanded = _ExpandedNode.IsExpandedNode;
            Dictionary<string, MyExpandedNode> myENDic = new Dictionary<string, MyExpandedNode>();
            // The empty catch drops duplicate Add calls, so among children sharing one text the
            // first snapshot wins.
            foreach (MyExpandedNode item in _ExpandedNode.ExpandedChildrenNode)
            {
                try
                {
                    myENDic.Add(item.ExpandedNodeText, item);

                }
                catch { }
            }
            // Children are matched to snapshots by display Text, so a child whose text has changed
            // since the snapshot keeps its current state.
            foreach (UltraTreeNode item in Nodes)
            {

                if (myENDic.ContainsKey(item.Text))
                {
                    MyExpandedNode myEn = myENDic[item.Text];
                    if (item is MyDrawMasterNode)
                    {
                        ((MyDrawMasterNode)item).SetExpandedNode(myEn);
                    }
                }
            }
        }

        #endregion

        #region ICADInterfaceEvent 成员

        /// <summary>
        /// Only open-file notifications are acted on; create, activate and save notifications do
        /// nothing.
        /// </summary>
        void ICADInterfaceEvent.OnCreateNewFile(ICADFile file)
        {

        }

        /// <summary>
        /// CAD notifications may arrive off the UI thread, so the work is run synchronously on the
        /// control's thread; it is skipped while the node is not attached to a tree control.
        /// </summary>
        void ICADInterfaceEvent.OnOpenExistFile(ICADFile file)
        {
            if (this.Control != null)
            {
                this.Control.Invoke(new ThreadDelegate(DoCADEvent), new object[] { file });
            }
        }

        void ICADInterfaceEvent.OnDocumentActive(ICADFile file)
        {

        }

        void ICADInterfaceEvent.OnDocumentSaved(ICADFile file)
        {

        }

        #endregion
    }
}
