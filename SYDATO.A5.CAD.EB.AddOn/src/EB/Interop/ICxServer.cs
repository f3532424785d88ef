/*
 * Declares the COM server entry point, which returns the external app as a raw IUnknown object and
 * returns the active document, the document collection and the path manager as typed interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("4E35FC5E-7273-4DE7-A271-A765E3B575F6")]
    [TypeIdentifier]
    public interface ICxServer
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418115)]
        object GetExternalApp();

        /// <summary>
        /// No call here preserves its HRESULT, so a failure is thrown as an exception rather than
        /// returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418118)]
        ICxDocument GetActiveDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418129)]
        ICxDocumentColl GetDocumentColl();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418131)]
        ICxPathMng GetPathMng();
    }
}
