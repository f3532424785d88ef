using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// The transaction a command runs in; the add-on only stores it.
	/// The host's interface id is not in this tree; this Guid was made for it here.
	/// </summary>
	[Guid("13BDC280-B3B1-4B80-9E4D-283557FE99C9")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxTransaction
	{
	}
}
