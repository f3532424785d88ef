/*
 * Declares a COM dictionary item whose BSTR Name sits at DispId 0 and is marked as DefaultMember,
 * making it the default member for late-bound access.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("3868D900-6105-4471-899E-5A6080A83C6F")]
	[TypeIdentifier]
	[DefaultMember("Name")]
	[ComImport]
	public interface ICxDbDictItem
	{
		[DispId(0)]
		string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
	}
}
