/*
 * Gives the visual manager and checks whether a command, named by its key string, is enabled.
 */
namespace SYDATO.CAPP.Interop
{
	using System;
	using System.Runtime.InteropServices;

	[Guid("4CEA5ABC-4A05-40A4-99B2-55E81E2E0EC4")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxSession
	{
		/// <summary>
		/// The manager comes back through the ref parameter, not a return value, so pass a
		/// variable.
		/// </summary>
		[DispId(2147418118)]
		void GetVisualManager([MarshalAs(UnmanagedType.Interface)] ref ICxVisualManager o_ppVisualManager);

		[DispId(2147418124)]
		bool IsCommandEnable([In][MarshalAs(UnmanagedType.BStr)] string i_bsCommandKey);
	}
}
