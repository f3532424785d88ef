using System;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.ViewContent
{
    /// <summary>
    /// Base of the view contents: the workbench calls InitializeUI and PopulateData, which run the
    /// subclass's InitializeUIAfterCreated and PopulateDataWhenLoad. Context menus come from the
    /// add-in tree paths that the subclass names.
    /// </summary>
    public abstract class AbstractViewContent : IViewContent
    {
        private string titleName;
        private ArrayList arguments;

        public abstract Control Control { get; }

        public abstract string Category { get; }

        public IWorkbenchWindow WorkbenchWindow { get; set; }

        public string TitleName
        {
            get { return titleName; }
            set
            {
                titleName = value;
                if (TitleNameChanged != null)
                    TitleNameChanged(this, EventArgs.Empty);
            }
        }

        public string FileName { get; set; }

        /// <summary>The items the view was opened with; setting them raises ArgumentsChanged.</summary>
        public ArrayList Arguments
        {
            get { return arguments; }
            set
            {
                arguments = value;
                if (ArgumentsChanged != null)
                    ArgumentsChanged(this, EventArgs.Empty);
            }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public virtual void Load(string fileName)
        {
            FileName = fileName;
        }

        public void InitializeUI()
        {
            InitializeUIAfterCreated();
        }

        public void PopulateData()
        {
            PopulateDataWhenLoad();
        }

        public abstract void InitializeUIAfterCreated();

        public abstract void PopulateDataWhenLoad();

        public abstract void Dispose();

        /// <summary>True when the items are the ones this view was opened with, item by item.</summary>
        public virtual bool Equals(ArrayList items)
        {
            if (arguments == null || items == null || arguments.Count != items.Count)
                return false;
            for (int i = 0; i < items.Count; i++)
            {
                if (!Equals(arguments[i], items[i]))
                    return false;
            }
            return true;
        }

        public virtual string TabPageContextMenu
        {
            get { return null; }
        }

        public virtual string ContentContextMenu
        {
            get { return null; }
        }

        /// <summary>The menu of the ContentContextMenu path, built for this view; null when the view names none.</summary>
        public virtual ContextMenuStrip GetMainContextMenu()
        {
            return ContentContextMenu == null ? null : MenuService.CreateContextMenu(this, ContentContextMenu);
        }

        /// <summary>The menu for a click on no item: the "Blank" branch of ContentContextMenu.</summary>
        public virtual ContextMenuStrip GetBlankContextMenu()
        {
            return GetBranchContextMenu("Blank");
        }

        /// <summary>The menu of the path ContentContextMenu/branch.</summary>
        public virtual ContextMenuStrip GetBranchContextMenu(string branch)
        {
            return ContentContextMenu == null ? null : MenuService.CreateContextMenu(this, ContentContextMenu + "/" + branch);
        }

        public event EventHandler TitleNameChanged;

        public event EventHandler ArgumentsChanged;
    }
}
