/*
 * Declares a COM entity interface whose single method, Generate, takes no arguments and returns
 * nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("6540AF3C-BDD4-46D5-954F-2C0DC3590465")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbEntity
	{
		[DispId(117395463)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Generate();
	}
}
