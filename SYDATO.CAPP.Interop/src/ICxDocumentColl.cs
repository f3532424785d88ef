/*
 * Lists the server's open documents by position: start from GetHeadPosition and pass that value on
 * to GetNext.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("0E4D6EAA-6491-4495-8EE8-D46576719288")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDocumentColl
	{
		[DispId(1)]
		uint GetCount();

		[DispId(15)]
		int GetHeadPosition();

		/// <summary>
		/// The position is passed by reference so each call can advance it in place for the next
		/// call.
		/// </summary>
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDocument GetNext([In][Out] ref int io_pPos);
	}
}
