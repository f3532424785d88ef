/*
 * Holds the current frame and title as raw IUnknown objects and takes attribute values for each of
 * them as pairs of tag and value strings.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("527A43B4-D01F-4DB2-AB16-7D5717AE1862")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxPaperInfo
	{
		object ReltnCurFrame
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[DispId(3)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IUnknown)]
			set;
		}

		object ReltnCurTitle
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[DispId(4)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IUnknown)]
			set;
		}

		[DispId(101)]
		void SetAttListValOfCurFrame([In][MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In][MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

		[DispId(106)]
		void SetAttListValOfCurTitle([In][MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In][MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

		/// <summary>
		/// Takes no arguments, so it can only act on state this object already holds.
		/// </summary>
		[DispId(119)]
		void WriteAttListToEntity();
	}
}
