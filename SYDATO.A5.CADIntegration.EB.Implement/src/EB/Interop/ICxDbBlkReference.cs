/*
 * Returns the attributes of a block reference as an ICxDbObjColl, walked from its head position
 * with GetNext.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 生成零件应用层生成引擎的块参照类型封装
/// </summary>
[ComImport, Guid("7403580E-CB2F-4A11-B3F6-F649F277562E"), TypeIdentifier]
public interface ICxDbBlkReference
{
	[DispId(1878261780)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxDbObjColl GetAttributes();
}
