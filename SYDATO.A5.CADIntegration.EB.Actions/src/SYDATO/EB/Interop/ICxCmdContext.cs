/*
 * Declares the command context COM interface, which extends the command base with access to its
 * document.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("45B29A02-FFAC-41BE-A870-A193F8BF8ADD")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxCmdContext : ICxCmdBase
	{
		/// <summary>
		/// Keeps GetDocument after the eight slots used by the base methods; without this
		/// placeholder it would bind to the wrong native slot.
		/// </summary>
		void _VtblGap1_8();

		[DispId(2147352580)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDocument GetDocument();
	}
}
