/*
 * Declares the base COM command interface. The Guid binds it to the host's native interface, and
 * each method is a runtime-supplied InternalCall stub that forwards straight to native code.
 * TypeIdentifier lets the runtime treat any identical declaration with this Guid in another
 * assembly as the same type. Native slots are chosen by position, not by name, so these eight
 * methods must keep their order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("13DA00D8-DF71-4385-8C90-2EB35348AE4D")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxCmdBase
	{
		[DispId(2147418113)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetTransaction([MarshalAs(UnmanagedType.Interface)] [In] ICxTransaction i_pTransaction);

		[DispId(2147418114)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Start();

		[DispId(2147418115)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void End();

		[DispId(2147418116)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Active([In] bool i_bActive);

		[DispId(2147418117)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetCmdAccount();

		[DispId(2147418118)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		CXEXESTATE GetExecuteState();

		[DispId(2147418119)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		CXMSGSTATE GetMessageState();

		[DispId(2147418120)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		CXCMDENDDETAIL GetCmdEndDetail();
	}
}
