using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// The account the host hands a command in Initialize; the add-on only stores it.
	/// The host's interface id is not in this tree; this Guid was made for it here.
	/// </summary>
	[Guid("7970A6F2-25AE-407E-9886-B7B4F4303FE9")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxCmdAccount
	{
	}
}
