/*
 * Declares a COM interface with one call that reports encryption options.
 */
using System;
using System.Runtime.InteropServices;
namespace Interop.PLMComApiLib{
	[ComImport()]
	[Guid("DF730676-ADDC-4716-9266-33ECEBD9A410")]
	public interface ICxBclLogon
	{
		/// <summary>
		/// Both results come back as VARIANT out parameters that the caller must cast.
		/// </summary>
		[DispId(5)]
		void get_encrypt_option([In][MarshalAs(UnmanagedType.BStr)] string _addoned_cad_type, [In][MarshalAs(UnmanagedType.BStr)] string _person_role, [MarshalAs(UnmanagedType.Struct)] out object _is_encrypt, [MarshalAs(UnmanagedType.Struct)] out object _option_xml);
	}
}
