/*
 * Embedded COM interop view of a drawing-database draft, exposing only GetCurPaper, which returns
 * the current paper.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	/// <summary>
	/// ModifyFlag's slots from ICxDataBase come before GetCurPaper.
	/// </summary>
	[Guid("2FBCDF75-3CFD-4D41-B424-111E41BDD3A2")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbDraft : ICxDataBase
	{
		/// <summary>
		/// Reserves two vtable slots so that GetCurPaper lands on its slot in the host interface.
		/// </summary>
		void _VtblGap1_2();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1878654994)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDbPaper GetCurPaper();
	}
}
