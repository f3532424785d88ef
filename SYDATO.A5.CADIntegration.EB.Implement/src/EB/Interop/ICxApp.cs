/*
 * Host application calls for getting the server object and for creating, opening, closing, saving
 * and activating documents.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

[ComImport, Guid("CEA53B4E-7B04-41F0-825B-F8847A559DED"), TypeIdentifier]
public interface ICxApp
{
	[DispId(1)]
	void GetCxServer([MarshalAs(UnmanagedType.Interface)] ref ICxServer o_ppCxServer);
	[DispId(2)]
	void NewFile([In, MarshalAs(UnmanagedType.BStr)] string i_bsFormatNewString = "0", [In] bool i_vbSync = false);
	[DispId(4)]
	void OpenFile([In, MarshalAs(UnmanagedType.BStr)] string i_bsFormatOpenString = "0", [In] bool i_vbSync = false);
	[DispId(5)]
	void CloseFile([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_ipDocument = default, [In] bool i_vbSync = false);
	[DispId(6)]
	void SaveFile([In] int i_iType, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFilePathName = "0", [In] bool i_vbSync = false);
	[DispId(9)]
	void ActiveDocument([In, MarshalAs(UnmanagedType.Interface)] ICxDocument pActiveDoc);
}
