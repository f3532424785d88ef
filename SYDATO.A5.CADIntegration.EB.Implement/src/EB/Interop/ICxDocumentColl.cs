/*
 * Lists documents, walked from GetHeadPosition with GetNext taking the position in and out, or
 * read directly by an int position with GetAt.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 文档集合类型封装
/// </summary>
[ComImport, Guid("0E4D6EAA-6491-4495-8EE8-D46576719288"), TypeIdentifier]
public interface ICxDocumentColl
{
	[DispId(1)]
	uint GetCount();
	[DispId(15)]
	int GetHeadPosition();
	[DispId(17)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDocument GetNext([In, Out] ref int io_pPos);
	[DispId(19)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDocument GetAt([In] int i_pos);
}
