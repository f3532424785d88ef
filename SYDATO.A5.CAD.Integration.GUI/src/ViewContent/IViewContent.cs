#region usings

using System;
using System.Collections;
using System.Windows.Forms;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.ViewContent
{
    /// <summary>
	/// 视图内容接口.
	/// </summary>
	public interface IViewContent : IDisposable
    {		
		/// <summary>
		/// The control that displays the content in the workbench.
		/// </summary>
		Control Control {
			// The workbench hosts this control, so it must exist before the view is shown.
			get;
		}

		/// <summary>
		/// 获得或设置这个 ViewContent 所附属的 Workbench 视图. 
		/// 不要调用这个方法, 默认布局类所用.
		/// </summary>
		IWorkbenchWindow WorkbenchWindow {
			// The window is assigned by the layout; add-ins are not meant to set it themselves.
			get; set;
		}
		
		/// <summary>
		/// Gets or sets the view's title name.
		/// </summary>
		string TitleName {
			get; set;
		}
		
		/// <summary>
		/// Gets or sets the view's file name.
		/// </summary>
		string FileName {
			get; set;
		}
		
		/// <summary>
		/// 内容的参数
		/// </summary>
		ArrayList Arguments {
			// Whoever replaces the arguments is expected to raise ArgumentsChanged.
			get; set;
		}
		
		/// <summary>
		/// Gets the category that this content is placed into.
		/// </summary>
		string Category
		{
			get;
		}
		
		bool IsReadOnly
		{
			get;
		}
		
		/// <summary>
		/// Loads the view content from a file.
		/// </summary>
		/// <param name="fileName">
		/// The content file.
		/// </param>
        void Load(string fileName);

        /// <summary>
        /// These run after construction to build the controls and then fill them.
        /// </summary>
        void InitializeUI();
        void PopulateData();
        /// <summary>
        /// Overloads Equals so a binding can check whether this view already shows the given items.
        /// </summary>
        bool Equals(System.Collections.ArrayList items);
		
		/// <summary>
		/// A call to TitleName has changed to a new value.
		/// </summary>
		event EventHandler TitleNameChanged;
		
		/// <summary>
		/// A call to Arguments has changed to a new value.
		/// </summary>
		event EventHandler ArgumentsChanged;

        /// <summary>
        /// Names of the context menus for the tab page and for the content area.
        /// </summary>
        string TabPageContextMenu { get; }
        string ContentContextMenu { get; }
    }
}
