/*
 * Saves an image to the path given as a BSTR, returning nothing.
 */
namespace SYDATO.EB.Interop;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 零件应用层生成引擎的Image类型封装
/// </summary>
[ComImport, Guid("A35E6605-5713-47D7-8F79-7CB37A4FB2EA"), TypeIdentifier]
public interface ICxDbImage
{
	[DispId(16)]
	void Save([In, MarshalAs(UnmanagedType.BStr)] string i_bsPath);
}
