/*
 * Forms a tree of message targets: each has a writable Parent, adds and removes children, can be
 * disabled or enabled, and handles messages through RespondMessage.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("78714576-FC2F-4873-B7F2-B7941AF6CEF2")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxTarget
	{
		ICxTarget Parent
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(2)]
		void RegisterChild([In][MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

		[DispId(3)]
		void UnregisterChild([In][MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

		[DispId(4)]
		void DisableTarget();

		[DispId(5)]
		void EnableTarget();

		/// <summary>
		/// The result is passed in and out by reference, so the handler can read the caller's value
		/// and overwrite it.
		/// </summary>
		[DispId(6)]
		void RespondMessage([In][MarshalAs(UnmanagedType.Interface)] ICxMessage i_pMessage, [In][MarshalAs(UnmanagedType.Interface)] ICxTarget i_pMessageSource, [In][Out] ref CXMSGRET o_peResult);
	}
}
