/*
 * Declares a COM template interface with a single read-only property that returns the template's
 * identifier, marshaled from a BSTR to a .NET string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("6DDC6D2F-DC4A-4480-BC95-D42FB1C83901")]
    [TypeIdentifier]
    public interface ICxTemplate
    {
        [DispId(2)]
        string TemplateID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            get;
        }
    }
}
