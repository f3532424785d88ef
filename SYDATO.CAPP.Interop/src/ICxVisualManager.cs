/*
 * Renders a preview image of a database at the given width and height and hands it back through an
 * out parameter.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("2C004521-5614-42D7-9DE7-B332B607425F")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxVisualManager
	{
		[DispId(2147352612)]
		void GetPreviewImage2([In][MarshalAs(UnmanagedType.Interface)] ICxDataBase i_pDataBase, [In] int i_lImageWidth, [In] int i_lImageHeight, [MarshalAs(UnmanagedType.Interface)] out ICxDbImage o_ppDbImage);
	}
}
