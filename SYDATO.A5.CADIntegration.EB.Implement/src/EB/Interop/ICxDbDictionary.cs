/*
 * Looks up a dictionary item by its string key, passed as a BSTR.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

[ComImport, Guid("51E07381-B6E6-4BA2-9885-72F1A447C992"), TypeIdentifier]
public interface ICxDbDictionary
{
	[DispId(2)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDbDictItem GetItem([In, MarshalAs(UnmanagedType.BStr)] string i_bsVal);
}
