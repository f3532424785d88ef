/*
 * Declares managed views of COM interfaces from a native type library: metadata for lookup items,
 * properties, reference classes and relationships, plus object attributes, identifiers, links and
 * linked objects. Each interface is bound to its native counterpart by its Guid. Calls go through
 * stubs the runtime generates for InternalCall members, which marshal strings as BSTRs, object
 * values as VARIANTs and object references as COM interface pointers. Several members return other
 * interfaces from this set, such as a relationship's two classes or a link's two nodes, so callers
 * walk the native object graph through them.
 */
namespace Interop.EAPLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// GUIDs and DispIds must match the native type library exactly. These declarations are built
    /// into one interop assembly (no longer embedded), so the library and the server share them.
    /// </summary>
    [Guid("BCF0276B-9C05-416F-B6C3-C4FB6B485D82"), ComImport]
    public interface ICxMetaLookupItem
    {
        /// <summary>
        /// The value crosses as a VARIANT, so the getter yields whatever boxed type the native side
        /// stored; check its runtime type before casting.
        /// </summary>
        [DispId(1)]
        object lookup_value { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        string description { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int index { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats the interface as dual, and vtable
    /// slots follow declaration order. Inserting or reordering members shifts every later slot and
    /// breaks early-bound calls even when DispIds stay the same.
    /// </summary>
    [Guid("BCF0276B-9C05-416F-B6C3-C4FB6B485D66"), ComImport]
    public interface ICxMetaProperty
    {
        [DispId(1)]
        METAPROPERTYTYPE type { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        string field_name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int length { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Late-bound IDispatch calls look members up by the DispId written here, not by position,
        /// so the ids need not run consecutively.
        /// </summary>
        [DispId(5)]
        METAPROPERTYMASK mandatory_type { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(6)]
        object default_value { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper; the native
        /// object stays alive while that wrapper is reachable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        CxMetaReferenceClassDescriptor get_refclass_descriptor();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        CxStringArray get_enum_value();
    }

    [Guid("BCF0276B-9C05-416F-B6C3-C4FB6B485D67"), ComImport]
    public interface ICxMetaReferenceClassDescriptor
    {
        [DispId(1)]
        string refclass_name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// In COM interop a bool marshals by default as VARIANT_BOOL, where true is -1 and false is
        /// 0.
        /// </summary>
        [DispId(2)]
        bool refclass_lookup_flag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        bool ref_by_value_flag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    [ComImport, Guid("BCF0276B-9C05-416F-B6C3-C4FB6B485D72")]
    public interface ICxMetaRelationship
    {
        /// <summary>
        /// Setting this property passes a COM interface pointer to the native side, so the value
        /// must be an object the runtime can expose through ICxMetaClass.
        /// </summary>
        [DispId(1)]
        ICxMetaClass classA { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        string roleA { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        string roleA_display_name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        ICxMetaClass classB { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        string roleB { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(6)]
        string roleB_display_name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(9)]
        bool applied_to_child_class_flag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    [Guid("5CA1F183-96FA-4246-865D-681C00000005"), ComImport]
    public interface ICxOtlAttribute
    {
        /// <summary>
        /// Reads and writes use explicit methods rather than a property, so each call is a separate
        /// crossing into native code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1)]
        CxPropertySet get_info();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void set_info([In, MarshalAs(UnmanagedType.Interface)] CxPropertySet _info);
    }

    [Guid("5CA1F183-96FA-4246-865D-681C00000000"), ComImport]
    public interface ICxOtlIdentifierObject
    {
        /// <summary>
        /// The id is an unsigned 32-bit value, so ids above int.MaxValue arrive intact and are not
        /// negative.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        uint get_id();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void set_id([In] uint _objid);
        /// <summary>
        /// The BSTR returned here is copied into a managed string, and the runtime frees the native
        /// copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        string get_class_name();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void set_class_name([In, MarshalAs(UnmanagedType.BStr)] string _name);
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000014")]
    public interface ICxOtlLink
    {
        /// <summary>
        /// Both ends of the link are typed as ICxOtlNode, and each get returns a wrapper around the
        /// native node's interface pointer.
        /// </summary>
        [DispId(1)]
        ICxOtlNode nodeA { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        ICxOtlNode nodeB { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void destroy();
    }

    [ComImport, Guid("5CA1F183-96FA-4246-865D-681C00000017")]
    public interface ICxOtlLinkedObject
    {
        /// <summary>
        /// The property has a setter as well as a getter, so managed code can change which object
        /// the native linked object refers to.
        /// </summary>
        [DispId(1)]
        ICxOtlObject leading_obj { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

}
