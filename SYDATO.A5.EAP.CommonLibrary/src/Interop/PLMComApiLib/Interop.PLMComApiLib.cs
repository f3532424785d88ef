/*
 * Gives .NET code typed access to a native COM component: two COM interfaces plus an enumeration
 * passed into one of them. One interface checks an ICxOtlMaster object out, in, onward or
 * cancelled, and reads its checkout info as a CxPropertySet. The other retrieves a result for a
 * file name and exposes a procedure body, a configuration value and an engine object as settable
 * properties. None of the members has a managed body; each call is routed by the runtime to the
 * native object through the interface GUID, dispatch ID and declaration order. Warning 1591 is
 * turned off so these undocumented public members build without missing-XML-comment warnings.
 */
#pragma warning disable 1591

namespace Interop.PLMComApiLib {
    using System = global::System;
    
    
    /// <summary>
    /// Built into the interop assembly with the other declarations; the GUID must stay unchanged.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B076CD43-DAD6-49DD-985B-CAB6E7FF7225")]
    public enum TRANSACTION_MODE {
        /// <summary>
        /// The numbers themselves cross the COM boundary, so they must keep these values; there is
        /// no zero member, so default(TRANSACTION_MODE) is not one of the named modes.
        /// </summary>
        MODE_REQUIRE_NEW = 1,
        /// <summary>
        /// Value 2 is passed wherever this member is chosen, as in checkout, checkin and
        /// cancel_checkout.
        /// </summary>
        MODE_USE_CURRENT = 2,
        /// <summary>
        /// Value 3 is the highest defined member.
        /// </summary>
        MODE_NONE = 3,
    }

    /// <summary>
    /// A COM interface; its GUID identifies it to the native component, so it must not be
    /// edited.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("DF730676-ADDC-4716-9266-33ECEBD9A412")]
    public interface ICxBclRevisionControl {
        
        /// <summary>
        /// Dispatch IDs and parameter order must match the native component exactly; reordering
        /// methods or changing attributes breaks late-bound calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void checkout([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlMaster _master_obj, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string _path, [System.Runtime.InteropServices.InAttribute()] bool _open_flag, [System.Runtime.InteropServices.InAttribute()] Interop.PLMComApiLib.TRANSACTION_MODE _trans_mode);
        
        /// <summary>
        /// Takes no path or open flag, unlike checkout; only the master object and a
        /// TRANSACTION_MODE are marshalled.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void checkin([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlMaster _master_obj, [System.Runtime.InteropServices.InAttribute()] Interop.PLMComApiLib.TRANSACTION_MODE _trans_mode);
        
        /// <summary>
        /// Has no TRANSACTION_MODE parameter; the bool is marshalled as a COM VARIANT_BOOL by
        /// default, as in checkout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void continue_checkout([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlMaster _master_obj, [System.Runtime.InteropServices.InAttribute()] bool _open_flag);
        
        /// <summary>
        /// Has the same parameter shape as checkin: the master object as an interface pointer plus
        /// the mode.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void cancel_checkout([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlMaster _master_obj, [System.Runtime.InteropServices.InAttribute()] Interop.PLMComApiLib.TRANSACTION_MODE _trans_mode);

        /// <summary>
        /// Dispatch ID 5 is not declared here, so this member jumps from 4 to 6; renumbering it to
        /// 5 would send calls to a different native member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Interop.EAPLib.CxPropertySet get_checkout_info([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlMaster _master_obj);
    }

    /// <summary>
    /// A separate COM interface with its own GUID; it differs from the one above only in its last
    /// characters, so copying one GUID over the other would bind to the wrong interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("DF730676-ADDC-4716-9266-33ECEBD9A402")]
    public interface ICxToolLotinputRetriever {
        
        /// <summary>
        /// Both the result and _error are marshalled as VARIANTs, so callers get plain objects
        /// whose runtime types they must check before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object retrieve([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string _file_name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _error);
        
        /// <summary>
        /// Getter and setter share dispatch ID 2 because together they form a single COM property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        Interop.EAPLib.CxProcedureBody customized_retrieve_method {
            // Returns the procedure as a COM interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // The new procedure is passed in as an interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Exposed as a method pair rather than a C# property because the setter takes its VARIANT
        /// by ref, which a C# property setter cannot; SpecialName marks both as accessors of
        /// dispatch ID 3.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_configuration();
        
        /// <summary>
        /// The value goes in by reference as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_configuration([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _configuration);
        
        /// <summary>
        /// A read-write COM property whose getter and setter both use dispatch ID 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        Interop.PLMComApiLib.CxToolLotinputEngine engine {
            // Returns the engine as a COM interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // The engine is passed in as a COM interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
    }
}
#pragma warning restore 1591
