/*
 * Represents a CAD file opened locally as a leaf in the object tree: it never expands, builds no
 * children and cannot be dragged. The context menu is enabled from the file's state. Open, save
 * and close go straight to the ICADFile, and closing also removes the node from the tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage
{
    /// <summary>
    /// 本地打开（不在服务器上）的CAD文件节点
    /// </summary>
    internal class MyCADFileNode : TreeNodeBase
    {
        private readonly ICADFile mCADFile;
        /// <summary>
        /// When true, the locate-in-folder menu item stays disabled even if the file exists.
        /// </summary>
        private readonly bool mIsNew;

        public MyCADFileNode(ICADFile file, bool isNew)
        {
            mCADFile = file;
            mIsNew = isNew;
            // A file without a path gets a fresh GUID, so each such node still has a distinct key.
            this.ObjectKey = file.FilePath ?? Guid.NewGuid().ToString();
            this.Text = LoadDisplayText();
            this.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
        }

        public ICADFile CADFile
        {
            get { return mCADFile; }
        }

        public override Dictionary<string, object> Children
        {
            get { return null; }
        }

        public override TreeNodeBase CreateNode(string key, object value)
        {
            return null;
        }

        public override bool IsAllowToExpandTag
        {
            get { return false; }
        }

        public override bool CanDragDrop
        {
            get { return false; }
        }

        public override string LoadDisplayText()
        {
            // Falls back to the node's current text when no file is held.
            return null == mCADFile ? this.Text : mCADFile.Name;
        }

        /// <summary>
        /// 选中节点；activate 为真时同时激活CAD中的该文件
        /// </summary>
        internal void ActiveNode(bool activate)
        {
            if (null != this.Control)
            {
                this.Control.ActiveNode = this;
            }
            this.Selected = true;
            // The node is always selected; the file is activated in CAD only when asked and when
            // it is open.
            if (activate && mCADFile.IsOpen)
            {
                mCADFile.Active();
            }
        }

        public override void DoubleClickNode(ref bool allowexpand)
        {
            // A double-click never expands the node, and it activates the file without checking
            // IsOpen.
            allowexpand = false;
            mCADFile.Active();
        }

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Every menu item is shown; only the enabled state depends on the file, and names not
            // listed are enabled.
            visible = true;
            switch (name)
            {
                case "mnuLocateToOS":
                    enable = !mIsNew && mCADFile.IsExist;
                    break;
                case "mnuOpenFile":
                case "mnuSaveFile":
                case "mnuCloseFile":
                    enable = mCADFile.IsOpen;
                    break;
                default:
                    enable = true;
                    break;
            }
        }

        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuOpenFile":
                    mCADFile.Active();
                    break;
                case "mnuLocateToOS":
                    // Opens the folder that contains the file, not the file itself.
                    Process.Start(Path.GetDirectoryName(mCADFile.FilePath));
                    break;
                case "mnuSaveFile":
                    mCADFile.Save();
                    break;
                case "mnuCloseFile":
                    mCADFile.Close();
                    // The node is removed as soon as Close returns.
                    this.Remove();
                    break;
            }
        }
    }
}
