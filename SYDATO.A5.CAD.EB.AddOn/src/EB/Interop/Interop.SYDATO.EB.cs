/*
 * Declares managed views of COM enums and interfaces belonging to the CAD host's type library.
 * Each type pairs a Guid with a TypeIdentifier, so the runtime can treat these embedded copies as
 * equivalent to the same types declared elsewhere. The ComImport interfaces have no managed
 * bodies: every call is forwarded to the underlying COM object, and strings cross as BSTRs. Names,
 * Guids, DispIds and enum values must stay exactly as declared, because they identify the types
 * and members on the COM side.
 */
namespace SYDATO.EB.Interop {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Members are listed out of numeric order. Only the explicit values matter when they cross the
    /// COM boundary.
    /// </summary>
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXCMDENDDETAIL"), Guid("EABE1393-6003-457B-86B0-7F81ED871089")]
    public enum CXCMDENDDETAIL {
        CXCMDENDDETAIL_ENTER = 3,
        CXCMDENDDETAIL_ESC = 4,
        CXCMDENDDETAIL_NORMAL = 1,
        CXCMDENDDETAIL_NOTAVALABLE = 5,
        CXCMDENDDETAIL_NULL = 0,
        CXCMDENDDETAIL_RKEY = 2
    }

    [Guid("681ABB2B-AF8A-4425-A73E-1FC0EF07DFD0"), TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXEXESTATE")]
    public enum CXEXESTATE {
        CXEXESTATE_END_ESC = 2,
        CXEXESTATE_END_INTERRUPT = 3,
        CXEXESTATE_END_NORMAL = 1,
        CXEXESTATE_RUN = 0
    }

    /// <summary>
    /// Done, Ignore and Failed use 0, 1 and 2. The other members use larger hexadecimal values that
    /// must be kept as declared.
    /// </summary>
    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSGRET"), Guid("2AFF7517-6C2A-496D-B107-16DB4F6B15C8")]
    public enum CXMSGRET {
        CXMSGRET_Done = 0,
        CXMSGRET_Failed = 2,
        CXMSGRET_Ignore = 1,
        CXMSGRET_GetDefaultEnv_NoEnv = 0x44e,
        CXMSGRET_GetDefaultEnv_NoEnvColl = 0x44d,
        CXMSGRET_GetDefaultEnv_NoTmpl = 0x44c,
        CXMSGRET_Start_DefaultCmd = 0x3eb,
        CXMSGRET_Start_HasDone = 0x3e8,
        CXMSGRET_Start_NoDefaultCmd = 0x3ea,
        CXMSGRET_Start_NoDefaultEnv = 0x3e9
    }

    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.CXMSGSTATE"), Guid("AE9C1C7F-4AFB-47A1-82FC-5E822F02F39F")]
    public enum CXMSGSTATE {
        CXMSGSTATE_DONE = 1,
        CXMSGSTATE_PASS = 0
    }

    [TypeIdentifier("f78d1745-a368-4a9f-8bc0-deb4f0368af5", "SYDATO.EB.Interop.DROPREGION"), Guid("FB04B888-F8A2-4C89-9D08-C2A8A0FD9BAD")]
    public enum DROPREGION {
        DROPREGION_MAINFRAME = 2,
        DROPREGION_UNKNOWN = 0,
        DROPREGION_VIEW = 1
    }
}

namespace SYDATO.EB.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Initialize receives the ICxDraftModuleAPI object as an interface pointer. The OnFire methods
    /// receive a paper or an object collection the same way. Because the interface is ComImport,
    /// declaration order also fixes the vtable slots.
    /// </summary>
    [Guid("87A75A1A-ADA8-4020-81E5-59FEC32EB09F"), ComImport, TypeIdentifier]
    public interface ICxAddonModule
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] ICxDraftModuleAPI i_pAPI);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void UnInitialize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void UnLoad();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnFireInitDB();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void OnFireInitPaper([MarshalAs(UnmanagedType.Interface)] ICxDbPaper i_pCxDbPaper);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void OnFireInitDBEx([MarshalAs(UnmanagedType.Interface)] ICxDbObjColl i_pCxDbObjColl);
    }

    /// <summary>
    /// DispIds skip 3, 6 and 8, so each method keeps its own number rather than a sequential one.
    /// </summary>
    [Guid("CEA53B4E-7B04-41F0-825B-F8847A559DED"), TypeIdentifier, ComImport]
    public interface ICxApp
    {
        /// <summary>
        /// The server comes back through the ref parameter, not a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void GetCxServer([MarshalAs(UnmanagedType.Interface)] ref ICxServer o_ppCxServer);
        /// <summary>
        /// Defaults apply at the call site: omitted arguments send "0" and false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void NewFile([In, MarshalAs(UnmanagedType.BStr)] string i_bsFormatNewString = "0", [In] bool i_vbSync = false);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OpenFile([In, MarshalAs(UnmanagedType.BStr)] string i_bsFormatOpenString = "0", [In] bool i_vbSync = false);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void CloseFile([In, MarshalAs(UnmanagedType.Interface)] ICxDocument i_ipDocument = null, [In] bool i_vbSync = false);
        /// <summary>
        /// i_iType crosses as a 32-bit integer. The path defaults to "0" when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void SaveFileAs([In] int i_iType, [In, MarshalAs(UnmanagedType.BStr)] string i_bsFilePathName = "0", [In] bool i_vbSync = false);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void ActiveDocument([In, MarshalAs(UnmanagedType.Interface)] ICxDocument pActiveDoc);
    }

    #region ICxAttribute

    /// <summary>
    /// Both getters return BSTRs marshaled to managed strings, under hexadecimal DispIds kept as
    /// given.
    /// </summary>
    [TypeIdentifier, Guid("5C87E563-A82D-4873-B3C0-D20999E3EDE9"), ComImport]
    public interface ICxAttribute
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6fd00001), MethodImpl(MethodImplOptions.InternalCall)]
        string GetTag();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6fd00003), MethodImpl(MethodImplOptions.InternalCall)]
        string GetValue();
    }

    #endregion

    #region ICxBomTable

    [ComImport, TypeIdentifier, Guid("BE7BE783-1D57-49E2-9FDB-EF009E173C15")]
    public interface ICxBomTable
    {
        /// <summary>
        /// Getter and setter share DispId 7, as the two halves of one COM property. The value
        /// crosses as an interface pointer in both directions.
        /// </summary>
        [DispId(7)]
        ICxDataTable ReltnDataTable
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In, MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            set;
        }
    }

    #endregion
}
