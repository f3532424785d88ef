/*
 * Declares the COM interface that changes the lifecycle state of server objects and copies, moves
 * or references a source object under a target object with a role, each call taking a transaction
 * mode.
 */
using System;
using System.Runtime.InteropServices;
namespace Interop.PLMComApiLib{
	/// <summary>
	/// The Guid differs from the document-management interface only in its last digit, so
	/// attributes copied between these files must be checked; DispIds here run 1 to 7 without gaps.
	/// </summary>
	[ComImport()]
	[Guid("DF730676-ADDC-4716-9266-33ECEBD9A414")]
	public interface ICxBclLifecycleControl
	{
		[DispId(1)]
		void release([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _enter_obj, [In] TRANSACTION_MODE _trans_mode);

		[DispId(2)]
		void new_release([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _enter_obj, [In] TRANSACTION_MODE _trans_mode);

		[DispId(3)]
		void obsolete([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _enter_obj, [In] TRANSACTION_MODE _trans_mode);

		[DispId(4)]
		void remove([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _enter_obj, [In] TRANSACTION_MODE _trans_mode);

		[DispId(5)]
		void copy([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _target_obj, [In][MarshalAs(UnmanagedType.BStr)] string _role, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _source_obj, [In] TRANSACTION_MODE _trans_mode);

		/// <summary>
		/// Only move takes an ICxOtlLink, _source_link, besides the target, role and source
		/// objects.
		/// </summary>
		[DispId(6)]
		void move([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _target_obj, [In][MarshalAs(UnmanagedType.BStr)] string _role, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _source_obj, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlLink _source_link, [In] TRANSACTION_MODE _trans_mode);

		[DispId(7)]
		void reference([In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _target_obj, [In][MarshalAs(UnmanagedType.BStr)] string _role, [In][MarshalAs(UnmanagedType.Interface)] Interop.EAPLib.ICxOtlObject _source_obj, [In] TRANSACTION_MODE _trans_mode);
	}
}
