/*
 * Mirrors a native point made of two 32-bit integers, x at offset 0 and y at offset 4, for 8 bytes
 * in all.
 */
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop._POINTL")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _POINTL
    {
        public int x;
        public int y;
    }
}
