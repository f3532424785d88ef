/*
 * Carries one message to ICxTarget.RespondMessage: a message number, two integer parameters, a
 * string, a variant, a source ID, a window handle held as an int, and a flag. Every member is a
 * read-write property, so one object can be filled by the sender and read by the target.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;
	[Guid("E7A84C93-7821-4139-B50F-01B0A002BBAE")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxMessage
	{
		uint Message
		{
			[DispId(1)]
			get;
			[DispId(1)]
			[param: In]
			set;
		}

		uint wParam
		{
			[DispId(2)]
			get;
			[DispId(2)]
			[param: In]
			set;
		}

		int lParam
		{
			[DispId(3)]
			get;
			[DispId(3)]
			[param: In]
			set;
		}

		string sParam
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(4)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// UnmanagedType.Struct marshals the object as a VARIANT, so any value a VARIANT can hold
		/// may travel in this slot.
		/// </summary>
		object varParam
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		string SourceID
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(6)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		int hWnd
		{
			[DispId(7)]
			get;
			[DispId(7)]
			[param: In]
			set;
		}

		bool IsRespondInNoActive
		{
			[DispId(8)]
			get;
			[DispId(8)]
			[param: In]
			set;
		}
	}
}
