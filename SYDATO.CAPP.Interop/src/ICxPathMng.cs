/*
 * Exposes only a language ID, returned as an unsigned 16-bit number.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("6A595E69-9C3B-4770-9F54-0846484A15BC")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxPathMng
	{
		[DispId(17)]
		ushort GetLangID();
	}
}
