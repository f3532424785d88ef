/*
 * Gives access to table data through ReltnDataTable, which ICxDbPaper.GetBomTable exposes and
 * whose rows are read through ICxDataTable.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 明细表类型封装
/// </summary>
[ComImport, Guid("BE7BE783-1D57-49E2-9FDB-EF009E173C15"), TypeIdentifier]
public interface ICxBomTable
{
	ICxDataTable ReltnDataTable
	{
		[DispId(7)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
		[DispId(7)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Interface)]
		set;
	}
}
