/*
 * Declares a COM target that links to other targets as a settable Parent and as registered
 * children, can be disabled and enabled, and answers messages along with the target they came
 * from.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYDATO.EB.Interop
{
    [ComImport]
    [Guid("78714576-FC2F-4873-B7F2-B7941AF6CEF2")]
    [TypeIdentifier]
    public interface ICxTarget
    {
        /// <summary>
        /// Members bind by their position in the interface, so their order must not change.
        /// </summary>
        [DispId(1)]
        ICxTarget Parent
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void RegisterChild([In] [MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void UnregisterChild([In] [MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void DisableTarget();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void EnableTarget();

        /// <summary>
        /// The result argument is both In and Out: the value set before the call is passed in, and
        /// the value the target writes is read back when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void RespondMessage([In] [MarshalAs(UnmanagedType.Interface)] ICxMessage i_pMessage, [In] [MarshalAs(UnmanagedType.Interface)] ICxTarget i_pMessageSource, [In] [Out] ref CXMSGRET o_peResult);
    }
}
