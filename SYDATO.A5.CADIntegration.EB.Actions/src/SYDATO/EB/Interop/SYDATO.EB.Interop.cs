/*
 * Declares the COM interfaces and enums through which a command object is driven and messaged.
 * CXCommandBase implements ICxCommand and ICxTarget and returns fixed values from these enums.
 * Every type carries TypeIdentifier, so each one is matched to the type library's type by its GUID
 * or identifier, not by assembly identity.
 */
namespace SYDATO.EB.Interop {
    using System.Runtime.InteropServices;

    /// <summary>
    /// For a ComImport interface, the declaration order sets the vtable slot order, so these
    /// members must stay in this sequence.
    /// </summary>
    [ComImport(), TypeIdentifier, Guid("13DA00D8-DF71-4385-8C90-2EB35348AE4D")]
    public interface ICxCmdBase {
        [DispId(0x7FFF0001)]
        void SetTransaction([MarshalAs(UnmanagedType.Interface)] ICxTransaction i_pTransaction);
        [DispId(0x7FFF0002)]
        void Start();
        [DispId(0x7FFF0003)]
        void End();
        [DispId(0x7FFF0004)]
        void Active([In] bool i_bActive);
        /// <summary>
        /// The result is marshalled as IUnknown. CXCommandBase answers with the account it stored
        /// in Initialize, or null before that call.
        /// </summary>
        [DispId(0x7FFF0005)][return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCmdAccount();
        [DispId(0x7FFF0006)]
        CXEXESTATE GetExecuteState();
        [DispId(0x7FFF0007)]
        CXMSGSTATE GetMessageState();
        [DispId(0x7FFF0008)]
        CXCMDENDDETAIL GetCmdEndDetail();
    }

    /// <summary>
    /// COM interop does not inherit base-interface slots, so the base methods are redeclared with
    /// new, in the same order and with the same DispIds. CXCommandBase therefore implements
    /// GetCmdAccount explicitly for both interfaces.
    /// </summary>
    [ComImport(), TypeIdentifier, Guid("F99636E5-FBA3-44B2-83FA-996D704C96F1")]
    public interface ICxCommand : ICxCmdBase {
        [DispId(0x7FFF0001)]
        new void SetTransaction([MarshalAs(UnmanagedType.Interface)] ICxTransaction i_pTransaction);
        [DispId(0x7FFF0002)]
        new void Start();
        [DispId(0x7FFF0003)]
        new void End();
        [DispId(0x7FFF0004)]
        new void Active([In] bool i_bActive);
        [DispId(0x7FFF0005)][return: MarshalAs(UnmanagedType.IUnknown)]
        new object GetCmdAccount();
        [DispId(0x7FFF0006)]
        new CXEXESTATE GetExecuteState();
        [DispId(0x7FFF0007)]
        new CXMSGSTATE GetMessageState();
        [DispId(0x7FFF0008)]
        new CXCMDENDDETAIL GetCmdEndDetail();
        /// <summary>
        /// These added members use their own DispId range, so they do not collide with the
        /// inherited ones.
        /// </summary>
        [DispId(0x7FFE0000)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] ICxCmdAccount i_pCmdAccount);
        [DispId(0x7FFE0001)]
        void SetCmdContext([In, MarshalAs(UnmanagedType.Interface)] ICxCmdContext i_pCommandContext);
        /// <summary>
        /// The string is passed as a BSTR and the object as a VARIANT.
        /// </summary>
        [DispId(0x7FFE0002)]
        void SetInitParam([In, MarshalAs(UnmanagedType.BStr)] string i_sParam, [In] uint i_wParam, [In] int i_lParam, [In, MarshalAs(UnmanagedType.Struct)] object i_varParam);
        [DispId(0x7FFE0003)]
        void Terminate();
    }

    [ComImport, TypeIdentifier, Guid("78714576-FC2F-4873-B7F2-B7941AF6CEF2")]
    public interface ICxTarget {
        /// <summary>
        /// The getter and setter share DispId 1 because, for dispatch, they form one property.
        /// </summary>
        ICxTarget Parent { [return: MarshalAs(UnmanagedType.Interface)][DispId(1)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(1)] set; }
        [DispId(2)]
        void RegisterChild([In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);
        [DispId(3)]
        void UnregisterChild([In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_ipChildTarget);
        [DispId(4)]
        void DisableTarget();
        [DispId(5)]
        void EnableTarget();
        /// <summary>
        /// The result is passed [In, Out], so the callee may change it. CXCommandBase leaves it as
        /// received.
        /// </summary>
        [DispId(6)]
        void RespondMessage([In, MarshalAs(UnmanagedType.Interface)] ICxMessage i_pMessage, [In, MarshalAs(UnmanagedType.Interface)] ICxTarget i_pMessageSource, [In, Out] ref CXMSGRET o_peResult);
    }

    /// <summary>
    /// CXCommandBase always reports NORMAL here.
    /// </summary>
    [Guid("EABE1393-6003-457B-86B0-7F81ED871089"), TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXCMDENDDETAIL")]
    public enum CXCMDENDDETAIL {
        CXCMDENDDETAIL_NULL = 0,
        CXCMDENDDETAIL_NORMAL = 1,
        CXCMDENDDETAIL_RKEY = 2,
        CXCMDENDDETAIL_ENTER = 3,
        CXCMDENDDETAIL_ESC = 4
    }

    /// <summary>
    /// CXCommandBase always reports END_NORMAL from GetExecuteState.
    /// </summary>
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXEXESTATE"), Guid("681ABB2B-AF8A-4425-A73E-1FC0EF07DFD0")]
    public enum CXEXESTATE {
        CXEXESTATE_RUN = 0,
        CXEXESTATE_END_NORMAL = 1,
        CXEXESTATE_END_ESC = 2,
        CXEXESTATE_END_INTERRUPT = 3
    }

    /// <summary>
    /// Only the numeric values matter across COM, not the order in which the members are declared.
    /// </summary>
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSGRET"), Guid("2AFF7517-6C2A-496D-B107-16DB4F6B15C8")]
    public enum CXMSGRET {
        CXMSGRET_Done = 0,
        CXMSGRET_Ignore = 1,
        CXMSGRET_Failed = 2,
        CXMSGRET_Start_DefaultCmd = 0x3eb,
        CXMSGRET_Start_HasDone = 0x3e8,
        CXMSGRET_Start_NoDefaultCmd = 0x3ea,
        CXMSGRET_Start_NoDefaultEnv = 0x3e9,
        CXMSGRET_GetDefaultEnv_NoTmpl = 0x44c,
        CXMSGRET_GetDefaultEnv_NoEnvColl = 0x44d,
        CXMSGRET_GetDefaultEnv_NoEnv = 0x44e
    }

    /// <summary>
    /// CXCommandBase always answers PASS from GetMessageState.
    /// </summary>
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSGSTATE"), Guid("AE9C1C7F-4AFB-47A1-82FC-5E822F02F39F")]
    public enum CXMSGSTATE {
        CXMSGSTATE_PASS = 0,
        CXMSGSTATE_DONE = 1
    }
}
