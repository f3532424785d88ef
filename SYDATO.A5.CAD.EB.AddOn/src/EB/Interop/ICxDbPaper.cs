/*
 * Declares a COM paper interface giving access to its BOM table and its ICxDbDictionary, both
 * marshaled as interface pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("35F0DC00-3C1A-4522-852F-75E6D22533C8")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbPaper
	{
		[DispId(1878458384)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxBomTable GetBomTable();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1878458392)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDbDictionary GetDictionary();
	}
}
