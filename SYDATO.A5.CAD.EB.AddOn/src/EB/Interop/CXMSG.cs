using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// Message codes a target responds to; AddOnHelper sends the same code as the literal 0x801.
	/// </summary>
	[TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSG")]
	public enum CXMSG
	{
		CXMSG_EXECUTE_COMMAND_BY_NAME = 0x801
	}
}
