/*
 * A document handle through which the template, database and session are reached. It also exposes
 * the path, the title, read-only and new flags, and the opened file version.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 电子表单的文档类型封装
/// </summary>
[ComImport, Guid("A8536CDA-381A-415E-BD34-B5A52CDC4B62"), TypeIdentifier]
public interface ICxDocument
{
	[DispId(2147418114)]
	[return: MarshalAs(UnmanagedType.Interface)]
	ICxTemplate GetTemplate();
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
	/// <summary>
	/// IsReadOnly and IsNew are settable as well as readable, and each getter and setter shares one
	/// DispId.
	/// </summary>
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
