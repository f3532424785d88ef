/*
 * Declares a COM session interface: the visual manager is returned by overwriting the ref
 * argument, and IsCommandEnable answers whether the command named by a BSTR key is enabled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("4CEA5ABC-4A05-40A4-99B2-55E81E2E0EC4")]
    [TypeIdentifier]
    public interface ICxSession
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418118)]
        void GetVisualManager([MarshalAs(UnmanagedType.Interface)] ref ICxVisualManager o_ppVisualManager);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2147418124)]
        bool IsCommandEnable([In] [MarshalAs(UnmanagedType.BStr)] string i_bsCommandKey);
    }
}
