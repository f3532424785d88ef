/*
 * Declares a COM interface, identified by its GUID, for requesting a preview image of a database
 * at a given pixel size.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace SYDATO.EB.Interop
{
	/// <summary>
	/// ComImport with TypeIdentifier lets the runtime treat this local declaration as equivalent to
	/// any interface sharing this GUID.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("2C004521-5614-42D7-9DE7-B332B607425F")]
	public interface ICxVisualManager
	{
		[DispId(2147352612)]
		void GetPreviewImage2([In][MarshalAs(UnmanagedType.Interface)] ICxDataBase i_pDataBase, [In] int i_lImageWidth, [In] int i_lImageHeight, [Out][MarshalAs(UnmanagedType.Interface)] out ICxDbImage o_ppDbImage);
	}
}
