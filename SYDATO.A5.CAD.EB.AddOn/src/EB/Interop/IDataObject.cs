using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// The OLE data object of a drag and drop, as the host passes it; the add-on only wraps it in
	/// a Windows Forms DataObject.
	/// </summary>
	[Guid("0000010E-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface IDataObject
	{
	}
}
