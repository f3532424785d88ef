/*
 * One row of a data table: an index, three int flags, and strings by position in three forms
 * (plain, content and initial data), plus size control.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

[ComImport, Guid("6DE5D51F-D142-4060-86BE-1A7719536561"), TypeIdentifier]
public interface ICxDataItem
{
	[DispId(1)]
	uint GetIndex();
	[DispId(2)]
	void SetIndex([In] uint lVal);
	/// <summary>
	/// The flags are ints, not bools, so values other than 0 and 1 pass through unchanged.
	/// </summary>
	[DispId(3)]
	int GetHideItemFlag();
	[DispId(4)]
	void SetHideItemFlag([In] int lVal);
	[DispId(5)]
	int GetMergeItemFlag();
	[DispId(6)]
	void SetMergeItemFlag([In] int lVal);
	[DispId(7)]
	int GetDel3DPartFlag();
	[DispId(8)]
	void SetDel3DPartFlag([In] int lVal);
	[DispId(9)]
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetAt([In] uint i_lPos);
	[DispId(10)]
	void SetAt([In] uint i_lPos, [In, MarshalAs(UnmanagedType.BStr)] string i_bsVal);
	[DispId(11)]
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetContentAt([In] uint i_lPos);
	[DispId(12)]
	void SetContentAt([In] uint i_lPos, [In, MarshalAs(UnmanagedType.BStr)] string i_bsVal);
	[DispId(13)]
	[return: MarshalAs(UnmanagedType.BStr)]
	string GetImpInitDataAt([In] uint i_lPos);
	[DispId(14)]
	void SetImpInitDataAt([In] uint i_lPos, [In, MarshalAs(UnmanagedType.BStr)] string i_bsVal);
	[DispId(19)]
	void InsertDataAt([In] uint i_lIndex);
	[DispId(20)]
	void DeleteDataAt([In] uint i_lIndex);
	/// <summary>
	/// The column here is a signed int, unlike the uint positions above, and both results come back
	/// through out parameters.
	/// </summary>
	[DispId(103)]
	void GetPrefixAndValue([In] int i_lPnColumn, [MarshalAs(UnmanagedType.BStr)] out string o_pbsPrefix, out int o_plVal);
	[DispId(104)]
	uint GetSize();
	[DispId(105)]
	void ResetSize([In] uint i_lSize);
	[DispId(107)]
	void SetValueAt([In] int i_lPnColumn, [In] int i_lVal);
}
