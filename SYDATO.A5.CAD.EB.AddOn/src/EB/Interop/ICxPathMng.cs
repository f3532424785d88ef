/*
 * Declares a COM interface with a single call that returns a 16-bit unsigned value, so results
 * range from 0 to 65535.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("6A595E69-9C3B-4770-9F54-0846484A15BC")]
    [TypeIdentifier]
    public interface ICxPathMng
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        ushort GetLangID();
    }
}
