/*
 * Shows locally opened or newly created CAD files that have no matching drawing entity in the
 * integration facade. The constructor sets the icon and caption and subscribes to CAD events,
 * configuration updates and desktop events. CAD events are passed to the UI thread through
 * Control.Invoke, and each qualifying file becomes a new child node that is activated at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;

using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.DesktopManager.Common.Interface;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage
{
    /// <summary>
    /// 本地文件节点
    /// </summary>
    internal class MyCADFileRootNode : UltraTreeNode, ICADInterfaceEvent
    {
        /// <summary>
        /// Matches DoCADEventNew, so both CAD handlers can pass the file and its new-file flag
        /// through Control.Invoke.
        /// </summary>
        public delegate void ThreadDelegate(ICADFile _LocalCADFile, Boolean _IsNew);

        /// <summary>
        /// 缓存本地文件索引
        /// </summary>
        private List<ICADFile> mLocalCADFiles;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MyCADFileRootNode()
        {
            this.mLocalCADFiles = null;

            this.Override.NodeAppearance.Image = GlobalController.CurDesktopController.Configuration.RootCADFileIcon;
            this.Text = LangHelper.GetString("UILocalOpen");

            // Registering in the constructor means events are received from construction on, but
            // are dropped while Control is null.
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.AddEventHandler(this);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new SYDATO.A5.DesktopManager.Common.Interface.ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);

            GlobalController.CurDesktopController.OnDesktopEvents += new DesktopEventHandler(CurDesktopController_OnDesktopEvents);
        }

        private void CurDesktopController_OnDesktopEvents(EnumDesktopEventTypes e)
        {
            // Every desktop event type, including OnFirstPageNodesOperated, is currently ignored.
            switch (e)
            {
                case EnumDesktopEventTypes.OnFirstPageNodesOperated:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            switch (e)
            {
                case EnumConfigurationEventTypes.ConfigurationIconChanged:
                    {
                        // The icon is re-read from the configuration when the configuration
                        // reports an icon change.
                        this.Override.NodeAppearance.Image = GlobalController.CurDesktopController.Configuration.RootCADFileIcon;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// 本地文件集合
        /// </summary>
        public List<ICADFile> LocalCADFiles
        {
            get
            {
                // The list is created on first access, so callers never get null.
                if (this.mLocalCADFiles == null)
                {
                    this.mLocalCADFiles = new List<ICADFile>();
                }

                return this.mLocalCADFiles;
            }
        }

        private void DoCADEventNew(ICADFile _LocalCADFile, Boolean _IsNew)
        {
            if (null != _LocalCADFile)
            {
                // Only files with no drawing entity behind them get a node. A null file does
                // nothing.
                if (GlobalController.CurDesktopController.IntegrationFacade.GetDrawingByFilePath(_LocalCADFile.FilePath) == null)
                {
                    MyCADFileNode iNode = new MyCADFileNode(_LocalCADFile, _IsNew);
                    this.Nodes.Add(iNode);

                    // The node is activated after it is added, because it has to be in the tree
                    // first.
                    iNode.ActiveNode(true);
                }
            }
        }

        #region ICADInterfaceEvent 成员

        void ICADInterfaceEvent.OnCreateNewFile(ICADFile file)
        {
            if (this.Control != null)
            {
                ThreadDelegate oDelegate = new ThreadDelegate(DoCADEventNew);
                // True marks the file as newly created.
                this.Control.Invoke(oDelegate, new object[] { file, true });
            }
        }

        void ICADInterfaceEvent.OnDocumentActive(ICADFile file)
        {
        }

        void ICADInterfaceEvent.OnDocumentSaved(ICADFile file)
        {
        }

        void ICADInterfaceEvent.OnOpenExistFile(ICADFile file)
        {
            if (this.Control != null)
            {
                ThreadDelegate oDelegate = new ThreadDelegate(DoCADEventNew);
                // False marks the file as an existing file that was opened.
                this.Control.Invoke(oDelegate, new object[] { file, false });
            }
        }

        #endregion ICADInterfaceEvent 成员
    }
}
