#region usings

using System;
using System.Collections;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.ViewContent
{
    /// <summary>
	/// Every object that implements this interface can
	/// create <code>IViewContent</code>s that are used to
	/// display and save a content.
	/// </summary>
	public interface IDisplayBinding
    {
		/// <summary>
		/// Determines whether this <code>IDisplayBinding</code> can create <code>IViewContent</code>
		/// for a file and a filename.
		/// </summary>
		/// <param name="fileName">
		/// The filename of the file.
		/// </param>
		/// <returns><code>true</code> if it can create the content, <code>false</code> otherwise.</returns>
		bool CanCreateContentForFile(string fileName);
		
		/// <summary>
		/// Creates an IViewContent for a file and a filename. This method may only
		/// be called if CanCreateContentForFile returns true.
		/// </summary>
		IViewContent CreateContentForFile(String fileName);
		
		/// <summary>
		/// Determines whether this <code>IDisplayBinding</code> can create <code>IViewContent</code>
		/// for own types.
		/// </summary>
		/// <param name="items">
		/// The items that are included in the objects.
		/// </param>
		/// <returns><code>true</code> if it can create the content, <code>false</code> otherwise.</returns>
		bool CanCreateContentForItems(ArrayList items);
		
		/// <summary>
		/// Creates an IViewContent for own types. This method may only
		/// be called if CanCreateContentForItems returns true.
		/// </summary>
		IViewContent CreateContectForItems(ArrayList items);
    }
}
