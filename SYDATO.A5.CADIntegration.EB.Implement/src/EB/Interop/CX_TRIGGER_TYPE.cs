/*
 * Kinds of source that can trigger a call, numbered 0 to 9 in declaration order.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 调用触发类型
/// </summary>
[Guid("79634281-B854-4361-BD35-B7AFDE719383"), TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CX_TRIGGER_TYPE")]
public enum CX_TRIGGER_TYPE
{
	/// <summary>
	/// Unknown is 0, the value an unset field of this enum holds.
	/// </summary>
	CX_TRIGGER_UNKNOWN,
	CX_TRIGGER_DBOBJECT,
	CX_TRIGGER_DBDATABASE,
	CX_TRIGGER_EDITOR3,
	CX_TRIGGER_APPROFILEMNG,
	CX_TRIGGER_APDOCMNG,
	CX_TRIGGER_EDINPUTCONTEXT,
	CX_TRIGGER_CTLEDITOR,
	CX_TRIGGER_DROPTARGET,
	CX_TRIGGER_BLOCKEDIT
}
