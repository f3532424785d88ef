/*
 * Gives a paper's BOM table and dictionary, the starting points for reading table rows and for
 * looking up items by key.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 生成零件应用层生成引擎的图纸类型封装
/// </summary>
[ComImport, Guid("35F0DC00-3C1A-4522-852F-75E6D22533C8"), TypeIdentifier]
public interface ICxDbPaper
{
	[DispId(1878458384)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxBomTable GetBomTable();
	[DispId(1878458392)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDbDictionary GetDictionary();
}
