/*
 * Declares a COM message object whose read/write properties carry a message code, two integer
 * parameters, a string, a VARIANT payload, a source ID, a window handle value and a flag. It holds
 * the same four parameter kinds that ICxCommand.SetInitParam takes. The property order fixes the
 * vtable layout, so properties must not be reordered.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("E7A84C93-7821-4139-B50F-01B0A002BBAE")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxMessage
	{
		[DispId(1)]
		uint Message { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(1)] [param: In] set; }

		/// <summary>
		/// Unsigned 64-bit, whereas lParam below is signed 64-bit.
		/// </summary>
		[DispId(2)]
		ulong wParam { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] [param: In] set; }

		[DispId(3)]
		long lParam { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(3)] [param: In] set; }

		[DispId(4)]
		string sParam { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(4)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// Marshaled as a VARIANT, so the getter returns whatever boxed value or COM object the
		/// host stored, and callers must check its runtime type before using it.
		/// </summary>
		[DispId(5)]
		object varParam { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

		[DispId(6)]
		string SourceID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// The window handle is held as a plain 64-bit integer; wrap it with new IntPtr(hWnd)
		/// before passing it to Win32 calls.
		/// </summary>
		[DispId(7)]
		long hWnd { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(7)] [param: In] set; }

		[DispId(8)]
		bool IsRespondInNoActive { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(8)] [param: In] set; }
	}
}
