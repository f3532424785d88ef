/*
 * Declares a COM data item whose string contents are read and written by position; ResetSize
 * changes how many positions it holds.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("6DE5D51F-D142-4060-86BE-1A7719536561")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDataItem
	{
		/// <summary>
		/// Contents cross as BSTRs in both directions. Positions are unsigned 64-bit, so a negative
		/// index cannot be passed.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContentAt([In] ulong i_lPos);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetContentAt([In] ulong i_lPos, [MarshalAs(UnmanagedType.BStr)] [In] string i_bsVal);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(105)]
		void ResetSize([In] ulong i_lSize);
	}
}
