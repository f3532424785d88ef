#region usings

using System;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Pad;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Workbench
{
	/// <summary>
	/// Defines the content of the workbench.
	/// </summary>
	public interface IWorkbenchLayout : IDisposable
	{
		/// <summary>
		/// The member name keeps its lowercase w, and implementers must match it.
		/// </summary>
		IWorkbenchWindow ActiveWorkbenchwindow {
			get;
		}
		
		object ActiveContent {
			get;
		}

		IPadContent ActivePad {
			get;
		}
		
		/// <summary>
		/// Attach binds the layout to a workbench, and Detach reverses it before another layout is
		/// attached.
		/// </summary>
		void Attach(IWorkbench workbench);
		void Detach();
		
		/// <summary>
		/// This method is used to load a predefined pad.
		/// </summary>
		void LoadPad(PadDescriptor content);
		
		/// <summary>
		/// Shows the pad without the activation flag.
		/// </summary>
		void ShowPad(PadDescriptor content);
		
		/// <summary>
		/// This method is used to show a pad contents.
		/// </summary>
		void ShowPad(PadDescriptor content, bool bActivateIt);
		
		void Close(PadDescriptor content);
		
		/// <summary>
		/// This method is used to hide a pad contents.
		/// </summary>
		void HidePad(PadDescriptor content);
		
		/// <summary>
		/// Returns the window that now hosts the view, which the view receives as its
		/// WorkbenchWindow.
		/// </summary>
		IWorkbenchWindow ShowView(IViewContent content);
		
		void RedrawAllComponents();
		
		/// <summary>
		/// Loads and stores the saved docking layout, so Load runs before pads are shown.
		/// </summary>
		void LoadConfiguration();
		void StoreConfiguration();
		
		event EventHandler ActiveContentChanged;
		
		event EventHandler ActiveWorkbenchWindowChanged;
	}
}
