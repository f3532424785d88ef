/*
 * Result codes returned across the interop boundary, split into general outcomes and numbered
 * groups for each operation.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 返回值类型
/// </summary>
[Guid("2AFF7517-6C2A-496D-B107-16DB4F6B15C8"), TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSGRET")]
public enum CXMSGRET
{
	CXMSGRET_Done,
	CXMSGRET_Ignore,
	CXMSGRET_Failed,
	/// <summary>
	/// Explicit values start at 1000 and 1100, so group codes never clash with Done 0, Ignore 1 and
	/// Failed 2.
	/// </summary>
	CXMSGRET_Start_HasDone = 1000,
	CXMSGRET_Start_NoDefaultEnv = 1001,
	CXMSGRET_Start_NoDefaultCmd = 1002,
	CXMSGRET_Start_DefaultCmd = 1003,
	CXMSGRET_GetDefaultEnv_NoTmpl = 1100,
	CXMSGRET_GetDefaultEnv_NoEnvColl = 1101,
	CXMSGRET_GetDefaultEnv_NoEnv = 1102
}
