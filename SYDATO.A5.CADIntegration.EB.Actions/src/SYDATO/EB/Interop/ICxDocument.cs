/*
 * Declares the COM document interface used to reach a document's template, database, session, path
 * and opened-file version, plus read/write title, read-only and new properties. With
 * TypeIdentifier and the same Guid, the runtime treats this and any identical declaration in
 * another assembly as one type. Member order fixes the native vtable slots, so it must not change.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("A8536CDA-381A-415E-BD34-B5A52CDC4B62")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDocument
	{
		[DispId(2147418114)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxTemplate GetTemplate();

		/// <summary>
		/// Returns the ICxDataBase, whose ModifyFlag can be read or set through this document.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147418116)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDataBase GetDataBase();

		[DispId(2147418117)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxSession GetSession();

		[DispId(2147418118)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPathName();

		/// <summary>
		/// Each property's getter and setter share one DispId, and string values cross as BSTRs.
		/// </summary>
		[DispId(2147418131)]
		string TitleName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418131)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418131)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(2147418132)]
		bool IsReadOnly { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418132)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418132)] [param: In] set; }

		[DispId(2147418133)]
		bool IsNew { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418133)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(2147418133)] [param: In] set; }

		/// <summary>
		/// The version comes back as a 32-bit int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2147418137)]
		int GetOpenedFileVersion();
	}
}
