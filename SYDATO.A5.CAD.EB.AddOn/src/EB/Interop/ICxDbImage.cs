using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// A preview image the visual manager makes of a drawing (same interface id as 003's copy).
	/// </summary>
	[Guid("A35E6605-5713-47D7-8F79-7CB37A4FB2EA")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbImage
	{
	}
}
