/*
 * Declares a COM database interface exposing only a read/write ModifyFlag, whose getter and setter
 * share one DispId.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("5DC1CDCC-0AD6-4580-A87E-1001B93CD907")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDataBase
	{
		[DispId(1878786069)]
		bool ModifyFlag { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(1878786069)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(1878786069)] [param: In] set; }
	}
}
