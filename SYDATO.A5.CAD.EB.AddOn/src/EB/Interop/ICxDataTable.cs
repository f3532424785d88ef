/*
 * Declares a COM data table that holds ICxDataItem rows and header cells. Items are added,
 * counted, fetched and removed by index. Headers are counted with GetHeaderSize and read by
 * position, together with their numeric ID.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("EBC7B884-C4AA-49BE-8AF3-25E46C6B0CB0")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDataTable
	{
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddItem([MarshalAs(UnmanagedType.Interface)] [In] ICxDataItem i_ipDataItem);

		/// <summary>
		/// Removes the row at the given index. Both flags are passed through unchanged, and the
		/// native side writes a 64-bit value into the out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(11)]
		void RemoveItemByIndex([In] ulong i_lIndex, [In] bool i_bDecGreaterPartno, [In] bool i_bHideObj, out long o_ppLstDelItemID);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(13)]
		ulong GetItemCount();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDataItem GetItemAt([In] ulong i_lPos);

		/// <summary>
		/// Returns both results through out parameters: the header text as a BSTR and its ID as an
		/// unsigned 64-bit value.
		/// </summary>
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetHeaderAt([In] ulong i_lPos, [MarshalAs(UnmanagedType.BStr)] out string o_pbsVal, out ulong o_piHeaderID);

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		ulong GetHeaderSize();
	}
}
