namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("2AFF7517-6C2A-496D-B107-16DB4F6B15C8")]
	[TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.CAPP.Interop.CXMSGRET")]
	public enum CXMSGRET
	{
		CXMSGRET_Done,
		CXMSGRET_Ignore,
		CXMSGRET_Failed,
		CXMSGRET_Start_HasDone = 1000,
		CXMSGRET_Start_NoDefaultEnv = 1001,
		CXMSGRET_Start_NoDefaultCmd = 1002,
		CXMSGRET_Start_DefaultCmd = 1003,
		CXMSGRET_GetDefaultEnv_NoTmpl = 1100,
		CXMSGRET_GetDefaultEnv_NoEnvColl = 1101,
		CXMSGRET_GetDefaultEnv_NoEnv = 1102
	}
}
