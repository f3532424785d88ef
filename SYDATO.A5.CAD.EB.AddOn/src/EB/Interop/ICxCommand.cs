/*
 * Declares the COM command interface that the host drives through initialization, context
 * assignment, parameter passing and termination, on top of the base command calls. The base
 * members are redeclared with new, in their original order, because COM interop builds the vtable
 * only from members declared on the interface itself. Dropping or reordering them would shift
 * every later slot and send calls to the wrong native method.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("F99636E5-FBA3-44B2-83FA-996D704C96F1")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxCommand : ICxCmdBase
	{
		[DispId(2147418113)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void SetTransaction([MarshalAs(UnmanagedType.Interface)] [In] ICxTransaction i_pTransaction);

		[DispId(2147418114)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void Start();

		[DispId(2147418115)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void End();

		[DispId(2147418116)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void Active([In] bool i_bActive);

		[DispId(2147418117)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		new object GetCmdAccount();

		[DispId(2147418118)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new CXEXESTATE GetExecuteState();

		[DispId(2147418119)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new CXMSGSTATE GetMessageState();

		[DispId(2147418120)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new CXCMDENDDETAIL GetCmdEndDetail();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147352576)]
		void Initialize([MarshalAs(UnmanagedType.Interface)] [In] ICxCmdAccount i_pCmdAccount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147352577)]
		void SetCmdContext([MarshalAs(UnmanagedType.Interface)] [In] ICxCmdContext i_pCommandContext);

		/// <summary>
		/// Passes a BSTR string, an unsigned and a signed 64-bit integer, and a VARIANT marshaled
		/// from any object in one call. These are the same four kinds as the sParam, wParam, lParam
		/// and varParam properties of ICxMessage.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147352578)]
		void SetInitParam([MarshalAs(UnmanagedType.BStr)] [In] string i_sParam, [In] ulong i_wParam, [In] long i_lParam, [MarshalAs(UnmanagedType.Struct)] [In] object i_varParam);

		/// <summary>
		/// Terminate occupies the last slot, so new members must be added after it to keep the
		/// existing slots stable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147352579)]
		void Terminate();
	}
}
