/*
 * Walks database objects by position: take the head position, then call GetNext, which returns an
 * object and takes the position in and out.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 零件应用层生成引擎的对象集合类型封装
/// </summary>
[ComImport, Guid("6D06D42B-0B15-4A9B-A960-E3FD6EC554D3"), TypeIdentifier]
public interface ICxDbObjColl
{
	[DispId(1)]
	uint GetCount();
	[DispId(15)]
	int GetHeadPosition();
	[DispId(17)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDbObject GetNext([In, Out] ref int io_pPos);
}
