/*
 * Declares the COM interface for paper data: two properties that hold the current frame and title
 * as raw IUnknown objects, a tag-and-value setter for each, and a call that writes the attribute
 * list to the entity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    /// <summary>
    /// The runtime matches this interface by its GUID, so the GUID must not change.
    /// </summary>
    [ComImport]
    [Guid("527A43B4-D01F-4DB2-AB16-7D5717AE1862")]
    [TypeIdentifier]
    public interface ICxPaperInfo
    {
        [DispId(3)]
        object ReltnCurFrame
        {
            // The value arrives as an untyped object, so cast it to the needed interface before
            // use.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }

        [DispId(4)]
        object ReltnCurTitle
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }

        /// <summary>
        /// Tag and value cross as BSTRs, and a failure HRESULT from the call is raised as an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        void SetAttListValOfCurFrame([In] [MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In] [MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(106)]
        void SetAttListValOfCurTitle([In] [MarshalAs(UnmanagedType.BStr)] string i_bsAttTag, [In] [MarshalAs(UnmanagedType.BStr)] string i_bsAttVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(119)]
        void WriteAttListToEntity();
    }
}
