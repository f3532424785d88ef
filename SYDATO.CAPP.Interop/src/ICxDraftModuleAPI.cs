/*
 * Entry point of a module: ApiGetCxServer hands out the server, from which documents are reached,
 * while the other calls insert from an XML file path, switch a command on or off by key, and
 * return a string from ApiGetDefautTmpID.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("ED02C059-23EC-47EC-B49D-67875FDE3794")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDraftModuleAPI
	{
		[DispId(3)]
		void ApiUIInsertByXML([In][MarshalAs(UnmanagedType.BStr)] string i_XMLPath);

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxServer ApiGetCxServer();

		[DispId(11)]
		void ApiEnableCommand([In][MarshalAs(UnmanagedType.BStr)] string i_bsCommandKey, [In] bool i_vbEnable);

        [DispId(14)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ApiGetDefautTmpID();
	}
}
