/*
 * Declares the host's message record as an embedded COM interface, matched to the host's own type
 * by its Guid through [TypeIdentifier], with each property read and written by dispatch id.
 */
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("E7A84C93-7821-4139-B50F-01B0A002BBAE")]
    [TypeIdentifier]
    public interface ICxMessage
    {
        uint Message { [DispId(1)]get;[DispId(1)][param: In]set; }

        uint wParam { [DispId(2)]get;[DispId(2)][param: In]set; }

        int lParam { [DispId(3)]get;[DispId(3)][param: In]set; }

        /// <summary>
        /// Text crosses as a BSTR in both directions.
        /// </summary>
        string sParam { [DispId(4)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(4)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// Struct marshaling carries the value as a VARIANT, so any automation type fits.
        /// </summary>
        object varParam { [DispId(5)][return: MarshalAs(UnmanagedType.Struct)]get;[DispId(5)][param: In][param: MarshalAs(UnmanagedType.Struct)]set; }

        string SourceID { [DispId(6)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(6)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        int hWnd { [DispId(7)]get;[DispId(7)][param: In]set; }
    }
}
