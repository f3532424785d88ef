/*
 * Top of the object model: from the server a caller gets the active document, the collection of
 * all open documents, the path manager, and an external application object typed only as IUnknown.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("4E35FC5E-7273-4DE7-A271-A765E3B575F6")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxServer
	{
		[DispId(2147418115)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetExternalApp();

		[DispId(2147418118)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDocument GetActiveDocument();

		[DispId(2147418129)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDocumentColl GetDocumentColl();

		[DispId(2147418131)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxPathMng GetPathMng();
	}
}
