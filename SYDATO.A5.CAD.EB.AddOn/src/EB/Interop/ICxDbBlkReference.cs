/*
 * Declares a COM block reference whose only member returns its attributes as an ICxDbObjColl,
 * which is walked with GetHeadPosition and GetNext.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
	[Guid("7403580E-CB2F-4A11-B3F6-F649F277562E")]
	[TypeIdentifier]
	[ComImport]
	public interface ICxDbBlkReference
	{
		[DispId(1878261780)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICxDbObjColl GetAttributes();
	}
}
