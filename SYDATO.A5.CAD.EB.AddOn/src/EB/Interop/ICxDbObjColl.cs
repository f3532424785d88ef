/*
 * Declares a COM object collection that is traversed by position. GetHeadPosition gives a starting
 * value, and each GetNext call returns one object and writes the updated position back through its
 * ref argument, so the same variable must be passed each time.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("6D06D42B-0B15-4A9B-A960-E3FD6EC554D3")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbObjColl
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(15)]
		long GetHeadPosition();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDbObject GetNext([In] [Out] ref long io_pPos);
	}
}
