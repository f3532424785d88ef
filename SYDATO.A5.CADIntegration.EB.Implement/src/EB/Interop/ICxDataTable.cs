/*
 * Holds data items and headers: items are added, counted, fetched by uint position or removed by
 * index, and each header is read by position as text plus a numeric ID.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

[ComImport, Guid("EBC7B884-C4AA-49BE-8AF3-25E46C6B0CB0"), TypeIdentifier]
public interface ICxDataTable
{
	[DispId(8)]
	void AddItem([In, MarshalAs(UnmanagedType.Interface)] ICxDataItem i_ipDataItem);
	/// <summary>
	/// Two bool switches shape the removal, and an int comes back through the out parameter.
	/// </summary>
	[DispId(11)]
	void RemoveItemByIndex([In] uint i_lIndex, [In] bool i_bDecGreaterPartno, [In] bool i_bHideObj, out int o_ppLstDelItemID);
	[DispId(13)]
	uint GetItemCount();
	[DispId(14)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDataItem GetItemAt([In] uint i_lPos);
	[DispId(23)]
	void GetHeaderAt([In] uint i_lPos, [MarshalAs(UnmanagedType.BStr)] out string o_pbsVal, out uint o_piHeaderID);
	[DispId(25)]
	uint GetHeaderSize();
}
