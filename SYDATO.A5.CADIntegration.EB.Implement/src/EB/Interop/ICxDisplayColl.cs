/*
 * A list of display objects addressed by int positions. Items are added or removed at either end
 * and walked from a head or tail position with GetNext and GetPrev. They can also be found, moved
 * or swapped by position.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 显示对象集合类型封装
/// </summary>
[ComImport, Guid("74C2BCBF-DF5F-4EBD-9B64-29C556D57F31"), TypeIdentifier]
public interface ICxDisplayColl
{
	[DispId(1)]
	uint GetCount();
	[DispId(2)]
	bool IsEmpty();
	[DispId(3)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay GetHead();
	[DispId(4)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay GetTail();
	[DispId(5)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay RemoveHead();
	[DispId(6)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay RemoveTail();
	[DispId(7)]
	void RemoveHeadNoReturn();
	[DispId(8)]
	void RemoveTailNoReturn();
	[DispId(9)]
	void RemoveItem([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem);
	[DispId(10)]
	void RemoveAll();
	[DispId(11)]
	void AddHead([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem, [In, Out, Optional, DefaultParameterValue(0)] ref int o_lpPosition);
	[DispId(12)]
	void AddHeadColl([In, MarshalAs(UnmanagedType.Interface)] ICxDisplayColl i_pColl);
	[DispId(13)]
	void AddTail([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem, [In, Out, Optional, DefaultParameterValue(0)] ref int o_lpPosition);
	[DispId(14)]
	void AddTailColl([In, MarshalAs(UnmanagedType.Interface)] ICxDisplayColl i_pColl);
	[DispId(15)]
	int GetHeadPosition();
	[DispId(16)]
	int GetTailPosition();
	[DispId(17)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay GetNext([In, Out] ref int io_pPos);
	[DispId(18)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay GetPrev([In, Out] ref int io_pPos);
	[DispId(19)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDisplay GetAt([In] int i_pos);
	[DispId(20)]
	void SetAt([In] int i_pos, [In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem);
	[DispId(21)]
	void RemoveAt([In] int i_pos);
	[DispId(22)]
	void InsertAfter([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem, [In, Out] ref int io_lpPosition);
	[DispId(23)]
	void InsertBefore([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem, [In, Out] ref int io_lpPosition);
	[DispId(24)]
	void Find([In, MarshalAs(UnmanagedType.Interface)] ICxDisplay i_pItem, [In] int i_posStart, [In, Out] ref int o_pPos);
	[DispId(25)]
	int FindIndex([In] uint i_lIndex);
	[DispId(26)]
	void MoveToHead([In] int i_pos);
	[DispId(27)]
	void MoveToTail([In] int i_pos);
	[DispId(28)]
	void SwapElements([In] int i_pos1, [In] int i_pos2);
}
