/*
 * Declares a COM interface that renders a database preview: it takes the database plus a requested
 * width and height as 32-bit ints, and returns the image through its out parameter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("2C004521-5614-42D7-9DE7-B332B607425F")]
    [TypeIdentifier]
    public interface ICxVisualManager
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147352612)]
        void GetPreviewImage2([In] [MarshalAs(UnmanagedType.Interface)] ICxDataBase i_pDataBase, [In] int i_lImageWidth, [In] int i_lImageHeight, [MarshalAs(UnmanagedType.Interface)] out ICxDbImage o_ppDbImage);
    }
}
