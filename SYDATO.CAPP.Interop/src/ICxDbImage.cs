/*
 * Declares a COM interface, matched to its COM type by GUID, with one call saving to a path.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("A35E6605-5713-47D7-8F79-7CB37A4FB2EA")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbImage
	{
		[DispId(16)]
		void Save([In] [MarshalAs(UnmanagedType.BStr)] string i_bsPath);
	}
}
