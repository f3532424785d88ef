/*
 * Declares the early-bound managed view of a COM server interface for document handling: attaching
 * and importing files into folders or objects, printing, checkout and checkin of folders, template
 * files and lightweight-file parameters. Arguments cross the boundary as BSTR strings, interface
 * pointers from Interop.EAPLib and VARIANTs. No member uses PreserveSig, so a failing HRESULT from
 * the server surfaces as an exception and each declared return value is the server's retval.
 */
using System;
using System.Runtime.InteropServices;
namespace Interop.PLMComApiLib{
	/// <summary>
	/// COM interface of the server: the Guid must match the server's interface and
	/// each DispId must match its dispatch member, so renaming a method is harmless but changing an
	/// id or Guid breaks the binding.
	/// </summary>
	[ComImport()]
	[Guid("DF730676-ADDC-4716-9266-33ECEBD9A413")]
	public interface ICxBclDocumentManagerment
	{
		/// <summary>
		/// With no InterfaceType attribute the runtime treats this interface as dual, and
		/// early-bound calls go through vtable slots in declaration order, so members must keep the
		/// server's order.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.EAPLib.CxOtlDocumentMaster attach_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject pParent, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name, [In][MarshalAs(UnmanagedType.BStr)] string _document_role, [In][MarshalAs(UnmanagedType.BStr)] string _file_path, [In] TRANSACTION_MODE _trans_mode);

		/// <summary>
		/// Each bool parameter, such as _keep_checkout, is marshaled by default as a COM
		/// VARIANT_BOOL, where true is sent as -1.
		/// </summary>
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.EAPLib.CxOtlDocumentMaster input_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name, [In][MarshalAs(UnmanagedType.BStr)] string _file_path, [In] bool _keep_checkout, [In] TRANSACTION_MODE _trans_mode);

		/// <summary>
		/// The file-path list and the result are both VARIANTs (UnmanagedType.Struct on object), so
		/// the caller chooses what _file_paths holds and must cast the returned object itself.
		/// </summary>
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object lot_input_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name, [In][MarshalAs(UnmanagedType.Struct)] ref object _file_paths, [In] bool _keep_checkout, [In] TRANSACTION_MODE _trans_mode);

		/// <summary>
		/// Works like lot_input_file, but the target is an object with a document role instead of a
		/// folder.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object lot_input_file_to_object([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _obj, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name, [In][MarshalAs(UnmanagedType.BStr)] string _document_role, [In][MarshalAs(UnmanagedType.Struct)] ref object _file_paths, [In] bool _keep_checkout, [In] TRANSACTION_MODE _trans_mode);

		[DispId(5)]
		void input_folder([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _local_path, [In] TRANSACTION_MODE _trans_mode);

		[DispId(6)]
		void print_document([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document);

		[DispId(7)]
		void lot_print_document([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name, [In] short _print_mode);

		[DispId(8)]
		void output_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _document_class_name);

		/// <summary>
		/// The marshaler copies the BSTR returned by the server into a managed string and frees it.
		/// </summary>
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_checkout_to_local_path([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document);

		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.EAPLib.CxOtlDocumentMaster get_document_by_checkout_file([In][MarshalAs(UnmanagedType.BStr)] string _local_file_path);

		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.EAPLib.CxOtlFile get_master_lastest_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document);

		[DispId(12)]
		void reattach_master_lastest_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlFile _file, [In][MarshalAs(UnmanagedType.BStr)] string _local_file_path);

		[DispId(13)]
		void download_iteration_file([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlIteration _iteration, [In][MarshalAs(UnmanagedType.BStr)] string _local_file_path, [In] bool _is_cnovert);

		[DispId(14)]
		void add_template_file([In][MarshalAs(UnmanagedType.BStr)] string _file_type, [In] bool _is_system, [In][MarshalAs(UnmanagedType.BStr)] string _template_file);

		[DispId(15)]
		void remove_template_file([In][MarshalAs(UnmanagedType.BStr)] string _file_type, [In] bool _is_system, [In][MarshalAs(UnmanagedType.BStr)] string _template_file);

		/// <summary>
		/// The template list comes back as an untyped VARIANT that the caller must cast.
		/// </summary>
		[DispId(16)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_template_file([In][MarshalAs(UnmanagedType.BStr)] string _file_type, [In] bool _is_system);

		/// <summary>
		/// _pParamObjs is passed by reference as a VARIANT, like the file-path lists above.
		/// </summary>
		[DispId(17)]
		void update_folder_by_document([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document, [In][MarshalAs(UnmanagedType.BStr)] string _file, [In][MarshalAs(UnmanagedType.Struct)] ref object _pParamObjs, [In] TRANSACTION_MODE _trans_mode);

		/// <summary>
		/// DispId 18 is absent here, so ids are not consecutive; each one must be copied from the
		/// server's definition, not derived from position.
		/// </summary>
		[DispId(19)]
		void get_lastest_files([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder);

		/// <summary>
		/// checkout, checkin and cancel_checkout each take a folder; only checkout also takes a
		/// local path.
		/// </summary>
		[DispId(20)]
		void checkout([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder, [In][MarshalAs(UnmanagedType.BStr)] string _path);

		[DispId(21)]
		void checkin([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder);

		[DispId(22)]
		void cancel_checkout([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxBclFolder _folder);

		/// <summary>
		/// DispIds 23 to 25 are absent. The six out parameters are filled by the server; a failing
		/// HRESULT throws before the caller reads them, and _referenced_files arrives as a VARIANT
		/// that must be cast.
		/// </summary>
		[DispId(26)]
		void get_lightweight_file_param([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.CxOtlDocumentMaster _document, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlIteration _iteration, [MarshalAs(UnmanagedType.BStr)][In] string _app_scene, [MarshalAs(UnmanagedType.Interface)] out Interop.EAPLib.CxOtlFile _file_obj, out int _file_type, out int _convert_type, [MarshalAs(UnmanagedType.Struct)] out object _referenced_files, out int _lightweight_file_type, [MarshalAs(UnmanagedType.BStr)] out string _lightweight_file_ext);
	}
}
