/*
 * Declares a COM module API for inserting UI from an XML file path, reaching the ICxServer,
 * enabling or disabling a command by its string key, and reading a default template ID.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("ED02C059-23EC-47EC-B49D-67875FDE3794")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDraftModuleAPI
	{
		/// <summary>
		/// Every string argument and result in this interface crosses as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		void ApiUIInsertByXML([MarshalAs(UnmanagedType.BStr)] [In] string i_XMLPath);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxServer ApiGetCxServer();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ApiEnableCommand([MarshalAs(UnmanagedType.BStr)] [In] string i_bsCommandKey, [In] bool i_vbEnable);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ApiGetDefautTmpID();
	}
}
