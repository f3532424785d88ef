/*
 * Exposes a readable and writable modify flag, whose getter and setter share one DispId as a COM
 * property pair does.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 生成零件应用层生成引擎的DataBase类型封装
/// </summary>
[ComImport, Guid("5DC1CDCC-0AD6-4580-A87E-1001B93CD907"), TypeIdentifier]
public interface ICxDataBase
{
	bool ModifyFlag
	{
		[DispId(1878786069)]
		get;
		[DispId(1878786069)]
		[param: In]
		set;
	}
}
