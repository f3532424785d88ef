/*
 * Declares a COM document collection that reports its count and is walked by position. Start from
 * GetHeadPosition, then pass the same variable by ref to each GetNext call, which returns a
 * document and updates the position.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("0E4D6EAA-6491-4495-8EE8-D46576719288")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDocumentColl
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		ulong GetCount();

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		long GetHeadPosition();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDocument GetNext([In] [Out] ref long io_pPos);
	}
}
