/*
 * Declares a COM dictionary that looks up an ICxDbDictItem by a string key passed as a BSTR.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("51E07381-B6E6-4BA2-9885-72F1A447C992")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbDictionary
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDbDictItem GetItem([MarshalAs(UnmanagedType.BStr)] [In] string i_bsVal);
	}
}
