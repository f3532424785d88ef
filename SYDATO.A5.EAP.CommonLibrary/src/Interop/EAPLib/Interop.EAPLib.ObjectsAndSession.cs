/*
 * Declares managed views of COM interfaces exposed by an external server, so .NET code can call
 * that server's object model through runtime-callable wrappers. A session interface hands out a
 * connection, vault, transaction, persistence device and security center. The connection carries
 * server address and ports and performs login, logout and license calls, while other interfaces
 * create and enumerate objects, persist them, walk object graphs and roles, and expose
 * dictionaries, domains and event or behavior parameters. No member has a managed body: the
 * attributes tell the runtime to forward each call to the COM object, marshalling strings as BSTR,
 * objects as interface pointers and untyped results as VARIANT. No member opts into PreserveSig,
 * so a failing HRESULT from the server arrives as a thrown exception, not a return code.
 */
namespace Interop.EAPLib
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The GUID is the interface's identity on the COM server. Changing it makes the cast of a server
	/// object to this interface fail.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5CA1F183-96FA-4246-865D-681C00000001")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlNode
	{
		/// <summary>
		/// Looks up a role on the node by name. The name crosses as a BSTR that the marshaler
		/// allocates and frees, and the returned interface pointer is wrapped as ICxOtlRole. A
		/// failing HRESULT throws, while a null pointer returned with success arrives as null.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.ICxOtlRole query_role([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _role_name);
	}

	/// <summary>
	/// Has no InterfaceTypeAttribute, so the runtime treats it as dual and binds early calls by
	/// declaration position after the IDispatch slots. The order store, restore, update, erase,
	/// is_exist must match the server's vtable even though the DispIds skip 5 and 6; reordering
	/// members redirects calls to the wrong server methods.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5CA1F183-96FA-4246-865D-681C00000006")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlPersistObject
	{
		/// <summary>
		/// Takes no arguments and returns nothing, so what gets written is decided entirely by the
		/// server object behind the wrapper. Failure shows only as an exception.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void store();
		
		/// <summary>
		/// Like store, it carries no parameters, so the server-side identity of the wrapped object
		/// determines what is reloaded. DispId 2 matters only to late-bound callers.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void restore();
		
		/// <summary>
		/// Returns no status. Any rejection by the server surfaces as an exception converted from
		/// its HRESULT.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void update();
		
		/// <summary>
		/// Returns no status. The only failure signal is an exception, and is_exist can be queried
		/// afterwards to observe the object's state.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void erase();
		
		/// <summary>
		/// A bool return with no MarshalAs in a COM interface marshals as VARIANT_BOOL, so any
		/// nonzero value from the server reads as true and zero as false.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		bool is_exist();
	}

	/// <summary>
	/// Exposes name, creator and timestamp metadata as read-write properties. Each getter and
	/// setter pair shares one DispId, which IDispatch tells apart by invoke kind (property get
	/// versus property put).
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5CA1F183-96FA-4246-865D-681C00000007")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlManagedObject
	{
		/// <summary>
		/// Marshalled as BSTR in both directions. A null string is sent as a null BSTR, not an
		/// empty one.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		string name
		{
			// The returned BSTR is converted to a managed string and freed by the marshaler, so
			// callers own only the managed copy.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			
			// The value is marked In only: it is converted and sent to the server, and nothing is
			// written back to the caller's string.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// DateTime in a COM signature marshals as an OLE Automation DATE, a double counting days
		/// from a fixed epoch. Precision is bounded by that double, and DateTime.Kind is not
		/// transmitted.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		System.DateTime creation_date
		{
			// Values come back through OLE date conversion, so their Kind is Unspecified
			// regardless of what was stored.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;
			
			// The Kind of the assigned value is ignored during conversion, so convert to the
			// intended time basis before assigning.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			set;
		}
		
		/// <summary>
		/// Read-write BSTR property, sitting third in the slot order of this interface after name
		/// and creation_date.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		string creator
		{
			// The BSTR result is copied into a managed string and released by the marshaler.
			[System.Runtime.InteropServices.DispIdAttribute(3)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;


			// Sends the string In only; the server receives a BSTR copy.
			[System.Runtime.InteropServices.DispIdAttribute(3)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Same DATE marshalling as creation_date. Comparing the two is meaningful only if both
		/// were written on the same time basis.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		System.DateTime last_modify_date
		{
			// Returned as a DATE converted to DateTime with Unspecified Kind.
			[System.Runtime.InteropServices.DispIdAttribute(4)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// The DateTime passed in is converted to a DATE double before the call.
			[System.Runtime.InteropServices.DispIdAttribute(4)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			set;
		}
		
		/// <summary>
		/// Read-write BSTR property, fifth in slot order. Its getter and setter occupy consecutive
		/// vtable positions.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		string last_modifier
		{
			// The BSTR result is marshalled to a managed string and freed after conversion.
			[System.Runtime.InteropServices.DispIdAttribute(5)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;


			// Sends the new value as a BSTR; nothing is returned.
			[System.Runtime.InteropServices.DispIdAttribute(5)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
	}

	/// <summary>
	/// Exposes current revision and iteration as explicit get and set methods, not properties. Slot
	/// order is get and set revision, then get and set iteration; inserting a member among them
	/// shifts every later slot.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("05B4A0A7-5F9F-4F42-99C4-27798E5530A0")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlMaster
	{
		/// <summary>
		/// Returns a raw interface pointer wrapped as ICxOtlRevision. A null pointer returned with
		/// success arrives as null.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.ICxOtlRevision get_current_revision();
		
		/// <summary>
		/// Passes the revision as an interface pointer. Passing null sends a null pointer, and how
		/// the server treats that is not decided here.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void set_current_revision([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlRevision _cur_rev);
		
		/// <summary>
		/// Returns the current iteration as an ICxOtlIteration wrapper. Failure throws instead of
		/// returning a code.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.ICxOtlIteration get_current_iteration();
		
		/// <summary>
		/// Takes the iteration as an In interface pointer; the server receives the COM object
		/// behind the managed wrapper.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void set_current_iteration([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.ICxOtlIteration _cur_itr);
	}

	/// <summary>
	/// Creates server objects by class name and enumerates existing ones by class name. Its DispIds
	/// start at 2, which matters only for late-bound calls.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5CA1F183-96FA-4246-865D-681C00000012")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlObjectFactory
	{
		/// <summary>
		/// The class name crosses as a BSTR. The result is typed as ICxOtlObject, so callers cast
		/// to other interfaces, which triggers QueryInterface against their GUIDs.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.ICxOtlObject raw_create([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _class_name);
		
		/// <summary>
		/// Returns an iterator interface rather than an array, so results are pulled from the
		/// server through that object instead of being copied in one call.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxOtlObjectCollectionIterator get_all_objects([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string class_name);
	}

	/// <summary>
	/// Represents one node of an object graph. It holds a contained object, a contained link and a
	/// VARIANT of next nodes, which together let the traversal interface chain nodes.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("1923B873-CB55-45F1-912E-8A2D2A8C3503")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlObjectGraphNode
	{
		/// <summary>
		/// Read-write property typed ICxOtlObject; both directions marshal as interface pointers.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Interop.EAPLib.ICxOtlObject contained_object
		{
		    // Returns the wrapped object held by the node, or null if the server reports none.
		    [System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

   			// Stores an object reference in the node; the server receives the underlying COM
   			// pointer.
   			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		
		/// <summary>
		/// Read-write link reference. Like contained_object, it is an interface pointer in both
		/// directions.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Interop.EAPLib.ICxOtlLink contained_link
		{
			// Returns the node's link as an ICxOtlLink wrapper.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// Assigns the node's link by passing an In interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// Read-only and typed as object, so callers must inspect the runtime type. For example, a
		/// SAFEARRAY of VARIANTs from the server arrives as object[], each element needing its own
		/// cast.
		/// </summary>
		object next_nodes
		{
			// The getter returns a VARIANT (UnmanagedType.Struct). An empty VARIANT arrives as
			// null, so check before iterating.
			[System.Runtime.InteropServices.DispIdAttribute(3)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;
		}
	}

	/// <summary>
	/// Walks object graphs in forward and reverse directions using criteria objects, and can visit
	/// a single node. All graph values cross as interface pointers.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("1923B873-CB55-45F1-912E-8A2D2A8C3501")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlObjectGraphTraversal
	{
		/// <summary>
		/// Hands a node to the server and returns nothing. Any effect is observable only through
		/// the server objects.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void visit_node([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxOtlObjectGraphNode node);
	
		/// <summary>
		/// Takes criteria and returns a CxOtlObjectGraphNode, from which next_nodes leads to
		/// further nodes.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxOtlObjectGraphNode traverse([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxOtlObjectGraphTraversalCriteria _criteria);
		
		/// <summary>
		/// Same signature as traverse but a separate slot and DispId. Swapping the two declarations
		/// would swap which server routine each name calls.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxOtlObjectGraphNode reverse_traverse([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxOtlObjectGraphTraversalCriteria _criteria);
	}
	
	/// <summary>
	/// Reads objects related through a role, either all of them or those selected by an expression.
	/// Results come back through out VARIANT pairs.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5CA1F183-96FA-4246-865D-681C00000015")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlRole
	{
		/// <summary>
		/// Both out arguments receive VARIANTs converted to managed objects. An empty VARIANT
		/// becomes null, so test each before casting.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void get_related_object([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _rels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _objs);
		
		/// <summary>
		/// Adds a CxExpression as an In interface argument ahead of the two out VARIANTs. The out
		/// values follow the same null and array rules as get_related_object.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void get_related_object_by([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxExpression _exp, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _rels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _objs);
	}
	
	/// <summary>
	/// Carries a single read-write server_info property. The empty line inside the body has no
	/// effect on slot layout.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("B2E052A1-76FC-42ED-8470-EB4B8CD21F04")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlVault
	{
		
		/// <summary>
		/// Property typed CxServerInfo, marshalled as an interface pointer both ways.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Interop.EAPLib.CxServerInfo server_info
		{
			// Returns the server information object wrapped for managed use.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

			
			// Replaces the server information reference by sending an interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
	}
	
	/// <summary>
	/// Lists vaults through one method. Its only member carries DispId 3.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("B2E052A1-76FC-42ED-8470-EB4B8CD21F13")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxOtlVaultFactory
	{
		/// <summary>
		/// Returns a VARIANT, so the vault collection's managed type depends on what the server
		/// packs. An array of interfaces, for instance, arrives as object[].
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		object get_all_vaults();
	}

	/// <summary>
	/// Exposes a metadata dictionary as a read-only property; no setter slot follows the getter.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("BD188430-94FE-47BD-A926-1913D9EA0217")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmMetaMgr
	{
		/// <summary>
		/// Typed CxMetaDictionary; callers cast further as needed.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Interop.EAPLib.CxMetaDictionary dictionary
		{
			// The getter returns an interface pointer wrapped as CxMetaDictionary.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

		}
	}

	/// <summary>
	/// Entry surface of a session. Besides open and is_open, it hands out transaction, persistence
	/// device, connection, security center and vault objects, each as an interface pointer.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("BD188430-94FE-47BD-A926-1913D9EA0218")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmSession
	{
		/// <summary>
		/// No arguments and no return value. A failure to open shows only as an exception.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void open();

		/// <summary>
		/// Returns VARIANT_BOOL, mapped so any nonzero value is true.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		bool is_open();
		/// <summary>
		/// Each call returns whatever transaction object the server supplies, wrapped as
		/// CxCslTransaction.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxCslTransaction create_transaction();
		
		/// <summary>
		/// Returns the persistence device information as an interface wrapper.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxDalPersistenceDeviceInfo get_persistence_device();
		
		/// <summary>
		/// Returns the connection used by this session. The same type is returned by
		/// ICxPlmDomain.get_connection.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(10)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxPlmConnection get_connection();
		
		/// <summary>
		/// Returns the security center wrapper. DispId 14 is used only by late binding.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(14)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxCslSecurityCenter get_security_center();
		
		/// <summary>
		/// Returns the vault as CxOtlVault, whose server_info property is declared on ICxOtlVault.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(16)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxOtlVault get_vault();
	}
	
	/// <summary>
	/// Describes a domain by its dictionary, connection and name. Unlike ICxPlmMetaMgr, its
	/// dictionary property is writable.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("CB889FD5-9A39-47CE-83D3-C5922897D303")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmDomain
	{
		/// <summary>
		/// Read-write dictionary property with DispId 2.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Interop.EAPLib.CxMetaDictionary dictionary
		{
			// The getter returns the dictionary interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

			
			// The setter sends a dictionary reference as an In interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		
		/// <summary>
		/// Returns the domain's connection as CxPlmConnection.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		Interop.EAPLib.CxPlmConnection get_connection();

		/// <summary>
		/// Read-write BSTR property; a null string is sent as a null BSTR.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		string domain_name
		{
			// The BSTR result is copied to a managed string.
			[System.Runtime.InteropServices.DispIdAttribute(7)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;


			// Sends the name In only.
			[System.Runtime.InteropServices.DispIdAttribute(7)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
	}

	/// <summary>
	/// Holds endpoint settings and the current user, and performs login, logout, single sign-on and
	/// license acquire and release.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("CB889FD5-9A39-47CE-83D3-C5922897D304")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmConnection
	{
		
		/// <summary>
		/// BSTR property. Its text format is not checked on the managed side.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		string server_address
		{
			// Returns the address as a managed string.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;


			// Sends the address as a BSTR.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Marshalled as a 32-bit unsigned integer, so values above 65535 pass through unchecked
		/// here.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		uint server_port
		{
			// Returns the unsigned port value as stored by the server.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// Assigns the port; negative values cannot be expressed in uint.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			set;
		}
		
		/// <summary>
		/// Same 32-bit unsigned marshalling as server_port, but at DispId 4.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		uint client_port
		{
			// Returns the client port as uint.
			[System.Runtime.InteropServices.DispIdAttribute(4)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// Sends the client port In only.
			[System.Runtime.InteropServices.DispIdAttribute(4)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			set;
		}
		
		/// <summary>
		/// bool property marshalled as VARIANT_BOOL.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		bool remote_connection
		{
			// Nonzero server values read as true.
			[System.Runtime.InteropServices.DispIdAttribute(5)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// true is sent as VARIANT_BOOL -1, false as 0.
			[System.Runtime.InteropServices.DispIdAttribute(5)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			set;
		}
		
		/// <summary>
		/// Read-write person reference that crosses as an interface pointer.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		Interop.EAPLib.CxCslPerson current_user
		{
			// Returns the current person wrapper, or null if the server returns none.
			[System.Runtime.InteropServices.DispIdAttribute(6)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;


			// Assigns the current person through an In interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(6)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		
		/// <summary>
		/// Returns nothing, so failure is signalled only by an exception; is_login can be read
		/// afterwards. Both the person pointer and the password BSTR are In-only.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void login([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxCslPerson _person, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _pwd);
		
		/// <summary>
		/// Returns VARIANT_BOOL mapped to bool.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(8)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		bool is_login();
		
		/// <summary>
		/// Takes the person to log out as an In interface pointer and returns no status.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(9)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void logout([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxCslPerson _person);
		
		/// <summary>
		/// Unlike login, it reports its outcome as a bool. The strategy selector is a 16-bit short
		/// passed with a BSTR of strategy data and the person pointer.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(11)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		bool singlesign_login([System.Runtime.InteropServices.InAttribute()] short _login_strategy, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _login_strategy_data, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Interop.EAPLib.CxCslPerson _person);

		/// <summary>
		/// Takes the application name as a BSTR and fills two out VARIANTs. A VARIANT_BOOL arrives
		/// as a boxed bool and a BSTR as a string, so cast after checking for null.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(15)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void use_license([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _appname, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _b_can_use, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] out object _trial_message);

		/// <summary>
		/// Takes only the application name, the same argument use_license takes, and returns no
		/// status.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(16)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		void release_license([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _appname);
	}

	/// <summary>
	/// Exposes a session and a user, both read-write interface-pointer properties. The session is
	/// typed CxPlmSystem.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("CB889FD5-9A39-47CE-83D3-C5922897D308")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmEventParameter
	{
		/// <summary>
		/// Property at DispId 1 typed CxPlmSystem.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Interop.EAPLib.CxPlmSystem current_session
		{
			// Returns the session wrapper.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

			
			// Assigns the session reference In only.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		
		/// <summary>
		/// Person property at DispId 2.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Interop.EAPLib.CxCslPerson current_user
		{
			// Returns the person wrapper.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;

			
			// Sends the person pointer to the server.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		
		}
	}

	/// <summary>
	/// Has the same member layout as ICxPlmEventParameter but a different GUID. Casting an object
	/// to one does not imply it supports the other, since each cast runs QueryInterface for its own
	/// GUID.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("CB889FD5-9A39-47CE-83D3-C5922897D307")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	public interface ICxPlmBehaviorParameter
	{
		/// <summary>
		/// Session property typed CxPlmSystem, DispId 1.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Interop.EAPLib.CxPlmSystem current_session
		{
			// Returns the session wrapper, or null if the server returns none.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;
			
			
			// Assigns the session as an interface pointer.
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		
		/// <summary>
		/// Person property at DispId 2, in the second slot pair.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Interop.EAPLib.CxCslPerson current_user
		{
			// Returns the person wrapper.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			get;
			
			
			// Sends the person reference In only.
			[System.Runtime.InteropServices.DispIdAttribute(2)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[param: System.Runtime.InteropServices.InAttribute()]
			[param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
	}
}
