using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// An object of the drawing database, as a collection returns it; callers cast it to the
	/// interface they need (ICxAttribute for a block's attributes).
	/// The host's interface id is not in this tree; this Guid was made for it here.
	/// </summary>
	[Guid("5AE0A34D-F958-451E-AC26-59DA853758FE")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbObject
	{
	}
}
