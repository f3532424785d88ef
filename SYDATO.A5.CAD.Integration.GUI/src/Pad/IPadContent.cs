#region usings

using System;
using System.Windows.Forms;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Pad
{	
	/// <summary>
	/// Disposable, so whoever closes the pad must dispose it.
	/// </summary>
	public interface IPadContent : IDisposable
	{
		/// <summary>
		/// The control that displays the content of the pad.
		/// </summary>
		Control Control {
			get;
		}
		void RedrawContent();
        bool InitializeUI();
        bool PopulateData();
        bool GetTreeState();
        /// <summary>
        /// Raised when the pad's data source changes, so listeners can reload.
        /// </summary>
        event EventHandler DataSourceChanged;
	}
}
