/*
 * Describes an open document of the COM server: from it a caller reaches the document's template,
 * database and session, reads its path and opened file version, and reads or writes its title and
 * its read-only and new flags. Each property's getter and setter share one DispId.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("A8536CDA-381A-415E-BD34-B5A52CDC4B62")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDocument
	{
		[DispId(2147418114)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxTemplate GetTemplate();

		/// <summary>
		/// The returned database is the kind of object ICxVisualManager.GetPreviewImage2 takes as
		/// its first argument.
		/// </summary>
		[DispId(2147418116)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDataBase GetDataBase();

		[DispId(2147418117)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxSession GetSession();

		[DispId(2147418118)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPathName();

		string TitleName
		{
			[DispId(2147418131)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2147418131)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		bool IsReadOnly
		{
			[DispId(2147418132)]
			get;
			[DispId(2147418132)]
			[param: In]
			set;
		}

		bool IsNew
		{
			[DispId(2147418133)]
			get;
			[DispId(2147418133)]
			[param: In]
			set;
		}

		[DispId(2147418137)]
		int GetOpenedFileVersion();
	}
}
