/*
 * Extends ICxDataBase with access to the current paper.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 生成零件应用层DataBase框图类型封装
/// </summary>
[ComImport, Guid("2FBCDF75-3CFD-4D41-B424-111E41BDD3A2"), TypeIdentifier]
public interface ICxDbDraft : ICxDataBase
{
	/// <summary>
	/// Keeps its slot ahead of GetCurPaper, and removing it would shift the slot that call uses.
	/// </summary>
	void _VtblGap1_2();

	[DispId(1878654994)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDbPaper GetCurPaper();
}
