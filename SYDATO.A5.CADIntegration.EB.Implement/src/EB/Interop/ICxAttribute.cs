/*
 * Exposes a tag and its value, both read as BSTR strings and turned into .NET strings.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

[ComImport, Guid("5C87E563-A82D-4873-B3C0-D20999E3EDE9"), TypeIdentifier]
public interface ICxAttribute
{
	[DispId(1875902465)]
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetTag();
	[DispId(1875902467)]
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetValue();
}
